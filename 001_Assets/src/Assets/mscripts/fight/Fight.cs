using UnityEngine;
using System.Collections.Generic;

//the fight board on Panel_fight: 6 rows (i, 0 at the bottom) x 7 columns (j) of hex cells, odd columns half a cell higher.
//map: 0 empty, 1..5 fire, wood, water, light, dark; 11..15 a pet's skill piece (chains as its element and casts that pet's skill);
//7..10 tools, used by a tap: lightning (one element), line bomb (three lines), area bomb, brush (paints its neighbours);
//21 grass, 22/24 stones, 25 the jiguan piece: obstacles stay put and lose a step to each chain cleared beside them.
//ice_map: ice layers on a fruit (it neither chains nor falls); dang_map: walls between two cells, by the sums of their rows and columns.
public class Fight : MonoBehaviour
{
	public const float jiange_heng = 90f;
	public const float jiange_su = 100f;
	public static float jiange_su_half = jiange_su / 2;
	public const string pre_one_xiao_fight = "pre_one_xiao_fight";
	const string pre_one_xiao_destroy_anm = "prefab/pre_one_xiao_destroy_anm";

	public static List<List<int>> map = make_map(6, 7);
	public static List<List<int>> ice_map = make_map(6, 7);
	public static List<List<int>> dang_map = make_map(14, 14);
	public static int fall_num;
	public static int fall_num_duibi;
	//the column of the last chain: a skill piece falls there
	public static int last_road_j;
	//the chain length from which the combo bonus starts
	public static int combo_num_start = 3;
	//what this battle has cleared, by condition type; [0] = enemies killed
	public static int[] gg_items = new int[100];
	//the board the cells move on: six_pos is a world position, as the cells' tweens take it
	public static Transform board;

	//the types the weights of the battle's FightInfo row stand for
	static int[] bfb_types = new int[]{1, 2, 3, 4, 5, 11, 12, 13, 14, 15, 7, 8, 9, 10};
	static string[] tool_anm = new string[]{"prefab/pre_one_xiao_lighting", "prefab/pre_one_xiao_laser", "prefab/pre_one_xiao_bomb"};

	List<List<IJ> > xiao = new List<List<IJ> >();
	List<IJ> road = new List<IJ>();
	List<IJDang> dangs = new List<IJDang>();
	List<int> bfb;
	int total_bfb;
	int big_skill_num;
	int ice_type;
	int baozou_num;
	int baozou_round;
	bool locked = true;
	bool over = false;

	public static List<List<int>> make_map(int rows, int cols)
	{
		List<List<int>> m = new List<List<int>>();
		for (int i = 0; i < rows; i++) {
			m.Add(new List<int>(new int[cols]));
		}
		return m;
	}

	public static Vector3 six_pos(int i, int j, float yoff)
	{
		Vector3 v = new Vector3((j - 3) * jiange_heng, i * jiange_su + yoff, 0);
		return board == null ? v : board.TransformPoint(v);
	}

	public static Vector3 cell_pos(int i, int j)
	{
		return six_pos(i, j, j % 2 == 1 ? jiange_su_half : 0f);
	}

	public static int base_type(int type)
	{
		return type > 10 ? type - 10 : type;
	}

	//a fruit or a skill piece, not iced: what a chain is made of
	public static bool can_chain(int i, int j)
	{
		int t = map[i][j];
		return ice_map[i][j] == 0 && (t >= 1 && t <= 5 || t >= 11 && t <= 15);
	}

	//the chain's next cell: a neighbour of the same element, not iced, with no wall between
	public static bool can_link(int i1, int j1, int i2, int j2)
	{
		return can_chain(i2, j2) && base_type(map[i1][j1]) == base_type(map[i2][j2]) && dang_map[i1 + i2][j1 + j2] == 0
			&& FightMath.already_in_road(FightMath.get_small_bomb_arr(i1, j1), i2, j2);
	}

	//the damage factor of a chain of n: 10 % more for each cell past combo_num_start (as FightPets shows it)
	public static float combo_value(int n)
	{
		return n > combo_num_start ? 1f + 0.1f * (n - combo_num_start) : 1f;
	}

