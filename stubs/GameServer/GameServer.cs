// Stand-in for the game's PHP server: serves chongwu_web/ (GET /chongwu_web/...) and answers the client's commands
// (POST /chongwu_php/index.php, JSON in, JSON out) over in-memory accounts, with the game's own *Info tables read from
// the server's items.xml. Listens on 127.0.0.1 only. Billing (9008) stays unpaid until a test calls mark_paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// Each area's commands are methods `cmd_N(cmd_req_N req)` in its own file of this partial class; answer() finds them.
public partial class GameServer
{
	public const int err_short = 100, err_name_taken = 101, err_wrong_login = 102, err_bad_name = 110, err_unknown_guid = 111;
	public const int err_unknown_user = 99, err_refused = 104;

	public int port;
	public string webroot;
	public string server_id_dir;                     // WEBROOT/<server id>, whose xml/chongwu_xml/items.xml is loaded
	public List<ServerAccount> accounts = new List<ServerAccount>();
	public long time_shift;                          // seconds added to the real clock (tests move time with it)
	public int tili_seconds = 300;                   // one stamina point comes back every tili_seconds
	public int start_gold = 1000, start_diamond = 100;
	public HashSet<string> paid_orders = new HashSet<string>();   // "user_id,chongzhi_xml_id", set only by mark_paid
	static readonly Random random = new Random();                 // the draws, chests and names (under the server's lock)

	HttpListener listener;
	Thread thread;

	public GameServer(int port = 0, string webroot = null)
	{
		this.port = port;
		this.webroot = Path.GetFullPath(webroot ?? find_webroot());
	}

	public string url { get { return "http://127.0.0.1:" + port; } }

