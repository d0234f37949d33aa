/*
 * Checks the state right after loading: Normal state, the main menu panel shown, panels 1 and 3
 * hidden, and each road array holding five cloned pieces in index order.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void StartUpCollectsTheRoadsAndShowsTheMainMenu()
	{
		Assert.Equal(GameState._currentState.Normal, GameState.m_currentState);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal("GP_MOTO2_saidao_0" + i + "(Clone)", OBJBuild.m_roadbuild.roadArr_main[i].name);
			Assert.Equal("GP_MOTO2_saidao_0" + i + "_1(Clone)", OBJBuild.m_roadbuild.roadArr_assistant[i].name);
			Assert.Equal("GP_MOTO2_suidao_0" + i + "(Clone)", OBJBuild.m_roadbuild.road500M[i].name);
		}
		Assert.True(scene.Panels[0].activeSelf);
		Assert.False(scene.Panels[1].activeSelf);
		Assert.False(scene.Panels[3].activeSelf);
	}
}