	void Start()
	{
		board = FightManager.Panel_xiao.transform;
		gg_items = new int[100];
		FightManager.hebing = 6;
		map = make_map(6, 7);
		ice_map = make_map(6, 7);
		dang_map = FightManager.dang_map;
		FightInfo info = fight_info();
		bfb = xmlMng.get_bfb_arr_fight(info);
		bfb.AddRange(new int[]{info.skill_fire, info.skill_wood, info.skill_water, info.skill_light, info.skill_dark,
			info.daoju_shandian, info.daoju_xianzhadan, info.daoju_quyuzhadan, info.daoju_shuazi});
		total_bfb = info.total_bfb;
		big_skill_num = info.big_skill_num;
		OtherEvent.owner.OnPublish += getevent_other;
		JuqingEvent.owner.OnPublish += getevent_juqing;
		make_board();
		ModuleManager.unloadModule("Panel_loading_fight");
	}

	void OnDestroy()
	{
		OtherEvent.owner.OnPublish -= getevent_other;
		JuqingEvent.owner.OnPublish -= getevent_juqing;
		board = null;
	}

	//the row for the battle's level: the highest level not above it
	FightInfo fight_info()
	{
		FightInfo re = null;
		foreach (FightInfo one in FightInfo.getItems()) {
			if (one.level <= FightManager.battleinfo.pet_level && (re == null || one.level > re.level)) {
				re = one;
			}
		}
		return re;
	}

	int random_type()
	{
		int ran = Random.Range(0, total_bfb);
		for (int k = 0; k < bfb.Count; k++) {
			if (ran < bfb[k]) {
				return bfb_types[k];
			}
			ran -= bfb[k];
		}
		return Random.Range(1, 6);
	}

	void make_board()
	{
		for (int i = 0; i < 6; i++) {
			xiao.Add(new List<IJ>(new IJ[7]));
			for (int j = 0; j < 7; j++) {
				make_cell(i, j, random_type());
			}
		}
		foreach (Zhangai z in FightManager.stone_arr) {
			IJ c = xiao[z.ij / 7][z.ij % 7];
			set_type(c, z.type);
			c.step = z.step;
			c.refresh_ui();
		}
		foreach (Zhangai z in FightManager.ice_arr) {
			IJ c = xiao[z.ij / 7][z.ij % 7];
			ice_type = z.type;
			ice_map[c.i][c.j] = Mathf.Max(1, z.step);
			show_ice(c);
		}
		for (int r = 0; r < 14; r++) {
			for (int cc = 0; cc < 14; cc++) {
				if (dang_map[r][cc] > 0) {
					make_dang(r, cc);
				}
			}
		}
		fall_finished();
	}

	IJ make_cell(int i, int j, int type)
	{
		Transform t = MyPool.Spawn(pre_one_xiao_fight);
		t.parent = board;
		t.localScale = Vector3.one;
		t.localPosition = board.InverseTransformPoint(cell_pos(i, j));
		IJ c = (IJ)t.GetComponent("IJ");
		c.init(i, j, type);
		c.step = 0;
		c.ice_step = 0;
		c.name = i + "_" + j;
		map[i][j] = type;
		xiao[i][j] = c;
		c.refresh_ui();
		show_ice(c);
		return c;
	}

	void set_type(IJ c, int type)
	{
		c.type = type;
		map[c.i][c.j] = type;
	}

	void show_ice(IJ c)
	{
		c.ice_step = ice_map[c.i][c.j];
		GameObject ice = c.transform.Find("ice").gameObject;
		UIUtil.changeSprite(ice, "ice_" + c.ice_step);
		NGUITools.SetActive(ice, c.ice_step > 0);
	}

	//a wall between two cells, at the middle of the two
	void make_dang(int r, int cc)
	{
		GameObject go = UIUtil.makeui("prefab/pre_one_dang");
		go.transform.parent = board;
		go.transform.localScale = Vector3.one;
		float y = cc % 2 == 1 ? jiange_su_half / 2 : (cc / 2) % 2 * jiange_su_half;
		go.transform.localPosition = new Vector3((cc / 2f - 3) * jiange_heng, r / 2f * jiange_su + y, 0);
		go.name = "dang" + r + "_" + cc;
		IJDang d = (IJDang)go.GetComponent("IJDang");
		d.init(r, cc, dang_map[r][cc]);
		dangs.Add(d);
	}

	//the pets' round is over: the board takes input again
	public void one_round_finishd()
	{
		locked = false;
		if (FightManager.auto_mode) {
			CancelInvoke("auto_xiao");
			Invoke("auto_xiao", 0.5f);
		}
	}

	//FightManager has switched auto_mode already
	public void change_auto_mode()
	{
		road.Clear();
		if (FightManager.auto_mode && !locked) {
			Invoke("auto_xiao", 0.5f);
		}
	}

