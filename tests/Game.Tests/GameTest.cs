using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, built anew, after its first step: the main menu.
/// What the game prints is kept in log; a script that threw fails the test, since the engine
/// writes the exception out and goes on.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected RaceScene scene = RaceScene.Build();
	protected StringWriter log = new StringWriter();
	TextWriter output = Console.Out;

	protected GameTest()
	{
		Console.SetOut(log);
		EngineHost.Step();
	}

	public void Dispose()
	{
		Console.SetOut(output);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	/// <summary>
	/// Into a race from the main menu, through the 3-2-1 countdown.
	/// </summary>
	protected void StartRace()
	{
		scene.UI.button_StartGame();
		EngineHost.RunSeconds(4.1f);
	}

	protected string Text(GameObject panel, string path)
	{
		return panel.transform.Find(path).GetComponent<UILabel>().text;
	}
}
