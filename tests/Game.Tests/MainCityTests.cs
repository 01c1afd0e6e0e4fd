using UnityEngine;
using Xunit;

// Issue 6: the main city, its top bar and function menu, and the player's own panels.
public class MainCityTests
{
	[Fact]
	public void function_menu_opens_the_panels_nothing_else_opens()
	{
		Boot.enter_city();
		string[][] buttons = {
			new[] { "caiji", "Panel_caiji_start" }, new[] { "chouka", "Panel_chouka" }, new[] { "mail", "Panel_mail" },
			new[] { "shilian", "Panel_shilian_start" }, new[] { "boss", "Panel_boss" } };
		foreach (string[] b in buttons) {
			Boot.click("Panel_gongneng/" + b[0]);
			Assert.True(Boot.ui(b[1]) != null, b[1]);
			ModuleManager.unloadModule(b[1]);
			Engine.step();
		}
	}
}
