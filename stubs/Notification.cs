// 端末のローカル通知の代わり(stand-in): 登録された通知を一覧に持って出力する。
using System.Collections.Generic;
using UnityEngine;

public static class Notification {
	public static List<string> registered = new List<string>();
	public static void ResetAllLocalNotifications() { registered.Clear(); }
	public static void RegisterLocalNotification(int id, double seconds, string text) {
		registered.Add(id + ": " + (long)seconds + "s: " + text);
		Debug.Log("NOTIFICATION " + registered[registered.Count - 1]);
	}
}