	//auto mode plays the chain FightMath finds
	void auto_xiao()
	{
		if (locked || over || !FightManager.auto_mode) {
			return;
		}
		List<IJ> done = new List<IJ>();
		foreach (I_J one in FightMath.get_auto_xiao_list(map, ice_map, dang_map)) {
			done.Add(xiao[one.i][one.j]);
		}
		if (done.Count >= 3) {
			xiao_road(done);
		}
	}

	//the press on a cell starts a chain (or picks a tool)
	public void OnClick(GameObject go)
	{
		road.Clear();
		if (locked || over || FightManager.auto_mode) {
			return;
		}
		IJ c = (IJ)go.GetComponent("IJ");
		if (can_chain(c.i, c.j)) {
			road.Add(c);
			light(c, true);
			FightManager.show_head_icon(new I_J(c.i, c.j, base_type(c.type)), 1);
		}else if (c.type >= 7 && c.type <= 10 && ice_map[c.i][c.j] == 0) {
			road.Add(c);
		}
	}

	//the finger over a cell: the chain takes it, or goes back to it
	public void OnDrag(GameObject go)
	{
		if (road.Count == 0 || !can_chain(road[0].i, road[0].j)) {
			return;
		}
		IJ c = (IJ)go.GetComponent("IJ");
		IJ last = road[road.Count - 1];
		int k = road.IndexOf(c);
		if (k >= 0) {
			while (road.Count > k + 1) {
				light(road[road.Count - 1], false);
				road.RemoveAt(road.Count - 1);
			}
		}else if (can_link(last.i, last.j, c.i, c.j)) {
			road.Add(c);
			light(c, true);
		}else {
			return;
		}
		FightManager.show_head_icon(new I_J(c.i, c.j, base_type(c.type)), road.Count);
	}

	public void OnRelease(GameObject go)
	{
		if (road.Count == 0) {
			return;
		}
		List<IJ> done = road;
		road = new List<IJ>();
		if (!can_chain(done[0].i, done[0].j)) {
			use_tool(done[0]);
			return;
		}
		foreach (IJ c in done) {
			light(c, false);
		}
		if (done.Count >= 3) {
			xiao_road(done);
		}else {
			EventPublisher.owner.publish(new EventData("event_cancel_lian"));
			FightManager.hide_combo();
			FightManager.hide_kezhi();
			FightManager.hide_head_icon();
		}
	}

	void light(IJ c, bool on)
	{
		c.transform.localScale = on ? Vector3.one * 1.2f : Vector3.one;
	}

	//a chain clears: its fruits fly to their pets with the combo; what is beside it takes a hit; a chain of hebing leaves a tool
	void xiao_road(List<IJ> done)
	{
		int n = done.Count;
		float combo = combo_value(n);
		last_road_j = done[n - 1].j;
		IJ merge = n >= FightManager.hebing ? done[n - 1] : null;
		start_round();
		List<IJ> hits = new List<IJ>();
		List<I_J> walls = new List<I_J>();
		foreach (IJ c in done) {
			xiao_one(c, combo);
			foreach (I_J one in FightMath.get_small_bomb_arr(c.i, c.j)) {
				IJ side = xiao[one.i][one.j];
				if (side != null && (side.type > 20 || ice_map[one.i][one.j] > 0) && !hits.Contains(side)) {
					hits.Add(side);
				}
			}
			foreach (I_J one in FightMath.get_side_dang(new I_J(c.i, c.j), dang_map)) {
				if (!FightMath.already_in_road(walls, one.i, one.j)) {
					walls.Add(one);
				}
			}
		}
		foreach (IJ c in hits) {
			hit(c);
		}
		foreach (I_J one in walls) {
			hit_dang(one.i, one.j);
		}
		foreach (IJ c in done) {
			if (c != merge) {
				remove_cell(c);
			}
		}
		if (merge != null) {
			set_type(merge, Random.Range(7, 11));
			merge.refresh_ui_anm();
		}
		finish_round(n);
	}

