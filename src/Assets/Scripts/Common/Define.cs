using UnityEngine;

/// <summary>
/// 定義クラス
/// </summary>
public class Define : MonoBehaviour
{
	///////////////////////////////
	//	定数系
	///////////////////////////////
	/// <summary>
	/// バージョン
	/// </summary>
	public static string BUNDLE_VERSION = "1.0";
	/// <summary>
	/// プレイヤーの種類: 卵
	/// </summary>
	public static int PLAYER_TYPE_EGG = 0;
	/// <summary>
	/// プレイヤーの種類: かえったペンギン
	/// </summary>
	public static int PLAYER_TYPE_PENGUIN = 1;
	//
	//	ストアURL
	//
	/// <summary>
	/// The iOS store ID.
	/// </summary>
	public static string IOS_STORE_ID = "YOUR_IOS_APP_ID";
	/// <summary>
	/// The iOS store URL.
	/// </summary>
	public static string IOS_STORE_URL = (Application.systemLanguage == SystemLanguage.Japanese) ? "https://itunes.apple.com/jp/app/id" + IOS_STORE_ID  : "https://itunes.apple.com/app/id" + IOS_STORE_ID ;
	/// <summary>
	/// The Android store URL.
	/// </summary>
	public static string AN_STORE_URL = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID";

	//
	//共有文言
	//
	/// <summary>
	/// The default player name.
	/// </summary>
	public static string DEFAULT_PLAYER_NAME = (Application.systemLanguage == SystemLanguage.Japanese) ? "ペンギン": "企鹅";
	/// <summary>
	/// The app title.
	/// </summary>
	public static string APP_TITLE = (Application.systemLanguage == SystemLanguage.Japanese) ? "癒しのペンギン育成": "治愈系养成——企鹅";
	/// <summary>
	/// The share text.
	/// </summary>
	public static string SHARE_TEXT = (Application.systemLanguage == SystemLanguage.Japanese)? "うちの[p1]がここまで大きくなりました。": "快来看我的[p1]";
	/// <summary>
	/// The share URL text.
	/// </summary>
	public static string SHARE_URL_TEXT = "[iPhone] " +  IOS_STORE_URL + "\n[Android] " + AN_STORE_URL;


	//
	// レビュー
	//
	public static string REVIEW_DIALOG_TITLE = (Application.systemLanguage == SystemLanguage.Japanese) ? "遊んでくれてありがとうございます！": "感谢你的支持！";
	/// <summary>
	/// These strings are chosen once, when Define's statics first initialize. A later change of
	/// system language is not picked up, and any language other than Japanese gets the Chinese
	/// text.
	/// </summary>
	public static string REVIEW_DIALOG_BODY = (Application.systemLanguage == SystemLanguage.Japanese) ? "もしこのアプリを気に入ったら、レビューを書いて応援していただけませんか？\n1分で終わります！": "如果你喜欢这个游戏，请给我们评分。\n\n一分钟即可完成评分。";
	/// <summary>
	/// These are the three labels passed to SetLabel before the review select dialog, so keep them
	/// in the order SetLabel expects its buttons.
	/// </summary>
	public static string REVIEW_DIALOG_SELECT_TEXT_1 = (Application.systemLanguage == SystemLanguage.Japanese) ? "OK": "现在评分";
	public static string REVIEW_DIALOG_SELECT_TEXT_2 = (Application.systemLanguage == SystemLanguage.Japanese) ? "あとで" : "稍后再说";
	public static string REVIEW_DIALOG_SELECT_TEXT_3 = (Application.systemLanguage == SystemLanguage.Japanese) ? "閉じる" : "关闭";

	//	通常ダイアログ選択
	public static string	NORMAL_DIALOG_SELECT_TEXT_1 = (Application.systemLanguage == SystemLanguage.Japanese) ? "OK": "OK";
	/// <summary>
	/// The normal dialog labels are shared by every submit and select dialog in AppManager and
	/// ButtonManager, so a change here affects all of them.
	/// </summary>
	public static string	NORMAL_DIALOG_SELECT_TEXT_2 = (Application.systemLanguage == SystemLanguage.Japanese) ? "キャンセル" : "取消";
	public static string	NORMAL_DIALOG_SELECT_TEXT_3 = (Application.systemLanguage == SystemLanguage.Japanese) ? "閉じる" : "关闭";
}
