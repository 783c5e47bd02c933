using System;
using UnityEngine;

public class AppManager : MonoBehaviour {
	public GameObject player;
	public GameObject uiCanvas;
	public GameObject buttons;
	
	public enum STATE {
		NONE,
		NEW,				// 最初に起動
		NEW_WAITING,		// 最初のダイアログ中
		START,				// 次回以降最初に起動
		RESUME,				// 中断から復帰
		NORMAL,				// 通常
		WAITING,			// 通常処理中
		CANT_UPDATE_WAITING,// アップデート禁止中処理中
		WATER_CHANGE, 		// お水を交換
		WATER_CHANGE_END,	// お水交換が終わった
		PICTURE,			// 写真プレビュー画面
		POOL_LV_UP,			// プールのレベルアップ
		DIE,				// 死亡
		RESET				// 初期化
	}
	/// <summary>
	/// Gets or sets the state.
	/// </summary>
	/// <value>The state.</value>
	public STATE state { get; set; }
	/// <summary>
	/// 広告表示インターバルSEC
	/// </summary>
	const float AD_SHOW_INTERVAL_SEC = 45.0f;
	/// <summary>
	/// 日本語です
	/// </summary>
	public bool isLangJa = true;
	/// <summary>
	/// The growth manager.
	/// </summary>
	private GrowManager	growManager;
	/// <summary>
	/// The water manager.
	/// </summary>
	private WaterManager waterManager;
	/// <summary>
	/// The food manager.
	/// </summary>
	private FoodManager foodManager;
	/// <summary>
	/// The player class.
	/// </summary>
	private Player playerClass;
	/// <summary>
	/// The nend ad manager.
	/// </summary>
	private NendAdManager nendAdManager;
	/// <summary>
	/// The save key.
	/// </summary>
	string firstBootFlagSaveKey = "firstBootFlag";
	/// <summary>
	/// Update間隔カウンター
	/// </summary>
	private float updateIntervalCount = 0.0f;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake(){
		//Vsyncをオフにする
		QualitySettings.vSyncCount = 0;
		//FPSを60に
		Application.targetFrameRate = 60;
		//日本語であれば日本語フラグを立てる
		isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);
		//クラスを取得する
		growManager		= FindObjectOfType<GrowManager>();
		waterManager	= FindObjectOfType<WaterManager>();
		foodManager		= FindObjectOfType<FoodManager>();
		playerClass		= FindObjectOfType<Player>();
		nendAdManager	= FindObjectOfType<NendAdManager>();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start(){
		if(PlayerPrefs.GetInt(firstBootFlagSaveKey) != 1){
			// 最初に起動
			PlayerPrefs.SetInt(firstBootFlagSaveKey, 1);
			//最初の起動
			state = STATE.NEW;
		} else {
			//復帰または再起動
			state = STATE.START;
		}
		//BGMをならす
		AudioManager.Instance.PlayBgm("main");
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update(){
		if(state != STATE.NORMAL){
			//ステータスノーマル以外の時はインターバルを0にする
			updateIntervalCount = 0.0f;
		}

		switch(state){
		//最初の起動
		case STATE.NEW:
			//サイズだけ合わせる
			state = STATE.NORMAL;			
			growManager.updatePlayerSizeOnly ();
			growManager.updateDayText();
			waterManager.updateWaterColor ();
			foodManager.updateFoodText ();
			break;

		//復帰
		case STATE.START:
		case STATE.RESUME:
			//通知をリセットする
			Notification.ResetAllLocalNotifications();
			//卵じゃなかったら
			if(FindObjectOfType<Player>().GetPlayerType() != Define.PLAYER_TYPE_EGG) {
				if( waterManager.isAlive () && foodManager.isAlive () ){
					//起動した時だけは大きさを動かしてセリフを表示する
					if(state == STATE.START){
						growManager.updatePlayerSizeAndDispDialog();
					} else {
						growManager.updatePlayerSizeOnly();
					}
					state = STATE.NORMAL;
					growManager.updateDayText();
			        waterManager.updateWaterColor ();
			        foodManager.updateFoodText ();
				} else {
					//天に召されてた時の処理
			        waterManager.updateWaterColor ();
			        foodManager.updateFoodText ();
		        	state = STATE.DIE;
				}
			}
			break;

		//通常
		case STATE.NORMAL:
			//Update間隔カウンターを回す
			updateIntervalCount += Time.deltaTime;
			//出力間隔カウンター規定数を越えたら
			if(updateIntervalCount > AD_SHOW_INTERVAL_SEC){
				//インタースティシャル広告を出力する
				FindObjectOfType<NendAdManager>().ShowInterstitial();
				updateIntervalCount = 0.0f;
			}			
			break;

		case STATE.WATER_CHANGE:
			state = STATE.WAITING;
			waterManager.changeWater();
			break;

		case STATE.WATER_CHANGE_END:
			_showWaterChangeEndDialog();
			state = STATE.NORMAL;
			break;

		//写真
		case STATE.PICTURE:
			state = STATE.WAITING;
			_takePicture();
			break;

		//プールレベルアップ
		case STATE.POOL_LV_UP:
			state = STATE.WAITING;
			_showPoolLvUpDialog();
			break;

		case STATE.DIE:
			uiCanvas.SetActive(false);
			player.SetActive(false);
			//表示を戻しておく
			waterManager.updateWaterColor ();
			foodManager.updateFoodText ();
			state = STATE.CANT_UPDATE_WAITING;		
			_showDieDialog();
			break;

		//リセット
		case STATE.RESET:
			PlayerPrefs.DeleteAll ();
			Application.LoadLevel (Application.loadedLevel);
			break;
		}
	}
	/// <summary>
	/// Show new dialog.
	/// </summary>
	public void ShowNewDialog(){
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		//ペンギンを育ててみよう
		DialogManager.Instance.ShowSubmitDialog((isLangJa ? "あなたの" + Define.DEFAULT_PLAYER_NAME + "を育てましょう": "育成你的" + Define.DEFAULT_PLAYER_NAME + "吧"),
            (isLangJa ? "育て方はとっても簡単です。\n四日に一度は餌をやり、一週間に一度は掃除しましょう。\n" + Define.DEFAULT_PLAYER_NAME + "は毎日少しずつ大きくなります。" : "育成" + Define.DEFAULT_PLAYER_NAME + "非常简单。\n每四天给" + Define.DEFAULT_PLAYER_NAME + "喂一次食，一周清洁一次即可。")
			,delegate(bool result) {
			//次はエサをやってみよう
			DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
			DialogManager.Instance.ShowSubmitDialog((isLangJa ? "さっそく餌をあげてみましょう" : "首先，我们喂食给" + Define.DEFAULT_PLAYER_NAME + "吧") ,
			(isLangJa ? Define.DEFAULT_PLAYER_NAME + "は少しおなかが減っているようです。\n満腹になるまで餌をあげましょう。" : Define.DEFAULT_PLAYER_NAME + "看起来没那么饿了。\n喂饱它吧。"),
			delegate(bool nextresult) {
				return;
			});
			return;
		});

		waterManager.SetWaterClean();
		state = AppManager.STATE.NORMAL;
	}
	/// <summary>
	/// 水交換完了時のダイアログを表示する
	/// </summary>
	private void _showWaterChangeEndDialog(){
		//水交換完了
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog((isLangJa ? "綺麗になりました！" : "完成！"), 	
           (isLangJa ? "一週間に一度は掃除してあげましょう" : "一周清洁一次。")
			,delegate(bool result) {
			//レビューを出さなかったら広告を開く
			if(!_showReviewDialog()){
				nendAdManager.ShowInterstitial();
			}
			return;
		});
	}
	/// <summary>
	/// レビュー誘導ダイアログを表示する
	/// </summary>
	private bool _showReviewDialog(){
		string	reviewFlagName = "reviewFlag" + Define.BUNDLE_VERSION;
		//フラグが立っていたら
		if(PlayerPrefs.GetInt(reviewFlagName) != 0){
			return false;
		}
		//一週間経っていたら
		if(growManager.getDay() < 7){
			return false;
		}
		//ランダムにダイアログを出すことにする
		if(UnityEngine.Random.Range(0, 2) != 0){
			return false;
		}

		//レビューを促す
		DialogManager.Instance.SetLabel(Define.REVIEW_DIALOG_SELECT_TEXT_1, Define.REVIEW_DIALOG_SELECT_TEXT_2, Define.REVIEW_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog(Define.REVIEW_DIALOG_TITLE,
		 Define.REVIEW_DIALOG_BODY,
		delegate(bool result) {
			if(result){
				PlayerPrefs.SetInt(reviewFlagName, 1);
				String releaseUrl =  String.Empty;
				#if UNITY_IOS
					releaseUrl = Define.IOS_STORE_URL;
				#elif UNITY_ANDROID
					releaseUrl = Define.AN_STORE_URL;
				#endif
					Application.OpenURL(releaseUrl);
			}
			return;
		});
		return true;
	}

	/// <summary>
	/// 死んだときの処理
	/// </summary>
	private void _showDieDialog(){
		//ペンギン名取得
		string playerName = playerClass.GetPlayerName ();
		//天国に召されてしまいましたダイアログを表示する
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSubmitDialog((isLangJa ? playerName + "は死んでしまいました……。\n新しい" + Define.DEFAULT_PLAYER_NAME + "を育てましょう。" : "你的" + playerName + "死掉了。\n我们再养一只吧。")
		,delegate(bool result) {
			//ダイアログ表示後はリセットをかける
			state = STATE.RESET;
			return;
		});
	}
	/// <summary>
	/// オンアプリケーションポーズ
	/// </summary>
	/// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
	void OnApplicationPause(bool pauseStatus){
		Debug.Log ("OnApplicationPause:" + pauseStatus);
		//ポーズ呼び出されたらプッシュ通知を登録して終了
		if (pauseStatus) {
			//ローカル通知を登録する
			_registerLocalNotifications();
		}
		//ポーズ状態じゃないときは再開フラグを立てる
		else {
			state = STATE.RESUME;
		}
	}

	private void _takePicture(){
		//ボタンを消す
		buttons.SetActive(false);
		ScreenShot.Instance.Take(delegate(string imagePath) {
			buttons.SetActive(true);

			//ペンギン名取得
			string playerName = FindObjectOfType<Player>().GetPlayerName ();
			string shareText = Define.SHARE_TEXT + "\n" + Define.SHARE_URL_TEXT;
			shareText = shareText.Replace("[p1]", playerName);
			SocialConnector.Share(
				shareText,
				string.Empty,
				imagePath
			);
			state = STATE.NORMAL;
		});
	}

	/// <summary>
	/// プールレベルアップダイアログを表示する
	/// </summary>
	private void _showPoolLvUpDialog(){
		DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
		DialogManager.Instance.ShowSelectDialog((isLangJa ? "もう少し広い場所に移動しますか？" : "你想要移动到更宽敞一些的地方去吗？"),
           isLangJa ? "（移動すると、" + Define.DEFAULT_PLAYER_NAME + "が今までより小さく見えます）" : "(*" + Define.DEFAULT_PLAYER_NAME + "移动会看起来会小些。)",
		delegate(bool result) {
			if(result){
				growManager.incrementPoolLv();
			} else {
				state = STATE.NORMAL;
			}
			return;
		});
	}
	/// <summary>
	/// ローカル通知を登録する
	/// </summary>
	private void _registerLocalNotifications(){
		//ペンギン名取得
		string playerName = playerClass.GetPlayerName ();
		//通知を全部クリアする
		Notification.ResetAllLocalNotifications();

		int notificationIndex = 0;
		//エサ欲しがり通知登録
		double sec = foodManager.getHungryNoticeSeconds();
		if(sec > 0){
           string text = (isLangJa ? playerName + "が餌を欲しがっています。" : playerName + "想要吃东西了。");
			Notification.RegisterLocalNotification(notificationIndex++, 
				sec, 
				text);
		}
		//エサ欲しがりピンチ
		sec = foodManager.getNearDeathHungryNoticeSeconds();
		if(sec > 0){
           string text = (isLangJa ? "急いで餌をあげてください！　" + playerName + "が死んでしまいそうです！" : "快喂食！" + playerName + "快死了！");
			Notification.RegisterLocalNotification(notificationIndex++, 
				sec, 
				text);
		}
		//お水きたなりそう
		sec = waterManager.getHalfWaterQualitySeconds();
		if(sec > 0){
           string text = (isLangJa ? playerName + "が掃除してほしそうにしています。" : playerName + "需要清洁了。");
			Notification.RegisterLocalNotification(notificationIndex++, 
				sec, 
				text);
		}
		//お水きたなりそうピンチ
		sec = waterManager.getNearDeathWaterQualitySeconds();
		if(sec > 0){
           string text = (isLangJa ? "急いで掃除してあげてください！　" + playerName + "が死んでしまいそうです！" : "快清洁！" + playerName + "快死了！");
			Notification.RegisterLocalNotification(notificationIndex++, 
				sec, 
				text);
		}
	}
}
