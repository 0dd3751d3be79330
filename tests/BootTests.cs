using UnityEngine;
using Xunit;

public class BootTests : World
{
	[Fact]
	public void SceneSwitchKeepsThePlayerAccount()
	{
		var sceneObject = new GameObject("scenery");
		Application.LoadLevel("Hangar");
		Frames(1);
		Assert.Equal("Hangar", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<PlayerAccount>());
		Assert.True(sceneObject == null);
	}
}
