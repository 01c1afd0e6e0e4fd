/*
 * Reads the gathering table from an XML string into records of costs, rewards and rates, indexed
 * by id. init must run before getItem, and each call rebuilds both the id dictionary and the list
 * from scratch. Every field comes from a required attribute, so one missing attribute or
 * non-integer value aborts init with an exception.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One row of the table; every field is a plain int copied from the XML attribute of the same name.
/// </summary>
public class CaijiInfo
{
	
    public int id;                   //        物品ITEMID
	public int hero_level;
	public int update_cost_gold;//升级消耗金币
	public int update_cost_wood;//升级消耗木材
	public int caiji_cost_gold;//采集消耗金币
	public int caiji_cost_wood;//采集消耗木材
	public int play_step;//解锁步骤
	public int get_wood;//采集时得到木材
	public int get_gold;//采集时得到金币
	public int get_food1;	//采集时得到第1级食物
	public int get_food2;	//采集时得到第2级食物
	public int get_food3;	//采集时得到第3级食物
	public int get_stone1;	//采集时得到第1级石头
	public int get_stone2;	//采集时得到第2级石头
	public int get_stone3;	//采集时得到第3级石头
	public int get_egg1;	//采集时得到第1级蛋
	public int get_egg2;	//采集时得到第2级蛋
	public int get_egg3;	//采集时得到第3级蛋
	public int get_fruit;//随机获得果实
	public int combo_egg1;	//采集时得到拼合蛋1
	public int combo_egg2;	//采集时得到拼合蛋2
	public int combo_stone1;	//采集时得到拼合石头1
	public int combo_stone2;	//采集时得到拼合石头2
	public int combo_food1;	//采集时得到拼合食物1
	public int combo_food2;	//采集时得到拼合食物2
	public int unlock_item;//解锁采集点
	public int bfb_fruit;//果实采集概率
	public int bfb_wood;	//木头采集概率
	public int bfb_gold;//金币采集概率
	public int bfb_food1;	//食物1采集概率
	public int bfb_food2;	//食物2采集概率
	public int bfb_food3;	//食物3采集概率
	public int bfb_stone1;	//石头1采集概率
	public int bfb_stone2;	//石头2采集概率
	public int bfb_stone3;	//石头3采集概率
	public int bfb_egg1;	//蛋采集概率1
	public int bfb_egg2;	//蛋采集概率2
	public int bfb_egg3;	//蛋采集概率3
	
	/// <summary>
	/// Lookup by id; holds the last record seen for each id.
	/// </summary>
	private static Dictionary<int, CaijiInfo> _dicts;
	/// <summary>
	/// Every record in document order, duplicates included.
	/// </summary>
	private static List<CaijiInfo> _list;
	
	
	/// <summary>
	/// Returns null for an id not in the table; before init has run, _dicts is null and the call
	/// throws.
	/// </summary>
	public static CaijiInfo getItem(int id)
	{
		CaijiInfo _caijiInfo;
		_dicts.TryGetValue(id, out _caijiInfo);
		return _caijiInfo;
	}

	public static void init(string xml)
	{
        XmlDocument xmldoc = new XmlDocument(); //实例化xml文档对象
        // With no resolver, DTDs and external entities referenced by the document are not fetched.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(xml);
        // Only Item elements under root/caiji are read; other sections are ignored, and no match
        // leaves both tables empty.
        XmlNodeList itemList = xmldoc.SelectNodes("root/caiji/Item");//读取根节点下所有子节点信息,，组成数组

        // Fresh collections, so a second init replaces the old data instead of merging with it.
        _dicts = new Dictionary<int, CaijiInfo>();
        _list  = new List<CaijiInfo>();
        for (int i = 0; i < itemList.Count; i++)
        {
            CaijiInfo _caijiInfo = new CaijiInfo();
            XmlNode x = itemList[i];
			
				// x.Attributes["id"] is null when the attribute is absent, so .Value throws.
				// XmlConvert.ToInt32 throws on anything but an integer: "12" gives 12, while
				// "12.0" fails.
				_caijiInfo.id = XmlConvert.ToInt32(x.Attributes["id"].Value);
			_caijiInfo.hero_level = XmlConvert.ToInt32(x.Attributes["hero_level"].Value);
			_caijiInfo.update_cost_gold = XmlConvert.ToInt32(x.Attributes["update_cost_gold"].Value);
			_caijiInfo.update_cost_wood = XmlConvert.ToInt32(x.Attributes["update_cost_wood"].Value);
			_caijiInfo.caiji_cost_gold = XmlConvert.ToInt32(x.Attributes["caiji_cost_gold"].Value);
			_caijiInfo.caiji_cost_wood = XmlConvert.ToInt32(x.Attributes["caiji_cost_wood"].Value);
			_caijiInfo.play_step = XmlConvert.ToInt32(x.Attributes["play_step"].Value);
			_caijiInfo.get_wood = XmlConvert.ToInt32(x.Attributes["get_wood"].Value);
			_caijiInfo.get_gold = XmlConvert.ToInt32(x.Attributes["get_gold"].Value);
			_caijiInfo.get_food1 = XmlConvert.ToInt32(x.Attributes["get_food1"].Value);
			_caijiInfo.get_food2 = XmlConvert.ToInt32(x.Attributes["get_food2"].Value);
			_caijiInfo.get_food3 = XmlConvert.ToInt32(x.Attributes["get_food3"].Value);
			_caijiInfo.get_stone1 = XmlConvert.ToInt32(x.Attributes["get_stone1"].Value);
			_caijiInfo.get_stone2 = XmlConvert.ToInt32(x.Attributes["get_stone2"].Value);
			_caijiInfo.get_stone3 = XmlConvert.ToInt32(x.Attributes["get_stone3"].Value);
			_caijiInfo.get_egg1 = XmlConvert.ToInt32(x.Attributes["get_egg1"].Value);
			_caijiInfo.get_egg2 = XmlConvert.ToInt32(x.Attributes["get_egg2"].Value);
			_caijiInfo.get_egg3 = XmlConvert.ToInt32(x.Attributes["get_egg3"].Value);
			_caijiInfo.get_fruit = XmlConvert.ToInt32(x.Attributes["get_fruit"].Value);
			_caijiInfo.combo_egg1 = XmlConvert.ToInt32(x.Attributes["combo_egg1"].Value);
			_caijiInfo.combo_egg2 = XmlConvert.ToInt32(x.Attributes["combo_egg2"].Value);
			_caijiInfo.combo_stone1 = XmlConvert.ToInt32(x.Attributes["combo_stone1"].Value);
			_caijiInfo.combo_stone2 = XmlConvert.ToInt32(x.Attributes["combo_stone2"].Value);
			_caijiInfo.combo_food1 = XmlConvert.ToInt32(x.Attributes["combo_food1"].Value);
			_caijiInfo.combo_food2 = XmlConvert.ToInt32(x.Attributes["combo_food2"].Value);
			_caijiInfo.unlock_item = XmlConvert.ToInt32(x.Attributes["unlock_item"].Value);
			_caijiInfo.bfb_fruit = XmlConvert.ToInt32(x.Attributes["bfb_fruit"].Value);
			_caijiInfo.bfb_wood = XmlConvert.ToInt32(x.Attributes["bfb_wood"].Value);
			_caijiInfo.bfb_gold = XmlConvert.ToInt32(x.Attributes["bfb_gold"].Value);
			_caijiInfo.bfb_food1 = XmlConvert.ToInt32(x.Attributes["bfb_food1"].Value);
			_caijiInfo.bfb_food2 = XmlConvert.ToInt32(x.Attributes["bfb_food2"].Value);
			_caijiInfo.bfb_food3 = XmlConvert.ToInt32(x.Attributes["bfb_food3"].Value);
			_caijiInfo.bfb_stone1 = XmlConvert.ToInt32(x.Attributes["bfb_stone1"].Value);
			_caijiInfo.bfb_stone2 = XmlConvert.ToInt32(x.Attributes["bfb_stone2"].Value);
			_caijiInfo.bfb_stone3 = XmlConvert.ToInt32(x.Attributes["bfb_stone3"].Value);
			_caijiInfo.bfb_egg1 = XmlConvert.ToInt32(x.Attributes["bfb_egg1"].Value);
			_caijiInfo.bfb_egg2 = XmlConvert.ToInt32(x.Attributes["bfb_egg2"].Value);
			_caijiInfo.bfb_egg3 = XmlConvert.ToInt32(x.Attributes["bfb_egg3"].Value);
			
			
            // Indexer assignment rather than Add, so a repeated id overwrites the earlier
            // dictionary entry instead of throwing, while the list keeps both rows.
            _dicts[_caijiInfo.id] = _caijiInfo;
			_list.Add(_caijiInfo);
        }
	}
}
