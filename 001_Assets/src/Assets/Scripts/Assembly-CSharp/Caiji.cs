using UnityEngine;
using System.Collections.Generic;

//the gathering board on Panel_caiji; its tiles sit on Panel_xiao: 6 rows (i, 0 at the bottom) x 7 columns (j) of hex
//cells, odd columns half a cell higher. Tile types: 1 gold, 2..6 the goods of the bars (food1, food2, food3, wood, egg),
//7 a chest (a thief waits on it), 9 a worm, 10 a mouse, drawn by the season's weights of the farm level.
//Press on a tile and drag over the next ones of its kind: three or more are gathered, their stars fly to the bars,
//new tiles take their cells and a move is spent. A tap on a chest opens it. No moves left: the result.
public class Caiji : MonoBehaviour
{
	public const int baoxiang = 7;
	public const int chongzi = 9;
	public const int laoshu = 10;
	const float jiange_heng = 90f;
	const float jiange_su = 100f;
	static string[] pests = { "Chongzi", "Laoshu", "XiaoTou" };

	public List<List<int>> map = new List<List<int>>();
	//moves left this round
	public int small_step = CaijiManager.small_step;

	IJ[,] tiles = new IJ[FightMath.NUM_SU, FightMath.NUM_HENG];
	List<IJ> road = new List<IJ>();
	List<int> weights;

	//the season row of a farm level: the last whose hero_level it reaches
	public static Caiji_seasonInfo season(int farm_level)
	{
		Caiji_seasonInfo re = null;
		foreach (Caiji_seasonInfo one in Caiji_seasonInfo.getItems()) {
			if (one.hero_level <= farm_level) re = one;
		}
		return re;
	}

	void Start()
	{
		Caiji_seasonInfo one = season(UserInfoManager.get_farm_level());
		weights = xmlMng.get_bfb_arr_caiji(one);
		weights.AddRange(new int[] { one.get_baoxiang, 0, one.zhangai_chongzi, one.zhangai_laoshu });
		for (int i = 0; i < FightMath.NUM_SU; i++) {
			map.Add(new List<int>(new int[FightMath.NUM_HENG]));
			for (int j = 0; j < FightMath.NUM_HENG; j++) {
				GameObject go = UIUtil.makeui("prefab/pre_one_caiji_xiao");
				go.transform.parent = CaijiManager.Panel_xiao.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3((j - 3) * jiange_heng, i * jiange_su + j % 2 * jiange_su / 2, 0);
				go.name = i + "_" + j;
				tiles[i, j] = (IJ)go.GetComponent("IJ");
				tiles[i, j].init(i, j);
				UIEventListener.Get(go).onPress = press;
				UIEventListener.Get(go).onDragOver = MM.uim.OnDrag;
				put(tiles[i, j], roll());
			}
		}
		shuffle_if_stuck();
		OtherEvent.owner.OnPublish += get_other_event;
	}

	void OnDestroy()
	{
		OtherEvent.owner.OnPublish -= get_other_event;
	}

	//the worm and mouse tools (CaijiTool) have played: every worm or mouse goes
	void get_other_event(EventBasic eb)
	{
		EventData e = eb as EventData;
		if (e.eventname == "event_caiji_tool_finished") {
			use_tools((int)e.data);
		}
	}

	//the tiles hand their touches to UIManager, which hands them on through CaijiManager
	void press(GameObject go, bool down)
	{
		if (down) {
			MM.uim.click(go);
		} else {
			MM.uim.OnRelease(go);
		}
	}

	//pressed: a chain starts on that tile
	public void OnClick(GameObject go)
	{
		road.Clear();
		if (small_step > 0) road.Add((IJ)go.GetComponent("IJ"));
	}

	//dragged over: the tile joins when it is of the chain's kind (not a chest), next to the last one and not in it yet
	public void OnDrag(GameObject go)
	{
		IJ ij = (IJ)go.GetComponent("IJ");
		if (road.Count == 0 || ij == null || road.Contains(ij) || ij.type != road[0].type || ij.type == baoxiang) return;
		IJ last = road[road.Count - 1];
		if (FightMath.get_small_bomb_arr(last.i, last.j).Exists(n => n.i == ij.i && n.j == ij.j)) road.Add(ij);
	}

