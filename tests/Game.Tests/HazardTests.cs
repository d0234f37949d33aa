/*
 * Drives races to check hazards and items: scheduled props and lane alerts, speed zones, traffic
 * spawned by an area, lives lost to hits, the fog light, the shield and buying items. Tests set
 * the stage with StartEmptyRace, Place and MoveCar, and advance time with EngineHost.Step or
 * RunSeconds. They then read the game's singletons, the HUD, PlayerPrefs and, by reflection,
 * soundControl's private audio sources.
 */
using System.Linq;
using System.Reflection;
using AnimationOrTween;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
	CarControl car { get { return scene.CarControl; } }

	/// <summary>
	/// A race with the first traffic group cleared away, so that only what a test places meets the car.
	/// </summary>
	void StartEmptyRace()
	{
		StartRace();
		// Destroy only queues the removal, so these objects are gone after the next step.
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("AI").Concat(GameObject.FindGameObjectsWithTag("area")))
		{
			Object.Destroy(item);
		}
	}

	GameObject Place(GameObject prefab, float ahead)
	{
		// Offsets along world +z whichever way the car faces: 3 ahead of z 100 is z 103.
		return Object.Instantiate(prefab, scene.Car.transform.position + Vector3.forward * ahead, Quaternion.identity);
	}

	void MoveCar(float x, float z)
	{
		// Sets the world position outright, with y always 0, to jump the car past a distance
		// threshold.
		scene.Car.transform.position = new Vector3(x, 0, z);
	}

	static int Props()
	{
		return new[] { "speedUPArea", "slowDownArea", "obstacleArea" }.Sum(tag => GameObject.FindGameObjectsWithTag(tag).Length);
	}

	static bool Playing(string source)
	{
		FieldInfo field = typeof(soundControl).GetField(source, BindingFlags.NonPublic | BindingFlags.Instance);
		return ((AudioSource)field.GetValue(soundControl.getInstance())).isPlaying;
	}

	/// <summary>
	/// Seed 11 picks the schedule starting at 1500 and, there, an obstacle in the left lane.
	/// </summary>
	[Fact]
	public void ScheduledObstacleIsAlertedHitAndRemovedOncePassed()
	{
		StartEmptyRace();
		Random.InitState(11);
		produceProps.getInstance().startGame();
		// One second of driving from 1490 crosses 1500; the obstacle appears some 500 further on,
		// at x -5, and the first alert bar lights.
		MoveCar(0, 1490);
		EngineHost.RunSeconds(1);
		GameObject obstacle = GameObject.FindGameObjectsWithTag("obstacleArea").Single();
		Assert.Equal(1, Props());
		Assert.Equal(-5, obstacle.transform.position.x);
		Assert.InRange(obstacle.transform.position.z, 1985, 1990);
		Assert.Equal(1, produceAICar.getInstance().specialLocation);
		Assert.Equal(new[] { true, false, false }, scene.Hud._BarAlert.Select(alert => alert.activeSelf));

		// Placed just behind the obstacle in its lane, the car hits it within half a second: one
		// life goes and mission12 is marked.
		MoveCar(-5, 1975);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(2, car._CarLife);
		Assert.Equal(1, PlayerPrefs.GetInt("mission12"));
		// Once the car has driven past, the obstacle is removed and specialLocation returns to 0
		// without another life lost.
		EngineHost.RunSeconds(1.5f);
		Assert.False(obstacle);
		Assert.Equal(0, produceAICar.getInstance().specialLocation);
		Assert.Equal(2, car._CarLife);
	}

	[Fact]
	public void SpeedZonesPushAndPullTheSpeedWhileTheCarIsInThem()
	{
		StartEmptyRace();
		Input.SetMouseButton(0, true);
		EngineHost.RunSeconds(6);
		float top = car._CurMinSpeed + car._SpeedDelta;
		Assert.Equal(top, car._CarVelocity);

		// Placed 3 ahead, the zone is entered within a second; one more second carries the car
		// out, and the next step shows the speed falling and the sound off.
		Place(produceProps.getInstance().speedUpPrefabs[3], 3);
		EngineHost.RunSeconds(1);
		Assert.True(car._CarVelocity > top + 30);
		Assert.True(Playing("speedUPAreaSource"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission19"));
		EngineHost.RunSeconds(1);
		float left = car._CarVelocity;
		EngineHost.Step();
		Assert.True(car._CarVelocity < left);
		Assert.False(Playing("speedUPAreaSource"));

		EngineHost.RunSeconds(2);
		Place(produceProps.getInstance().slowDownPrefabs[3], 3);
		EngineHost.RunSeconds(1);
		// The slow zone mirrors the speed zone: under top - 30 inside, rising once the car has
		// left.
		Assert.True(car._CarVelocity < top - 30);
		Assert.True(Playing("slowDownAreaSource"));
		Assert.Equal(1, PlayerPrefs.GetInt("mission20"));
		EngineHost.RunSeconds(1);
		left = car._CarVelocity;
		EngineHost.Step();
		Assert.True(car._CarVelocity > left);
		Assert.False(Playing("slowDownAreaSource"));
	}

	[Fact]
	public void AreaBringsTrafficClearOfThePropLaneAndHitsCostLives()
	{
		StartEmptyRace();
		Random.InitState(1);
		produceAICar traffic = produceAICar.getInstance();
		// With specialLocation 2 and seed 1, the area's first step spawns 10 cars, every one at x
		// -5 or 5 and none at 0.
		traffic.specialLocation = 2;
		traffic.setModeLevel(9);
		Place(traffic.areaPrefab, 3);
		EngineHost.Step();
		GameObject[] cars = GameObject.FindGameObjectsWithTag("AI");
		Assert.Equal(10, cars.Length);
		Assert.All(cars, c => Assert.Contains(c.transform.position.x, new float[] { -5, 5 }));
		Assert.Contains(cars, c => c.GetComponent<Rigidbody>().mass == 100);
		Assert.Contains(cars, c => c.GetComponent<Rigidbody>().mass == 1);

		// Hit on the next step: lives drop to 2, the red alert shows and the third heart hides;
		// the alert goes off a second later.
		Place(traffic.aiCarPrefabs[0], 3);
		EngineHost.Step();
		Assert.Equal(2, car._CarLife);
		Assert.True(scene.Hud._RedAlert.activeSelf);
		Assert.False(scene.Hud.transform.Find("Sprite_Life/Sprite_Heart3").gameObject.activeSelf);
		Assert.True(Playing("carHurtSource"));
		EngineHost.RunSeconds(1);
		Assert.False(scene.Hud._RedAlert.activeSelf);

		// With the shield the hit costs nothing; without it the same car takes both remaining
		// lives in one step and the state becomes Dead.
		JoyEvent.UseShield = true;
		Place(traffic.aiCarPrefabs[2], 3);
		EngineHost.Step();
		Assert.Equal(2, car._CarLife);
		JoyEvent.UseShield = false;
		Place(traffic.aiCarPrefabs[2], 3);
		EngineHost.Step();
		Assert.Equal(0, car._CarLife);
		Assert.Equal(GameState._currentState.Dead, GameState.m_currentState);
		Assert.True(scene.Panels[4].activeSelf);
		Rigidbody body = scene.Car.GetComponent<Rigidbody>();
		Assert.False(body.isKinematic);
		Assert.True(body.useGravity);
		Assert.False(car.shadow.activeSelf);
	}

	[Fact]
	public void FogLightClearsTheFogAndShieldRunsFifteenSeconds()
	{
		Gameinfo info = Gameinfo.m_gameinfo;
		// 1000 covers one fog light (item 0) and one shield (item 1) at 100 each.
		info.SaveMoney(1000);
		info.Save_BuyJoy(0, 100);
		info.Save_BuyJoy(1, 100);
		StartEmptyRace();
		RoadBoth.m_roadboth.FogBothEvent();
		EngineHost.Step();
		Assert.True(scene.Hud._Fog.activeSelf);

		scene.Hud.Button_FogLight();
		Assert.True(car.isLight);
		Assert.False(JoyEvent.isFoggy);
		Assert.Equal(Direction.Reverse, scene.Hud._Fog.GetComponent<TweenAlpha>().direction);
		Assert.True(Playing("foglightPropsSource"));
		Assert.Equal(0, info.Load_joynum(0));
		Assert.Equal("0", Text(scene.Panels[3], "Panel_Item/Button_ItemLight/Label_ItemLight"));

		scene.Hud.Button_Shield();
		EngineHost.Step();
		Assert.True(JoyEvent.UseShield);
		Assert.True(Playing("shieldPropsSource"));
		Assert.Equal(0, info.Load_joynum(1));
		Assert.Equal("0", Text(scene.Panels[3], "Panel_Item/Button_ItemShield/Label_ItemShield"));
		// Half of the fifteen seconds leaves the bar near 0.5; the full fifteen end the shield.
		EngineHost.RunSeconds(7.5f);
		Assert.InRange(scene.Hud._ProgressShield.value, 0.45f, 0.55f);
		EngineHost.RunSeconds(7.5f);
		Assert.False(JoyEvent.UseShield);
		Assert.Equal(0, scene.Hud._ProgressShield.value);
	}

	[Fact]
	public void ItemButtonsDoNothingInTheCountdownDuringAHitWithoutItemsOrWithAShieldOn()
	{
		Gameinfo info = Gameinfo.m_gameinfo;
		// Two shields at price 0, so money plays no part.
		info.Save_BuyJoy(1, 0);
		info.Save_BuyJoy(1, 0);
		scene.UI.button_StartGame();
		// One second in, the countdown still runs and the button is ignored.
		EngineHost.RunSeconds(1);
		scene.Hud.Button_Shield();
		Assert.False(JoyEvent.UseShield);

		// 4.1 s in all puts the race in play; during the hit started here the button again does
		// nothing.
		EngineHost.RunSeconds(3.1f);
		ImpactEvent.m_impactevent.TriggerEvent(false);
		scene.Hud.Button_Shield();
		Assert.False(JoyEvent.UseShield);
		Assert.Equal(2, info.Load_joynum(1));

		// After the hit, the first press uses a shield; a second press while it runs takes none,
		// leaving 1.
		EngineHost.RunSeconds(1);
		scene.Hud.Button_Shield();
		EngineHost.RunSeconds(1);
		scene.Hud.Button_Shield();
		Assert.Equal(1, info.Load_joynum(1));
		Assert.True(scene.Hud._ProgressShield.value < 1);

		scene.Hud.Button_FogLight();
		Assert.False(car.isLight);
		Assert.Equal(0, info.Load_joynum(0));
	}

	[Fact]
	public void BuyingAnItemSpendsItsPriceAndUsingOneTakesItAway()
	{
		Gameinfo info = Gameinfo.m_gameinfo;
		int money = info.LoadMoney();
		// 300 + 200 + 100 spends 600, and the 600 is also counted as expense.
		info.Save_BuyJoy(1, 300);
		info.Save_BuyJoy(1, 200);
		info.Save_BuyJoy(2, 100);
		Assert.Equal(money - 600, info.LoadMoney());
		Assert.Equal(600, info.LoadExpenseMoney());
		Assert.Equal(new[] { 0, 2, 1 }, new[] { info.Load_joynum(0), info.Load_joynum(1), info.Load_joynum(2) });
		info.Save_UseJoy(1);
		Assert.Equal(1, info.Load_joynum(1));
	}

	/// <summary>
	/// Seed 1 picks the schedule starting at 800, reached while the road is built to 1000: nothing comes,
	/// then or once the road reaches 3500.
	/// </summary>
	[Fact]
	public void ThresholdFiresOnceAndSpawnsNothingTooCloseToTheRoadsEnd()
	{
		StartEmptyRace();
		Random.InitState(1);
		produceProps.getInstance().startGame();
		// Half a second from 799 passes 800 with no prop; none comes by 1490 either, and by then
		// the road has been built twice.
		MoveCar(0, 799);
		EngineHost.RunSeconds(0.5f);
		Assert.True(scene.Car.transform.position.z > 800);
		Assert.Equal(0, Props());
		MoveCar(0, 1490);
		EngineHost.RunSeconds(1);
		Assert.Equal(2, RoadBoth.m_roadboth._bothTimes);
		Assert.Equal(0, Props());
	}
}
