// Stand-in for the game's server, trials and the world boss (issue 13): one boss for the whole server each day (6001
// the panel, 6002 a fight's damage, 6003 its state), its ranking rewards by mail (a YoujianInfo row a rank), and
// the keys and daily tries that 3001 takes for a trial or the boss battle.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class GameServer
{
	public const int boss_battle_id = 6520001, boss_key = 2400012, trial_key = 2400011, trial_tries = 5, boss_mail = 8050601;
	public int boss_from = 20 * 3600, boss_to = 21 * 3600;      // the boss's daily window, seconds after midnight (UTC+8)
	public BossData boss;                                         // today's boss; a new day brings a new one
	public List<BossRankingData> boss_ranking = new List<BossRankingData>();   // damage per player, most first
	public BossRankingData boss_killer;                           // the row of whoever took its last HP
	int boss_day;
	bool boss_rewarded;

	// today's boss: its HP the hp of its battle's formation (each pet at its level), its window from boss_from/boss_to.
	// Once over (killed, or past its window; before a new day's boss) each ranked player gets the mail of the rank's
	// rewards (YoujianInfo 8050601 + rank - 1), once.
	BossData boss_now()
	{
		if (boss != null && !boss_rewarded && (boss.hp <= 0 || now() > boss.boss_end_time)) {
			boss_rewarded = true;
			for (int i = 0; i < boss_ranking.Count && Boss_paimingInfo.getItem(601 + i) != null; i++) {
				send_mail(user(boss_ranking[i].user_id), boss_mail + i);
				boss_ranking[i].is_get = 1;
			}
		}
		if (boss == null || boss_day != day()) {
			long midnight = now() - (now() + 8 * 3600) % 86400;
			int hp = 0;
			foreach (string z in BattleInfo.getItem(boss_battle_id).zhenxing_id.Split(',')) {
				foreach (NumGoods p in goods(ZhenxingInfo.getItem(int.Parse(z)).pet_id)) hp += (int)GongShi.get_total_hp_pc(Pet_baseInfo.getItem(p.item_id), p.item_num, 1);
			}
			boss = new BossData { hp = hp, max_hp = hp, boss_start_time = (int)(midnight + boss_from), boss_end_time = (int)(midnight + boss_to) };
			boss_day = day();
			boss_ranking.Clear();
			boss_killer = null;
			boss_rewarded = false;
		}
		return boss;
	}

	CMD_RES_BASIC cmd_6001(cmd_req_6001 req)
	{
		user(req.user_id);
		BossData b = boss_now();
		BossRankingData mine = boss_ranking.Find(r => r.user_id == req.user_id);
		return new cmd_res_6001 { boss_data = b, rankingdata = boss_ranking, my_ranking = boss_ranking.IndexOf(mine) + 1, my_rankingdata = mine };
	}

	// a fight's damage since its last report comes off the shared HP (no more than is left: none once it is dead) and
	// onto the player's row; the report that takes the last HP makes its player the killer
	CMD_RES_BASIC cmd_6002(cmd_req_6002 req)
	{
		ServerAccount a = user(req.user_id);
		BossData b = boss_now();
		BossRankingData row = boss_ranking.Find(r => r.user_id == a.base_data.id);
		if (row == null) boss_ranking.Add(row = new BossRankingData { user_id = a.base_data.id, boss_day = boss_day });
		row.user_name = a.user.user_name;
		row.head = a.user.head;
		int dmg = Math.Max(0, Math.Min(req.boss_lose_hp, b.hp));
		row.blood += dmg;
		b.hp -= dmg;
		if (b.hp <= 0 && boss_killer == null) boss_killer = row;
		boss_ranking = boss_ranking.OrderByDescending(r => r.blood).ToList();
		return new cmd_res_6002 { boss_data = boss_now() };
	}

	CMD_RES_BASIC cmd_6003(cmd_req_6003 req)
	{
		user(req.user_id);
		BossData b = boss_now();
		return new cmd_res_6003 { boss_data = b, final_kill_id = boss_killer == null ? 0 : boss_killer.user_id, final_kill = boss_killer == null ? "" : boss_killer.user_name };
	}

	// a boss battle lost (3011) starts the player's cooldown; 7003 type 8 (the diamonds paid) ends it
	void boss_lost(ServerAccount a, int battle_id)
	{
		BossRankingData row = boss_ranking.Find(r => r.user_id == a.base_data.id);
		if (row != null && battle_id == boss_battle_id) row.my_dead_time = (int)now();
	}

	void boss_cooldown_cleared(ServerAccount a)
	{
		BossRankingData row = boss_ranking.Find(r => r.user_id == a.base_data.id);
		if (row != null) row.my_dead_time = 0;
	}

	// 3001's key battles (no stamina): a trial (chapter 10001..19999) takes a trial key within today's tries of its
	// chapter and counts the try in daily.shilian ("battle,n;..."); the boss battle takes a boss key while it can be fought
	// (alive and inside its window: the codes PanelBoss shows)
	void keyed_battle(ServerAccount a, BattleInfo b)
	{
		if (b.chap_id > 10000 && b.chap_id < 20000) {
			DailyData d = daily(a);
			if (goods(d.shilian).Where(g => BattleInfo.getItem(g.item_id).chap_id == b.chap_id).Sum(g => g.item_num) >= trial_tries) throw new Refused(1182);
			take(a, trial_key, 1, 1175);
			d.shilian = counted(d.shilian, b.id);
		}
		else if (b.id == boss_battle_id) {
			BossData boss = boss_now();
			if (boss.hp <= 0) throw new Refused(1085);
			if (now() < boss.boss_start_time) throw new Refused(1080);
			if (now() > boss.boss_end_time) throw new Refused(1082);
			take(a, boss_key, 1, 1175);
		}
	}

	// the console's `set USER_ID boss HH:MM-HH:MM` (the daily window; today's boss comes again at full HP) and
	// `set USER_ID boss_hp N` (today's boss's HP now)
	string set_boss(ServerAccount a, string value)
	{
		string[] t = value.Split('-');
		boss_from = (int)TimeSpan.Parse(t[0]).TotalSeconds;
		boss_to = (int)TimeSpan.Parse(t[1]).TotalSeconds;
		boss = null;
		return "boss window " + value;
	}

	string set_boss_hp(ServerAccount a, string value)
	{
		boss_now().hp = int.Parse(value);
		return "boss hp " + value;
	}
}
