// nend 広告の代わり(stand-in): 広告サービスは使えないので、広告を出したことを出力するだけ。
using UnityEngine;

public class NendAdManager : MonoBehaviour {
	public void ShowInterstitial() { Debug.Log("AD: interstitial shown"); }
}