	//released: a chest alone opens, a chain of three or more is gathered and spends a move
	public void OnRelease(GameObject go)
	{
		List<IJ> done = road;
		road = new List<IJ>();
		if (done.Count == 1 && done[0].type == baoxiang) {
			put(done[0], roll());
			PhpManager.request(new cmd_req_2008(LoginProcess.key_id));
		}
		if (done.Count < 3) return;
		foreach (IJ ij in done) {
			collect(ij);
		}
		small_step--;
		OtherEvent.owner.publish(new EventData("event_caiji_one_step"));
		CaijiManager.make_a_round();
		shuffle_if_stuck();
		if (small_step == 0) Invoke("finish", 3.5f);
	}

	//the stars have reached their bars
	void finish()
	{
		GameObject go = ModuleManager.loadModule("panel/Panel_caiji_result");
		((CaijiResult)go.GetComponent("CaijiResult")).init(CaijiManager.get_item_this_time());
	}

	//a worm whose count ran out eats the goods around it and leaves
	public void chongzi_eat(IJ ij)
	{
		eat(ij, true);
	}

	//a mouse likewise; the thief on a chest runs off with the chest
	public void laoshu_eat(IJ ij)
	{
		eat(ij, ij.type == laoshu);
	}

	void eat(IJ ij, bool around)
	{
		if (around) {
			foreach (I_J n in FightMath.get_small_bomb_arr(ij.i, ij.j)) {
				if (map[n.i][n.j] < baoxiang) put(tiles[n.i, n.j], roll());
			}
		}
		//not one of its own kind: the eater removes its own script after this
		int type = roll();
		while (type == ij.type) type = roll();
		put(ij, type);
		shuffle_if_stuck();
	}

	//a tool: every tile of that kind is gathered
	public void use_tools(int type)
	{
		for (int i = 0; i < FightMath.NUM_SU; i++) {
			for (int j = 0; j < FightMath.NUM_HENG; j++) {
				if (map[i][j] == type) collect(tiles[i, j]);
			}
		}
		shuffle_if_stuck();
	}

	public bool have_this_item_in_map(int type)
	{
		return FightMath.have_this_tool(map, type);
	}

	//a tile gathered: its star flies to its bar (goods only) and a new tile takes the cell
	void collect(IJ ij)
	{
		CaijiManager.fly_star(ij, transform.InverseTransformPoint(ij.transform.position));
		put(ij, roll());
	}

	//a type by the weights (index = type - 1)
	int roll()
	{
		int total = 0;
		foreach (int w in weights) total += w;
		int r = Random.Range(0, total);
		int k = 0;
		while (r >= weights[k]) r -= weights[k++];
		return k + 1;
	}

	//a new tile in a cell: a worm, a mouse or a chest's thief comes and goes with its tile
	void put(IJ ij, int type)
	{
		foreach (string pest in pests) {
			Component c = ij.GetComponent(pest);
			if (c) DestroyImmediate(c);
		}
		map[ij.i][ij.j] = type;
		ij.type = type;
		NGUITools.SetActive(ij.transform.Find("xiao/chongzi").gameObject, type == chongzi);
		NGUITools.SetActive(ij.transform.Find("xiao/laoshu").gameObject, type == laoshu);
		if (type == chongzi) ij.gameObject.AddComponent<Chongzi>();
		if (type == laoshu) ij.gameObject.AddComponent<Laoshu>();
		if (type == baoxiang) ij.gameObject.AddComponent<XiaoTou>();
		ij.refresh_ui_anm();
	}

	//no chain left anywhere: the board is shuffled until there is one
	void shuffle_if_stuck()
	{
		while (!FightMath.can_xiao_caiji(map)) {
			FightMath.refresh_map(map);
			for (int i = 0; i < FightMath.NUM_SU; i++) {
				for (int j = 0; j < FightMath.NUM_HENG; j++) {
					if (tiles[i, j].type != map[i][j]) put(tiles[i, j], map[i][j]);
				}
			}
		}
	}
}
