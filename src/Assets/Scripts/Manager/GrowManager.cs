using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// 成長管理クラス
/// </summary>
public class GrowManager : MonoBehaviour {
	/// <summary>
	/// 日数テキスト
	/// </summary>
	public Text dayText;
	/// <summary>
	/// 一日に大きくなる割合
	/// </summary>
	private const float GROW_RATE_PER_DAY = 0.1f;
	/// <summary>
	/// The 誕生日 save key.
	/// </summary>
	string birthDateSaveKey = "birthDate";
	/// <summary>
	/// The pool level save key.
	/// </summary>
	string poolLvSaveKey = "poolLv";
	/// <summary>
	/// AppManager
	/// </summary>
	private AppManager appManager;
	/// <summary>
	/// The player.
	/// </summary>
	private Player player;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
		appManager = FindObjectOfType<AppManager>();
		player = FindObjectOfType<Player>();
	}
	/// <summary>
	/// 生まれてから何日たったか
	/// </summary>
	public int getDay(){
		string birthDateString = PlayerPrefs.GetString(birthDateSaveKey);
		// 無かったら今を誕生日にする
		if(string.IsNullOrEmpty(birthDateString)){
			birthDateString = DateTime.Now.ToBinary().ToString();
			PlayerPrefs.SetString(birthDateSaveKey, birthDateString);
		}
		return (int)(DateTime.Now - DateTime.FromBinary(Convert.ToInt64(birthDateString))).TotalDays;
	}
	/// <summary>
	/// 日数テキストを更新する
	/// </summary>
	public void updateDayText(){
		int day = getDay() + 1;
		dayText.text = (appManager.isLangJa ? day + "日目" : "第" + day + "天");
	}
	/// <summary>
	/// 日数とプールの広さに合わせて大きさだけ更新する
	/// </summary>
	public void updatePlayerSizeOnly(){
		float size = (1.0f + GROW_RATE_PER_DAY * getDay()) / PlayerPrefs.GetInt(poolLvSaveKey, 1);
		player.transform.localScale = new Vector3(size, size, 1.0f);
	}
	/// <summary>
	/// 大きさを更新して、大きくなったダイアログを表示する
	/// </summary>
	public void updatePlayerSizeAndDispDialog(){
		updatePlayerSizeOnly();
		//ペンギン名取得
		string playerName = player.GetPlayerName();
		int day = getDay() + 1;
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog((appManager.isLangJa ? playerName + "が少し大きくなりました" : "你的" + playerName + "长大了一些"),
			(appManager.isLangJa ? "今日で" + day + "日目です。" : "今天是第" + day + "天。"),
			delegate(bool result) {
			return;
		});
	}
	/// <summary>
	/// プールのレベルを上げる
	/// </summary>
	public void incrementPoolLv(){
		PlayerPrefs.SetInt(poolLvSaveKey, PlayerPrefs.GetInt(poolLvSaveKey, 1) + 1);
		updatePlayerSizeOnly();
		appManager.state = AppManager.STATE.NORMAL;
	}
}
