// Mail and tasks (issue 10): the mail box (1021 list, 1022 read, 1023 claim) and the daily and main tasks (1018 list,
// 1019 daily claim, 1020 main claim), from the RenwuInfo rows and the counters the other areas' commands raise.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public const int err_task_unfinished = 1210, err_task_claimed = 1211, err_no_mail = 1212;

	CMD_RES_BASIC cmd_1021(cmd_req_1021 req)
	{
		return new cmd_res_1021 { mail = user(req.user_id).mails };
	}

	// read: the client sends the mail's id (MailData.id) as mail_id
	CMD_RES_BASIC cmd_1022(cmd_req_1022 req)
	{
		mail(user(req.user_id), req.mail_id).is_open = 1;
		return new cmd_res_1022();
	}

	// claim: the attachments are added once and the mail leaves the box
	CMD_RES_BASIC cmd_1023(cmd_req_1023 req)
	{
		ServerAccount a = user(req.user_id);
		MailData m = mail(a, req.id);
		if (string.IsNullOrEmpty(m.reward)) throw new Refused(err_no_mail);
		give(a, goods(m.reward));
		a.mails.Remove(m);
		return new cmd_res_1023 { id = m.id, reward = m.reward };
	}

	MailData mail(ServerAccount a, int id)
	{
		MailData m = a.mails.Find(x => x.id == id);
		if (m == null) throw new Refused(err_no_mail);
		return m;
	}

	CMD_RES_BASIC cmd_1018(cmd_req_1018 req)
	{
		return new cmd_res_1018 { tasks = tasks(user(req.user_id)) };
	}

	// a daily task: its count reached today and not claimed yet today
	CMD_RES_BASIC cmd_1019(cmd_req_1019 req)
	{
		ServerAccount a = user(req.user_id);
		RenwuInfo r = RenwuInfo.getItem(req.task_id);
		if (r == null || r.type < 100) throw new Refused(err_refused);
		int claimed;
		if (a.daily_claimed.TryGetValue(r.id, out claimed) && claimed == day()) throw new Refused(err_task_claimed);
		if (level(a) < r.level || daily_step(daily(a), r.type) < int.Parse(r.Conditions)) throw new Refused(err_task_unfinished);
		a.daily_claimed[r.id] = day();
		List<NumGoods> reward = goods(r.huode);
		give(a, reward);
		return new cmd_res_1019 { task_id = r.id, reward = reward };
	}

	// a main task: the next one of its type's chain, done as the client's TaskManager.check_finished_main checks it
	CMD_RES_BASIC cmd_1020(cmd_req_1020 req)
	{
		ServerAccount a = user(req.user_id);
		RenwuInfo r = RenwuInfo.getItem(req.task_id);
		if (r == null || r.type >= 100) throw new Refused(err_refused);
		int last;
		if (!a.main_claimed.TryGetValue(r.type, out last)) last = 4100000 + r.type * 100;
		if (r.id <= last) throw new Refused(err_task_claimed);
		if (r.id != last + 1 || !main_done(a, r)) throw new Refused(err_task_unfinished);
		a.main_claimed[r.type] = r.id;
		List<NumGoods> reward = goods(r.huode);
		give(a, reward);
		return new cmd_res_1020 { task_id = r.id, reward = reward, tasks = tasks(a) };
	}

	// every daily task with today's count, and per main type the last claimed id (the client shows the one after it)
	List<OneTaskServer> tasks(ServerAccount a)
	{
		List<OneTaskServer> list = new List<OneTaskServer>();
		foreach (RenwuInfo r in RenwuInfo.getItems()) {
			if (r.type < 100) continue;
			int claimed;
			a.daily_claimed.TryGetValue(r.id, out claimed);
			list.Add(new OneTaskServer { task_id = r.id, task_type = r.type, user_id = a.base_data.id,
				task_step = daily_step(daily(a), r.type), task_finish = claimed == day() ? 1 : 0 });
		}
		foreach (KeyValuePair<int, int> kv in a.main_claimed) {
			list.Add(new OneTaskServer { task_id = kv.Value, task_type = kv.Key, user_id = a.base_data.id, task_finish = 1 });
		}
		return list;
	}

	// what each daily task type counts: today's counters (gathering rounds, sweeps, lucky cat, likes)
	static int daily_step(DailyData d, int type)
	{
		switch (type) {
		case 101: return d.farm;
		case 102: return d.free_sao;
		case 103: return d.zhaocaimao;
		case 104: return d.zan;
		}
		return 0;
	}

	bool main_done(ServerAccount a, RenwuInfo r)
	{
		int[] c = Array.ConvertAll(r.Conditions.Split(','), int.Parse);
		switch (r.type) {
		case 1: case 6: case 7: case 8: return passed(a, c[0], 0) >= c[1];
		case 2: return passed(a, c[0], 1) >= c[1];
		case 3: return a.pets.FindAll(p => p.quality >= c[1]).Count >= c[0];
		case 4: return a.pets.FindAll(p => p.star >= c[1]).Count >= c[0];
		case 5: return a.pets.FindAll(p => p.pet_level >= c[1]).Count >= c[0];
		case 9: return level(a) >= c[0];
		case 10: return a.caiji.food1_level >= c[0];
		case 11: return a.caiji.wood_level >= c[0];
		case 12: return a.caiji.egg_level >= c[0];
		}
		return false;
	}

	// battles passed in a chapter: the entries of its stars_string "battle,star;..."
	int passed(ServerAccount a, int chap_id, int jingying)
	{
		FubenData f = a.fuben.Find(x => x.chap_id == chap_id && x.jingying == jingying);
		return f == null || string.IsNullOrEmpty(f.stars_string) ? 0 : f.stars_string.Split(';').Length;
	}

	// the console's `mail USER_ID YOUJIAN_ID` (a mail from a YoujianInfo row) and `daily USER_ID FIELD VALUE` (a counter)
	public string console_mail(int id, int youjian_id)
	{
		lock (this) {
			ServerAccount a = account(id);
			if (a == null || YoujianInfo.getItem(youjian_id) == null) return "no account " + id + " or no youjian row " + youjian_id;
			return "account " + id + ": mail " + send_mail(a, youjian_id).id;
		}
	}

	public string console_daily(int id, string field, string value)
	{
		lock (this) {
			ServerAccount a = account(id);
			System.Reflection.FieldInfo f = typeof(DailyData).GetField(field);
			if (a == null || f == null) return "no account " + id + " or no field " + field;
			f.SetValue(daily(a), Convert.ChangeType(value, f.FieldType));
			return "account " + id + ": daily " + field + " = " + value;
		}
	}
}

public partial class ServerAccount
{
	public Dictionary<int, int> daily_claimed = new Dictionary<int, int>();   // daily task id -> the day (yyyymmdd) it was claimed
	public Dictionary<int, int> main_claimed = new Dictionary<int, int>();    // main task type -> the last claimed id of its chain
}
