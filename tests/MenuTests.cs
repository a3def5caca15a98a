using UnityEngine;
using Xunit;

public class MenuTests : EngineTest {

	[Fact]
	public void LoadingLoadsTheNamedLevel () {
		string built = null;
		Host.onLevelLoaded = level => built = level;
		GameConstants.sceneToLoad = "Level3";
		Make("Loading").AddComponent<LoadingScript>();

		Host.Frame(0.1f);

		Assert.Equal("Level3", built);
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Loading"));
	}
}
