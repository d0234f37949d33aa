/*
 * Builds in code the objects, components and references that the game scripts look up by name,
 * path and field, and returns them in one RaceScene. Build first clears the engine host and the
 * scripts' static flags, starts the shared version server on its first call, and then Make creates
 * the manager object with its singletons, the player car, the camera and the road, item, traffic
 * and zone prefabs. BuildUI then lays out the eleven panels and wires their labels, sprites and
 * buttons into UIHUD, gameOverData, gamePause, QuitEnter and UIAchievement. The small helpers
 * create objects along slash paths, so the transform.Find lookups in the scripts reach them. No
 * Awake or Start runs until the caller steps the engine.
 */
using GameCenter;
using UnityEngine;

/// <summary>
/// Builds from code what the engine's scene would hold, with the names and fields that the scripts
/// look up. Art and sound are blank placeholders. The tests build the same scene.
/// </summary>
public class RaceScene
{
	/// <summary>
	/// Static, so it outlives each Build: a second Build reuses this server instead of starting
	/// another.
	/// </summary>
	static VersionServer server;

	public GameObject Managers;
	public GameObject Car;
	public CarControl CarControl;
	public GameObject Camera;
	/// <summary>
	/// Indexed in the order of the names in BuildUI, which is the order UIEvent.UI_arr expects;
	/// UI_change toggles only indexes 0 to 5.
	/// </summary>
	public GameObject[] Panels = new GameObject[11];
	public UIHUD Hud;
	public gameOverData GameOver;
	public gamePause Pause;
	public QuitEnter Quit;
	public GameObject Achievement;
	public GameObject Gold;
	public GameObject Magnet;

	/// <summary>
	/// Only UIEvent.Awake sets this, so it is meaningful only after the first step.
	/// </summary>
	public UIEvent UI { get { return UIEvent.m_UIevent; } }

	/// <summary>
	/// Clears the engine and the game's static state, then builds the scene. Nothing has woken yet:
	/// the first step does that.
	/// </summary>
	public static RaceScene Build()
	{
		// The engine is cleared first, and the statics are set after it, because static fields
		// outlive the destroyed objects of an earlier run.
		EngineHost.Reset();
		// Setup makes the first UI_change, from UIEvent.Start, show only the loading panel.
		GameState.m_currentState = GameState._currentState.Setup;
		JoyEvent.isMagnetOn = false;
		JoyEvent.UseShield = false;
		JoyEvent.isFoggy = false;
		ImpactEvent.isHitShowing = false;
		QuitEnter.quitTime = 0;
		SwitchAchevement.ResetAchievementData();
		RiseSdk.ViewerAction = RiseSdk.AdEventType.CloseSuccess;
		if (server == null)
		{
			server = VersionServer.Start("1.2", "http://127.0.0.1/download/race.apk");
		}
		return new RaceScene().Make();
	}

	RaceScene Make()
	{
		// Each singleton on this object publishes itself in its own Awake, as Gameinfo, UIEvent,
		// JoyEvent and ImpactEvent do.
		Managers = new GameObject("GameManager");
		Managers.AddComponent<Gameinfo>();
		UIEvent ui = Managers.AddComponent<UIEvent>();
		JoyEvent joy = Managers.AddComponent<JoyEvent>();
		Managers.AddComponent<ImpactEvent>();
		produceAICar ai = Managers.AddComponent<produceAICar>();
		produceProps props = Managers.AddComponent<produceProps>();
		Managers.AddComponent<RoadBoth>();
		Managers.AddComponent<OBJBuild>();
		Managers.AddComponent<UIBuyCoins>();
		soundControl sound = Managers.AddComponent<soundControl>();
		// Every public AudioClip field of soundControl gets a clip of 44100 samples at 44100 Hz in
		// one channel, so one second of sound, named after the field.
		foreach (System.Reflection.FieldInfo f in typeof(soundControl).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(sound, AudioClip.Create(f.Name, 44100, 1, 44100, false));
			}
		}

		// The rider's car.
		Car = new GameObject("Car1_Player");
		Car.tag = "Player";
		CarControl = Car.AddComponent<CarControl>();
		CarControl._CarName = "Car1";
		// resetCar, FixedUpdate and ImpactEvent all toggle shadow, so it has to be set here.
		CarControl._CarModel = Child(Car, "Model").transform;
		CarControl.shadow = Child(Car, "Shadow");
		Car.AddComponent<ObjColliderEvent>();
		// Kinematic with no gravity, because CarControl moves the car by writing its position;
		// ImpactEvent turns both off on the last life so the car falls, and resetCar turns them
		// back on.
		Rigidbody body = Car.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		Car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		GameObject range = Child(Car, "MagnetRange");
		range.AddComponent<goldsMove>();
		// The trigger is 40 long with its centre moved 20 forward, so it covers from the car's
		// position to 40 ahead of it, and 20 wide.
		Trigger(range, new Vector3(20, 2, 40)).center = new Vector3(0, 0, 20);
		// ImpactEvent, JoyEvent.InstantiateGoldAndMagnet and newRace all reach the car through
		// this field.
		ui._TargetCar = Car.transform;

