/*
 * Keeps the player's bag as a static map from item id to goods entry. The 1010 reply fills the
 * map, and the other server replies that PhpManager publishes to cmd_res keep it current. init
 * must run first: it creates the map, subscribes cmd_res once and requests the bag. Reply handlers
 * either set a count outright (change_item_num) or add a delta (update_item_num). Both of these
 * null an entry whose count falls to zero or below and raise event_bag_updated, and some handlers
 * also publish BagManager events, update UserInfoManager or open result panels. Readers use
 * get_items and the count lookups, which skip nulled entries; the rest builds icon objects and
 * works out crafting counts from Item_goodsInfo compose strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背包管理器
/// </summary>
public class BagManager : MonoBehaviour {

	/// <summary>
	/// icon的前缀，针对不同尺寸的图片
	/// </summary>
	public static string[] icon_qianzui_head = {"small_","","big_"};
	
	// small、middle、big
	public static string[] icon_qianzui_goods = {"xi_","zhong_",""};

	/// <summary>
	/// Scale factors use the same size_type index (0 to 2) as the prefix arrays, so size_type 0
	/// gives a goods icon the prefix "xi_" and scale 0.35. A size_type outside 0..2 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static float[] icon_bfb_head = {0.52f,0.81f,1};
	public static float[] icon_bfb_goods = {0.35f,0.7f,1};
	/// <summary>
	/// 当前已经点击的物品
	/// </summary>
	public static NumGoods click_good;
	public const string event_bag_data_recevied = "event_bag_data_recevied";//背包的内容已经收到了
	public const string event_combine_one_item = "event_combine_one_item";
	public const string event_zhuangbei_one_item = "event_zhuangbei_one_item";
	public const string event_item_num_changed_1015 = "event_item_num_changed_1015";//物品数量变化通知
	public const string event_item_num_changed_sell = "event_item_num_changed_sell";//物品数量变化通知
	public const string event_food_num_changed = "event_food_num_changed";//食物发生了变化
	public const string event_reshow_bag = "event_reshow_bag";// 强制刷新背包

	/// <summary>
	/// Holds the last list received in reply 1010; goods_dicts is what every lookup reads.
	/// </summary>
	private static List<NumGoods> bag_goods;
	/// <summary>
	/// An entry whose count reaches zero or below is set to null rather than removed, so a key may
	/// map to null. Until init runs this is null and every lookup throws NullReferenceException.
	/// </summary>
	private static Dictionary<int,NumGoods>goods_dicts;

	public static CaijiData caijidata;

	/// <summary>
	/// Replaces the map with an empty one, so calling again drops the current bag until the 1010
	/// reply refills it. The -= before += keeps cmd_res subscribed once, however often init runs.
	/// </summary>
	public static void init()
	{
		goods_dicts = new Dictionary<int, NumGoods>();
		PhpManager.publisher.OnPublish -= cmd_res;
		PhpManager.publisher.OnPublish +=cmd_res;
		req_bag();
	}
	
	/// <summary> 判断是否需要显示红点
	/// （哪个宠物）有（宠物）可以换装备的话
	/// </summary>
	public static bool is_need_show_red_point ()
	{
		int len = UserInfoManager.my_pets.Count;
		for(int i= 0;i<len;i++)
		{
			List<int> all_state = PetManager.get_zhuangbei_state(UserInfoManager.my_pets[i]);
			int len2 = all_state.Count;
			for(int j=0;j<len2;j++)
			{
				if(all_state[j] == 1 || all_state[j] == 4) // 1代表可以合成，4代表有更好的装备
				{
					return true;
				}
			}
		}
		return false;
	}

	public static void click_zhuye(EventBasic eb)
	{
		
	}
	/// <summary>
	/// 请求背包
	/// </summary>
	public static void  req_bag()
	{
		// Sends request 1010; its reply comes back through cmd_res and fills the bag.
		PhpManager.request(new cmd_req_1010(LoginProcess.key_id));
	}
	
	//处理返回的事件信息
	private static void cmd_res(CMD_RES_BASIC cmd)
	{
		print("========BagManager++++++cmd_res==="+cmd.cmdid);
		// Dispatches on the reply id; ids not listed here, and 4006, change nothing.
		switch(cmd.cmdid)
		{
			case 1010:
				res_1010(cmd );
				// Published only after res_1010 has filled the map, so listeners see the new bag;
				// FubenManager.init(0) runs after them.
				EventPublisher.owner.publish(new EventData(event_bag_data_recevied,null));
				FubenManager.init(0);
				break;
			case 1012:
				res_1012(cmd);
				break;
			case 1032:
				// Sets an absolute count, then asks the bag view to redraw through
				// event_reshow_bag.
				change_item_num((cmd as cmd_res_1032).numgoods.item_id, (cmd as cmd_res_1032).numgoods.item_num);
				EventPublisher.owner.publish(new EventData(event_reshow_bag,null));
				break;
			case 2001:
				caijidata =((cmd_res_2001)cmd).data;
				break;
			case 1015:
				res_1015(cmd);
				break;
			case 1017:
				res_1017(cmd);
				break;
			case 3002:
				res_3002(cmd);
				break;
			case 3013:
				res_3013(cmd);
				break;
			case 4001:
				res_4001(cmd);
				break;
			case 4002:
				res_4002(cmd);
				break;
			case 4006:
				res_4006(cmd);
				break;
			case 5002:
				res_5002(cmd);
				break;
			case 5003:
				res_5003(cmd);
				break;
			case 5004:
				res_5004(cmd);
				break;
			case 100001:
				res_100001(cmd);
				break;
		}
	}

    #region BagManager 数据处理区域/Data handle region

	private static void res_1012(CMD_RES_BASIC cmd)  //使用食物返回的协议
    {
		cmd_res_1012 res = cmd as cmd_res_1012;
        NumGoods food = res.numgoods;
        // item_num in this reply is the new total, not a change, so change_item_num is used.
        change_item_num( food.item_id, food.item_num);
		UserInfoManager.update_petinfo(res.petdata);

        print("res_1012*************" + food);

        if (food != null)
        {
            // Listeners get the reply's goods object, whose count may already be zero.
            EventPublisher.owner.publish(new EventData(BagManager.event_food_num_changed, food));
        }
        else
        {
            NumGoods fff = new NumGoods();
            fff.item_id = food.item_id;
            fff.item_num = 0;
            EventPublisher.owner.publish(new EventData(BagManager.event_food_num_changed, fff));
        }
	}
    #endregion


    #region BagManager 响应命令/Response Command region
    private static void res_1017(CMD_RES_BASIC cmd)  //使用秘宝获得道具返回的命令
    {
        cmd_res_1017 res = cmd as cmd_res_1017;

        for (int i = 0; i < res.get_goods.Count; i++)
        {
            // Counts are added to what the bag holds; ids below 10 go to
            // UserInfoManager.update_money instead.
            update_item_num(res.get_goods[i].item_id, res.get_goods[i].item_num);
        }
	}
    #endregion

    #region BagManager 响应命令/Response Command region


    private static void res_100001(CMD_RES_BASIC cmd)  //签到获得道具
    {
        cmd_res_100001 res = cmd as cmd_res_100001;

        for (int i = 0; i < res.get_goods.Count; i++)
        {
            update_item_num(res.get_goods[i].item_id, res.get_goods[i].item_num);
        }
    }
    #endregion

    #region BagManager 响应命令/Response Command region
	private static void res_3002(CMD_RES_BASIC cmd)//副本返回的道具
    {
		cmd_res_3002 res =(cmd as cmd_res_3002);

		print ("3002  res.get_goods.Count=="+res.get_goods.Count);
        for (int i = 0; i < res.get_goods.Count; i++)
		{
			update_item_num(res.get_goods[i].item_id,res.get_goods[i].item_num);
		}

		// The bag, gold, level and exp are all updated before show_result_win opens the window.
		FightManager.drop_gold_nums = res.get_gold;
		UserInfoManager.add_money(2,res.get_gold);//获得金币

        update_level_info_data(res.levelinfo);//更新相应的等级和经验信息

        BagManager.show_result_win(res.get_goods, res.star, res.is_drop02);

        DailyManager.update_daily_data(res.daily_data);
	}

    public static void show_result_win(List<NumGoods> get_goods,int star, bool is_drop02)
    {
            // Loads the panel, puts it at z -10 and passes it the drop list, star count and
            // is_drop02 flag unchanged.
            GameObject fight_win = ModuleManager.loadModule("panel/Panel_fight_result_win");
            fight_win.transform.localPosition = new Vector3(0, 0, -10);
            FightResultWin fightResultWin = fight_win.GetComponent("FightResultWin") as FightResultWin;

            fightResultWin.init(get_goods, star, is_drop02);
    }


	private static void res_3013(CMD_RES_BASIC cmd)//点击秘宝返回的道具
    {
		cmd_res_3013 res =(cmd as cmd_res_3013);
		// Rewards are added as deltas, while the remaining egg count below is set absolutely; the
		// panel gets the reward list only after both are applied.
		update_items_num(res.rewards);

		GameObject eggui = ModuleManager.loadModule("panel/Panel_openegg");
		PanelOpenEgg p = eggui.GetComponent("PanelOpenEgg") as PanelOpenEgg;

		change_item_num(res.remain_egg.item_id,res.remain_egg.item_num);
		p.init(res.rewards);
	}
	
	
	public static void update_level_info_data(LevelInfoData levelinfo)//更新玩家等级和经验数据
	{
		// Any level difference, up or down, takes the level-up path; otherwise only exp and tili
		// are written.
		if( levelinfo.user_level != UserInfoManager.base_info.user_level)
		{
			//有等级提升时
			UserInfoManager.base_info.exp = levelinfo.exp;
			// The level is stored before UserInfoManager.level_up is called, so base_info already
			// holds the new level and exp when it runs.
			UserInfoManager.base_info.user_level = levelinfo.user_level;
			UserInfoManager.update_tili(levelinfo.tili);
            UserInfoManager.level_up();
			// Length above 2 lets through the shortest pair, such as "5,1", and skips null or
			// near-empty strings.
			if(levelinfo.get_goods_str!=null && levelinfo.get_goods_str.Length>2)
			{
				update_item_by_string(levelinfo.get_goods_str);
			}
		}
		else
		{
			//没有等级提升时
            UserInfoManager.base_info.exp = levelinfo.exp;
            UserInfoManager.update_tili(levelinfo.tili);
		}
	}



    /// <summary>
    /// 通过物品id和物品数量组成的字符串更新数据
    /// </summary>
    /// <param name="str">商品id和数量组成的字符串 </param>
    /// <returns>返回一个物品id和数量对应类对象的数组</returns>
    public static List<NumGoods> update_item_by_string(string str)
    {
        List<NumGoods> res = new List<NumGoods>();
        // Expects "id,num" pairs joined by ';'. For example, "1201,2;3,50" yields two entries,
        // adds 2 to item 1201 and passes 50 to update_money for id 3. An empty piece (such as one
        // from a trailing ';') or a piece without a comma throws, after the earlier pairs have
        // already been applied.
        string[] temp = str.Split(';');
        int len = temp.Length;
        for (int i = 0; i < len; i++)
        {
            string[] temp2 = temp[i].Split(',');
            NumGoods node = new NumGoods();
            node.item_id = int.Parse(temp2[0]);
            node.item_num = int.Parse(temp2[1]);
            res.Add(node);
            update_item_num(int.Parse(temp2[0]), int.Parse(temp2[1]));
        }
        return res;
    }
	
	private static void res_1015(CMD_RES_BASIC cmd)//道具数量变更
	{
		cmd_res_1015 res =(cmd as cmd_res_1015);
		// Sets an absolute count; listeners get the whole 1015 reply.
		change_item_num(res.item_id,res.item_num);
		EventPublisher.owner.publish(new EventData(event_item_num_changed_1015,res));
	}
	
	private static void res_4001(CMD_RES_BASIC cmd)//装备穿戴返回的道具减少
	{
		cmd_res_4001 res =(cmd as cmd_res_4001);
		// Wearing equipment removes one of that item from the bag.
		update_item_num(res.item_id, -1);
		EventPublisher.owner.publish(new EventData(event_zhuangbei_one_item,res.item_id));
	}	
	
	private static void res_4006(CMD_RES_BASIC cmd)
	{
	}
	
	private static void res_4002(CMD_RES_BASIC cmd)//装备合成返回的道具减少
	{
		cmd_res_4002 res =(cmd as cmd_res_4002);
		
		// Adds the crafted item, then subtracts each material's recipe amount, so the material
		// counts follow the Item_goodsInfo recipe rather than numbers from the reply.
		update_item_num(res.item_id,1);
		UserInfoManager.update_money(res.money_data);
		
		List<NumGoodsTwo> goods_need = get_combine_need(res.item_id);
		
		for(int i=0;i<goods_need.Count;i++)
		{
			update_item_num(goods_need[i].item_id,-goods_need[i].item_num);
		}
		EventPublisher.owner.publish(new EventData(BagManager.event_combine_one_item,res.item_id));
	}	
	
	private static void res_5002(CMD_RES_BASIC cmd)//购买物品返回
	{
		cmd_res_5002 res =(cmd as cmd_res_5002);
		update_item_num(res.buy_good.item_id, res.buy_good.item_num);
	}
	
	
	private static void res_5003(CMD_RES_BASIC cmd)//出售物品返回
	{
		cmd_res_5003 res =(cmd as cmd_res_5003);
		// sell_good.item_num is taken as the count left after the sale, not the amount sold.
		change_item_num(res.sell_good.item_id, res.sell_good.item_num);
		UserInfoManager.add_money(2,res.get_gold);//获得金币
		// The alert text is tip 1153 followed by the gold amount.
		Alert.simple_show(Error_tipInfo.getItem(1153).tips+res.get_gold, 1);
		EventPublisher.owner.publish(new EventData(event_item_num_changed_sell,res.sell_good));
	}
	
	private static void res_5004(CMD_RES_BASIC cmd)//批量出售物品返回
	{
		cmd_res_5004 res =(cmd as cmd_res_5004);
		int len = res.sell_goods.Count;
		for(int i=0;i<len;i++)
		{
			// Setting each sold id to 0 nulls its entry.
			change_item_num(res.sell_goods[i].item_id, 0);
		}
		
		UserInfoManager.add_money(2,res.get_gold);//获得金币
	}
	#endregion

	/// <summary>
	/// Collects non-null entries with a positive count, in dictionary enumeration order rather than
	/// sorted by id.
	/// </summary>
	public static List<NumGoods> get_items ()
	{
		List<NumGoods> res = new List<NumGoods>();
		int len  = goods_dicts.Count;
		foreach(KeyValuePair<int,NumGoods> kv in goods_dicts)
		{
			if(kv.Value!=null&& kv.Value.item_num > 0)
				res.Add(kv.Value);
		}
		return res;
	}
	/// <summary>
	/// 背包东西返回
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	private static void res_1010(CMD_RES_BASIC cmd)
	{
		// Entries are written by id on top of what the map already holds. A repeated id keeps the
		// later entry, and ids missing from the list keep their old value; only init clears the
		// map.
		cmd_res_1010 res = cmd as cmd_res_1010;
		bag_goods = res.bag_goods;
		
		int len  = bag_goods.Count;
		for(int i=0;i<len ;i++)
		{
			int item_id = bag_goods[i].item_id;
			goods_dicts[item_id] = bag_goods[i];
		}
	}
	private static void res_2001()
	{
	}

	/// <summary>
	/// 加载物品
	/// </summary>
	public static GameObject make_quality_icon(int item_goods_id, Transform _parent, int size_type = 2,bool clean_collider = false,bool is_gray = false)
	{
		Item_goodsInfo info = Item_goodsInfo.getItem(item_goods_id);
		string pre_icon = "";
		string qianzui = "";
		
		pre_icon = "prefab/pre_one_icon";
		qianzui = BagManager.icon_qianzui_goods[size_type];
		
		// The prefab is parented, then given zero local position and unit scale so it sits at the
		// parent's origin whatever its prefab transform.
		GameObject one_icon = UIUtil.makeui(pre_icon);
		one_icon.transform.parent = _parent;
		
		one_icon.transform.localPosition = Vector3.zero;
		one_icon.transform.localScale = Vector3.one;
		OneIcon oneIcon = one_icon.GetComponent("OneIcon") as OneIcon;
		Debug.Log(item_goods_id + "++");
		// Only one of the three markers can be shown, for type 3, 7 or 8; all three are hidden for
		// any other type.
		if(info.type == 3)//碎片
        {
            NGUITools.SetActive(one_icon.transform.Find("mc_suipian").gameObject, true);
        }
        else
            NGUITools.SetActive(one_icon.transform.Find("mc_suipian").gameObject, false);

        if(info.type == 7)//装备
        {
            NGUITools.SetActive(one_icon.transform.Find("mc_zb").gameObject, true);
        }
        else
            NGUITools.SetActive(one_icon.transform.Find("mc_zb").gameObject, false);

        if(info.type == 8)//卷轴
        {
            NGUITools.SetActive(one_icon.transform.Find("mc_juanzhou").gameObject, true);
        }
        else
            NGUITools.SetActive(one_icon.transform.Find("mc_juanzhou").gameObject, false);

		// Depth is fixed at 1099, while prefix and scale both come from size_type, so the default
		// 2 gives an empty prefix and scale 1.
		oneIcon.init(item_goods_id,qianzui,1099,icon_bfb_goods[size_type],is_gray);
		if(clean_collider)
		{
			// Unity defers Destroy to the end of the frame, so the collider still exists when the
			// icon is returned.
			UnityEngine.Object.Destroy(one_icon.GetComponent("BoxCollider"));
		}
		return one_icon;
	}

	public static GameObject make_quality_icon_head(int pet_id,int quality, Transform _parent,int size_type = 2)
	{
		string pre_icon = "";
		string qianzui = "";

		pre_icon = "prefab/pre_one_icon_head";
		// With size_type 0 the head icon uses prefix "small_" and scale 0.52; the default 2 gives
		// "big_" and 1.
		qianzui = BagManager.icon_qianzui_head[size_type];
		
		GameObject one_icon = UIUtil.makeui(pre_icon);
		one_icon.transform.parent = _parent;
		
		one_icon.transform.localPosition = Vector3.zero;
		one_icon.transform.localScale = Vector3.one;
		
		OneHeadIcon oneIcon = one_icon.GetComponent("OneHeadIcon") as OneHeadIcon;
		oneIcon.init(pet_id,quality,qianzui,1099,icon_bfb_head[size_type]);

        //显示宠物的类型图标
        Pet_baseInfo info = Pet_baseInfo.getItem(pet_id);
        // The type sprite name is "pet_xibie" plus the pet's type number.
        UIUtil.changeSprite(one_icon.transform.Find("mc_type/mc_type").gameObject, "pet_xibie" + info.type);

		return one_icon;
	}
	
	/// <summary>
	/// Sets the count to num instead of adding. A count of zero or less nulls an existing entry,
	/// and a missing or null entry is only created when num is positive. Unlike update_item_num, it
	/// has no path for ids below 10.
	/// </summary>
	public static void change_item_num(int item_id ,int num)//改原来的值
	{
		NumGoods ng = get_goods_by_id(item_id);
		
		if(ng!=null)
		{
			ng.item_num = num;
			if(ng.item_num <= 0)
			{
				goods_dicts[item_id] = null;
			}
		}
		else
		{
			if(num>0)
			{
				NumGoods ngs = new NumGoods();
				ngs.item_id = item_id;
				ngs.item_num = num;
				goods_dicts[item_id] = ngs;
			}
		}
		// Raised on OtherEvent, not EventPublisher, after every call, even when nothing changed.
		OtherEvent.owner.publish(new EventData("event_bag_updated",null));
	}
	public static void update_items_num(List<NumGoods> arr )
	{
		int len = arr.Count;
		for(int i=0;i<len;i++)
		{
			update_item_num(arr[i].item_id, arr[i].item_num);
		}
	}
	/// <summary>
	/// Adds num as a delta. With 3 of item 1201, num -5 gives -2 and the entry becomes null; a
	/// later num 2 finds null and creates a new entry holding 2.
	/// </summary>
	public static void update_item_num(int item_id ,int num)
	{
		print("++++++++++update_item_num++++++++++" + item_id + "++" + num);
		// Ids below 10 are not stored in the bag; they go to UserInfoManager.update_money and
		// raise no event_bag_updated.
		if(item_id < 10)
		{
			UserInfoManager.update_money(item_id,num);
			return;
		}
		
		NumGoods ng = get_goods_by_id(item_id);
		
		if(ng!=null)
		{
			print(ng.item_id + ":" + ng.item_num + "+++++++update_item_num+++++++++++" + item_id + ":" + num);
			ng.item_num += num;
			if(ng.item_num <= 0)
			{
				goods_dicts[item_id] = null;
			}
		}
		else
		{
			if(num>0)
			{
				NumGoods ngs = new NumGoods();
				ngs.item_id = item_id;
				ngs.item_num = num;
				goods_dicts[item_id] = ngs;
			}
		}
		OtherEvent.owner.publish(new EventData("event_bag_updated",null));
	}
	
	//获得相应类型的物品
	public static List<NumGoods> get_goods_by_type(int type)
	{
		// Works on get_items, so nulled and empty entries are already gone; every remaining id
		// must exist in Item_goodsInfo.
		List<NumGoods> bag_goods = get_items();
		List<NumGoods> arr = new List<NumGoods>();
		int len = bag_goods.Count;
		for(int i=0;i<len ;i++)
		{
			if(bag_goods[i].item_num>0 && Item_goodsInfo.getItem(bag_goods[i].item_id).type == type)
			{
				arr.Add(bag_goods[i]);
			}
		}
		
		return arr;
	}
	public static NumGoods get_goods_by_id(int item_id)
	{
		// Returns null both for ids never seen and for ids whose count fell to zero.
		if(goods_dicts.ContainsKey(item_id))
		{
			return goods_dicts[item_id];
		}
		return null;	
	}
	
	//取出物品的数量
	public static int get_item_num(int item_id)
	{
		return get_goods_num_by_id(item_id);
	}
	
	public static int get_goods_num_by_id(int item_id)
	{
		// Null entries count as 0, the same as unknown ids.
		if(goods_dicts.ContainsKey(item_id) && goods_dicts[item_id]!=null)
		{
			return goods_dicts[item_id].item_num;
		}
		return 0;
	}
	
	public static List<int> get_tupo_need_goods(int pet_id,int quality_level)
	{
		Pet_baseInfo info = Pet_baseInfo.getItem(pet_id);
		string str = "";
		// Quality levels 0 to 9 each pick one Pet_baseInfo field. Any other level leaves str
		// empty, and int.Parse then throws on its single empty piece.
		switch(quality_level)
		{
			case 0:
				str = info.tupo_bai;
				break;
			case 1:
				str = info.tupo_lu;
				break;
			case 2:
				str = info.tupo_lu1;
				break;
			case 3:
				str = info.tupo_lan;
				break;
			case 4:
				str = info.tupo_lan1;
				break;
			case 5:
				str = info.tupo_lan2;
				break;
			case 6:
				str = info.tupo_zi;
				break;
			case 7:
				str = info.tupo_zi1;
				break;
			case 8:
				str = info.tupo_zi2;
				break;
			case 9:
				str = info.tupo_zi3;
				break;
		}
		
		List<int> goods_need = new List<int>();
		// Parses comma-separated ids and returns them in string order.
		string[] temp = str.Split(',');
		for(int i=0;i<temp.Length;i++)
		{
			goods_need.Add(int.Parse(temp[i]));
		}
		return goods_need;
	}
	
	
	public static List<NumGoodsTwo> get_combine_need(int item_id)//获得合成装备需要的物品
	{
		Item_goodsInfo item = Item_goodsInfo.getItem(item_id);
		List<NumGoodsTwo> res = new List<NumGoodsTwo>();
		
		// An empty compose returns null, not an empty list; otherwise "2001,3;2002,1" becomes two
		// (id, count) pairs.
		if(item.compose == "")
		{
			return null;
		}
		
		string[] str = item.compose.Split(';');
		for(int i=0;i<str.Length;i++)
		{
			string[] str2 = str[i].Split(',');
			int item_id2 = int.Parse(str2[0]);
			int num = int.Parse(str2[1]);
			res.Add(new NumGoodsTwo(item_id2,num));
		}
		return res;
		
	}
	
	
	
	public static bool can_combile_single(int item_id)//是否可以继续合成
	{
		Item_goodsInfo item = Item_goodsInfo.getItem(item_id);
		
		// An item counts as craftable when it has a non-empty compose recipe.
		if(item.compose == "")
		{
			return false;
		}
		return true;
	}
	
	public static int get_can_combine_num(int id)
	{
		return combine_num_bigthan_one(combine_num_list(id));
	}
	
	/// <summary>
	/// 根据某一个装备 的 可以合成几件
	/// 计算，每一组，可以同时合成几件装备
	/// </summary>
	/// <returns>每组可以合成几件则同时</returns>
	/// <param name="all_zhuangbei_num">列表，list[0] 为最终可以合成几件装备，其余元素依次装备材料可合成的数量</param>
	static int combine_num_bigthan_one(List<int> all_zhuangbei_num)
	{	
		// Sorts the caller's list in place and returns its smallest element, so [2,1,5] returns 1.
		// combine_num_list never returns an empty list, so index 0 always exists for it.
		all_zhuangbei_num.Sort();
		
		return all_zhuangbei_num[0];
	}
	
	/// <summary>
	/// 计算某个装备可以合成的数量，以列表形式返回
	/// </summary>
	/// <returns>The num list.</returns>
	/// <param name="item_id">Item identifier.</param>
	static List<int>combine_num_list(int item_id)
	{
		// Recurses through the recipe tree, so recipes must not form a cycle or the recursion
		// never ends.
		Item_goodsInfo item = Item_goodsInfo.getItem(item_id);
		if(item.compose == "")
		{
			List<int> res = new List<int>();
			res.Add(0);
			return res;
		}
		else
		{
			string[] str = item.compose.Split(';');
			List<int> res = new List<int>();
			for(int i = 0;i<str.Length ;i++)
			{
				// Placeholder for slot i, overwritten below, so res[i] lines up with the i-th
				// material.
				res.Add(0);// 先添加一个0进去
				string[] str2 = str[i].Split(',');
				int item_id2 = int.Parse(str2[0]);
				int num = int.Parse(str2[1]);//单件数量
				int have_num = get_goods_num_by_id(item_id2);//已有的数量
				
				if(can_combile_single(item_id2))//（该物品，可以继续合成）
				{
					List<int> sub_res = combine_num_list(item_id2);//递归 计算 该物品 材料 可以合成多少

					int can_compose_num = combine_num_bigthan_one(sub_res);//计算出 材料的最大可合成量
					
					// Adds stock to what can be crafted from lower materials, then divides by the
					// amount needed. Holding 1 of a material needed 3 per unit, with 5 more
					// craftable, gives (1+5)/3 = 2; integer division drops the remainder.
					int merge_num = (have_num + can_compose_num)/num;//计算物品材料的 合成量
					
					res[i] = merge_num;// 添加的合成数量
				}
				else
				{
					//不可以继续合成，而直接计算该材料直接可以合成多少
					int merge_num = have_num/num;
					
					res[i] = merge_num;//添加的合成数量
				}	
			}
			// After the per-material counts, the list ends with item_id itself, and
			// combine_num_bigthan_one takes the minimum over the whole list.
			res.Add(item_id);//把自己也先放在列表中
			return res;
		}
	}

	public static string get_final_tips(Item_goodsInfo info)
	{
		// Replaces every #hp#, #dmg#, #def# and #spd# placeholder in the item's tips text with the
		// matching stat value.
		string tips = info.tips.Replace("#hp#",info.hp.ToString());
		tips = tips.Replace("#dmg#",info.dmg.ToString());
		tips = tips.Replace("#def#",info.def.ToString());
		tips = tips.Replace("#spd#",info.spd.ToString());
		return tips;
	}
	
}
