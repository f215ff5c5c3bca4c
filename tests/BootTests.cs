/*
 * Boots from a fresh prefs file and checks the title scene and its two kept services are present.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootReachesTheTitleSceneWithTheKeptServices()
	{
		Harness.Fresh();
		Harness.Boot();
		Assert.Equal("Stable", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<SceneManager>());
		Assert.NotNull(Object.FindObjectOfType<Sound>());
	}
}
