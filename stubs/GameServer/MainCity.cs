// The main city's commands (issue 6): the GM's items and pets, the head, the name, the gift code and the sign-in.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	// the gift codes the server holds, each with the YoujianInfo row whose mail brings its reward
	static readonly Dictionary<string, int> libaoma_codes = new Dictionary<string, int> { { "PET88888", 8050030 }, { "HAPPYPET", 8050030 } };
	public const int err_libaoma_used = 1165, err_already_signed = 1088, err_pet_owned = 1186;

	// GM: money, exp and stamina (ids below 10) or items, as give() adds them; the answer is what was added
	CMD_RES_BASIC cmd_100001(cmd_req_100001 req)
	{
		ServerAccount a = user(req.user_id);
		if (req.get_goods == null || req.get_goods.Exists(g => Item_goodsInfo.getItem(g.item_id) == null)) throw new Refused(err_refused);
		give(a, req.get_goods);
		return new cmd_res_100001 { get_goods = req.get_goods };
	}

	// GM: pet 4600000+N (sent as chouka_type), with the next key id; one of each pet an account
	CMD_RES_BASIC cmd_1008(cmd_req_1008 req)
	{
		ServerAccount a = user(req.user_id);
		Pet_baseInfo info = Pet_baseInfo.getItem(4600000 + req.chouka_type);
		if (info == null) throw new Refused(err_refused);
		if (a.pets.Exists(p => p.pet_id == info.id)) throw new Refused(err_pet_owned);
		return new cmd_res_1008 { petdata = add_pet(a, info.id) };
	}

	// the head: 0 or the res_id of a pet the account owns
	CMD_RES_BASIC cmd_1030(cmd_req_1030 req)
	{
		ServerAccount a = user(req.user_id);
		if (req.head_type != 0 && !a.pets.Exists(p => Pet_baseInfo.getItem(p.pet_id).res_id == req.head_type)) throw new Refused(err_refused);
		a.user.head = req.head_type;
		return new cmd_res_1030 { head_type = req.head_type };
	}

	// a random name: a NameInfo row's xing with another row's ming
	CMD_RES_BASIC cmd_7004(cmd_req_7004 req)
	{
		user(req.user_id);
		List<NameInfo> names = NameInfo.getItems();
		return new cmd_res_7004 { user_name = names[random.Next(names.Count)].xing + names[random.Next(names.Count)].ming };
	}

	// a new name for 100 diamonds, free while the naming guide step 4005107 is pending
	CMD_RES_BASIC cmd_7005(cmd_req_7005 req)
	{
		ServerAccount a = user(req.user_id);
		string name = (req.user_name ?? "").Trim();
		if (name.Length == 0) throw new Refused(err_bad_name);
		if (Array.IndexOf(a.user.xinshou.Split(','), "4005107") >= 0) take(a, 1, 100, 1087);
		a.user.user_name = name;
		return new cmd_res_7005 { user_name = name, money_data = money(a) };
	}

	// a gift code: once an account, its reward comes by mail
	CMD_RES_BASIC cmd_7007(cmd_req_7007 req)
	{
		ServerAccount a = user(req.user_id);
		int youjian_id;
		if (req.libaoma == null || !libaoma_codes.TryGetValue(req.libaoma, out youjian_id)) throw new Refused(1166);
		if (!a.libaoma.Add(req.libaoma)) throw new Refused(err_libaoma_used);
		send_mail(a, youjian_id);
		return new CMD_RES_BASIC();
	}

	// the month's sign-ins; a new month starts the grid again
	QianDaoData qiandao(ServerAccount a)
	{
		if (a.qiandao_day / 100 != day() / 100) a.qiandao_num = 0;
		return new QianDaoData { qd_num = a.qiandao_num };
	}

	CMD_RES_BASIC cmd_1026(cmd_req_1026 req)
	{
		return new cmd_res_1026 { data = qiandao(user(req.user_id)) };
	}

	// today's sign-in: the QiandaoInfo row after the days signed, doubled from the row's vip_jiangli on; once a day
	CMD_RES_BASIC cmd_1025(cmd_req_1025 req)
	{
		ServerAccount a = user(req.user_id);
		QianDaoData data = qiandao(a);
		List<QiandaoInfo> rows = QiandaoInfo.getItems();
		if (a.qiandao_day == day() || data.qd_num >= rows.Count) throw new Refused(err_already_signed);
		QiandaoInfo row = rows[data.qd_num];
		NumGoods reward = new NumGoods { item_id = row.huode, item_num = row.nume * (row.vip_jiangli != 0 && a.user.vip >= row.vip_jiangli ? 2 : 1) };
		give(a, reward.item_id, reward.item_num);
		a.qiandao_day = day();
		data.qd_num = ++a.qiandao_num;
		return new cmd_res_1025 { data = data, reward = reward };
	}
}

public partial class ServerAccount
{
	public int qiandao_num;                                       // days signed in the month of qiandao_day
	public HashSet<string> libaoma = new HashSet<string>();       // gift codes redeemed
}
