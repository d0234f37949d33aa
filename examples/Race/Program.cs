using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene, steps frames and plays one run as a player would, printing what
/// each screen shows. Buttons are clicked by calling the handlers that the scene binds to them.
/// </summary>
public static class Program
{
	// The traffic, coins and props of the run that is played.
	const int Seed = 5;
	static RaceScene scene;

	public static void Main()
	{
		scene = RaceScene.Build();
		UnityEngine.Random.InitState(Seed);
		// The version check is a real HTTP request: frames go on until it has answered.
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		do
		{
			EngineHost.Step();
			System.Threading.Thread.Sleep(1);
		} while (Text(scene.Panels[0], "Label_Version") == "" && clock.ElapsedMilliseconds < 5000);
		Show("Main menu", "version " + Text(scene.Panels[0], "Label_Version") + ", money " + Gameinfo.m_gameinfo.LoadMoney());

		scene.UI.button_SelectCar();
		EngineHost.Step();
		Show("Car page", "gold " + Text(scene.Panels[2], "Sprite_Gold/Label_GoldNum"));

		scene.UI.button_StartGame();
		for (int i = 0; i < 3; i++)
		{
			Show("Countdown", UIHUD._UIHUD._TimeCounter.GetComponent<UISprite>().spriteName);
			EngineHost.RunSeconds(1);
		}
		while (UIHUD._UIHUD._TimeCounterNum != -1)
		{
			EngineHost.Step();
		}

		// Holding the screen, the player steers for coins and zones until the car has gone 5000,
		// then into the traffic until no life is left.
		Input.SetMouseButton(0, true);
		float shown = 0;
		int lives = 3;
		string crossing = null;
		while (GameState.m_currentState == GameState._currentState.GameStart && Time.time < 300)
		{
			bool crash = scene.Car.transform.position.z > 5000;
			Steer(crash ? new[] { "AI" } : new[] { "speedUPArea", "slowDownArea", "gold", "citie" });
			EngineHost.Step();
			string zone = Zone();
			if (zone != null && zone != crossing)
			{
				Show("Zone", zone + ", car speed " + (int)scene.CarControl._CarVelocity);
			}
			crossing = zone;
			if (Time.time - shown >= 3 || scene.CarControl._CarLife != lives)
			{
				shown = Time.time;
				lives = scene.CarControl._CarLife;
				Show("Race", "speed " + scene.Hud._LabelSpeed.text + " " + scene.Hud._LabelMultiplier.text + ", score " + scene.Hud._LabelScore.text
					+ ", coins " + scene.Hud._Coins + ", lives " + scene.CarControl._CarLife + ", z " + (int)scene.Car.transform.position.z);
			}
		}
		Input.SetMouseButton(0, false);
		Input.SetAxis("Horizontal", 0);
		Show("Hit", "lives " + scene.CarControl._CarLife);

		EngineHost.RunSeconds(2);
		Show("Game over", "score " + scene.GameOver.m_Score.text + ", best " + scene.GameOver.m_BestScore.text + ", coins " + scene.GameOver.m_Coins.text);

		// New Game, as the scene binds it.
		scene.GameOver.closedGameOverUI();
		scene.GameOver.button_NewGame();
		EngineHost.Step();
		Show("New game", "money " + Gameinfo.m_gameinfo.LoadMoney() + ", best score " + Gameinfo.m_gameinfo.LoadScore_onematch()
			+ ", farthest " + Gameinfo.m_gameinfo.LoadMaxDistance() + ", countdown " + UIHUD._UIHUD._TimeCounterNum);
	}

	// Steers toward the nearest object ahead with one of the tags, as a player would; unless it is
	// after the traffic, it keeps to a lane with room ahead, the one with the most when that is short.
	static void Steer(string[] tags)
	{
		Vector3 car = scene.Car.transform.position;
		float x = Ahead(tags, car, float.MinValue, float.MaxValue, out float _);
		if (tags[0] != "AI" && Room(car, x) < 150)
		{
			foreach (float lane in new float[] { -5, 0, 5 })
			{
				if (Room(car, lane) > Room(car, x))
				{
					x = lane;
				}
			}
		}
		Input.SetAxis("Horizontal", Mathf.Clamp(x - car.x, -1, 1));
	}

	// How far ahead of the car lane x is clear of cars and obstacles.
	static float Room(Vector3 car, float x)
	{
		Ahead(new[] { "AI", "obstacleArea" }, car - new Vector3(0, 0, 5), x - 2.5f, x + 2.5f, out float room);
		return room;
	}

	// The x of the nearest object ahead of from with one of the tags, between xMin and xMax, and how far ahead it is.
	static float Ahead(string[] tags, Vector3 from, float xMin, float xMax, out float distance)
	{
		distance = 1000;
		float x = from.x;
		foreach (string tag in tags)
		{
			foreach (GameObject target in GameObject.FindGameObjectsWithTag(tag))
			{
				Vector3 at = target.transform.position;
				if (at.z > from.z && at.z - from.z < distance && at.x > xMin && at.x < xMax)
				{
					distance = at.z - from.z;
					x = at.x;
				}
			}
		}
		return x;
	}

	// The tag of the speed zone that the car is in, if any.
	static string Zone()
	{
		Vector3 car = scene.Car.transform.position;
		foreach (string tag in new[] { "speedUPArea", "slowDownArea" })
		{
			foreach (GameObject zone in GameObject.FindGameObjectsWithTag(tag))
			{
				Vector3 at = zone.transform.position;
				if (Mathf.Abs(at.x - car.x) < 3 && car.z >= at.z && car.z <= at.z + zone.GetComponent<propsAreaDestroy>().m_distance)
				{
					return tag;
				}
			}
		}
		return null;
	}

	static string Text(GameObject panel, string path)
	{
		return panel.transform.Find(path).GetComponent<UILabel>().text;
	}

	static void Show(string screen, string figures)
	{
		Console.WriteLine("[" + Time.time.ToString("0.00") + "s " + GameState.m_currentState + "] " + screen + ": " + figures);
	}
}