	//a tap on a tool: its cells clear (lightning: one element; 8: its three lines; 9: the wider ring), or the brush paints
	void use_tool(IJ tool)
	{
		if (tool.type == 10) {
			int t = Random.Range(1, 6);
			foreach (I_J one in FightMath.get_small_bomb_arr(tool.i, tool.j)) {
				if (can_chain(one.i, one.j)) {
					set_type(xiao[one.i][one.j], t);
					xiao[one.i][one.j].refresh_ui_anm();
				}
			}
			set_type(tool, t);
			tool.refresh_ui_anm();
			return;
		}
		List<I_J> list = new List<I_J>();
		if (tool.type == 7) {
			int t = Random.Range(1, 6);
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 7; j++) {
					if (base_type(map[i][j]) == t) {
						list.Add(new I_J(i, j));
					}
				}
			}
		}else if (tool.type == 8) {
			list = FightMath.get_six_line(tool.i, tool.j);
		}else {
			list = FightMath.get_big_bomb_arr(tool.i, tool.j);
		}
		Transform anm = MyPool.Spawn(tool_anm[tool.type - 7]);
		anm.parent = board;
		anm.localScale = Vector3.one;
		anm.localPosition = tool.transform.localPosition;
		if (tool.type == 8) {
			((LaserBombAnm)anm.GetComponent("LaserBombAnm")).init(6, 0);
		}else {
			AnmEndtoPool ae = (AnmEndtoPool)anm.GetComponent("AnmEndtoPool");
			ae.pre_name = tool_anm[tool.type - 7];
			ae.init();
		}
		start_round();
		List<IJ> done = new List<IJ>();
		foreach (I_J one in list) {
			IJ c = xiao[one.i][one.j];
			if (c == null || c == tool || done.Contains(c)) {
				continue;
			}
			if (can_chain(c.i, c.j)) {
				xiao_one(c, 1f);
				done.Add(c);
			}else if (c.type > 20 || ice_map[c.i][c.j] > 0) {
				hit(c);
			}
		}
		done.Add(tool);
		foreach (IJ c in done) {
			if (xiao[c.i][c.j] == c) {
				remove_cell(c);
			}
		}
		finish_round(done.Count);
	}

	void start_round()
	{
		locked = true;
		OtherEvent.owner.publish(new EventData("event_start_a_round"));
		FightManager.make_a_round();
	}

	void finish_round(int n)
	{
		FightManager.hide_head_icon();
		FightManager.hide_combo();
		FightManager.hide_kezhi();
		baozou(n);
		fall_down();
	}

	//one cleared fruit: it flies to its pet, which throws it; a skill piece also casts its pet's skill
	void xiao_one(IJ c, float combo)
	{
		int type = base_type(c.type);
		Vector3 start = FightPets.mc_bullets.InverseTransformPoint(c.transform.position);
		I_J one = new I_J(c.i, c.j, type);
		one.combo_num = combo;
		FightManager.fly_star(one, start);
		FightManager.add_friut(one);
		if (c.type > 10) {
			int index = UserInfoManager.get_pet_index_by_zhuzi_type(type);
			if (index >= 0) {
				FightManager.fly_skill(start, index);
			}
			FightManager.play_skill_anm(type);
		}
		count(type);
	}

	//a condition's counter: what this battle has cleared of a type
	void count(int type)
	{
		gg_items[type]++;
		OtherEvent.owner.publish(new EventData("event_tiaojian_manzu", type));
	}

	//an obstacle or ice beside a clear: one layer or step off, or it goes (the jiguan's going takes the boss's shield)
	void hit(IJ c)
	{
		if (ice_map[c.i][c.j] > 0) {
			ice_map[c.i][c.j]--;
			show_ice(c);
			if (ice_map[c.i][c.j] == 0) {
				count(ice_type);
			}
			return;
		}
		if (c.step > 1) {
			c.lose_one_step();
			c.refresh_ui();
			return;
		}
		count(c.type);
		if (c.type == 25) {
			FightManager.clean_jiguan();
		}
		remove_cell(c);
	}

	void hit_dang(int r, int cc)
	{
		dang_map[r][cc]--;
		IJDang d = dangs.Find(one => one.i == r && one.j == cc);
		d.step = dang_map[r][cc];
		if (d.step <= 0) {
			dangs.Remove(d);
			Destroy(d.gameObject);
		}
	}

	void remove_cell(IJ c)
	{
		map[c.i][c.j] = 0;
		xiao[c.i][c.j] = null;
		Transform anm = MyPool.Spawn(pre_one_xiao_destroy_anm);
		anm.parent = board;
		anm.localScale = Vector3.one;
		anm.localPosition = c.transform.localPosition;
		AnmEndtoPool ae = (AnmEndtoPool)anm.GetComponent("AnmEndtoPool");
		ae.pre_name = pre_one_xiao_destroy_anm;
		ae.init();
		iTween.Stop(c.gameObject);
		c.CancelInvoke();
		c.transform.localScale = Vector3.one;
		MyPool.Despawn(pre_one_xiao_fight, c.transform);
	}

	//big_skill_num cleared cells start the berserk (FightManager.hebing 3: every chain leaves a tool) for three rounds
	void baozou(int n)
	{
		if (FightManager.baozou_mode) {
			if (FightManager.total_round - baozou_round >= 3) {
				FightManager.stop_baozou();
			}
			return;
		}
		baozou_num += n;
		if (big_skill_num > 0 && baozou_num >= big_skill_num) {
			baozou_num = 0;
			baozou_round = FightManager.total_round;
			FightManager.enter_baozou_mode();
			Invoke("baozou_shown", 1f);
		}
	}

	void baozou_shown()
	{
		ModuleManager.unloadModule("Panel_baozou");
	}

	//the cells fall into the holes as far as they can (bottom rows first), new ones fall in from above the top row
	void fall_down()
	{
		fall_num = 0;
		fall_num_duibi = 0;
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 7; j++) {
				if (xiao[i][j] != null) {
					xiao[i][j].init(i, j, xiao[i][j].type);
				}
			}
		}
		int[] news = new int[7];
		bool more = true;
		while (more) {
			more = false;
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 7; j++) {
					if (xiao[i][j] != null && can_fall(xiao[i][j])) {
						move(xiao[i][j], 0);
						more = true;
					}
				}
			}
			for (int j = 0; j < 7; j++) {
				if (map[5][j] == 0) {
					IJ c = make_cell(5, j, random_type());
					c.transform.localPosition = board.InverseTransformPoint(cell_pos(6 + news[j], j));
					c.move_to_map_first();
					move(c, news[j]++);
					more = true;
				}
			}
		}
		if (fall_num == 0) {
			fall_finished();
		}
	}

	//a fruit, piece or tool, not iced, with a hole below it or below beside it and no wall between (as IJ moves)
	bool can_fall(IJ c)
	{
		int i = c.i, j = c.j;
		int l = c.get_left_down_i(i, j), r = c.get_right_down_i(i, j);
		if (c.type > 20 || ice_map[i][j] > 0) {
			return false;
		}
		return i > 0 && map[i - 1][j] == 0 && dang_map[i + i - 1][j + j] == 0
			|| l >= 0 && map[l][j - 1] == 0 && dang_map[i + l][j + j - 1] == 0
			|| r >= 0 && map[r][j + 1] == 0 && dang_map[i + r][j + j + 1] == 0;
	}

	void move(IJ c, int wait)
	{
		xiao[c.i][c.j] = null;
		c.check_can_move_down_xxx_left_right(wait);
		xiao[c.i][c.j] = c;
	}

	//a board with no chain left (after a fall or a throw) is shuffled
	void fall_finished()
	{
		if (FightMath.can_xiao(map, ice_map, dang_map)) {
			return;
		}
		List<IJ> list = new List<IJ>();
		List<int> types = new List<int>();
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 7; j++) {
				if (xiao[i][j] != null && can_chain(i, j)) {
					list.Add(xiao[i][j]);
					types.Add(map[i][j]);
				}
			}
		}
		for (int n = 0; n < 10 && !FightMath.can_xiao(map, ice_map, dang_map); n++) {
			types = MathUtil.RandomSort(types);
			for (int k = 0; k < list.Count; k++) {
				set_type(list[k], types[k]);
			}
		}
		foreach (IJ c in list) {
			c.refresh_ui_anm();
		}
	}

	//a piece thrown onto the board lands: the jiguan (its step the clears it takes), an enemy's stone, or a pet's skill piece
	//(not onto an obstacle)
	void throw_item_finished(Zhangai z)
	{
		IJ c = xiao[z.ij / 7][z.ij % 7];
		if (c != null && c.type > 20 && z.type < 20) {
			return;
		}
		if (c == null) {
			c = make_cell(z.ij / 7, z.ij % 7, 0);
		}
		set_type(c, z.type > 1000 ? 22 : z.type);
		c.step = z.step;
		c.refresh_ui_anm();
		fall_finished();
	}

	void getevent_other(EventBasic eb)
	{
		if (eb.eventname == "event_fall_down_first_finished") {
			fall_finished();
		}else if (eb.eventname == "event_throw_item_finished") {
			throw_item_finished((Zhangai)((EventData)eb).data);
		}
	}

	void getevent_juqing(EventBasic eb)
	{
		if (eb.eventname == FightManager.event_fight_finished_win || eb.eventname == FightManager.event_fight_finished_lose) {
			over = true;
		}else if (eb.eventname == FightManager.event_fight_fuhuo) {
			over = false;
		}
	}
}