		Camera = new GameObject("Main Camera");
		Camera.transform.position = new Vector3(0, 5, -20);
		Camera.AddComponent<SmoothFollow>();

		// Prefabs.
		string[] roads = { "GP_MOTO2_saidao_0{0}", "GP_MOTO2_saidao_0{0}_1", "GP_MOTO2_suidao_0{0}" };
		// Each name's {0} takes i, and the prefab goes to slot kind*5+i, so kind 0 fills 0 to 4,
		// kind 1 fills 5 to 9 and kind 2 fills 10 to 14 of the 15 slots. UIEvent.Start clones all
		// 15 at x 5000.
		for (int kind = 0; kind < 3; kind++)
		{
			for (int i = 0; i < 5; i++)
			{
				GameObject road = EngineHost.Prefab(string.Format(roads[kind], i));
				// Only the second kind gets a BothRoad child with a trigger 20 wide and 2 deep.
				if (kind == 1)
				{
					GameObject both = Child(road, "BothRoad");
					both.tag = "BothRoad";
					Trigger(both, new Vector3(20, 10, 2));
				}
				ui._RoadPrefabs[kind * 5 + i] = road;
			}
		}
		ui._CameraCenter = EngineHost.Prefab("CameraCenter");
		ui._CameraCenter.transform.position = new Vector3(0, 2, 0);
		ui._CameraCenter.AddComponent<CameraCenter>();

		// Tags gold and citie are how DestroyAnything finds the clones JoyEvent lays down.
		joy._Gold = Gold = Item("Gold", "gold", new Vector3(1, 1, 1));
		Gold.AddComponent<testGold>();
		joy._Magnet = Magnet = Item("Magnet", "citie", new Vector3(1, 1, 1));

		// Same box as the player car; the truck has mass 100 against 1 for the other two.
		ai.aiCarPrefabs = new GameObject[] { AICar("AICar_Sedan", 1), AICar("AICar_Van", 1), AICar("AICar_Truck", 100) };
		ai.areaPrefab = Item("Area", "area", new Vector3(15, 5, 2));

