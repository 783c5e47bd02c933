using UnityEngine;

/// <summary>
/// プレイヤー(ペンギン)クラス
/// </summary>
public class Player : MonoBehaviour {
	/// <summary>
	/// 卵がかえるまでのSEC
	/// </summary>
	private const float HATCH_SEC = 3.0f;
	/// <summary>
	/// 泳ぐ速さ
	/// </summary>
	private const float SWIM_SPEED = 3.0f;
	/// <summary>
	/// The player type save key.
	/// </summary>
	string playerTypeSaveKey = "playerType";
	/// <summary>
	/// The player name save key.
	/// </summary>
	string playerNameSaveKey = "playerName";
	/// <summary>
	/// 卵がかえるまでのカウンター
	/// </summary>
	private float updateIntervalCount = 0.0f;
	/// <summary>
	/// AppManager
	/// </summary>
	private AppManager appManager;
	/// <summary>
	/// The food manager.
	/// </summary>
	private FoodManager foodManager;
	/// <summary>
	/// 口の位置
	/// </summary>
	private GameObject mousePosObj;
	/// <summary>
	/// 追いかけているエサ
	/// </summary>
	private GameObject targetFood;

	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
		appManager = FindObjectOfType<AppManager>();
		foodManager = FindObjectOfType<FoodManager>();
		mousePosObj = GameObject.Find("mouse_pos");
	}

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
		//卵は少したつとかえる
		if(GetPlayerType() == Define.PLAYER_TYPE_EGG){
			updateIntervalCount += Time.deltaTime;
			if(updateIntervalCount > HATCH_SEC){
				PlayerPrefs.SetInt(playerTypeSaveKey, Define.PLAYER_TYPE_PENGUIN);
				appManager.ShowNewDialog();
			}
			return;
		}
		//エサがあったら一つ目を追いかける
		if(targetFood == null && foodManager.IsFoodExist()){
			targetFood = foodManager.GetFoodObjList()[0];
		}
		if(targetFood != null){
			//口がエサに届くところまで泳ぐ
			Vector3 target = targetFood.transform.position - (mousePosObj.transform.position - transform.position);
			transform.position = Vector3.MoveTowards(transform.position, target, SWIM_SPEED * Time.deltaTime);
		}
	}
	/// <summary>
	/// プレイヤーの種類を取得する(かえるまでは卵)
	/// </summary>
	public int GetPlayerType(){
		return PlayerPrefs.GetInt(playerTypeSaveKey, Define.PLAYER_TYPE_EGG);
	}
	/// <summary>
	/// ペンギン名を取得する
	/// </summary>
	public string GetPlayerName(){
		return PlayerPrefs.GetString(playerNameSaveKey, Define.DEFAULT_PLAYER_NAME);
	}
	/// <summary>
	/// エサを食べ終わったら次のエサを追いかける
	/// </summary>
	public void FoodEatEnd(){
		targetFood = null;
	}
}
