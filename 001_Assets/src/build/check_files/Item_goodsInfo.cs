/*
 * Reads every Item element under root/item_goods of an XML string into an Item_goodsInfo record,
 * parsing int fields with XmlConvert.ToInt32 and copying string fields as is. The records are
 * cached in a static dictionary by id and a static list in document order. getItem and getItems
 * build that cache from xmlLoader.all_xml on their first call and return from it afterwards.
 */
using System.Collections.Generic;
using System.Xml;

public class Item_goodsInfo
{
    /// <summary>
    /// Fields whose attribute is absent keep their initial value: 0 for ints, and an empty string
    /// for name, tips and compose.
    /// </summary>
    public int id;
    public int type;
    public int chouka_type;
    public string name = string.Empty;
    public string tips = string.Empty;
    public int level_limit;
    public int scale;
    public int time_limit;
    public int buy_cishu;
    public int pile_num;
    public int buy_jiage;
    public int sell_price;
    public int food_exp;
    public int hp;
    public int dmg;
    public int def;
    public int spd;
    public string compose = string.Empty;
    public int res_id;

	 	
	public Item_goodsInfo()
	{
	}
	
    	
    private static Dictionary<int,Item_goodsInfo> _dicts;
    private static List<Item_goodsInfo> _list;
	/// <summary>
	/// Once this is true, the getters never call init again; only a direct init call rebuilds the
	/// cache.
	/// </summary>
	public static bool init_bool;

	public static Item_goodsInfo getItem(int id){
        if (!Item_goodsInfo.init_bool){
            Item_goodsInfo.init_bool = true;
            Item_goodsInfo.init(xmlLoader.all_xml);
        }
		Item_goodsInfo p;
		_dicts.TryGetValue(id, out p);
		// Returns the shared record, so a caller that changes its fields changes it for all later
		// lookups.
		return p;
	}
	
	public static List<Item_goodsInfo> getItems(){
        if (!Item_goodsInfo.init_bool){
            Item_goodsInfo.init_bool = true;
            Item_goodsInfo.init(xmlLoader.all_xml);
        }
		// Callers receive the live list; adding or removing entries here does not update the
		// dictionary.
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		// Only Item elements directly under item_goods, which must itself sit directly under root,
		// are matched.
		XmlNodeList list  = doc.SelectNodes("root/item_goods/Item");
		_dicts = new Dictionary<int, Item_goodsInfo>();
		_list = new List<Item_goodsInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			Item_goodsInfo info = new Item_goodsInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				// An Item with no id attribute is stored under key 0.
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["type"] != null){
				info.type = XmlConvert.ToInt32(childNode.Attributes["type"].Value);
			}
			if (childNode.Attributes["chouka_type"] != null){
				info.chouka_type = XmlConvert.ToInt32(childNode.Attributes["chouka_type"].Value);
			}
			if (childNode.Attributes["name"] != null){
				info.name = childNode.Attributes["name"].Value;
			}
			if (childNode.Attributes["tips"] != null){
				info.tips = childNode.Attributes["tips"].Value;
			}
			if (childNode.Attributes["level_limit"] != null){
				// A value such as "abc" makes ToInt32 throw, which stops init midway with the
				// collections only partly filled.
				info.level_limit = XmlConvert.ToInt32(childNode.Attributes["level_limit"].Value);
			}
			if (childNode.Attributes["scale"] != null){
				info.scale = XmlConvert.ToInt32(childNode.Attributes["scale"].Value);
			}
			if (childNode.Attributes["time_limit"] != null){
				info.time_limit = XmlConvert.ToInt32(childNode.Attributes["time_limit"].Value);
			}
			if (childNode.Attributes["buy_cishu"] != null){
				info.buy_cishu = XmlConvert.ToInt32(childNode.Attributes["buy_cishu"].Value);
			}
			if (childNode.Attributes["pile_num"] != null){
				info.pile_num = XmlConvert.ToInt32(childNode.Attributes["pile_num"].Value);
			}
			if (childNode.Attributes["buy_jiage"] != null){
				info.buy_jiage = XmlConvert.ToInt32(childNode.Attributes["buy_jiage"].Value);
			}
			if (childNode.Attributes["sell_price"] != null){
				info.sell_price = XmlConvert.ToInt32(childNode.Attributes["sell_price"].Value);
			}
			if (childNode.Attributes["food_exp"] != null){
				info.food_exp = XmlConvert.ToInt32(childNode.Attributes["food_exp"].Value);
			}
			if (childNode.Attributes["hp"] != null){
				info.hp = XmlConvert.ToInt32(childNode.Attributes["hp"].Value);
			}
			if (childNode.Attributes["dmg"] != null){
				info.dmg = XmlConvert.ToInt32(childNode.Attributes["dmg"].Value);
			}
			if (childNode.Attributes["def"] != null){
				info.def = XmlConvert.ToInt32(childNode.Attributes["def"].Value);
			}
			if (childNode.Attributes["spd"] != null){
				info.spd = XmlConvert.ToInt32(childNode.Attributes["spd"].Value);
			}
			if (childNode.Attributes["compose"] != null){
				info.compose = childNode.Attributes["compose"].Value;
			}
			if (childNode.Attributes["res_id"] != null){
				info.res_id = XmlConvert.ToInt32(childNode.Attributes["res_id"].Value);
			}
			
			// Given two Items with id 7, getItem(7) returns the second, while getItems holds both.
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