		props.speedUpPrefabs = new GameObject[4];
		props.slowDownPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Speed-up lengths are 75, 100, 125 and 150, and slow-down lengths are 70, 80, 90 and
			// 100; for i = 3, 75 + 25*3 = 150 and 70 + 10*3 = 100.
			props.speedUpPrefabs[i] = Zone("SpeedUp" + i, "speedUPArea", 75 + 25 * i, true);
			props.slowDownPrefabs[i] = Zone("SlowDown" + i, "slowDownArea", 70 + 10 * i, true);
		}
		// Obstacles are 4.5 long and are solid colliders, not triggers.
		props.obstaclePrefabs = new GameObject[] { Zone("ObstacleLeft", "obstacleArea", 4.5f, false), Zone("ObstacleRight", "obstacleArea", 4.5f, false) };

		BuildUI(ui);
		return this;
	}

	void BuildUI(UIEvent ui)
	{
		// Kept far above the road, so that the dialogs' colliders never meet the cars.
		GameObject root = new GameObject("UI Root");
		root.transform.position = new Vector3(0, 1000, 0);
		// Index i here becomes Panels[i], and so UI_arr[i]; 0 is the main menu and 4 is game over.
		string[] names = { "Panel_MainMenu", "Panel_Loading", "Panel_SelectCar", "Panel_HUD", "Panel_GameOver", "Panel_Pause",
			"Panel_Quit", "Panel_BuyCoins", "Panel_BuyAllCars", "Panel_BuyAllProps", "Panel_Resurrection" };
		for (int i = 0; i < names.Length; i++)
		{
			Panels[i] = Child(root, names[i]);
			// Panels 0 to 5 start shown, so that they wake with the scene; UI_change hides them.
			Panels[i].SetActive(i < 6);
		}
		// UI_arr and Panels are the same array object, not a copy.
		ui.UI_arr = Panels;

		// httptest writes the version into txt, the label that Program polls until it is filled.
		httptest http = Managers.AddComponent<httptest>();
		http.txt = Add<UILabel>(Panels[0], "Label_Version");
		http.myurl = server.CheckVersionUrl("race", "default");
		// refreshGoldLabel finds this label by the same path, so the two paths have to match.
		Add<UILabel>(Panels[2], "Sprite_Gold/Label_GoldNum");

		// HUD.
		GameObject hud = Panels[3];
		Add<UILabel>(hud, "Panel_Item/Button_ItemLight/Label_ItemLight");
		Add<UILabel>(hud, "Panel_Item/Button_ItemShield/Label_ItemShield");
		Add<UIProgressBar>(hud, "Panel_Item/Button_ItemShield/Progress_ItemShield").value = 0;
		string[] anchored = { "Button_ItemLight", "Button_ItemShield", "Button_Pause" };
		for (int i = 0; i < 3; i++)
		{
			// Path finds the Button_* object that the label paths above already created, so the
			// sprite goes onto that object; each button also gets siblings Pos1 and Pos2 with left
			// anchors at 0 and 1.
			Add<UISprite>(hud, "Panel_Item/" + anchored[i]);
			Add<UISprite>(hud, "Panel_Item/" + anchored[i] + "Pos1").leftAnchor.relative = 0;
			Add<UISprite>(hud, "Panel_Item/" + anchored[i] + "Pos2").leftAnchor.relative = 1;
		}
		// Counts 1 to 3, so names end in 1, 2 and 3.
		for (int i = 1; i <= 3; i++)
		{
			Add<UILabel>(hud, "Panel_Tutorial/Label_Tutorial" + i).gameObject.AddComponent<TweenAlpha>();
			Add<UISprite>(hud, "Sprite_Life/Sprite_Heart" + i);
		}
		Add<UILabel>(hud, "Sprite_Life/Label_RepairNum");
		Add<UILabel>(hud, "Sprite_Coins/Label_CoinsNum");
		// The fields are set right after AddComponent, and all of them are in place before the
		// first step wakes UIHUD.
		Hud = hud.AddComponent<UIHUD>();
		Hud._Car = CarControl;
		Hud._ProgressSpeed = Add<UIProgressBar>(hud, "Progress_Speed");
		Hud._ProgressSpeedSprite = Add<UISprite>(hud, "Progress_Speed/Foreground");
		Hud._LabelSpeed = Add<UILabel>(hud, "Label_Speed");
		Hud._LabelMultiplier = Add<UILabel>(hud, "Label_Multiplier");
		Hud._LabelMultiplier.gameObject.AddComponent<TweenScale>();
		Hud._LabelScore = Add<UILabel>(hud, "Label_Score");
		Hud._TimeCounter = Tweened(Add<UISprite>(hud, "Sprite_TimeCounter").gameObject);
		Hud._RedAlert = Add<UISprite>(hud, "Sprite_RedAlert").gameObject;
		Hud._RedAlert.SetActive(false);
		Hud._Fog = Tweened(Add<UISprite>(hud, "Sprite_Fog").gameObject);
		Hud._SpeedUp = Tweened(Add<UISprite>(hud, "Sprite_SpeedUp").gameObject);
		for (int i = 0; i < 3; i++)
		{
			Hud._BarAlert[i] = Add<UISprite>(hud, "Sprite_BarAlert" + i).gameObject;
			Hud._BarAlert[i].SetActive(false);
		}
		Hud._LabelAddScore = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			Hud._LabelAddScore[i] = Tweened(Add<UILabel>(hud, "Label_AddScore" + i).gameObject);
		}
		Hud._LabelKM = Tweened(Add<UILabel>(hud, "Label_KM").gameObject);
		// Made under the Label_KM object, not under the HUD root.
		Add<UILabel>(Hud._LabelKM, "Label_KMNum");
		// A plain object found or made by Path; its progress bar starts empty.
		Hud._ProgressMagnet = Path(hud, "Progress_Magnet");
		Hud._ProgressMagnet.AddComponent<UIProgressBar>().value = 0;

		// Game over.
		GameOver = Panels[4].AddComponent<gameOverData>();
		GameOver.m_Score = Add<UILabel>(Panels[4], "Label_Score");
		GameOver.m_BestScore = Add<UILabel>(Panels[4], "Label_BestScore");
		GameOver.m_Coins = Add<UILabel>(Panels[4], "Label_Coins");
		GameOver.m_newBestScore = Add<UISprite>(Panels[4], "Sprite_NewBestScore");
		GameOver.m_Rebirth = Path(Panels[4], "Panel_Rebirth");
		GameOver.m_money = Add<UILabel>(Panels[4], "Panel_Rebirth/Label_Money");
		GameOver.m_buyYes = new UIButton[] { Add<UIButton>(Panels[4], "Panel_Rebirth/Button_Use"), Add<UIButton>(Panels[4], "Panel_Rebirth/Button_Buy") };
		GameOver.m_ButtonRepair = Add<UIButton>(Panels[4], "Button_Repair");
		GameOver.m_NewGame = Add<UIButton>(Panels[4], "Button_NewGame");
		GameOver.m_MainMenu = Add<UIButton>(Panels[4], "Button_MainMenu");
		GameOver.m_Store = Add<UIButton>(Panels[4], "Button_Store");
		GameOver._mRebirth = Add<UIButton>(Panels[4], "Button_Rebirth");
		GameOver.m_Video1 = Add<UIButton>(Panels[4], "Button_Video1");
		GameOver.UIGoldNotEnough = Path(Panels[4], "Panel_GoldNotEnough");
		GameOver.UIGoldNotEnough.SetActive(false);
		// The new-best sprite and four buttons start hidden, along with the rebirth panel below.
		foreach (Component hidden in new Component[] { GameOver.m_newBestScore, GameOver.m_NewGame, GameOver.m_MainMenu, GameOver.m_Store, GameOver.m_Video1 })
		{
			hidden.gameObject.SetActive(false);
		}
		GameOver.m_Rebirth.SetActive(false);

		Pause = Panels[5].AddComponent<gamePause>();
		Pause.label_onOff = Add<UILabel>(Panels[5], "Button_ONOFF/Label_ONOFF");
		// Only the object is made here, with no component.
		Path(Panels[5], "Button_ONOFF/Background");
		Pause.gamePauseUI = Panels[5];
		Pause.player = Car.transform;

		Quit = Panels[6].AddComponent<QuitEnter>();
		Quit.b_yes = Add<UILabel>(Panels[6], "Button_Yes/Label_Yes");
		Quit.s_yes = Add<UISprite>(Panels[6], "Button_Yes");
		// The size is set before the BoxCollider is added to the same object.
		Quit.s_yes.localSize = new Vector2(120, 60);
		Quit.bc_yes = Quit.s_yes.gameObject.AddComponent<BoxCollider>();

		UIAchievement achievements = root.AddComponent<UIAchievement>();
		Achievement = Child(root, "Achievement");
		Achievement.AddComponent<TweenPosition>();
		Add<UILabel>(Achievement, "Label_Title");
		Add<UILabel>(Achievement, "Label_Info");
		Add<UILabel>(Achievement, "Label_Gold");
		achievements._Achievement = Achievement;
	}

	/// <summary>
	/// worldPositionStays is false, so the child keeps a zero local position and sits where its
	/// parent is; the panels thus sit at the root's height of 1000.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// The object at path under parent, made with the parents it lacks.
	/// </summary>
	static GameObject Path(GameObject parent, string path)
	{
		// Each segment is looked up under the current parent, and is made only if it is missing.
		// For Panel_Rebirth/Label_Money the Panel_Rebirth object made just before is reused, and
		// two paths with the same name land on one object.
		foreach (string name in path.Split('/'))
		{
			Transform found = parent.transform.Find(name);
			parent = found != null ? found.gameObject : Child(parent, name);
		}
		return parent;
	}

	/// <summary>
	/// Returns the component rather than the object, so callers can set its fields inline.
	/// </summary>
	static T Add<T>(GameObject parent, string path) where T : Component, new()
	{
		return Path(parent, path).AddComponent<T>();
	}

	static GameObject Tweened(GameObject widget)
	{
		widget.AddComponent<TweenAlpha>();
		widget.AddComponent<TweenScale>();
		widget.AddComponent<TweenPosition>();
		return widget;
	}

	static BoxCollider Trigger(GameObject item, Vector3 size)
	{
		// Returned so callers can set its centre or change isTrigger.
		BoxCollider box = item.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	static GameObject Item(string name, string tag, Vector3 size)
	{
		GameObject item = EngineHost.Prefab(name);
		item.tag = tag;
		Trigger(item, size);
		return item;
	}

	static GameObject AICar(string name, float mass)
	{
		GameObject car = Item(name, "AI", new Vector3(2, 1.5f, 4));
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.mass = mass;
		body.useGravity = false;
		return car;
	}

	// A zone starts at its position and runs length forward; it is removed once the car is 10 past it.
	static GameObject Zone(string name, string tag, float length, bool trigger)
	{
		GameObject zone = Item(name, tag, new Vector3(4, 2, length));
		// Centring at length/2 makes the box run from the position forward; a length of 150 gives
		// a centre of 75. m_distance gets the same length, and Program.Zone reads it.
		zone.GetComponent<BoxCollider>().center = new Vector3(0, 0, length / 2);
		zone.GetComponent<BoxCollider>().isTrigger = trigger;
		zone.AddComponent<propsAreaDestroy>().m_distance = length;
		return zone;
	}
}
