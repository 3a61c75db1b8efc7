using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
	[Fact]
	public void GameManagerKeepsTheManagersAndOpensTheMenu()
	{
		MenuController menu = Host.Boot();
		Assert.Equal(Tags.SCENE_MENU, SceneManager.GetActiveScene().name);
		Assert.NotNull(menu);
		Assert.True(GameData.gameData);
		Assert.Equal(GameData.gameData.gameObject, GameObject.Find("GameManager"));
		Assert.Empty(Engine.Errors);
	}
}
