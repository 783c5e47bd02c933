// 端末のネイティブダイアログの代わり(stand-in): ダイアログをボタンの名前と一緒に出力して開いたままにする。
// ホストが Answer で一番新しいダイアログに答える(true は一つ目のボタン)と、その delegate を一度だけ呼ぶ。
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager {
	public static DialogManager Instance { get; set; } = new DialogManager();
	string[] labels = { "OK", "Cancel", "Close" };
	readonly Stack<(string text, Action<bool> callback)> open = new Stack<(string, Action<bool>)>();

	/// <summary>開いているダイアログの文(無ければ null)</summary>
	public string openText => open.Count > 0 ? open.Peek().text : null;
	public void SetLabel(string decide, string cancel, string close) { labels = new[] { decide, cancel, close }; }
	public void ShowSubmitDialog(string message, Action<bool> callback) { ShowSubmitDialog("", message, callback); }
	public void ShowSubmitDialog(string title, string message, Action<bool> callback) { Show(title, message, "[" + labels[0] + "]", callback); }
	public void ShowSelectDialog(string message, Action<bool> callback) { ShowSelectDialog("", message, callback); }
	public void ShowSelectDialog(string title, string message, Action<bool> callback) { Show(title, message, "[" + labels[0] + "] [" + labels[1] + "]", callback); }
	void Show(string title, string message, string buttons, Action<bool> callback) {
		string text = (title + "\n" + message).Trim();
		Debug.Log("DIALOG: " + text + "\n  " + buttons);
		open.Push((text, callback));
	}
	/// <summary>ホストの操作: 開いているダイアログに答える</summary>
	public void Answer(bool result) {
		if (open.Count > 0) open.Pop().callback(result);
	}
}
