/*
 * Checks the game outside the hazards. It covers achievements with their payouts and saved
 * progress, and sound through menus, pauses and hits. It also covers camera following, the server
 * version label, and small scripts on objects the tests build themselves. Source reads
 * soundControl's private audio sources by reflection, and Box makes a unit BoxCollider object. Won
 * runs one call and reports the missions it newly marked, checking the money gained against their
 * gold.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class MiscTests : GameTest
{
	[Fact]
	public void AchievementsArePaidAndShownInTurnInARace()
	{
		// One fog item, and the fog-lamp count one use short of 5, so a single press completes
		// both missions; the 500 matches the 200 and 300 that they show.
		UnityEngine.Random.InitState(1);
		PlayerPrefs.SetInt("Joy0", 1);
		PlayerPrefs.SetInt("Use the fog lamps 5 times", 4);
		StartRace();
		scene.Hud.Button_FogLight();
		Assert.Equal(500, Gameinfo.m_gameinfo.LoadMoney());
		Assert.Equal(1, PlayerPrefs.GetInt("mission2"));
		Assert.Equal("I can see it[5/5]", PlayerPrefs.GetString("mission5text"));
		int coins = scene.Hud._Coins;
		// The first achievement appears on the next step and adds its 200 to the HUD's coins.
		EngineHost.Step();
		Assert.Equal("First purchase", Text(scene.Achievement, "Label_Title"));
		Assert.Equal("200", Text(scene.Achievement, "Label_Gold"));
		Assert.Equal(coins + 200, scene.Hud._Coins);
		// Achievements show one at a time: the first still stands at 4.4 s, and the second has
		// replaced it 0.2 s later.
		EngineHost.RunSeconds(4.4f);
		Assert.Equal("First purchase", Text(scene.Achievement, "Label_Title"));
		EngineHost.RunSeconds(0.2f);
		Assert.Equal("I can see it[5/5]", Text(scene.Achievement, "Label_Title"));
		Assert.Equal("300", Text(scene.Achievement, "Label_Gold"));
	}

	[Fact]
	public void SavedAchievementsAreLoadedAtStart()
	{
		// A fresh scene that has not yet stepped, so the saved values are in place before its
		// first step loads them.
		scene = RaceScene.Build();
		PlayerPrefs.SetInt("mission21", 1);
		PlayerPrefs.SetString("mission3text", "for safety [7/10]");
		EngineHost.Step();
		Assert.Equal(1, Gameinfo.m_gameinfo.achievement_IsSuccess[21]);
		Assert.Equal("for safety [7/10]", Gameinfo.m_gameinfo.achievement_title[3]);
		// Mission 21 counts as won, so the call that would pay 21 pays only 22.
		Assert.Equal(new[] { 22 }, Won(() => SwitchAchevement.achievement(21, 50000)));
	}

	[Fact]
	public void AchievementCountsThresholdsAndOncePaid()
	{
		// Nine calls win nothing, the tenth wins, and the text reads [10/10].
		WonAfter(10, 3);
		Assert.Equal("for safety [10/10]", Gameinfo.m_gameinfo.achievement_title[3]);
		WonAfter(5, 5);
		for (int i = 0; i < 99; i++)
		{
			SwitchAchevement.achievement(9);
		}
		// After 99 calls of mission 9 and a reset, 100 more calls are needed, so the reset clears
		// the counts.
		SwitchAchevement.ResetAchievementData();
		WonAfter(100, 9);

		// Amount thresholds: 14 and 16 are won at 50000 but not at 4999 or 49999, and 22 at 20000
		// but not at 19999.
		Assert.Empty(Won(() => SwitchAchevement.achievement(14, 4999)));
		Assert.Equal(new[] { 14 }, Won(() => SwitchAchevement.achievement(14, 50000)));
		Assert.Equal(new[] { 15 }, Won(() => SwitchAchevement.achievement(15, 50000)));
		Assert.Empty(Won(() => SwitchAchevement.achievement(16, 49999)));
		Assert.Equal(new[] { 16 }, Won(() => SwitchAchevement.achievement(16, 50000)));
		Assert.Equal(new[] { 21 }, Won(() => SwitchAchevement.achievement(21, 50000)));
		Assert.Empty(Won(() => SwitchAchevement.achievement(22, 19999)));
		Assert.Equal(new[] { 22 }, Won(() => SwitchAchevement.achievement(22, 20000)));
		Assert.Equal(new[] { 23 }, Won(() => SwitchAchevement.achievement(23, 50000)));

		// SaveMoney(5000 - balance) brings the balance to 5000, too little for mission 36; 6000
		// more makes 11000, and then the call for 37 pays 36 and the call for 36 pays 37.
		Gameinfo.m_gameinfo.SaveMoney(5000 - Gameinfo.m_gameinfo.LoadMoney());
		Assert.Empty(Won(() => SwitchAchevement.achievement(36)));
		Gameinfo.m_gameinfo.SaveMoney(6000);
		Assert.Equal(new[] { 36 }, Won(() => SwitchAchevement.achievement(37)));
		Assert.Equal(new[] { 37 }, Won(() => SwitchAchevement.achievement(36)));
		for (int car = 1; car <= 7; car++)
		{
			PlayerPrefs.SetInt("Buycar" + car, 1);
		}
		Assert.Equal(new[] { 35 }, Won(() => SwitchAchevement.achievement(35)));

		// Mission 2 pays once and 3 is already won; DeleteAchievementData clears the won flags, so
		// 2 pays again.
		Assert.Equal(new[] { 2 }, Won(() => SwitchAchevement.achievement(2)));
		Assert.Empty(Won(() => SwitchAchevement.achievement(2)));
		Assert.Empty(Won(() => SwitchAchevement.achievement(3)));
		SwitchAchevement.DeleteAchievementData();
		Assert.Equal(new[] { 2 }, Won(() => SwitchAchevement.achievement(2)));
	}

	[Fact]
	public void SoundsFollowTheGame()
	{
		UnityEngine.Random.InitState(1);
		soundControl sound = soundControl.getInstance();
		AudioSource menu = Source("menuBackgroundSource"), engine = Source("carSpeedUpSource"), zone = Source("speedUPAreaSource");
		// The menu music plays from the start; switched off, a play call stays silent, and
		// switching it back on plays at once.
		Assert.True(menu.isPlaying);
		sound.setMenuBackgroundSoundTurnOff(false);
		sound.playMenuBackgroundSound();
		Assert.False(menu.isPlaying);
		sound.setMenuBackgroundSoundTurnOff(true);
		Assert.True(menu.isPlaying);

		scene.UI.button_StartGame();
		Assert.False(menu.isPlaying);
		GameObject count = GameObject.Find("One shot audio");
		Assert.Equal("one", count.GetComponent<AudioSource>().clip.name);
		EngineHost.RunSeconds(0.98f);
		Assert.True(count.GetComponent<AudioSource>().isPlaying);
		EngineHost.Step();
		Assert.True(count == null);
		EngineHost.RunSeconds(3.1f);

		Input.SetMouseButton(0, true);
		sound.playSpeedUpArea();
		EngineHost.RunSeconds(1.5f);
		Assert.True(engine.isPlaying && zone.isPlaying);
		// Pausing silences engine and zone; Resume plus closing the pause UI brings both back, and
		// a hit silences them again.
		scene.Hud.gamePause();
		Assert.False(engine.isPlaying || zone.isPlaying);
		scene.Pause.Button_Resume();
		scene.Pause.pause_closedGameOverUI();
		Assert.True(engine.isPlaying && zone.isPlaying);
		sound.closedSpeedUpArea();
		Assert.False(zone.isPlaying);
		sound.playSpeedUpArea();
		ImpactEvent.m_impactevent.TriggerEvent(true);
		Assert.False(engine.isPlaying || zone.isPlaying);
	}

	[Fact]
	public void SirenPreferencePauseAndResume()
	{
		soundControl sound = soundControl.getInstance();
		// The siren is the AudioSource on the Managers object; POLICECAR 0 keeps it silent, and
		// the button flips the pref to 1 and plays it.
		AudioSource siren = scene.Managers.GetComponent<AudioSource>(), zone = Source("speedUPAreaSource");
		sound.playPoliceCarSound();
		Assert.True(siren.isPlaying);
		PlayerPrefs.SetInt("POLICECAR", 0);
		sound.playPoliceCarSound();
		Assert.False(siren.isPlaying);
		sound.PlayOrClosePoliceCarBybtn();
		Assert.True(siren.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("POLICECAR"));

		sound.playSpeedUpArea();
		// Resume restarts what the pause caught playing, the siren and the zone, but not the idle
		// slow-down source.
		sound.pauseAllSound();
		Assert.False(siren.isPlaying || zone.isPlaying);
		Assert.False(Source("slowDownAreaSource").isPlaying);
		sound.resumeAllSound();
		Assert.True(siren.isPlaying && zone.isPlaying);
		Assert.False(Source("slowDownAreaSource").isPlaying);

		sound.PlayOrClosePoliceCarBybtn();
		Assert.Equal(0, PlayerPrefs.GetInt("POLICECAR"));
		sound.pauseAllSound();
		sound.resumeAllSound();
		Assert.False(siren.isPlaying);
		// The pref set back to 1 without a play call leaves the siren off at resume, as the pause
		// found it silent; with all sound turned off before resume, nothing comes back.
		PlayerPrefs.SetInt("POLICECAR", 1);
		sound.pauseAllSound();
		sound.resumeAllSound();
		Assert.False(siren.isPlaying);
		Assert.True(zone.isPlaying);
		sound.pauseAllSound();
		sound.setAllSoundTurnOff(false);
		sound.resumeAllSound();
		Assert.False(zone.isPlaying);
	}

	[Fact]
	public void ResumeBringsBackOnlyWhatTheLastPauseCaught()
	{
		soundControl sound = soundControl.getInstance();
		AudioSource zone = Source("speedUPAreaSource"), slow = Source("slowDownAreaSource");
		StartRace();
		// The second pause forgets the first: the zone, stopped in between, stays off.
		sound.playSpeedUpArea();
		scene.Hud.gamePause();
		scene.Pause.Button_Resume();
		Assert.True(zone.isPlaying);
		sound.closedSpeedUpArea();
		sound.playSlowDownArea();
		scene.Hud.gamePause();
		scene.Pause.Button_Resume();
		Assert.False(zone.isPlaying);
		Assert.True(slow.isPlaying);
	}

	[Fact]
	public void CamerasFollowTheCarAndSwitchViews()
	{
		UnityEngine.Random.InitState(1);
		Transform center = GameObject.Find("CameraCenter(Clone)").transform, cam = scene.Camera.transform;
		// dis 3 puts the center 3 ahead of the car at z 50, so at 53, with the camera 20 behind it
		// at 33.
		center.GetComponent<CameraCenter>().dis = 3;
		scene.UI.button_StartGame();
		scene.Car.transform.position = new Vector3(0, 0, 50);
		EngineHost.RunSeconds(3);
		Assert.Equal(53, center.position.z, 3);
		Assert.Equal(33, cam.position.z, 3);
		Assert.Equal(7, cam.position.y, 1);
		// Near view: the center rises to 2.22 and the camera sits 2.86 behind, its height easing
		// from near 7 to about 2.87 within 3 s; the far view returns to 6.9 at 20.75 behind.
		scene.Camera.SendMessage("NearDisntance");
		EngineHost.Step();
		Assert.Equal(2.22f, center.position.y, 3);
		Assert.Equal(center.position.z - 2.86f, cam.position.z, 3);
		Assert.InRange(cam.position.y, 6.5f, 6.9f);
		EngineHost.RunSeconds(3);
		Assert.Equal(2.87f, cam.position.y, 1);
		scene.Camera.SendMessage("LargerDistance");
		EngineHost.RunSeconds(3);
		Assert.Equal(6.9f, cam.position.y, 1);
		Assert.Equal(center.position.z - 20.75f, cam.position.z, 3);
		Assert.True(center.position.z > 60);
	}

	[Fact]
	public void VersionLabelComesFromTheServerAndOpensTheDownload()
	{
		Stopwatch clock = Stopwatch.StartNew();
		// The label fills only after real time passes, so steps run with 1 ms sleeps until it does
		// or 5 s elapse.
		while (Text(scene.Panels[0], "Label_Version") == "" && clock.ElapsedMilliseconds < 5000)
		{
			EngineHost.Step();
			Thread.Sleep(1);
		}
		Assert.Equal("(1.2)", Text(scene.Panels[0], "Label_Version"));
		httptest.m_httptest.SwitchVesion();
		Assert.Equal("http://127.0.0.1/download/race.apk", Application.lastOpenedURL);
	}

	[Fact]
	public void RunnerDrivesAfterTwoSecondsAndStopsOnAI()
	{
		GameObject runner = Box("Runner", new Vector3(100, 0, 0), false);
		Rigidbody body = runner.AddComponent<Rigidbody>();
		runner.AddComponent<RunEvent>();
		// Far off at x 200 with speed 10, the area moves 19 in 1.9 s.
		areaMove area = Box("Area", new Vector3(200, 0, 0), false).AddComponent<areaMove>();
		area._area = area.gameObject.AddComponent<Rigidbody>();
		area.speed = 10;
		scene.UI.button_StartGame();
		Box("Wall", new Vector3(100, 0, 20), false).tag = "AI";
		EngineHost.RunSeconds(1.9f);
		Assert.Equal(0, runner.transform.position.z);
		Assert.Equal(19, area.transform.position.z, 3);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(50, body.velocity.z);
		// The boxes are unit cubes, so the runner meets the wall at 20 once its center passes 19;
		// having started at 50 just after 2 s, it stops between 19 and 20.
		EngineHost.RunSeconds(1);
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.InRange(runner.transform.position.z, 19, 20);
	}

	[Theory]
	[InlineData(0, -0.5f, "UP~~~~")]
	[InlineData(0, 0.5f, "DOWN~~~~")]
	[InlineData(-0.5f, 0, "RIGHT")]
	[InlineData(0.5f, 0, "LEFT")]
	public void CollisionDirectionIsLogged(float x, float z, string side)
	{
		Box("Self", new Vector3(300, 0, 0), true).AddComponent<CheckCollideDirection>();
		// Offset by half a unit, the two unit boxes overlap; the Where checks that only the
		// expected one of the four words was logged.
		Box("Other", new Vector3(300 + x, 0, z), false);
		EngineHost.Step();
		Assert.Equal(new[] { side }, new[] { "UP~~~~", "DOWN~~~~", "LEFT", "RIGHT" }.Where(log.ToString().Contains));
	}

	[Fact]
	public void LoaderRenameSpriteSheetAndDebugScripts()
	{
		new GameObject("Loader").AddComponent<sencetest>();
		new GameObject("Sheet").AddComponent<Renderer>().gameObject.AddComponent<texiao>();
		new GameObject("Print").AddComponent<print>();
		Box("Trigger", new Vector3(400, 0, 0), true).AddComponent<testTRI>();
		// The car box meets the trigger without kkk being logged; the npc-tagged box placed later
		// does log it.
		Box("Car", new Vector3(400, 0, 0.5f), false);
		for (int i = 0; i < 3; i++)
		{
			new GameObject("Cone");
		}
		SuperRename rename = new GameObject("Rename").AddComponent<SuperRename>();
		rename.Currentstring = "Cone";
		rename.WanttochangeString = "Pylon";
		rename.Objnum = 3;
		rename.isstart = true;
		EngineHost.Step();
		Assert.Equal(1, Application.lastLoadedLevel);
		Assert.Contains("0", log.ToString().Split(Environment.NewLine));
		Assert.DoesNotContain("kkk", log.ToString());
		Box("Npc", new Vector3(400, 0, -0.5f), false).tag = "npc";
		EngineHost.Step();
		Assert.Contains("kkk-----------------", log.ToString());

		rename.gameObject.SendMessage("OnDrawGizmos");
		rename.gameObject.SendMessage("OnDrawGizmos");
		// After two OnDrawGizmos messages and three steps, the three Cones are Pylon0 to Pylon2
		// and isstart is cleared.
		EngineHost.Steps(3);
		Assert.NotNull(GameObject.Find("Pylon0"));
		Assert.NotNull(GameObject.Find("Pylon2"));
		Assert.Null(GameObject.Find("Cone"));
		Assert.False(rename.isstart);

		// By 1.26 s the sheet's texture scale and offset along x are both 0.2.
		EngineHost.RunSeconds(1.26f);
		Material sheet = GameObject.Find("Sheet").GetComponent<Renderer>().material;
		Assert.Equal(0.2f, sheet.mainTextureScale.x, 4);
		Assert.Equal(0.2f, sheet.mainTextureOffset.x, 4);
	}

	static AudioSource Source(string field)
	{
		return (AudioSource)typeof(soundControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(soundControl.getInstance());
	}

	static GameObject Box(string name, Vector3 at, bool trigger)
	{
		GameObject box = new GameObject(name);
		box.transform.position = at;
		box.AddComponent<BoxCollider>().isTrigger = trigger;
		return box;
	}

	// The missions that the rule won, each paid its gold.
	static int[] Won(Action rule)
	{
		Gameinfo info = Gameinfo.m_gameinfo;
		int money = info.LoadMoney();
		// Missions 0 to 39 are compared before and after the call, so a mission already won never
		// counts.
		int[] had = Enumerable.Range(0, 40).Where(i => PlayerPrefs.GetInt("mission" + i) == 1).ToArray();
		rule();
		int[] won = Enumerable.Range(0, 40).Where(i => PlayerPrefs.GetInt("mission" + i) == 1).Except(had).ToArray();
		Assert.Equal(money + won.Sum(i => int.Parse(info.achievement_gold[i])), info.LoadMoney());
		return won;
	}

	static void WonAfter(int times, int mission)
	{
		// times - 1 calls win nothing and the last call wins: times 5 means 4 empty calls.
		for (int i = 1; i < times; i++)
		{
			Assert.Empty(Won(() => SwitchAchevement.achievement(mission)));
		}
		Assert.Equal(new[] { mission }, Won(() => SwitchAchevement.achievement(mission)));
	}
}
