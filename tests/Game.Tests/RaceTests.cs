/*
 * Drives a full game scene through its UI handlers and simulated engine time to check the race:
 * menus and gold display, the countdown and tutorial, speed, multiplier and HUD labels, road
 * recycling, coins and the magnet, and restarts during the tutorial or countdown. Each test works
 * on the inherited scene, static singletons and EngineHost, which advances frames. A fixed Random
 * seed is set before a race starts so that random placements repeat. Money, seed and input are set
 * before the call that reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Reads a child of the race HUD panel (index 3). activeSelf ignores the parents, so a child
	/// can read true while the panel itself is hidden.
	/// </summary>
	bool Shown(string hudPath)
	{
		return scene.Panels[3].transform.Find(hudPath).gameObject.activeSelf;
	}

	/// <summary>
	/// Spawns at height 0.7 in lane x, `ahead` units past the car's current z, so the object lies
	/// in the car's path within the next few steps.
	/// </summary>
	GameObject Place(GameObject prefab, float x, float ahead)
	{
		return Object.Instantiate(prefab, new Vector3(x, 0.7f, scene.Car.transform.position.z + ahead), Quaternion.identity);
	}

	[Fact]
	public void ScreensLeadToARaceWithCountdownTutorialAndThenTraffic()
	{
		// The 120 gold saved here must appear as the gold label text on the car select panel
		// (index 2).
		Gameinfo.m_gameinfo.SaveMoney(120);
		scene.UI.button_SelectCar();
		Assert.True(scene.Panels[2].activeSelf);
		Assert.False(scene.Panels[0].activeSelf);
		Assert.Equal("120", Text(scene.Panels[2], "Sprite_Gold/Label_GoldNum"));
		scene.UI.button_MainMenu();
		Assert.True(scene.Panels[0].activeSelf);
		Assert.False(scene.Panels[2].activeSelf);

		// Seed 1 makes the traffic that appears after the countdown repeatable.
		UnityEngine.Random.InitState(1);
		scene.UI.button_StartGame();
		Assert.True(scene.Panels[3].activeSelf);
		Assert.False(scene.Panels[0].activeSelf);
		Assert.True(Shown("Panel_Tutorial/Label_Tutorial1"));
		// The counter sprite is "game_6_" plus the digit, and it changes once a second: 3, 2, 1.
		foreach (string digit in new[] { "3", "2", "1" })
		{
			Assert.Equal("game_6_" + digit, scene.Hud._TimeCounter.GetComponent<UISprite>().spriteName);
			EngineHost.RunSeconds(1);
		}
		// At 3.9 s the counter reads 0 and there is no traffic. Another 0.1 s crosses 4 s, where
		// the counter turns to -1 and AI cars appear.
		EngineHost.RunSeconds(0.9f);
		Assert.Equal(0, scene.Hud._TimeCounterNum);
		Assert.Empty(GameObject.FindGameObjectsWithTag("AI"));
		EngineHost.RunSeconds(0.1f);
		Assert.Equal(-1, scene.Hud._TimeCounterNum);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("AI"));

		// Traffic is cleared so that the car survives the 13 s the tutorial needs before
		// LoadIsTutorialOver returns 1.
		produceAICar.getInstance().destroyAll();
		EngineHost.RunSeconds(13);
		Assert.Equal(1, Gameinfo.m_gameinfo.LoadIsTutorialOver());
		// Once the tutorial is over, a new race must not show its first hint.
		scene.UI.button_StartGame();
		EngineHost.RunSeconds(1);
		Assert.False(Shown("Panel_Tutorial/Label_Tutorial1"));
	}

	[Fact]
	public void HoldingSteeringAndDistanceShowOnTheHud()
	{
		StartRace();
		produceAICar.getInstance().destroyAll();
		CarControl car = scene.CarControl;
		UISprite pause = scene.Panels[3].transform.Find("Panel_Item/Button_Pause").GetComponent<UISprite>();
		Assert.Equal(0, pause.leftAnchor.relative);

		// Holding mouse button 0 for 6.5 s caps the velocity at _CurMinSpeed + _SpeedDelta. The
		// speed bar is then full, the multiplier is x5 and the speed label reads 150.
		Input.SetMouseButton(0, true);
		EngineHost.RunSeconds(6.5f);
		Assert.Equal(car._CurMinSpeed + car._SpeedDelta, car._CarVelocity, 3);
		Assert.Equal(1, scene.Hud._ProgressSpeed.value, 3);
		Assert.Equal("x5", scene.Hud._LabelMultiplier.text);
		Assert.Equal("150", scene.Hud._LabelSpeed.text);
		string score = scene.Hud._LabelScore.text;
		// After release the velocity falls back to _CurMinSpeed within 2.5 s, giving x1 and 100.
		// The score keeps growing at the lower speed.
		Input.SetMouseButton(0, false);
		EngineHost.RunSeconds(2.5f);
		Assert.Equal(car._CurMinSpeed, car._CarVelocity, 3);
		Assert.Equal("x1", scene.Hud._LabelMultiplier.text);
		Assert.Equal("100", scene.Hud._LabelSpeed.text);
		Assert.True(int.Parse(scene.Hud._LabelScore.text) > int.Parse(score));

		// A full left input held for 1 s reaches x -6. A half right input held for 3 s still
		// reaches the +6 edge, so the lane range is ±6.
		Input.SetAxis("Horizontal", -1);
		EngineHost.RunSeconds(1);
		Assert.True(car.isLeft && !car.isRight);
		Assert.Equal(-6, car.transform.position.x, 3);
		Input.SetAxis("Horizontal", 0.5f);
		EngineHost.RunSeconds(3);
		Assert.True(car.isRight && !car.isLeft);
		Assert.Equal(6, car.transform.position.x, 3);

		// Putting the car just short of z 2000 and running five frames makes the distance label
		// read 2.
		car.transform.position = new Vector3(6, 0, 1995);
		EngineHost.Steps(5);
		Assert.Equal("2", Text(scene.Hud._LabelKM, "Label_KMNum"));

		// An AI car 10 ahead in the same lane hits the car, which drops its life from 3 to 2 and
		// hides the third heart.
		Place(produceAICar.getInstance().aiCarPrefabs[0], 6, 10);
		EngineHost.Steps(10);
		Assert.Equal(2, car._CarLife);
		Assert.True(Shown("Sprite_Life/Sprite_Heart2"));
		Assert.False(Shown("Sprite_Life/Sprite_Heart3"));

		// With LeftOrRightHand set to 1, a new race moves the pause button's left anchor from 0 to
		// 1 and restores all hearts.
		PlayerPrefs.SetInt("LeftOrRightHand", 1);
		scene.UI.button_StartGame();
		Assert.Equal(1, pause.leftAnchor.relative);
		Assert.True(Shown("Sprite_Life/Sprite_Heart3"));
	}

	[Fact]
	public void MultiplierBandsAndSpeedLabelFollowTheVelocity()
	{
		StartRace();
		CarControl car = scene.CarControl;
		// With acceleration at zero, the car keeps each velocity set by hand, so every step's HUD
		// shows that exact value.
		car._Acceleration = 0;
		car._SpeedDelta = 100;
		car._CurMinSpeed = 20;
		// With a minimum of 20 and a delta of 100, the values sit on both sides of each band edge.
		// The expression (i+2)/2 uses integer division and gives x1 for 14 and 60, x2 for 61 and
		// 80, x3 for 81 and 100, x4 for 101 and 119, and x5 for 120.
		float[] velocities = { 14, 60, 61, 80, 81, 100, 101, 119, 120 };
		for (int i = 0; i < velocities.Length; i++)
		{
			car._CarVelocity = velocities[i];
			EngineHost.Step();
			Assert.Equal("x" + (i + 2) / 2, scene.Hud._LabelMultiplier.text);
		}
		// A velocity of 14 shows 18 and 70 shows 125 near the start.
		car._CarVelocity = 14;
		EngineHost.Step();
		Assert.Equal("18", scene.Hud._LabelSpeed.text);
		car._CarVelocity = 70;
		EngineHost.Step();
		Assert.Equal("125", scene.Hud._LabelSpeed.text);
		// After moving to z 10000, the same velocity of 70 shows 165, so the speed label also
		// depends on distance.
		car.transform.position = new Vector3(0, 0, 10000);
		EngineHost.Step();
		car._CarVelocity = car._CurMinSpeed + 50;
		EngineHost.Step();
		Assert.Equal("165", scene.Hud._LabelSpeed.text);
	}

	[Fact]
	public void BothRoadTriggerPlacesTheNextRoadsWithCoinsAndLaterFog()
	{
		UnityEngine.Random.InitState(2);
		StartRace();
		OBJBuild roads = OBJBuild.m_roadbuild;
		// The road pieces sit in slots of five. `next` is the following slot, and slot 4 wraps to
		// 0.
		int i = RoadBoth.m_roadboth._road_two_index, next = (i + 1) % 5;
		EngineHost.RunSeconds(4);
		// Putting the car at z 1490 fires the both-road trigger. Main piece i moves to 2500,
		// tunnel piece `next` to 3500 and assistant piece `next` to 4000. The new stretch gets 50
		// gold and one citie object.
		scene.Car.transform.position = new Vector3(0, 0, 1490);
		EngineHost.Steps(10);
		Assert.Equal(new Vector3(0, 0, 2500), roads.roadArr_main[i].position);
		Assert.Equal(new Vector3(0, 0, 3500), roads.road500M[next].position);
		Assert.Equal(new Vector3(0, 0, 4000), roads.roadArr_assistant[next].position);
		Assert.Equal(50, GameObject.FindGameObjectsWithTag("gold").Count(g => g.transform.position.z >= 2500));
		Assert.Single(GameObject.FindGameObjectsWithTag("citie"), g => g.transform.position.z >= 2500);

		// About 28.5 s into the race there is still no fog. By about 43.5 s the fog is shown.
		EngineHost.RunSeconds(24.5f);
		Assert.False(scene.Hud._Fog.activeSelf);
		EngineHost.RunSeconds(15);
		Assert.True(scene.Hud._Fog.activeSelf);
	}

	[Fact]
	public void CoinsCountAndAMagnetDrawsThemInFor15Seconds()
	{
		UnityEngine.Random.InitState(3);
		StartRace();
		// Traffic and other spawned items are cleared so that only the objects placed below affect
		// the coin count.
		produceAICar.getInstance().destroyAll();
		JoyEvent.m_joyevent.DestroyAnything();
		EngineHost.RunSeconds(4);
		// A coin 20 ahead is picked up within 15 steps. It is destroyed, the counter reads 1 and a
		// one-shot source plays the getCoin clip.
		GameObject coin = Place(scene.Gold, 0, 20);
		EngineHost.Steps(15);
		Assert.True(coin == null);
		Assert.Equal("1", Text(scene.Panels[3], "Sprite_Coins/Label_CoinsNum"));
		Assert.Equal("getCoin", GameObject.Find("One shot audio").GetComponent<AudioSource>().clip.name);

		// Picking up a magnet turns on isMagnetOn and shows its progress bar.
		Place(scene.Magnet, 0, 20);
		EngineHost.Steps(15);
		Assert.True(JoyEvent.isMagnetOn);
		Assert.True(scene.Hud._ProgressMagnet.activeSelf);
		string coins = (scene.Hud._Coins + 1).ToString();
		// A coin 5 to the side and 100 ahead is pulled in and counted within 2 s while the magnet
		// is on.
		coin = Place(scene.Gold, 5, 100);
		EngineHost.RunSeconds(2);
		Assert.True(coin == null);
		Assert.Equal(coins, Text(scene.Panels[3], "Sprite_Coins/Label_CoinsNum"));
		// At 7.5 s of the magnet's 15 s, the bar is about half full.
		EngineHost.RunSeconds(5.5f);
		Assert.InRange(scene.Hud._ProgressMagnet.GetComponent<UIProgressBar>().value, 0.45f, 0.55f);
		// At 15.5 s the magnet has ended and the bar is hidden.
		EngineHost.RunSeconds(8);
		Assert.False(scene.Hud._ProgressMagnet.activeSelf);
		Assert.False(JoyEvent.isMagnetOn);

		// A probe carrying the test component next to a coin far off the road turns the magnet on
		// within one step.
		GameObject probe = new GameObject("Probe");
		probe.transform.position = new Vector3(100, 0.7f, scene.Car.transform.position.z);
		probe.AddComponent<test>();
		Place(scene.Gold, 100, 15);
		EngineHost.Step();
		Assert.True(JoyEvent.isMagnetOn);
	}

	[Fact]
	public void RoadPlacementsAdvanceWrapAndStartAfreshAfterReset()
	{
		UnityEngine.Random.InitState(4);
		scene.UI.button_StartGame();
		// After the first step, the start index is in the range 0 to 3. The main piece is at 0,
		// the tunnel piece with the same index is at 1000, and the next assistant piece is at
		// 1500.
		EngineHost.Step();
		RoadBoth road = RoadBoth.m_roadboth;
		OBJBuild roads = OBJBuild.m_roadbuild;
		int i = road._road_one_index;
		Assert.InRange(i, 0, 3);
		Assert.Equal(new Vector3(0, 0, 0), roads.roadArr_main[i].position);
		Assert.Equal(new Vector3(0, 0, 1000), roads.road500M[i].position);
		Assert.Equal(new Vector3(0, 0, 1500), roads.roadArr_assistant[i + 1].position);
		// Each RoadbothEvent moves on one slot modulo 5 and shifts the set by 2500. Five rounds
		// wrap the index all the way round, and round 5 puts main at 12500.
		for (int times = 1; times <= 5; times++)
		{
			i = (i + 1) % 5;
			road.RoadbothEvent();
			EngineHost.Step();
			Assert.Equal(new Vector3(0, 0, 2500 * times), roads.roadArr_main[i].position);
			Assert.Equal(new Vector3(0, 0, 2500 * times + 1000), roads.road500M[(i + 1) % 5].position);
			Assert.Equal(new Vector3(0, 0, 2500 * times + 1500), roads.roadArr_assistant[(i + 1) % 5].position);
		}

		// ResetCarPos parks every piece at x 5000. The next event places them from z 0 again, with
		// a freshly chosen start index.
		road.ResetCarPos();
		foreach (Transform piece in roads.roadArr_main.Concat(roads.road500M).Concat(roads.roadArr_assistant))
		{
			Assert.Equal(new Vector3(5000, 0, 0), piece.position);
		}
		road.RoadbothEvent();
		EngineHost.Step();
		i = road._road_one_index;
		Assert.Equal(new Vector3(0, 0, 0), roads.roadArr_main[i].position);
		Assert.Equal(new Vector3(0, 0, 1000), roads.road500M[i].position);
	}

	// A new game after a crash in the first race's tutorial shows the new race's hints only.
	[Fact]
	public void ARaceRestartedDuringTheTutorialRunsItOnlyOnce()
	{
		scene.UI.button_StartGame();
		EngineHost.RunSeconds(5);
		// AI prefab 2 placed only 4 ahead kills the car outright within five steps, so the state
		// is Dead.
		Place(produceAICar.getInstance().aiCarPrefabs[2], 0, 4);
		EngineHost.Steps(5);
		Assert.Equal(GameState._currentState.Dead, GameState.m_currentState);
		scene.GameOver.closedGameOverUI();
		scene.GameOver.button_NewGame();
		EngineHost.RunSeconds(4);
		Assert.True(Shown("Panel_Tutorial/Label_Tutorial1"));
		Assert.False(Shown("Panel_Tutorial/Label_Tutorial2"));
	}

	// Restarting from pause in the countdown's last second: the earlier race's end of countdown must not end this one's.
	[Fact]
	public void ARaceRestartedInTheCountdownCountsDownAgain()
	{
		scene.UI.button_StartGame();
		// The counter starts again at 2 after a restart. At 4.4 s of total time, past the old
		// race's 4 s mark, it still reads 2 and there is no traffic.
		EngineHost.RunSeconds(3.5f);
		scene.Hud.gamePause();
		scene.Pause.Button_Restart();
		EngineHost.RunSeconds(0.9f);
		Assert.Equal(2, scene.Hud._TimeCounterNum);
		Assert.Empty(GameObject.FindGameObjectsWithTag("AI"));
	}
}