	static string find_webroot()
	{
		foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }) {
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
				if (Directory.Exists(Path.Combine(d.FullName, "chongwu_web"))) return Path.Combine(d.FullName, "chongwu_web");
			}
		}
		return "chongwu_web";
	}

	public GameServer start()
	{
		load_tables();
		if (port == 0) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		listener = new HttpListener();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		thread = new Thread(serve) { IsBackground = true, Name = "GameServer" };
		thread.Start();
		return this;
	}

	public void stop()
	{
		if (listener == null) return;
		listener.Close();
		listener = null;
	}

	// items.xml of the server id folder (config.ip_serverId, else the first with one) becomes xmlLoader.all_xml;
	// the tables the rules use are filled here, once, before any request thread touches them.
	void load_tables()
	{
		server_id_dir = Path.Combine(webroot, config.ip_serverId + "");
		if (!File.Exists(items_path(server_id_dir)) && Directory.Exists(webroot)) {
			foreach (string d in Directory.GetDirectories(webroot)) {
				if (File.Exists(items_path(d))) { server_id_dir = d; break; }
			}
		}
		if (!File.Exists(items_path(server_id_dir))) {
			Console.Error.WriteLine("GameServer: no items.xml under " + webroot);
			return;
		}
		xmlLoader.all_xml = File.ReadAllText(items_path(server_id_dir));
		Role_expInfo.getItems();
		Pet_baseInfo.getItems();
		VipInfo.getItems();
		YoujianInfo.getItems();
		RenwuInfo.getItems();
		Item_goodsInfo.getItems();
		NameInfo.getItems();
		QiandaoInfo.getItems();
		Chouka_baseInfo.getItems();
		Caiji_seasonInfo.getItems();
		Caiji_shengjiInfo.getItems();
		XiaohaoInfo.getItems();
		string chongzhi = Path.Combine(server_id_dir, "xml", "chongwu_xml", "chongzhi.xml");
		if (File.Exists(chongzhi)) {
			ChongzhiInfo.init(File.ReadAllText(chongzhi));
			ChongzhiInfo.init_bool = true;
		}
		string shangdian = Path.Combine(server_id_dir, "xml", "chongwu_xml", "shangdian.xml");
		if (File.Exists(shangdian)) {
			ShangdianInfo.init(File.ReadAllText(shangdian));
			ShangdianInfo.init_bool = true;
		}
	}

	static string items_path(string dir)
	{
		return Path.Combine(dir, "xml", "chongwu_xml", "items.xml");
	}

	void serve()
	{
		HttpListener l = listener;
		while (l.IsListening) {
			HttpListenerContext ctx;
			try { ctx = l.GetContext(); } catch (Exception) { return; }
			try { handle(ctx); } catch (Exception e) { Console.Error.WriteLine("GameServer: " + e); }
			try { ctx.Response.Close(); } catch (Exception) { }
		}
	}

	void handle(HttpListenerContext ctx)
	{
		string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
		byte[] body = null;
		string type = "application/json";
		if (ctx.Request.HttpMethod == "POST" && path == "/chongwu_php/index.php") {
			string text = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			body = Encoding.UTF8.GetBytes(command(text));
		}
		else if (path.StartsWith("/chongwu_web/")) {
			string file = Path.GetFullPath(Path.Combine(webroot, path.Substring("/chongwu_web/".Length)));
			if (file.StartsWith(webroot + Path.DirectorySeparatorChar) && File.Exists(file)) {
				string text = File.ReadAllText(file);
				if (Path.GetFileName(file) == "server_list.xml") text = text.Replace("{self}", "127.0.0.1:" + port);
				body = Encoding.UTF8.GetBytes(text);
				type = file.EndsWith(".xml") ? "text/xml" : "text/plain";
			}
		}
		if (body == null) {
			ctx.Response.StatusCode = 404;
			return;
		}
		ctx.Response.ContentType = type + "; charset=utf-8";
		ctx.Response.ContentLength64 = body.Length;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
	}

	public class Refused : Exception
	{
		public int code;
		public Refused(int code) { this.code = code; }
	}

	// One command: the JSON of cmd_req_N in, the JSON of cmd_res_N plus "error":0 out, or {"cmdid":N,"error":CODE}.
	public string command(string json)
	{
		int cmdid = 0;
		try {
			JObject o = JObject.Parse(json);
			cmdid = (int)o["cmdid"];
			Type t = typeof(CMD_BASIC).Assembly.GetType("cmd_req_" + cmdid);
			if (t == null) throw new Refused(err_refused);
			CMD_BASIC req = (CMD_BASIC)RuntimeHelpers.GetUninitializedObject(t);
			JsonConvert.PopulateObject(json, req);
			JObject res;
			lock (this) {
				res = JObject.FromObject(answer(cmdid, req));
			}
			res["cmdid"] = cmdid;
			res["error"] = 0;
			return res.ToString(Formatting.None);
		}
		catch (Refused r) {
			return "{\"cmdid\":" + cmdid + ",\"error\":" + r.code + "}";
		}
		catch (Exception e) {
			Console.Error.WriteLine("GameServer cmd " + cmdid + ": " + e);
			return "{\"cmdid\":" + cmdid + ",\"error\":" + err_refused + "}";
		}
	}

	CMD_RES_BASIC answer(int cmdid, CMD_BASIC req)
	{
		switch (cmdid) {
		case 1001: return new cmd_res_1001 { data = register((cmd_req_1001)req) };
		case 1002: return new cmd_res_1002 { data = guest(((cmd_req_1002)req).guid).base_data };
		case 1003: return new cmd_res_1003 { data = login((cmd_req_1003)req) };
		case 1005: return new cmd_res_1005 { data = by_guid(((cmd_req_1005)req).guid).base_data };
		case 1006: return new cmd_res_1006 { userdata = refreshed(user(((cmd_req_1006)req).id)).user };
		case 1009: return new cmd_res_1009 { pets_infos = user(((cmd_req_1009)req).user_id).pets };
		case 1010: return new cmd_res_1010 { bag_goods = bag(user(((cmd_req_1010)req).user_id)) };
		case 1024: return new cmd_res_1024 { miao = (int)now() };
		case 1031: return new cmd_res_1031 { xinshou = add_xinshou((cmd_req_1031)req) };
		case 1034: return new cmd_res_1034 { can = user(((cmd_req_1034)req).user_id).qiandao_day == day() ? 0 : 1 };
		case 3005: return new cmd_res_3005 { fubendatas = user(((cmd_req_3005)req).user_id).fuben };
		case 3007: return new cmd_res_3007 { total_tili = refreshed(user(((cmd_req_3007)req).user_id)).user.tili };
		case 7001: return new cmd_res_7001 { daily_data = daily(user(((cmd_req_7001)req).user_id)) };
		case 9008: return billing((cmd_req_9008)req);
		}
		MethodInfo m = GetType().GetMethod("cmd_" + cmdid, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) throw new Refused(err_refused);
		try {
			return (CMD_RES_BASIC)m.Invoke(this, new object[] { req });
		}
		catch (TargetInvocationException e) {
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
	}

	public long now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + time_shift;
	}

	// the game's day (UTC+8, as TimeManager shows it) as yyyymmdd
	public int day()
	{
		DateTime d = DateTimeOffset.FromUnixTimeSeconds(now() + 8 * 3600).UtcDateTime;
		return d.Year * 10000 + d.Month * 100 + d.Day;
	}

	public ServerAccount account(int id)
	{
		return accounts.Find(a => a.base_data.id == id);
	}

	public ServerAccount account(string name)
	{
		return accounts.Find(a => a.base_data.name == name);
	}

	ServerAccount user(int id)
	{
		ServerAccount a = account(id);
		if (a == null) throw new Refused(err_unknown_user);
		return a;
	}

	ServerAccount by_guid(string guid)
	{
		ServerAccount a = accounts.Find(x => !string.IsNullOrEmpty(guid) && x.base_data.guid == guid);
		if (a == null) throw new Refused(err_unknown_guid);
		return a;
	}

	// the client keeps a name and password only when each is longer than 1 (LoginProcess.isAlreadyReg); the password
	// arrives as MD5.Md5Sum of what was typed, so an empty or one-character password is known by its hash.
	static bool short_pwd(string md5)
	{
		if (md5 == null || md5.Length < 2 || md5 == MD5.Md5Sum("")) return true;
		for (char c = ' '; c <= '~'; c++) {
			if (md5 == MD5.Md5Sum(c + "")) return true;
		}
		return false;
	}

	UserBaseData register(cmd_req_1001 req)
	{
		string name = req.name == null ? "" : req.name.Trim();
		if (name.Length < 2 || short_pwd(req.pwd)) throw new Refused(err_short);
		foreach (char c in name) {
			if (!char.IsLetterOrDigit(c) && c != '_') throw new Refused(err_bad_name);
		}
		if (account(name) != null) throw new Refused(err_name_taken);
		return create(req.guid, name, req.pwd, name).base_data;
	}

	UserBaseData login(cmd_req_1003 req)
	{
		ServerAccount a = accounts.Find(x => x.base_data.name != "" && x.base_data.name == req.name && x.base_data.pwd == req.pwd);
		if (a == null) throw new Refused(err_wrong_login);
		return a.base_data;
	}

	ServerAccount guest(string guid)
	{
		if (string.IsNullOrEmpty(guid)) throw new Refused(err_refused);
		ServerAccount a = accounts.Find(x => x.base_data.guid == guid);
		return a ?? create(guid, "", "", LoginProcess.people_name);
	}

	// A new account: full stamina, the start money, and one pet of each type 1..5 (the lowest pet_base id with
	// is_bad 0) standing in the formation slot type-1, as the first battle (config.first_battle_id) fights with them.
	public ServerAccount create(string guid, string name, string pwd, string user_name)
	{
		ServerAccount a = new ServerAccount();
		int id = accounts.Count == 0 ? 1 : accounts[accounts.Count - 1].base_data.id + 1;
		a.base_data = new UserBaseData { id = id, guid = guid ?? "", name = name, pwd = pwd, sex = 0 };
		a.user = new UserData { id = id, user_name = user_name, gold = start_gold, diamond = start_diamond, xinshou = "0", chongzhi = "", zhengxing = "0,0,0,0,0" };
		a.user.user_level = level(a);
		a.user.tili = UserInfoManager.tili_basic + a.user.user_level;
		a.tili_time = now();
		string[] slots = { "0", "0", "0", "0", "0" };
		for (int type = 1; type <= 5; type++) {
			Pet_baseInfo pick = null;
			foreach (Pet_baseInfo p in Pet_baseInfo.getItems()) {
				if (p.type == type && p.is_bad == 0 && (pick == null || p.id < pick.id)) pick = p;
			}
			if (pick == null) continue;
			add_pet(a, pick.id);
			slots[type - 1] = pick.id + "";
		}
		a.user.zhengxing = string.Join(",", slots);
		a.daily = new DailyData { user_id = id, day = day() };
		accounts.Add(a);
		return a;
	}

	int level(ServerAccount a)
	{
		return GongShi.get_user_level_by_exp(a.user.exp);
	}

	// level from exp, then stamina back: +1 each tili_seconds up to 60+level (stamina above the cap is kept)
	ServerAccount refreshed(ServerAccount a)
	{
		a.user.user_level = level(a);
		int cap = UserInfoManager.tili_basic + a.user.user_level;
		long t = now();
		if (a.user.tili >= cap) {
			a.tili_time = t;
			return a;
		}
		long n = (t - a.tili_time) / tili_seconds;
		a.user.tili = (int)Math.Min(cap, a.user.tili + n);
		a.tili_time = a.user.tili >= cap ? t : a.tili_time + n * tili_seconds;
		return a;
	}

	static List<NumGoods> bag(ServerAccount a)
	{
		List<NumGoods> list = new List<NumGoods>();
		foreach (KeyValuePair<int, int> kv in a.bag) {
			if (kv.Value > 0) list.Add(new NumGoods { item_id = kv.Key, item_num = kv.Value });
		}
		return list;
	}

	// what a reward gives, read as the client's get_reward reads it: 1 diamonds, 2 gold, 3 exp, 4 stamina, others to the bag
	public void give(ServerAccount a, int item_id, int num)
	{
		if (item_id == 1) a.user.diamond += num;
		else if (item_id == UserInfoManager.gold_id) a.user.gold += num;
		else if (item_id == 3) {
			a.user.exp += num;
			a.user.user_level = level(a);
		}
		else if (item_id == 4) a.user.tili += num;
		else a.bag[item_id] = have(a, item_id) + num;
	}

	public void give(ServerAccount a, List<NumGoods> goods)
	{
		foreach (NumGoods g in goods) give(a, g.item_id, g.item_num);
	}

	public int have(ServerAccount a, int item_id)
	{
		if (item_id == 1) return a.user.diamond;
		if (item_id == UserInfoManager.gold_id) return a.user.gold;
		int n;
		a.bag.TryGetValue(item_id, out n);
		return n;
	}

	// takes num of an id (money or item), or refuses with code (an Error_tip id the client shows) when there is too little
	public void take(ServerAccount a, int item_id, int num, int code)
	{
		if (num < 0 || have(a, item_id) < num) throw new Refused(code);
		give(a, item_id, -num);
	}

	// a new pet of a pet_base id (the callers refuse one already owned, or turn it into souls): the next key id, level 1,
	// no exp, quality 0, its base star, skill level 1; its power adds to the account's
	public PetData add_pet(ServerAccount a, int pet_id)
	{
		Pet_baseInfo info = Pet_baseInfo.getItem(pet_id);
		if (info == null || info.is_bad != 0) throw new Refused(err_refused);
		PetData p = new PetData { id = a.pets.Count == 0 ? 1 : a.pets[a.pets.Count - 1].id + 1, user_id = a.base_data.id,
			pet_id = pet_id, pet_level = 1, star = info.star, skill_level = 1 };
		a.pets.Add(p);
		a.user.zhanli += UserInfoManager.get_zhanli_from_pet(pet_id);
		return p;
	}

	public static MoneyData money(ServerAccount a)
	{
		return new MoneyData { gold = a.user.gold, diamond = a.user.diamond };
	}

	// an index drawn by the weights
	static int pick(IList<int> weights)
	{
		int total = 0;
		foreach (int w in weights) total += w;
		int r = random.Next(total), k = 0;
		while (r >= weights[k]) r -= weights[k++];
		return k;
	}

	// "id,n;id,n" as the tables write a list of goods
	public static List<NumGoods> goods(string list)
	{
		List<NumGoods> ret = new List<NumGoods>();
		foreach (string one in (list ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)) {
			string[] f = one.Split(',');
			ret.Add(new NumGoods { item_id = int.Parse(f[0]), item_num = f.Length > 1 ? int.Parse(f[1]) : 1 });
		}
		return ret;
	}

	// the formation "p,p,p,p,p" (pet_base ids by type, 0 for none) as the client saves it
	CMD_RES_BASIC cmd_1014(cmd_req_1014 req)
	{
		user(req.user_id).user.zhengxing = req.zhengxing;
		return new cmd_res_1014();
	}

	// buy item_num of a shop item (keys, skill books): its shangdian row's price for each, in that row's money
	CMD_RES_BASIC cmd_5005(cmd_req_5005 req)
	{
		ServerAccount a = user(req.user_id);
		ShangdianInfo row = ShangdianInfo.getItems().Find(r => r.res_id == req.item_id);
		if (row == null || req.item_num <= 0) throw new Refused(1160);
		take(a, row.money_type, row.money_num * req.item_num, row.money_type == 1 ? 1087 : 1150);
		give(a, req.item_id, req.item_num);
		return new cmd_res_5005 { buy_good = new NumGoods { item_id = req.item_id, item_num = req.item_num }, money_data = money(a) };
	}

	// the gathering data (levels, steps, the last round's time): the entrance, the bag and the tasks read it
	CMD_RES_BASIC cmd_2001(cmd_req_2001 req)
	{
		return new cmd_res_2001 { data = user(req.user_id).caiji };
	}

	// a mail into the account's box from its YoujianInfo row (the gift code, the boss ranking); claimed with 1023
	public MailData send_mail(ServerAccount a, int youjian_id)
	{
		YoujianInfo row = YoujianInfo.getItem(youjian_id);
		MailData m = new MailData { id = a.mails.Count == 0 ? 1 : a.mails[a.mails.Count - 1].id + 1, mail_id = youjian_id,
			mail_time = (int)now(), title = row.title, sender = row.sender, content = row.content,
			reward = row.reward, mail_type = row.mail_type };
		a.mails.Add(m);
		return m;
	}

	int add_xinshou(cmd_req_1031 req)
	{
		ServerAccount a = user(req.user_id);
		if (Array.IndexOf(a.user.xinshou.Split(','), req.xinshou + "") < 0) a.user.xinshou += "," + req.xinshou;
		return req.xinshou;
	}

	// today's counters; a new day starts them again
	DailyData daily(ServerAccount a)
	{
		if (a.daily.day != day()) a.daily = new DailyData { user_id = a.base_data.id, day = day() };
		return a.daily;
	}

	// The recharge check: an order counts only after a test's mark_paid; it then credits ChongzhiInfo.diamond (plus
	// zengsong_diamond the first time that id is bought), adds to diamond_chongzhi, sets vip by VipInfo.yc_zuanshi, and
	// mails the first charge's gift (YoujianInfo 8050009) and, for order 403, the value pack's (8050012).
	CMD_RES_BASIC billing(cmd_req_9008 req)
	{
		ServerAccount a = user(req.user_id);
		ChongzhiInfo row = ChongzhiInfo.getItem(req.chongzhi_xml_id);
		if (row == null || !paid_orders.Remove(req.user_id + "," + req.chongzhi_xml_id)) throw new Refused(err_refused);
		bool first = Array.IndexOf(a.user.chongzhi.Split(','), row.id + "") < 0;
		int extra = first ? row.zengsong_diamond : 0;
		a.user.diamond += row.diamond + extra;
		a.user.diamond_chongzhi += row.diamond;
		if (a.user.chongzhi == "") send_mail(a, 8050009);   // the first charge's gift (ShouChong shows it)
		if (first && row.id == 403) send_mail(a, 8050012);  // the value pack's (ShouChongLiBao pays 403)
		if (first) a.user.chongzhi = a.user.chongzhi == "" ? row.id + "" : a.user.chongzhi + "," + row.id;
		for (int v = 0; VipInfo.getItem(4001 + v) != null && VipInfo.getItem(4001 + v).yc_zuanshi <= a.user.diamond_chongzhi; v++) {
			a.user.vip = Math.Max(a.user.vip, v);
		}
		return new cmd_res_9008 {
			userdata = refreshed(a).user, zengsong_diamond = extra, chongzhi_xml_id = row.id,
			chongzhi_datas = new ChongZhiData { user_id = a.base_data.id, uid = req.uid, custom_info = req.custom_info,
				charge_money = row.chongzhi_money, charge_amount = row.diamond + "" }
		};
	}

	// the console's `set USER_ID FIELD VALUE`: one UserData field of an account, as a test sets server state (or an
	// area's own `set_FIELD(account, value)`, e.g. Fuben.cs's stars)
	public string set_user(int id, string field, string value)
	{
		lock (this) {
			ServerAccount a = account(id);
			FieldInfo f = typeof(UserData).GetField(field);
			MethodInfo area = GetType().GetMethod("set_" + field, BindingFlags.Instance | BindingFlags.NonPublic);
			if (a != null && f == null && area != null) return (string)area.Invoke(this, new object[] { a, value });
			if (a == null || f == null) return "no account " + id + " or no field " + field;
			f.SetValue(a.user, Convert.ChangeType(value, f.FieldType));
			return "account " + id + ": " + field + " = " + value;
		}
	}

	// the only way an order becomes paid: a test's own call
	public void mark_paid(int user_id, int chongzhi_xml_id)
	{
		lock (this) {
			paid_orders.Add(user_id + "," + chongzhi_xml_id);
		}
	}
}

// One player's state on the server (only what the commands need); each area's file adds the fields its commands keep.
public partial class ServerAccount
{
	public UserBaseData base_data;                      // id, guid, name (login, "" for a guest), pwd (md5 as sent), sex
	public UserData user;                               // what 1006 sends: money, exp, tili, vip, zhengxing, xinshou ...
	public List<PetData> pets = new List<PetData>();    // key ids count from 1 per account
	public Dictionary<int, int> bag = new Dictionary<int, int>();
	public List<FubenData> fuben = new List<FubenData>();
	public DailyData daily;
	public long tili_time;                              // when the stamina clock last ticked (unix seconds)
	public int qiandao_day;                             // day (yyyymmdd) of the last sign-in
	public List<MailData> mails = new List<MailData>();  // the mail box, oldest first
	public CaijiData caiji = new CaijiData { food1_level = 1, food2_level = 1, food3_level = 1, wood_level = 1, egg_level = 1 };
}
