// サウンドの代わり(stand-in): 音は鳴らさず、何を鳴らしたかを出力する。
using UnityEngine;

public class AudioManager {
	public static AudioManager Instance { get; } = new AudioManager();
	public void PlayBgm(string name) { Debug.Log("BGM: " + name); }
	public void PlaySe(string name, float volume) { Debug.Log("SE: " + name + " (" + volume + ")"); }
}
