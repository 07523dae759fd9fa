// The example host: it does the Unity engine's part for the scripts and no more. It builds the
// Map and GameBbl scenes as their scene files would (objects, components, inspector wiring, blank
// placeholder sprites), runs frames through Engine.Frame(), feeds the pointer and delivers
// clicks to active, interactable buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using BubbleShooter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
	GameObject scene;

	/// <summary>
	/// Settings: mlc=, cur=, giftlvl= (saved values), type= (game type), max= (last level),
	/// iap=off, and won (arrived from a won level).
	/// </summary>
	public Host(params string[] settings)
	{
		// A new start of the program: no objects, no saved values, no level played yet.
		Engine.Reset();
		StartGamePanel.LastLevelPlayed = 0;
		OverRideEvents.instance = null;
		SceneManager.sceneLoader = Load;

		// The objects that outlive every scene, made once.
		GameObject game = new GameObject("Game");
		game.SetActive(false);
		ProjectSelector project = game.AddComponent<ProjectSelector>();
		project.MaxLevels = 300;
		AnalyticsHandler analytics = game.AddComponent<AnalyticsHandler>();
		analytics.IAPActive = true;
		game.AddComponent<AudioSource>();
		game.AddComponent<Audio>().Sounds = new[] { new AudioClip { name = "Click" } };
		game.AddComponent<ContactUsHandler>();
		game.AddComponent<ReferanceHandler>().Coin = Blank();
		game.AddComponent<BubbleShooterOverrideEvents>();
		foreach (string setting in settings)
		{
			string[] pair = setting.Split('=');
			if (pair[0] == "won")
				MapPositioner.ArrivedFromLevelWon = true;
			else if (pair[0] == "type")
				project.CurrentGameType = Enum.Parse<ProjectSelector.GameType>(pair[1]);
			else if (pair[0] == "max")
				project.MaxLevels = int.Parse(pair[1]);
			else if (pair[0] == "iap")
				analytics.IAPActive = pair[1] != "off";
			else
				PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		UnityEngine.Object.DontDestroyOnLoad(game);
		game.SetActive(true);
		Load("Map");
		Frames(2);
	}

	/// <summary>
	/// drag PIXELS (up when positive), click NAME (a button, or "level N"), wait FRAMES,
	/// describe NAME.
	/// </summary>
	public void Run(string action)
	{
		string[] words = action.Split(' ', 2);
		if (words[0] == "drag")
			Drag(float.Parse(words[1]));
		else if (words[0] == "click")
			Click(words[1]);
		else if (words[0] == "wait")
			Frames(int.Parse(words[1]));
		else if (words[0] == "describe")
			Console.WriteLine(BubbleDescriptions.GetDiscription(words[1]));
		else
			Console.WriteLine("actions: drag PIXELS, click NAME, wait FRAMES, describe NAME");
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Presses mid-screen, moves over ten frames, releases, then lets the map coast.
	/// </summary>
	public void Drag(float pixels)
	{
		Input.mousePosition = new Vector3(540, 960, 0);
		Input.mouseHeld = true;
		Frames(1);
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(540, 960 + pixels * i / 10, 0);
			Frames(1);
		}
		Input.mouseHeld = false;
		Frames(60);
	}

	/// <summary>
	/// Clicks the first active button of that name, if it is interactable, then runs 1.5 s.
	/// </summary>
	public void Click(string name)
	{
		Button button = Find<Button>().FirstOrDefault(b => b.gameObject.activeInHierarchy && (b.gameObject.name == name
			|| b.GetComponent<LevelButton>() != null && "level " + b.GetComponent<LevelButton>().LevelId == name));
		if (button == null || !button.interactable)
			Console.WriteLine("nothing to click: " + name);
		else
			button.onClick();
		Frames(90);
	}

	void Load(string sceneName)
	{
		Console.WriteLine("LoadScene " + sceneName);
		scene = new GameObject(sceneName);
		scene.SetActive(false);
		Make("Main Camera", scene.transform, 0, 0, 0, 0).AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
		RectTransform canvas = (RectTransform)Make("Canvas", scene.transform, 0, 0, 1080, 1920).transform;
		// A pixel of the canvas is a pixel of the 1080 x 1920 screen the camera sees.
		canvas.localScale = new Vector3(10 / 1920f, 10 / 1920f, 1);
		if (sceneName == "Map")
			BuildMap(canvas);
		else
			BuildGame(canvas);
		scene.SetActive(true);
	}

	void BuildMap(RectTransform canvas)
	{
		RectTransform mapsParent = (RectTransform)Make("MapsParent", canvas, 0, 0, 1080, 1920).transform;
		RectTransform[] tiles = new RectTransform[3];
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i] = (RectTransform)Make("Tile", mapsParent, 0, 0, 1080, 1920).transform;
			tiles[i].gameObject.AddComponent<Image>().sprite = Blank();
		}
		GameObject comingSoon = Hidden(Make("More coming soon", mapsParent, 0, 0, 600, 200));
		MapGift gift = Make("Gift", mapsParent, 0, 0, 150, 150).AddComponent<MapGift>();
		gift.gameObject.AddComponent<Button>().onClick = gift.OnGiftClick;
		gift.Coin = gift.ColorBrush = gift.Hammer = gift.Wand = Blank();
		gift.Finger = Hidden(Make("Finger", mapsParent, 0, 0, 100, 100));
		Transform lowestPosition = Make("LowestPosition", canvas, 0, -960, 0, 0).transform;
		Transform sky = Make("Clouds", canvas, 0, 700, 1080, 400).transform;
		for (int i = 0; i < 2; i++)
		{
			GameObject cloud = Make("Cloud", sky, 300 - 600 * i, 100 * i, 300, 150);
			cloud.AddComponent<Image>().sprite = Blank();
			cloud.AddComponent<FloatingCloud>();
		}
		Common common = Make("Common", canvas, 0, 900, 200, 80).AddComponent<Common>();
		common.CurrencyText = Make("Coins", common.transform, 0, 0, 200, 80).AddComponent<Text>();
		AddButton("Shop", canvas, common.OnClickOpenShop);
		AddButton("Privacy", canvas, common.PrivacyPolicyOnClick);

		Transform panels = Make("Panels", canvas, 0, 0, 1080, 1920).transform;
		panels.gameObject.AddComponent<MangeStartChildren>();
		StartGamePanel start = Panel<StartGamePanel>("StartGamePanel", panels);
		start.LevelText = Make("Level", start.transform, 0, 200, 400, 100).AddComponent<Text>();
		AddButton("Play", start.transform, start.OnClickPlay);
		AddButton("Close", start.transform, start.OnClickClosePanel);
		GiftPanel giftPanel = Panel<GiftPanel>("GiftPanel", panels);
		giftPanel.ItemDescription = Make("Description", giftPanel.transform, 0, 200, 600, 100).AddComponent<Text>();
		giftPanel.ItemImage = Make("Image", giftPanel.transform, 0, 0, 200, 200).AddComponent<Image>();
		AddButton("Close", giftPanel.transform, giftPanel.OnClickClosePanel);
		IAPPanel shop = Shop(panels);
		Hidden(Make("CrossPromotionAd", panels, 0, 0, 1080, 1920)).AddComponent<CrossPromotionAd>();

		PanelController panelController = scene.AddComponent<PanelController>();
		panelController.IAPShop = shop;
		panelController.GiftPanel = giftPanel;
		MapDrag drag = scene.AddComponent<MapDrag>();
		drag.MapParent = mapsParent;
		drag.MoreComingSoon = comingSoon;
		drag.refMapTileRect = tiles[0];
		drag.refCanvasRect = canvas;
		MapPositioner positioner = scene.AddComponent<MapPositioner>();
		positioner.MapsParent = mapsParent;
		positioner.MapsRects = tiles;
		positioner.LowestPosition = (RectTransform)lowestPosition;
		positioner.PathColorRefarance = Blank();
		positioner.Gift = gift;
		positioner.LevelButtonPrefab = LevelButtonPrefab();
	}

	static GameObject LevelButtonPrefab()
	{
		GameObject prefab = new GameObject("Level");
		prefab.SetActive(false);
		((RectTransform)prefab.transform).sizeDelta = new Vector2(120, 120);
		LevelButton level = prefab.AddComponent<LevelButton>();
		prefab.AddComponent<Image>().sprite = Blank();
		prefab.AddComponent<Button>().onClick = level.OnLevelClick;
		level.LevelText = Make("Number", prefab.transform, 0, 0, 120, 120).AddComponent<Text>();
		level.Lock = Hidden(Make("Lock", prefab.transform, 0, 0, 120, 120));
		level.Finger = Hidden(Make("Finger", prefab.transform, 0, 100, 100, 100));
		return prefab;
	}

	void BuildGame(RectTransform canvas)
	{
		GameHandler gameHandler = scene.AddComponent<GameHandler>();
		gameHandler.Moves = 25;
		gameHandler.StarScores = new[] { 1000, 3000, 6000 };
		scene.AddComponent<PlayerHandler>();

		Transform panels = Make("Panels", canvas, 0, 0, 1080, 1920).transform;
		panels.gameObject.AddComponent<MangeStartChildren>();
		BuyBoostPanel buyBoost = Panel<BuyBoostPanel>("BuyBoostPanel", panels);
		buyBoost.BoostName = Make("Name", buyBoost.transform, 0, 300, 600, 100).AddComponent<Text>();
		buyBoost.BoostPrice = Make("Price", buyBoost.transform, 0, 200, 400, 100).AddComponent<Text>();
		buyBoost.BoostImage = Make("Image", buyBoost.transform, 0, 0, 200, 200).AddComponent<Image>();
		AddButton("Buy", buyBoost.transform, buyBoost.OnClickBuy);
		AddButton("Close", buyBoost.transform, buyBoost.OnClickClose);
		BuyUpgradePanel buyUpgrade = Panel<BuyUpgradePanel>("BuyUpgradePanel", panels);
		Make("Text - Price", buyUpgrade.transform, 0, 200, 400, 100).AddComponent<Text>();
		AddButton("Buy", buyUpgrade.transform, buyUpgrade.BuyOnClick);
		AddButton("Close", buyUpgrade.transform, buyUpgrade.OnClickClose);
		IAPPanel shop = Shop(panels);
		GameCurrencyPanel coins = Hidden(Make("Coins", canvas, 0, 900, 200, 80)).AddComponent<GameCurrencyPanel>();
		coins.Amount = Make("Amount", coins.transform, 0, 0, 200, 80).AddComponent<Text>();

		string[] boosts = { "Super Ball", "Bomb Ball" };
		for (int i = 0; i < boosts.Length; i++)
		{
			BoostGui boost = AddButton(boosts[i], canvas, null).gameObject.AddComponent<BoostGui>();
			boost.GetComponent<Button>().onClick = boost.BoostOnClick;
			boost.BoostName = boosts[i];
			boost.Fill = Make("Fill", boost.transform, 0, 0, 120, 120).AddComponent<Image>();
			boost.Fill.sprite = Blank();
			boost.Fill.fillAmount = 0;
		}
		buyUpgrade.PlusIcon = Make("Plus", AddButton("Super Aim", canvas, buyUpgrade.ShowOnClick).transform, 40, 40, 40, 40);

		PanelController panelController = scene.AddComponent<PanelController>();
		panelController.IAPShop = shop;
		panelController.GameCurrencyPanel = coins;
	}

	static IAPPanel Shop(Transform panels)
	{
		IAPPanel shop = Panel<IAPPanel>("Shop", panels);
		AddButton("Close", shop.transform, shop.OnClickClosePanel);
		return shop;
	}

	static T Panel<T>(string name, Transform panels) where T : MenuPanel, new()
	{
		return Hidden(Make(name, panels, 0, 0, 900, 1200)).AddComponent<T>();
	}

	static Button AddButton(string name, Transform parent, Action onClick)
	{
		Button button = Make(name, parent, 0, -300, 300, 120).AddComponent<Button>();
		button.onClick = onClick;
		return button;
	}

	static GameObject Make(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject made = new GameObject(name);
		made.transform.SetParent(parent, false);
		made.transform.localPosition = new Vector3(x, y, 0);
		((RectTransform)made.transform).sizeDelta = new Vector2(width, height);
		return made;
	}

	static GameObject Hidden(GameObject made)
	{
		made.SetActive(false);
		return made;
	}

	static Sprite Blank()
	{
		return new Sprite(4, 4);
	}

	public IEnumerable<T> Find<T>(Transform under = null)
	{
		under = under ?? scene.transform;
		T here = under.GetComponent<T>();
		IEnumerable<T> below = Enumerable.Range(0, under.childCount).SelectMany(i => Find<T>(under.GetChild(i)));
		return here == null ? below : below.Prepend(here);
	}

	/// <summary>
	/// What the screen shows, briefly. Locked levels are marked with x.
	/// </summary>
	public string Screen()
	{
		MenuPanel open = PanelController.instance.CurrentlyIn;
		string panel = open == null ? "none" : open.gameObject.name + " (" + string.Join(", ",
			Find<Text>(open.transform).Where(t => t.gameObject.activeInHierarchy).Select(t => t.text)) + ")";
		List<string> lines = new List<string> { "scene " + scene.name + " | panel " + panel + " | cur " + PlayerPrefs.GetInt("cur") };
		if (scene.name == "Map")
		{
			MapPositioner map = MapPositioner.instance;
			lines[0] += " | coins shown " + Common.instance.CurrencyText.text;
			lines.Add("map y " + map.MapsParent.localPosition.y.ToString("0"));
			foreach (RectTransform tile in map.MapsRects.OrderBy(t => t.localPosition.y))
				lines.Add("  segment " + Mathf.RoundToInt(tile.localPosition.y / map.mapSize.y) + ": " + string.Join(" ",
					Find<LevelButton>(tile).Where(b => b.gameObject.activeSelf).OrderBy(b => b.LevelId).Select(b => b.LevelId + (b.Lock.activeSelf ? "x" : ""))));
			MapGift gift = map.Gift;
			int giftLevel = Enumerable.Range(1, MapPositioner.MaxLevelAvialable()).FirstOrDefault(l => map.GetLevelButtonPosition(l) == gift.transform.localPosition);
			lines.Add(!gift.gameObject.activeSelf ? "gift hidden" : "gift at level " + (giftLevel == 0 ? "(moving)" : giftLevel.ToString())
				+ (gift.GetComponent<Button>().interactable ? ", claimable" : ", locked") + ", finger " + (gift.Finger.activeSelf ? "shown" : "hidden"));
			lines.Add("clouds x " + string.Join(" ", Find<FloatingCloud>().Select(c => c.transform.localPosition.x.ToString("0"))));
		}
		else
		{
			GameCurrencyPanel coins = PanelController.instance.GameCurrencyPanel;
			lines[0] += " | coins " + (coins.gameObject.activeSelf ? "shown " + coins.Amount.text : "hidden");
			lines.Add("level " + GameHandler.LevelNumber + " (file " + GameHandler.FileLevel + ", repeat " + GameHandler.RepeatCount + ") json " + GameHandler.LevelJson);
			lines.Add("boosts " + string.Join(", ", Find<BoostGui>().Select(b => b.BoostName + (b.Fill.fillAmount < 1 ? " empty" : " charged")))
				+ " | ball " + (PlayerHandler.instance.BoostBall ?? "none") + " | Super Aim " + (PlayerHandler.instance.IsSuperAim ? "on" : "off"));
		}
		return string.Join(Environment.NewLine, lines);
	}
}
