// 起動(ホストの役目だけ): Unity がロードするシーンを組み立てて LoadLevel 用に登録し、
// 入力されたコマンドを UI のボタン押下、ダイアログの返答、ポーズと再開に変える。
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {
	public static AppManager app;
	public static ButtonManager buttonManager;
	public static Player player;
	public static Text foodText, dayText;
	public static SpriteRenderer water;

	/// <summary>
	/// シーンを組み立てる
	/// </summary>
	public static void Build() {
		// The mouth point is a child placed 0.5 right and 0.2 up from the player; Player.Update
		// subtracts this offset from the food position so that the mouth, not the body centre,
		// ends up on the food.
		GameObject playerObj = new GameObject("Player");
		player = playerObj.AddComponent<Player>();
		GameObject mousePos = new GameObject("mouse_pos");
		mousePos.transform.SetParent(playerObj.transform, false);
		mousePos.transform.localPosition = new Vector3(0.5f, 0.2f, 0f);

		GameObject canvas = new GameObject("Canvas");
		foodText = Child(canvas, "FoodText").AddComponent<Text>();
		dayText = Child(canvas, "DayText").AddComponent<Text>();
		GameObject buttons = Child(canvas, "Buttons");
		buttonManager = buttons.AddComponent<ButtonManager>();
		// The name input panel and the food template are created inactive, so Engine skips their
		// components each frame and FindObjectOfType and GameObject.Find do not return them.
		buttonManager.nameInputPanelPrefab = new GameObject("NameInputPanel");
		buttonManager.nameInputPanelPrefab.SetActive(false);

		FoodManager foodManager = new GameObject("FoodManager").AddComponent<FoodManager>();
		foodManager.foodPrefab = new GameObject("food");
		foodManager.foodPrefab.AddComponent<Food>();
		foodManager.foodPrefab.SetActive(false);
		foodManager.foodText = foodText;
		new GameObject("GrowManager").AddComponent<GrowManager>().dayText = dayText;
		water = new GameObject("Water").AddComponent<SpriteRenderer>();
		new GameObject("WaterManager").AddComponent<WaterManager>().water = water;
		new GameObject("NendAdManager").AddComponent<NendAdManager>();

		// These fields are set inside Build, before Engine.Run sends any Awake or Start, so
		// AppManager already sees them in its first message.
		app = new GameObject("AppManager").AddComponent<AppManager>();
		app.player = playerObj;
		app.uiCanvas = canvas;
		app.buttons = buttons;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// 状態を一行で
	/// </summary>
	public static string Status() {
		// Reads the static fields that Build fills; Application.LoadLevel calls Build again
		// through Engine, which reassigns them, so the status follows the rebuilt scene.
		return "state " + app.state + " | food " + foodText.text + " | day " + dayText.text + " | water " + water.color
			+ " | " + (player.GetPlayerType() == Define.PLAYER_TYPE_EGG ? "egg " : "penguin ") + player.transform.localScale;
	}

	public static void Main() {
		// Stores Build as the scene builder for LoadLevel, then runs one second, which is 60
		// frames of 1/60 s, so the first Awake, Start and Update calls happen before the first
		// status line.
		Engine.LoadScene(Build);
		Engine.Run(1f);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Blank lines are skipped; for "wait 2.5", Run does Math.Round(150) = 150 frames, and
			// the second after the switch adds 60 more.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			switch (words[0]) {
			case "ok":
			case "cancel":
				DialogManager.Instance.Answer(words[0] == "ok");
				break;
			case "pause":
			case "resume":
				Engine.Pause(words[0] == "pause");
				break;
			case "wait":
				Engine.Run(float.Parse(words[1]));
				break;
			default:
				// Any other first word is passed to ButtonManager as a button name.
				buttonManager.OnButtonInput(words[0]);
				break;
			}
			// Every command is followed by 60 frames, so the effects of a button, an answer or a
			// pause show in the printed status.
			Engine.Run(1f);
			Console.WriteLine(Status());
		}
	}
}
