// ゲームの仕事ごとのテスト: 例(example)のシーンを組み立てて、スタンドインのプレイヤーループでフレームを回し、
// ButtonManager.OnButtonInput でボタンを押す。時間は保存された日付をずらして進める。
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	const string Clean = "RGBA(0.40, 0.80, 1.00, 1.00)";
	readonly StringWriter output = new StringWriter();
	static DialogManager Dialog => DialogManager.Instance;

	static GameTests() {
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
	}

	/// <summary>保存データ(無ければ空)で起動して 1 秒回す</summary>
	void Start(params (string key, object value)[] saved) {
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString());
		DialogManager.Instance = new DialogManager();
		UnityEngine.Random.InitState(0);
		Console.SetOut(output);
		foreach (var (key, value) in saved) {
			if (value is int number) PlayerPrefs.SetInt(key, number); else PlayerPrefs.SetString(key, (string)value);
		}
		Engine.LoadScene(Scene.Build);
		Engine.Run(1f);
	}

	/// <summary>かえったペンギンのセーブで起動して、大きくなったダイアログを閉じる</summary>
	void Hatched(params (string key, object value)[] saved) {
		Start([.. Penguin, .. saved]);
		Dialog.Answer(true);
	}
	static readonly (string key, object value)[] Penguin = { ("firstBootFlag", 1), ("playerType", 1) };

	static string DaysAgo(double days) => DateTime.Now.AddDays(-days).ToBinary().ToString();
	static void Press(string buttonName) => Scene.buttonManager.OnButtonInput(buttonName);

	[Fact]
	public void FirstStartShowsAnEggInCleanWater() {
		Start();
		Assert.Contains("BGM: main", output.ToString());
		Assert.Equal("state NORMAL | food 70% | day 1日目 | water " + Clean + " | egg (1.00, 1.00, 1.00)", Scene.Status());
	}

	[Fact]
	public void EggHatchesWithTheFirstRaiseDialogs() {
		Start(("waterParam", 40));
		Engine.Run(3f);
		Assert.StartsWith("あなたのペンギンを育てましょう", Dialog.openText);
		Dialog.Answer(true);
		Assert.StartsWith("さっそく餌をあげてみましょう", Dialog.openText);
		Dialog.Answer(true);
		Assert.Null(Dialog.openText);
		Assert.Equal("state NORMAL | food 70% | day 1日目 | water " + Clean + " | penguin (1.00, 1.00, 1.00)", Scene.Status());
	}

	[Fact]
	public void LaterStartGrowsThePenguinForItsDay() {
		Start([.. Penguin, ("birthDate", DaysAgo(3))]);
		Assert.Equal("ペンギンが少し大きくなりました\n今日で4日目です。", Dialog.openText);
		Assert.Equal("state NORMAL | food 70% | day 4日目 | water " + Clean + " | penguin (1.30, 1.30, 1.00)", Scene.Status());
	}

	[Theory]
	[InlineData("lastHungryParamUpdateDate", 3.0)]
	[InlineData("lastWaterParamUpdateDate", 7.0)]
	public void LaterStartAfterDeathShowsTheDieDialogThenResets(string dateKey, double days) {
		Start([.. Penguin, (dateKey, DaysAgo(days))]);
		Assert.Equal("ペンギンは死んでしまいました……。\n新しいペンギンを育てましょう。", Dialog.openText);
		Assert.False(Scene.app.uiCanvas.activeSelf || Scene.app.player.activeSelf);
		Dialog.Answer(true);
		Engine.Run(1f);
		Assert.Equal("state NORMAL | food 70% | day 1日目 | water " + Clean + " | egg (1.00, 1.00, 1.00)", Scene.Status());
	}

	[Theory]
	[InlineData(70, 2, "90%")]
	[InlineData(95, 1, "100%")]
	public void FoodIsEatenOneAfterAnotherUpToFull(int hunger, int foods, string foodText) {
		Hatched(("hungryParam", hunger));
		for (int i = 0; i < foods; i++) Press("food");
		Engine.Run(6f);
		Assert.Contains("SE: jump12", output.ToString());
		Assert.Equal(foodText, Scene.foodText.text);
	}

	[Fact]
	public void CleaningTheWaterMakesItClean() {
		Hatched(("waterParam", 40));
		Press("water");
		Assert.Equal(AppManager.STATE.WATER_CHANGE, Scene.app.state);
		Engine.Run(1f);
		Assert.StartsWith("綺麗になりました！", Dialog.openText);
		Assert.StartsWith("state NORMAL | food 70% | day 1日目 | water " + Clean, Scene.Status());
	}

	[Theory]
	[InlineData(7, 0, 1, true)]
	[InlineData(6, 0, 1, false)]
	[InlineData(7, 1, 1, false)]
	[InlineData(7, 0, 0, false)]
	public void ReviewDialogNeedsAWeekNoReviewYetAndHalfLuck(int days, int reviewed, int seed, bool review) {
		Hatched(("birthDate", DaysAgo(days)), ("reviewFlag" + Define.BUNDLE_VERSION, reviewed));
		Press("water");
		Engine.Run(1f);
		UnityEngine.Random.InitState(seed);
		Dialog.Answer(true);
		Assert.Equal(review, Dialog.openText == Define.REVIEW_DIALOG_TITLE + "\n" + Define.REVIEW_DIALOG_BODY);
		Assert.Equal(!review, output.ToString().Contains("AD: interstitial shown"));
		Dialog.Answer(true);
		Assert.Equal(review ? 1 : reviewed, PlayerPrefs.GetInt("reviewFlag" + Define.BUNDLE_VERSION));
		Assert.Equal(review, output.ToString().Contains("OPEN URL: " + Define.AN_STORE_URL));
	}

	[Fact]
	public void PictureIsSharedWithTheNameAndStoreAddresses() {
		Hatched();
		Press("picture");
		Engine.Run(1f);
		string imagePath = Path.Combine(Application.persistentDataPath, "screenshot.png");
		Assert.Contains("SHARE: うちのペンギンがここまで大きくなりました。\n" + Define.SHARE_URL_TEXT + "  " + imagePath, output.ToString());
		Assert.True(File.Exists(imagePath) && Scene.app.buttons.activeSelf);
		Assert.Equal(AppManager.STATE.NORMAL, Scene.app.state);
	}

	[Fact]
	public void BiggerPoolMakesThePenguinLookSmallerOnlyWhenConfirmed() {
		Hatched();
		Press("pool");
		Engine.Run(1f);
		Dialog.Answer(false);
		Engine.Run(1f);
		Assert.EndsWith("penguin (1.00, 1.00, 1.00)", Scene.Status());
		Press("pool");
		Engine.Run(1f);
		Dialog.Answer(true);
		Engine.Run(1f);
		Assert.StartsWith("state NORMAL", Scene.Status());
		Assert.EndsWith("penguin (0.50, 0.50, 1.00)", Scene.Status());
	}

	[Fact]
	public void ResetStartsANewEggOnlyWhenConfirmed() {
		Hatched(("hungryParam", 90));
		Press("reset");
		Dialog.Answer(false);
		Engine.Run(1f);
		Assert.Equal("state NORMAL | food 90% | day 1日目 | water " + Clean + " | penguin (1.00, 1.00, 1.00)", Scene.Status());
		Press("reset");
		Dialog.Answer(true);
		Engine.Run(1f);
		Assert.Equal("state NORMAL | food 70% | day 1日目 | water " + Clean + " | egg (1.00, 1.00, 1.00)", Scene.Status());
	}

	[Fact]
	public void NamePanelIsPlacedUnderTheCanvas() {
		Hatched();
		Press("name");
		Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("NameInputPanel(Clone)").transform.parent);
	}

	[Fact]
	public void OptionDoesNothing() {
		Hatched();
		string before = Scene.Status();
		Press("option");
		Engine.Run(1f);
		Assert.Equal(before, Scene.Status());
		Assert.Null(Dialog.openText);
	}

	[Fact]
	public void HungerFallsWithRealTimeUntilThePenguinDies() {
		Hatched();
		PlayerPrefs.SetString("lastHungryParamUpdateDate", DaysAgo(1));
		Engine.Run(2f);
		Assert.Equal("45%", Scene.foodText.text);
		PlayerPrefs.SetString("lastHungryParamUpdateDate", DaysAgo(2));
		Engine.Run(2f);
		Assert.Equal("0%", Scene.foodText.text);
		Assert.StartsWith("ペンギンは死んでしまいました", Dialog.openText);
		Assert.False(Scene.app.uiCanvas.activeSelf || Scene.app.player.activeSelf);
	}

	[Fact]
	public void WaterGetsDirtyWithRealTimeUntilThePenguinDies() {
		Hatched();
		PlayerPrefs.SetString("lastWaterParamUpdateDate", DaysAgo(3.5));
		Engine.Run(2f);
		Assert.Equal("RGBA(0.43, 0.60, 0.60, 1.00)", Scene.water.color.ToString());
		PlayerPrefs.SetString("lastWaterParamUpdateDate", DaysAgo(4));
		Engine.Run(2f);
		Assert.StartsWith("ペンギンは死んでしまいました", Dialog.openText);
		Assert.Equal(AppManager.STATE.CANT_UPDATE_WAITING, Scene.app.state);
	}

	[Fact]
	public void InterstitialAdEveryFortyFiveSeconds() {
		Hatched();
		Engine.Run(46f);
		Assert.Equal(2, output.ToString().Split("AD: interstitial shown").Length);
	}

	[Theory]
	[InlineData(70, 4, "0: 69120s: ペンギンが餌を欲しがっています。")]
	[InlineData(40, 3, "0: 103680s: 急いで餌をあげてください！　ペンギンが死んでしまいそうです！")]
	public void PauseRegistersTheNoticesStillAheadAndResumeGoesOn(int hunger, int count, string first) {
		Hatched(("hungryParam", hunger));
		Engine.Pause(true);
		Assert.Equal(count, Notification.registered.Count);
		Assert.Equal(first, Notification.registered[0]);
		Assert.EndsWith("544320s: 急いで掃除してあげてください！　ペンギンが死んでしまいそうです！", Notification.registered[count - 1]);
		Engine.Pause(false);
		Assert.Equal(AppManager.STATE.RESUME, Scene.app.state);
		Engine.Run(1f);
		Assert.Equal(AppManager.STATE.NORMAL, Scene.app.state);
	}

	[Fact]
	public void ButtonsDoNothingOutsideNormal() {
		Hatched();
		Press("pool");
		Engine.Run(1f);
		Press("water");
		Press("food");
		Press("reset");
		Assert.Equal(AppManager.STATE.WAITING, Scene.app.state);
		Assert.DoesNotContain("SE: jump12", output.ToString());
		Assert.StartsWith("もう少し広い場所に移動しますか？", Dialog.openText);
	}

	[Fact]
	public void TextsAreChineseOutsideJapanese() {
		Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
		try {
			Start();
			Assert.Equal("第1天", Scene.dayText.text);
		} finally {
			Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		}
	}
}
