/*
 * Checks the screens around a race: pause, restart, the sound switch, the game over count-up and
 * saved records, repair with an item or with gold, the reward video, store purchases and the quit
 * dialog. Die gives most game-over tests a repeatable run. Adding about 1.2 s after it lets the
 * game over count-up finish. Ad and payment calls show up in the shared log and complete only when
 * the test sets RiseSdk.ViewerAction or calls the matching _SDKCallback method.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	// A race driven for 3 s, ended by a heavy hit.
	void Die()
	{
		UnityEngine.Random.InitState(1);
		StartRace();
		for (int i = 0; i < 3; i++)
		{
			// Three coins at z 30, 34 and 38 in the car's lane ensure the run ends with at least
			// three coins.
			Object.Instantiate(scene.Gold, new Vector3(0, 0.7f, 30 + 4 * i), Quaternion.identity);
		}
		Input.SetMouseButton(0, true);
		EngineHost.RunSeconds(3);
		Input.SetMouseButton(0, false);
		// Passing true is the heavy hit that ends the race. Passing false is a light hit that
		// leaves it running.
		ImpactEvent.m_impactevent.TriggerEvent(true);
	}

	bool Shown(string path)
	{
		// Reads a child of the game over panel (index 4).
		return scene.Panels[4].transform.Find(path).gameObject.activeSelf;
	}

	[Fact]
	public void PauseFreezesTheRaceAndItsSoundsUntilResumed()
	{
		StartRace();
		EngineHost.RunSeconds(1);
		// The light hit starts the hurt sound. Pause must stop it and resume must play it on.
		ImpactEvent.m_impactevent.TriggerEvent(false);
		AudioSource hurt = GameObject.Find("One shot audio").GetComponent<AudioSource>();
		scene.Hud.gamePause();
		string score = scene.Hud._LabelScore.text;
		float z = scene.Car.transform.position.z;
		EngineHost.RunSeconds(1);
		// Pausing also requests an ad, which shows in the log.
		Assert.Contains("RiseSdk.ShowAd(custom)", log.ToString());
		Assert.Equal(GameState._currentState.Pause, GameState.m_currentState);
		Assert.True(scene.Panels[3].activeSelf && scene.Panels[5].activeSelf);
		Assert.Equal(score, scene.Hud._LabelScore.text);
		Assert.Equal(z, scene.Car.transform.position.z);
		Assert.False(hurt.isPlaying);

		// After resume and closing the pause UI, half a second brings the car forward and the
		// score up again.
		scene.Pause.Button_Resume();
		scene.Pause.pause_closedGameOverUI();
		EngineHost.RunSeconds(0.5f);
		Assert.False(scene.Panels[5].activeSelf);
		Assert.True(hurt.isPlaying);
		Assert.True(scene.Car.transform.position.z > z);
		Assert.NotEqual(score, scene.Hud._LabelScore.text);
	}

	[Fact]
	public void RestartStartsANewCountdownThatPauseHolds()
	{
		StartRace();
		EngineHost.RunSeconds(2);
		// Restart saves this truncated distance as the maximum distance.
		int z = (int)scene.Car.transform.position.z;
		scene.Hud.gamePause();
		scene.Pause.Button_Restart();
		Assert.Equal(0, scene.Car.transform.position.z);
		Assert.Equal(z, Gameinfo.m_gameinfo.LoadMaxDistance());
		Assert.Equal(1, Time.timeScale);
		Assert.False(scene.Panels[5].activeSelf);
		Assert.Equal(2, scene.Hud._TimeCounterNum);

		// Pausing the new countdown holds the counter at 2 for 3 s. After resuming, 4.1 s brings
		// it to -1.
		scene.Hud.gamePause();
		EngineHost.RunSeconds(3);
		Assert.Equal(2, scene.Hud._TimeCounterNum);
		scene.Pause.Button_Resume();
		scene.Pause.pause_closedGameOverUI();
		EngineHost.RunSeconds(4.1f);
		Assert.Equal(-1, scene.Hud._TimeCounterNum);
	}

	[Fact]
	public void MusicButtonSwitchesTheSoundOffAndOn()
	{
		GameObject background = scene.Panels[5].transform.Find("Button_ONOFF/Background").gameObject;
		// From the default state, one press shows OFF with a switch value of 1 and a hidden
		// background. A second press returns to ON with 0.
		scene.Pause.Button_MusicOffOn();
		Assert.Equal("OFF", scene.Pause.label_onOff.text);
		Assert.Equal(1, Gameinfo.m_gameinfo.Load_SwitchSound());
		Assert.False(background.activeSelf);
		Assert.False(soundControl.getInstance().allSoundTurnOff);
		scene.Pause.Button_MusicOffOn();
		Assert.Equal("ON", scene.Pause.label_onOff.text);
		Assert.Equal(0, Gameinfo.m_gameinfo.Load_SwitchSound());
		Assert.True(background.activeSelf);
		Assert.True(soundControl.getInstance().allSoundTurnOff);
	}

	[Fact]
	public void GameOverCountsUpAndNewGameSavesTheRun()
	{
		Die();
		int score = (int)scene.Hud._Score;
		int coins = scene.Hud._Coins;
		Assert.True(coins >= 3);
		int z = (int)scene.Car.transform.position.z;
		EngineHost.RunSeconds(0.5f);
		Assert.True(scene.Panels[4].activeSelf);
		// Halfway through the count-up, the score label sits between a quarter and three quarters
		// of the final score, for example 100 to 300 for a score of 400. New Game stays hidden
		// until the count-up ends.
		Assert.InRange(int.Parse(scene.GameOver.m_Score.text), score / 4, score * 3 / 4);
		Assert.False(Shown("Button_NewGame"));
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(score.ToString(), scene.GameOver.m_Score.text);
		Assert.Equal(score.ToString(), scene.GameOver.m_BestScore.text);
		Assert.Equal(score, Gameinfo.m_gameinfo.LoadScore_onematch());
		Assert.Equal(coins.ToString(), scene.GameOver.m_Coins.text);
		Assert.True(Shown("Sprite_NewBestScore") && Shown("Button_Repair") && Shown("Button_NewGame") && Shown("Button_Video1"));

		// New Game adds the run's coins to the money. It writes rank 0 with the score and Car1 and
		// saves the distance, then restarts at z 0 with the counter at 2.
		int money = Gameinfo.m_gameinfo.LoadMoney();
		scene.GameOver.closedGameOverUI();
		scene.GameOver.button_NewGame();
		Assert.Equal(score, PlayerPrefs.GetInt("RankScore0"));
		Assert.Equal("Car1", PlayerPrefs.GetString("RankCar0"));
		Assert.Equal(money + coins, Gameinfo.m_gameinfo.LoadMoney());
		Assert.Equal(z, Gameinfo.m_gameinfo.LoadMaxDistance());
		Assert.Equal(GameState._currentState.GameStart, GameState.m_currentState);
		Assert.False(scene.Panels[4].activeSelf);
		Assert.Equal(0, scene.Car.transform.position.z);
		Assert.Equal(2, scene.Hud._TimeCounterNum);
	}

	[Fact]
	public void MainMenuThenALowerScoreKeepsTheBestAndRanksSecond()
	{
		Die();
		EngineHost.RunSeconds(1.2f);
		int best = (int)scene.Hud._Score;
		scene.GameOver.closedGameOverUI();
		scene.GameOver.button_MainMenu();
		scene.UI.button_MainMenu();
		Assert.Equal(GameState._currentState.Normal, GameState.m_currentState);
		Assert.True(scene.Panels[0].activeSelf);
		Assert.False(scene.Panels[4].activeSelf);

		// A second race of 1 s scores lower than the first. The best score stays, and the new
		// score takes rank 1, read after the UI closes.
		StartRace();
		EngineHost.RunSeconds(1);
		ImpactEvent.m_impactevent.TriggerEvent(true);
		EngineHost.RunSeconds(1.2f);
		int score = (int)scene.Hud._Score;
		Assert.Equal(score.ToString(), scene.GameOver.m_Score.text);
		Assert.Equal(best.ToString(), scene.GameOver.m_BestScore.text);
		Assert.False(Shown("Sprite_NewBestScore"));
		scene.GameOver.closedGameOverUI();
		Assert.Equal(best, Gameinfo.m_gameinfo.LoadScore_onematch());
		Assert.Equal(best, PlayerPrefs.GetInt("RankScore0"));
		Assert.Equal(score, PlayerPrefs.GetInt("RankScore1"));
	}

	[Fact]
	public void RepairWithAnItemRevivesOncePerRun()
	{
		// Item 2 is stocked here, so the rebirth panel offers Use instead of Buy. Using it leaves
		// 0 of that item.
		Gameinfo.m_gameinfo.Save_BuyJoy(2, 0);
		Die();
		EngineHost.RunSeconds(1.2f);
		scene.GameOver.button_Repair();
		Assert.True(Shown("Panel_Rebirth/Button_Use"));
		Assert.False(Shown("Panel_Rebirth/Button_Buy") || Shown("Panel_Rebirth/Label_Money"));
		// Using the item restores 3 lives and the race runs on from where the car stopped.
		scene.GameOver.panel_Rebirth_Yes();
		EngineHost.Step();
		Assert.Equal(0, Gameinfo.m_gameinfo.Load_joynum(2));
		Assert.Equal("0", Text(scene.Panels[3], "Sprite_Life/Label_RepairNum"));
		Assert.Equal(GameState._currentState.GameStart, GameState.m_currentState);
		Assert.Equal(3, scene.CarControl._CarLife);
		Assert.False(scene.Panels[4].activeSelf);
		float z = scene.Car.transform.position.z;
		EngineHost.RunSeconds(0.5f);
		Assert.True(scene.Car.transform.position.z > z);

		// A second heavy hit in the same run no longer offers Repair.
		ImpactEvent.m_impactevent.TriggerEvent(true);
		EngineHost.Step();
		Assert.False(Shown("Button_Repair"));
	}

	[Theory]
	[InlineData(2500)]
	[InlineData(2499)]
	public void RepairWithoutAnItemCosts2500Gold(int money)
	{
		Gameinfo.m_gameinfo.achievement_IsSuccess[7] = 1;
		Die();
		EngineHost.RunSeconds(1.2f);
		// SaveMoney adds the difference, so the balance becomes exactly `money`.
		Gameinfo.m_gameinfo.SaveMoney(money - Gameinfo.m_gameinfo.LoadMoney());
		scene.GameOver.button_Repair();
		Assert.False(Shown("Panel_Rebirth/Button_Use"));
		Assert.True(Shown("Panel_Rebirth/Button_Buy") && Shown("Panel_Rebirth/Label_Money"));
		scene.GameOver.panel_Rebirth_Buy();
		// With 2500 gold the repair spends it all, records 2500 as spent and sets GameRestart.
		// With 2499 nothing is spent, the gold-not-enough panel shows and the state stays Dead.
		bool bought = money >= 2500;
		Assert.Equal(bought ? 0 : money, Gameinfo.m_gameinfo.LoadMoney());
		Assert.Equal(bought ? 2500 : 0, Gameinfo.m_gameinfo.LoadExpenseMoney());
		Assert.Equal(0, Gameinfo.m_gameinfo.Load_joynum(2));
		Assert.Equal(!bought, Shown("Panel_GoldNotEnough"));
		Assert.Equal(bought ? GameState._currentState.GameRestart : GameState._currentState.Dead, GameState.m_currentState);
	}

	[Fact]
	public void RewardVideoDoublesTheCoinsOnlyWhenRewarded()
	{
		Die();
		EngineHost.RunSeconds(1.2f);
		int coins = scene.Hud._Coins;
		int money = Gameinfo.m_gameinfo.LoadMoney();
		// Without a rewarded result the video changes nothing. After REWARD_SUCCESS the coin label
		// doubles, the money grows by the coins once and the button hides.
		scene.GameOver.button_Video1();
		Assert.Equal(coins.ToString(), scene.GameOver.m_Coins.text);
		Assert.Equal(money, Gameinfo.m_gameinfo.LoadMoney());
		Assert.True(Shown("Button_Video1"));
		RiseSdk.ViewerAction = RiseSdk.AdEventType.REWARD_SUCCESS;
		scene.GameOver.button_Video1();
		Assert.Equal((coins * 2).ToString(), scene.GameOver.m_Coins.text);
		Assert.Equal(money + coins, Gameinfo.m_gameinfo.LoadMoney());
		Assert.False(Shown("Button_Video1"));
	}

	[Fact]
	public void StorePurchasesStopAtTheUnpaidBillingUntilTheCallbacks()
	{
		Die();
		EngineHost.RunSeconds(1.2f);
		scene.GameOver.closedGameOverUI();
		scene.GameOver.button_Store();
		scene.UI.button_SelectCar();
		Assert.Equal(GameState._currentState.SelectCar, GameState.m_currentState);
		// The coins shop panel is opened directly. A purchase logs pay(0) as unpaid and keeps the
		// panel open until its callback adds 10000 and refreshes the car select gold label.
		scene.Panels[7].SetActive(true);
		UIBuyCoins shop = scene.Managers.GetComponent<UIBuyCoins>();
		int money = Gameinfo.m_gameinfo.LoadMoney();
		shop.getCoins_10000();
		Assert.Contains("AndroidSDK.pay(0): not paid", log.ToString());
		Assert.Equal(money, Gameinfo.m_gameinfo.LoadMoney());
		Assert.True(scene.Panels[7].activeSelf);
		shop.getCoins_10000_SDKCallback();
		Assert.Equal(money + 10000, Gameinfo.m_gameinfo.LoadMoney());
		Assert.Equal((money + 10000).ToString(), Text(scene.Panels[2], "Sprite_Gold/Label_GoldNum"));
		Assert.False(scene.Panels[7].activeSelf);

		// The car package pays through pay(9) on panel 8, and its callback closes that panel.
		shop.button_carPackage();
		shop.button_PayCar();
		Assert.Contains("AndroidSDK.pay(9): not paid", log.ToString());
		Assert.True(scene.Panels[8].activeSelf);
		shop.button_PayCar_SDKCallback();
		Assert.False(scene.Panels[8].activeSelf);
		shop.button_shopPackage();
		Assert.True(scene.Panels[9].activeSelf);
		shop.closeBuyAllPropsUI();
		Assert.False(scene.Panels[9].activeSelf);
	}

	[Fact]
	public void ResurrectionPackRevivesOnlyOnItsCallback()
	{
		Die();
		EngineHost.RunSeconds(1.2f);
		UIBuyCoins shop = scene.Managers.GetComponent<UIBuyCoins>();
		// The resurrection pack logs pay(8) and leaves the car Dead until its callback. The
		// callback closes both panels, restores 3 lives and shows the shadow.
		shop.button_Rebirth();
		shop.button_Panel_Resurrection_YES();
		EngineHost.Step();
		Assert.Contains("AndroidSDK.pay(8): not paid", log.ToString());
		Assert.True(scene.Panels[10].activeSelf);
		Assert.Equal(GameState._currentState.Dead, GameState.m_currentState);
		shop.button_Panel_Resurrection_YES_SDKCallback();
		EngineHost.Step();
		Assert.False(scene.Panels[10].activeSelf || scene.Panels[4].activeSelf);
		Assert.Equal(GameState._currentState.GameStart, GameState.m_currentState);
		Assert.Equal(3, scene.CarControl._CarLife);
		Assert.True(scene.CarControl.shadow.activeSelf);
		shop.button_Rebirth();
		shop.closePanel_ResurrectionUI();
		Assert.False(scene.Panels[10].activeSelf);
	}

	[Fact]
	public void FreeCoinsAdPaysOnlyWhenCompleted()
	{
		scene.UI.button_SelectCar();
		UIBuyCoins shop = scene.Managers.GetComponent<UIBuyCoins>();
		// The default viewer action fails with a toast and gives nothing. AdComplete adds 200 gold
		// and updates the label.
		shop.button_carBuyCoins();
		Assert.Contains("RiseSdk.Toast(Fails free Revive )", log.ToString());
		Assert.Equal(0, Gameinfo.m_gameinfo.LoadMoney());
		RiseSdk.ViewerAction = RiseSdk.AdEventType.AdComplete;
		shop.button_carBuyCoins();
		Assert.Equal(200, Gameinfo.m_gameinfo.LoadMoney());
		Assert.Equal("200", Text(scene.Panels[2], "Sprite_Gold/Label_GoldNum"));
	}

	[Fact]
	public void QuitDialogCountsDownInTheMainMenuOnly()
	{
		scene.UI.button_SelectCar();
		// On the car select screen, the quit dialog's quitTime stays at 0.
		scene.Panels[6].SetActive(true);
		EngineHost.RunSeconds(1);
		Assert.Equal(0, QuitEnter.quitTime);
		scene.UI.button_MainMenu();
		// In the main menu, the Yes button shows 3, 2, 1 once a second in red with a zero-sized
		// collider. After that it shows Yes in white with a 120 by 60 collider.
		foreach (string count in new[] { "3", "2", "1" })
		{
			EngineHost.RunSeconds(0.5f);
			Assert.Equal(count, scene.Quit.b_yes.text);
			Assert.Equal(Color.red, scene.Quit.s_yes.color);
			Assert.Equal(Vector3.zero, scene.Quit.bc_yes.size);
			EngineHost.RunSeconds(0.5f);
		}
		EngineHost.Step();
		Assert.Equal("Yes", scene.Quit.b_yes.text);
		Assert.Equal(Color.white, scene.Quit.s_yes.color);
		Assert.Equal(new Vector3(120, 60, 0), scene.Quit.bc_yes.size);
	}
}
