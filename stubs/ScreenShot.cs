// 画面撮影(レンダラー)の代わり(stand-in): 白い 1x1 の PNG を置き画像として書いて、そのパスを返す。
using System;
using System.IO;
using UnityEngine;

public class ScreenShot {
	public static ScreenShot Instance { get; } = new ScreenShot();
	public void Take(Action<string> callback) {
		string imagePath = Path.Combine(Application.persistentDataPath, "screenshot.png");
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(imagePath, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
		callback(imagePath);
	}
}
