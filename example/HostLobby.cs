// The host's part for the scenes around the battle: Lobby, Stat, TestLobby (stage editor), Level,
// Home, Shop and Custom. Each builder makes the objects, children and wiring that the scripts find.
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
	// Shop items: sku, gems, and the store's price.
	public static readonly (string sku, int gems, string price)[] GemProducts = { ("gem_100", 100, "$0.99"), ("gem_550", 550, "$4.99"), ("gem_1200", 1200, "$9.99") };

	/// <summary>
	/// Makes a named object, or a scene root when parent is null, and returns the one component
	/// added to it, so a builder can take its transform for more children or set its fields in one
	/// line.
	/// </summary>
	static T LbAdd<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A toast window with its "Text", hidden until it shows a message.
	static void LbToast(Transform parent)
	{
		// LobbyUI.ShowPopupMessage finds the window by the name "ToastWindow", and
		// PopupMessage.Set finds "Text" under it; Set activates the window, so starting it
		// inactive keeps it hidden until the first message.
		GameObject toast = Obj("ToastWindow", parent);
		LbAdd<Text>("Text", toast.transform);
		toast.AddComponent<PopupMessage>();
		toast.SetActive(false);
	}

	static void LbCamera(Vector3 pos, Quaternion rot)
	{
		// The "MainCamera" tag lets Camera.main return this object, which BuildTestLobby relies on
		// right after calling here.
		GameObject cam = Obj("Main Camera", null);
		cam.tag = "MainCamera";
		cam.transform.position = pos;
		cam.transform.rotation = rot;
		cam.AddComponent<Camera>();
	}

	static partial void BuildLobby()
	{
		LbCamera(new Vector3(0, 40, -45), Quaternion.Euler(50, 0, 0));
		LbAdd<MapLoader>("MapLoader", null);

		// The cards must be children of LobbyUI: its Start walks "Unit0", "Unit1" and so on until
		// a name is missing, hides the cards past the nation's unit count, and hands each shown
		// card's "Button" a unit.
		Transform ui = LbAdd<LobbyUI>("LobbyUI", null).transform;
		// Four cards: as many as the largest nation has units.
		for (int i = 0; i < 4; i++)
		{
			Transform card = LbAdd<Image>("Unit" + i, ui).transform;
			Obj("Lock", card);
			LbAdd<Text>("Price", Obj("Image", card).transform);
			GameObject button = Obj("Button", card);
			button.AddComponent<Image>();
			Button click = button.AddComponent<Button>();
			UnitButton unitButton = button.AddComponent<UnitButton>();
			unitButton.no = i;
			// The click is wired by hand. Program presses this Button and skips any card whose
			// Button is not interactable or whose "Lock" is active.
			click.onClick.AddListener(unitButton.OnClick);
		}
		// LobbyUI.UpdateMoney writes MaxMoney minus the money used into this Text.
		LbAdd<Text>("Money", ui);
		LbToast(ui);

		Obj("LobbyManager", null).AddComponent<LobbyManager>();
	}

	static partial void BuildStat()
	{
		Transform ui = Obj("StatUI", null).transform;
		LbAdd<Text>("Text", Obj("Gem", ui).transform);
		Transform stat = Obj("UnitStat", ui).transform;
		LbAdd<Text>("Text", Obj("Buy", stat).transform);
		LbAdd<Text>("Title", stat);
		LbAdd<Image>("Image", stat);
		LbAdd<Text>("Content", stat);
		for (int i = 0; i < 12; i++)
		{
			LbAdd<Text>("Key" + i, stat);
			LbAdd<Text>("Val" + i, stat);
		}
		LbToast(ui);
		for (int i = 0; i < 20; i++)
		{
			GameObject card = Obj("UnitButton" + i, ui);
			card.AddComponent<Image>();
			LbAdd<Image>("Button", card.transform);
			Obj("Lock", card.transform);
			StatUnitButton button = card.AddComponent<StatUnitButton>();
			card.AddComponent<Button>().onClick.AddListener(button.OnClick);
		}
		// StatUI is added last, after every child it could look up already exists.
		ui.gameObject.AddComponent<StatUI>();
	}

	static partial void BuildTestLobby()
	{
		GameObject canvas = Obj("UICanvas", null);
		TestLobbyUI ui = canvas.AddComponent<TestLobbyUI>();
		Transform top = Obj("TopCanvas", canvas.transform).transform;
		for (int i = 0; i < 7; i++)
		{
			Transform card = LbAdd<Image>("TestUnit" + i, top).transform;
			LbAdd<Text>("Price", Obj("Image", card).transform);
			GameObject button = Obj("Button", card);
			button.AddComponent<Image>();
			TestUnitButton unitButton = button.AddComponent<TestUnitButton>();
			unitButton.no = i;
			button.AddComponent<Button>().onClick.AddListener(unitButton.OnClick);
		}
		LbAdd<Text>("SalaryCap", Obj("BgCenter", Obj("Bottom", canvas.transform).transform).transform);
		LbAdd<Text>("Text", Obj("Stage", top).transform);

		Dropdown dropdown = LbAdd<Dropdown>("Dropdown", top);
		dropdown.captionText = LbAdd<Text>("Label", dropdown.transform);
		// The options are USA, GER and SOV in that order, so Dropdown_IndexChanged receives 0, 1
		// or 2.
		dropdown.AddOptions(new System.Collections.Generic.List<string> { "USA", "GER", "SOV" });
		dropdown.onValueChanged.AddListener(ui.Dropdown_IndexChanged);

		LbAdd<Text>("Text", LbAdd<InputField>("Salary", top).transform);
		LbAdd<Text>("Text", Obj("RightCanvas", canvas.transform).transform);

		LbAdd<TestLobbyManager>("TestLobbyManager", null);

		// Straight down over the field, the screen's top towards +z.
		LbCamera(new Vector3(0, 50, -20), Quaternion.Euler(90, 0, 0));
		Camera cam = Camera.main;
		cam.orthographic = true;
		// The camera looks straight down from z = -20 with a half-height of 30, so the view spans
		// z from -50 to 10.
		cam.orthographicSize = 30;
		cam.gameObject.AddComponent<TestLobbyCamera>();

		GameObject ground = Obj("Ground", null);
		ground.layer = 8;
		BoxCollider box = ground.AddComponent<BoxCollider>();
		// The box is 1 unit thick, so its top face is at y = 0, and it spans x from -100 to 100
		// and z from -120 to 80.
		box.center = new Vector3(0, -0.5f, -20);
		box.size = new Vector3(200, 1, 200);
	}

	static partial void BuildLevel()
	{
		for (int level = 1; level <= 3; level++)
		{
			GameObject card = Obj("Level" + level, null);
			Text text = LbAdd<Text>("Level", card.transform);
			text.text = level.ToString();
			LevelElement element = card.AddComponent<LevelElement>();
			// LevelElement's fields are set directly to the children made here, and each card's
			// number is written into its "Level" Text.
			element.Level = text;
			element.Lock = LbAdd<Image>("Lock", card.transform);
			element.Rating = LbAdd<Image>("Rating", card.transform);
			element.Pin = LbAdd<Image>("Pin", card.transform);
			card.AddComponent<Button>().onClick.AddListener(element.OnClick);
		}
	}

	static partial void BuildHome()
	{
		LbAdd<SceneLoader>("SceneLoader", null);
		// The title's display model: a random tier-E unit.
		LbAdd<UnitViewer>("UnitViewer", null);
		GameObject bgm = Obj("BGM", null);
		bgm.tag = "BGM";
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BGM>();
	}

	static partial void BuildShop()
	{
		LbAdd<NotificationCenter>("NotificationCenter", null);
		Transform shop = Obj("Shop", null).transform;
		ShopGemItem[] items = new ShopGemItem[GemProducts.Length];
		for (int i = 0; i < items.Length; i++)
		{
			GameObject obj = Obj("GemItem" + i, shop);
			// One ShopGemItem is made per GemProducts entry, in the same order. Purchaser.Start
			// registers each item's sku, and OnInitialized looks up the product by that sku.
			ShopGemItem item = items[i] = obj.AddComponent<ShopGemItem>();
			item._valueText = LbAdd<Text>("Value", obj.transform);
			item._costText = LbAdd<Text>("Cost", obj.transform);
			item._skuid = GemProducts[i].sku;
			item._value = GemProducts[i].gems;
			UnityEngine.Purchasing.UnityPurchasing.SetPrice(item._skuid, GemProducts[i].price);
			obj.AddComponent<Button>().onClick.AddListener(item.On_ShopGemItemButtonClicked);
		}
		// Purchaser gets this same array, and its Finish picks the item whose sku equals the
		// purchased product's id.
		LbAdd<Purchaser>("Purchaser", null).items = items;
	}

	// No script of src/ belongs to the Custom scene: it stays empty.
	static partial void BuildCustom()
	{
	}
}
