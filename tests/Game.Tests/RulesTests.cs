/*
 * Checks two rules against the game started through Boot. GongShi.get_user_level_by_exp must turn
 * exp into a level using the Role_expInfo totals, capped at config.max_user_level. The top bar's
 * txt_tili label must refill as the test moves server time forward.
 */
using UnityEngine;
using Xunit;

// The rules the login and main-city jobs rest on.
public class RulesTests
{
	[Fact]
	public void level_comes_from_the_exp_table_and_stops_at_the_cap()
	{
		// Starts the game only when no server exists yet, otherwise reusing the one already
		// running.
		if (Boot.server == null) Boot.start();
		int first = Role_expInfo.getItem(4200301).total;
		Assert.Equal(1, GongShi.get_user_level_by_exp(0));
		Assert.Equal(1, GongShi.get_user_level_by_exp(first - 1));
		// Reaching the total of row 4200301 exactly moves from level 1 to 2, while one point less
		// stays at 1.
		Assert.Equal(2, GongShi.get_user_level_by_exp(first));
		// Row 4200310 is nine rows after 4200301, so its total gives 2 + 9 = 11.
		Assert.Equal(11, GongShi.get_user_level_by_exp(Role_expInfo.getItem(4200310).total));
		Assert.Equal(config.max_user_level, GongShi.get_user_level_by_exp(int.MaxValue));
	}

	[Fact]
	public void stamina_comes_back_in_the_top_bar_up_to_sixty_plus_level()
	{
		Boot.start();
		Boot.click("Panel_login/mc_quick/btn_reg_quick");
		Assert.True(Boot.wait_for(() => Boot.shown("Panel_login/btn_enter")));
		ServerAccount account = Boot.server.account(LoginProcess.key_id);
		lock (Boot.server) {
			account.user.xinshou += ",4005101";
			account.user.tili = 10;
			// Sets tili_time two full periods plus one second in the past, so 10 becomes 12 at
			// login.
			account.tili_time = Boot.server.now() - 2 * Boot.server.tili_seconds - 1;
		}
		Boot.click("Panel_login/btn_enter");
		Assert.True(Boot.wait_for(() => Boot.label("Panel_topui/top/txt_tili") != null));
		Assert.Equal("12/61", Boot.label("Panel_topui/top/txt_tili"));

		lock (Boot.server) {
			Boot.server.time_shift += 3 * Boot.server.tili_seconds;
		}
		// Three more periods take 12 to 15; the second argument to wait_for widens its wait.
		Assert.True(Boot.wait_for(() => Boot.label("Panel_topui/top/txt_tili") == "15/61", 70));

		lock (Boot.server) {
			Boot.server.time_shift += 100 * Boot.server.tili_seconds;
		}
		// A hundred periods would pass 61, but the label stops at the cap.
		Assert.True(Boot.wait_for(() => Boot.label("Panel_topui/top/txt_tili") == "61/61", 70));
		Boot.server.time_shift = 0;
	}
}
