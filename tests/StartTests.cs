/*
 * Starts from the Logo scene and follows it into the main scene: the logo fades out, the main
 * level loads, and the doors open and stay open. The waits are chained, with each RunUntil limit
 * counting from where the previous wait ended.
 */
using LevelChangerFramework;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LogoSceneEndsInMainSceneWithTheDoorsOpen()
	{
		Scenes.RegisterStart();
		Application.LoadLevel("Logo");
		Host.Frame();
		var logo = Object.FindObjectOfType<LogoController>().GetComponentInChildren<tk2dSprite>();

		Assert.True(Host.RunUntil(() => logo.color.a < 0.01f, 3f));
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "MainScene" && !LevelManager.IsLoading, 5f));
		Assert.True(Host.RunUntil(() => DoorsController.IsInited && !DoorsController.IsClosed, 2f));
		Host.Run(0.6f);
		Assert.Equal(LevelID.MainScene, LevelManager.CurrentLevel);
		Assert.False(DoorsController.IsClosed);
		Assert.Contains("[scene] MainScene", Host.Logs);
	}
}
