/*
 * Turns UI button presses into AppManager state changes, which AppManager's Update handles on a
 * later frame. Food and name presses act right here instead. Reset sets its state only after the
 * player confirms a dialog.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour {
	/// <summary>
	/// The name input panel prefab.
	/// </summary>
	public GameObject nameInputPanelPrefab;

	/// <summary>
	/// The player.
	/// </summary>
	private Player player;
	/// <summary>
	/// AppManager
	/// </summary>
	private AppManager appManager;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void  Start(){
		appManager = FindObjectOfType<AppManager>();
	}

	/// <summary>
	/// Handles the button input.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	public void OnButtonInput(string buttonName){
		// Any press is dropped unless the state is NORMAL, so a water change, picture, dialog or
		// death can't be started over another.
		if(appManager.state != AppManager.STATE.NORMAL){
			return;
		}

		switch (buttonName)
		{
		case "water":
			appManager.state = AppManager.STATE.WATER_CHANGE;
			break;

		case "picture":
			appManager.state = AppManager.STATE.PICTURE;
			break;

		case "pool":
			appManager.state = AppManager.STATE.POOL_LV_UP;
			break;

		case "food":
			FindObjectOfType<FoodManager>().PostFood();
			break;
	
		case "option":
			break;

		case "reset":
			bool isLangJa = (Application.systemLanguage == SystemLanguage.Japanese);

			DialogManager.Instance.SetLabel(Define.NORMAL_DIALOG_SELECT_TEXT_1, Define.NORMAL_DIALOG_SELECT_TEXT_2, Define.NORMAL_DIALOG_SELECT_TEXT_3);
			DialogManager.Instance.ShowSelectDialog((isLangJa ? "現在の" + Define.DEFAULT_PLAYER_NAME + "とお別れして新しい" + Define.DEFAULT_PLAYER_NAME + "を育てます。本当によろしいですか？" : "你真的要和现在的" + Define.DEFAULT_PLAYER_NAME + "说再见然后再重新养一只吗？"),
			delegate(bool result) {
				//ステート状態を変えてプレイヤーをリセットする
				if(result){
					// AppManager's Update then deletes all PlayerPrefs and reloads the scene.
					appManager.state = AppManager.STATE.RESET;
				}
				return;
			});
			break;
		case "name":
			GameObject nameInputPanel = Instantiate(nameInputPanelPrefab) as GameObject;
			// Passing false keeps the prefab's local layout under the object named Canvas rather
			// than its world position.
			nameInputPanel.transform.SetParent(GameObject.Find("Canvas").transform, false);
			break;
		}

	}
}
