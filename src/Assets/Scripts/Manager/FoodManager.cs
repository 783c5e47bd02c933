using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class FoodManager : MonoBehaviour {
	/// <summary>
	/// The food prefab.
	/// </summary>
	public GameObject foodPrefab;

	public Text foodText; 

	/// <summary>
	/// The food object list.
	/// </summary>
	private	List<GameObject>	foodObjList = new List<GameObject> ();

	/// <summary>
	/// The update interval count.
	/// </summary>
	private float updateIntervalCount = 0.0f;
	private const float UPDATE_INTERVAL_SEC = 1.0f;	
	/// <summary>
	/// AppManager
	/// </summary>
	private AppManager appManager;
	/// <summary>
	/// The 最終食べ物アップデート時間.
	/// </summary>
	string	lastHungryParamUpdateDateSaveKey = "lastHungryParamUpdateDate";
	/// <summary>
	/// The food save key.
	/// </summary>
	string	hungryParamSaveKey = "hungryParam";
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
	/// Update is called once per frame.
	/// </summary>
	void Update () {
		//Update間隔カウンターを回す
		updateIntervalCount += Time.deltaTime;
		
		//出力間隔カウンター規定数を越えたら
		if(updateIntervalCount > UPDATE_INTERVAL_SEC){
			if(	appManager.state == AppManager.STATE.CANT_UPDATE_WAITING ||
				appManager.state == AppManager.STATE.DIE ||
				appManager.state == AppManager.STATE.RESET ){
				return;
			}
			updateIntervalCount = 0.0f;
			_updateFoodText();
		}
	}
	/// <summary>
	/// Determines whether this instance is alive.
	/// </summary>
	/// <returns><c>true</c> if this instance is alive; otherwise, <c>false</c>.</returns>
	public bool isAlive(){
		return _getHungryParam() > 0;
	}
	/// <summary>
	/// Updates the food text.
	/// </summary>
	public void updateFoodText(){
		_updateFoodText();
	}
	/// <summary>
	/// Updates the food text.
	/// </summary>
	private void _updateFoodText(){
		int hungry = _getHungryParam();
		foodText.text = hungry.ToString() + "%";

		if(hungry <= 0){
			appManager.state = AppManager.STATE.DIE;
		}
	}
	/// <summary>
	/// 食べ物を投げる
	/// </summary>
	public	void PostFood(){
		Vector2 foodVector = new Vector2(UnityEngine.Random.Range(-3.0f, 3.0f), 6.0f);
		GameObject food = Instantiate(foodPrefab, foodVector, transform.rotation) as GameObject;
		iTween.MoveTo(food, iTween.Hash("y", UnityEngine.Random.Range(-2.5f, 2.0f), "easeType", "easeOutBounce", "speed", 7f));
		AudioManager.Instance.PlaySe("jump12", 0.7f);
		food.name = "food";
		food.transform.localScale = player.transform.localScale;
		//食べ物形式リストに登録する
		AddCurrentFood (food);
	}
	/// <summary>
	/// Adds the current food.
	/// </summary>
	/// <param name="foodObj">Food object.</param>
	private void AddCurrentFood(GameObject foodObj){
		foodObjList.Add (foodObj);
	}
	/// <summary>
	/// Minuses the current food.
	/// </summary>
	public	void MinusCurrentFood(GameObject foodObj){
		foodObjList.Remove (foodObj);
	}
	/// <summary>
	/// エサが存在するか否か
	/// </summary>
	/// <returns><c>true</c>, if food exists, <c>false</c> otherwise.</returns>
	public	bool IsFoodExist(){
		return foodObjList.Count > 0;
	}
	public List<GameObject> GetFoodObjList(){
		return foodObjList;
	}
	/// <summary>
	/// ごはんを食べたときの処理
	/// </summary>
    public void EatFood()
    {
        int hungry = _getHungryParam();
        hungry += 10;
        _setSavedHungryParam(hungry);
        _updateFoodText();
        FindObjectOfType<Player>().FoodEatEnd();
    }

    /// <summary>
    /// 餓死までのSECを返す
    /// </summary>
    private double _getDeathHungrySeconds()
    {
        return 43200.0*8.0;
    }
    /// <summary>
    /// 腹ペコゲージを保存してあるパーセンテージ通りに戻す
    /// </summary>
    private int _getSavedHungryParam()
    {
        return PlayerPrefs.GetInt(hungryParamSaveKey, 70);
    }


    /// <summary>
    /// 最終食事更新日を更新する
    /// </summary>
    private void _updateLastHungryParamUpdateDateString()
    {
        DateTime now = DateTime.Now;
        PlayerPrefs.SetString(lastHungryParamUpdateDateSaveKey, now.ToBinary().ToString());
    }
    /// <summary>
    /// 前回腹ぺこパラメータ更新時からゲーム内秒数で何秒経過しているか
    /// </summary>
    private double _getPassedSecFromLastHungryParamUpdateDate()
    {
        DateTime now = DateTime.Now;
        string lastHungryParamUpdateDateString = _getLastHungryParamUpdateDateString();
        DateTime lastHungryParamUpdateDate = DateTime.FromBinary(Convert.ToInt64(lastHungryParamUpdateDateString));
        return  (now -lastHungryParamUpdateDate).TotalSeconds;
    }
    /// <summary>
    /// 最終お腹減るパラメータ更新日を取得する
    /// </summary>
    private string _getLastHungryParamUpdateDateString()
    {
        string result = PlayerPrefs.GetString(lastHungryParamUpdateDateSaveKey);

        // 無かったら現在の時間で更新する
        if (string.IsNullOrEmpty(result))
        {
            _updateLastHungryParamUpdateDateString();
            return _getLastHungryParamUpdateDateString();
        }
        return result;
    }
		
	/// <summary>
	/// 腹ぺこパラメータをセットする
	/// <param name="num">Number.</param>
	/// </summary>
	private void _setSavedHungryParam(int num){
		num = Mathf.Clamp(num, 0, 100);
		PlayerPrefs.SetInt(hungryParamSaveKey, num);
		_updateLastHungryParamUpdateDateString();
	}
	/// <summary>
	/// お腹ぺこ時間を今の時間から割り割り出す
	/// </summary>
	private int _getHungryParam(){
		//経過時間を計算する
		double passedSec = _getPassedSecFromLastHungryParamUpdateDate();
		int hungryParam = _getSavedHungryParam();
		int hungry = hungryParam - (int)((passedSec/_getDeathHungrySeconds())*100.0);
		hungry = Mathf.Max(hungry, 0);
		//値が変わっていたら保存する
		if(hungry != hungryParam){
			_setSavedHungryParam(hungry);
		}
		return hungry;
	}
	/// <summary>
	/// エサが空きそうな時間を返す
	/// </summary>
	/// <returns>The hungry notice seconds.</returns>
	public	double	getHungryNoticeSeconds(){
		int hungryParam = _getHungryParam();
		int hungryRemain = hungryParam - 50;
		return (_getDeathHungrySeconds() / 100.0) * hungryRemain;
	}
	public	double	getNearDeathHungryNoticeSeconds(){
		int hungryParam = _getHungryParam();
		int hungryRemain = hungryParam - 10;
		return (_getDeathHungrySeconds() / 100.0) * hungryRemain;
	}
	/// <summary>
	/// 腹ぺこ時間をリセットする
	/// </summary>
	public void reset(){
		_setSavedHungryParam(100);
	}
}
