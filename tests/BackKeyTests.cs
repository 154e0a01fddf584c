/*
 * Presses Escape through Player.Key and judges the result by printed lines and the player's state,
 * both in a level and in the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BackKeyTests : Play
{
	[Fact]
	public void InALevelShowsAnAdAndGoesBackToTheLevelList()
	{
		Start("G3L2");
		Player.Key(KeyCode.Escape);
		Assert.Contains("interstitial ad shown (stand-in: no ad network)", Printed);
		// The level list is already loaded here, because a frame that requests a level loads it
		// before returning.
		Assert.Equal("GL", Application.loadedLevelName);
	}

	[Fact]
	public void InTheMenuClosesTheSettingsThenTheBuyPanelThenQuits()
	{
		Start("Start");
		var control = GameObject.Find("Control").GetComponent<GlobalScript>();
		control.ShowSettingsPanel();
		control.ShowBuyPanel();
		Player.Key(KeyCode.Escape);
		Assert.False(control.SettingsPanel.activeSelf);
		Assert.True(control.BuyPanel.activeSelf);
		Player.Key(KeyCode.Escape);
		Assert.False(control.BuyPanel.activeSelf);
		Assert.DoesNotContain("quit", Printed);
		Player.Key(KeyCode.Escape);
		Assert.Contains("quit", Printed);
		Assert.True(Player.quit);
		Assert.Equal(3, Printed.Count(l => l.StartsWith("interstitial ad shown")));
	}
}
