using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void StartUpShowsBothLogosThenLoadsTheMainMenu() {
		Play.Start(hd: false);
		Play.Do("wait 1.5");
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("company_logo(Clone)"));
		Assert.Equal(480f, GScreen.width);
		Assert.False(PortingHelper.SCHEME_HD);
		Assert.Equal(1, GameContstants.GAME_COUNT);
		Play.Do("wait 1");
		Assert.Null(GameObject.Find("company_logo(Clone)"));
		Assert.NotNull(GameObject.Find("game_logo(Clone)"));
		Play.Do("wait 1.5");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.True(Play.Printed("[music] play game_theme"));
	}
}
