using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene, built anew, after its first step: the main menu.
/// </summary>
public abstract class GameTest
{
	protected RaceScene scene = RaceScene.Build();

	protected GameTest()
	{
		EngineHost.Step();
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
