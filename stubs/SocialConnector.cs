// 端末の共有シートの代わり(stand-in): 共有するものを出力する。
using UnityEngine;

public static class SocialConnector {
	public static void Share(string text, string url, string imagePath) { Debug.Log("SHARE: " + text + " " + url + " " + imagePath); }
}
