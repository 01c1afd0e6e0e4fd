/*
 * Turns each Item element under root/fight of an XML string into a FightInfo record whose int
 * fields come from attributes of the same name. init fills a static dictionary keyed by id and a
 * static list in document order. getItem and getItems run init on xmlLoader.all_xml the first time
 * either is called, and afterwards only read those collections.
 */
using System.Collections.Generic;
using System.Xml;

public class FightInfo
{
    /// <summary>
    /// A field stays 0 when its attribute is absent, so a stored 0 cannot be told apart from a
    /// missing value.
    /// </summary>
    public int id;
    public int level;
    public int fire;
    public int wood;
    public int water;
    public int light;
    public int dark;
    public int skill_fire;
    public int skill_wood;
    public int skill_water;
    public int skill_light;
    public int skill_dark;
    public int daoju_shandian;
    public int daoju_xianzhadan;
    public int daoju_quyuzhadan;
    public int daoju_shuazi;
    public int total_bfb;
    public int big_skill_num;

	 	
	public FightInfo()
	{
	}
	
    	
    /// <summary>
    /// init assigns new collections rather than clearing these, so a list a caller got earlier
    /// keeps the old records.
    /// </summary>
    private static Dictionary<int,FightInfo> _dicts;
    private static List<FightInfo> _list;
	public static bool init_bool;

	public static FightInfo getItem(int id){
        if (!FightInfo.init_bool){
            FightInfo.init_bool = true;
            FightInfo.init(xmlLoader.all_xml);
        }
		FightInfo p;
		// TryGetValue sets p to null for an id that was never stored.
		_dicts.TryGetValue(id, out p);
		return p;
	}
	
	public static List<FightInfo> getItems(){
        if (!FightInfo.init_bool){
            FightInfo.init_bool = true;
            FightInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		// With no resolver, the parser does not fetch external DTDs or entities named in the
		// document.
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		// The path is read from the document node, so the outer element must be named root; if
		// nothing matches, both collections end up empty.
		XmlNodeList list  = doc.SelectNodes("root/fight/Item");
		_dicts = new Dictionary<int, FightInfo>();
		_list = new List<FightInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			FightInfo info = new FightInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				// XmlConvert.ToInt32 turns "-3" into -3, but it throws FormatException for text
				// such as "1.5" and OverflowException for values beyond the int range; the throw
				// ends init with only the earlier Items stored.
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["level"] != null){
				info.level = XmlConvert.ToInt32(childNode.Attributes["level"].Value);
			}
			if (childNode.Attributes["fire"] != null){
				info.fire = XmlConvert.ToInt32(childNode.Attributes["fire"].Value);
			}
			if (childNode.Attributes["wood"] != null){
				info.wood = XmlConvert.ToInt32(childNode.Attributes["wood"].Value);
			}
			if (childNode.Attributes["water"] != null){
				info.water = XmlConvert.ToInt32(childNode.Attributes["water"].Value);
			}
			if (childNode.Attributes["light"] != null){
				info.light = XmlConvert.ToInt32(childNode.Attributes["light"].Value);
			}
			if (childNode.Attributes["dark"] != null){
				info.dark = XmlConvert.ToInt32(childNode.Attributes["dark"].Value);
			}
			if (childNode.Attributes["skill_fire"] != null){
				info.skill_fire = XmlConvert.ToInt32(childNode.Attributes["skill_fire"].Value);
			}
			if (childNode.Attributes["skill_wood"] != null){
				info.skill_wood = XmlConvert.ToInt32(childNode.Attributes["skill_wood"].Value);
			}
			if (childNode.Attributes["skill_water"] != null){
				info.skill_water = XmlConvert.ToInt32(childNode.Attributes["skill_water"].Value);
			}
			if (childNode.Attributes["skill_light"] != null){
				info.skill_light = XmlConvert.ToInt32(childNode.Attributes["skill_light"].Value);
			}
			if (childNode.Attributes["skill_dark"] != null){
				info.skill_dark = XmlConvert.ToInt32(childNode.Attributes["skill_dark"].Value);
			}
			if (childNode.Attributes["daoju_shandian"] != null){
				info.daoju_shandian = XmlConvert.ToInt32(childNode.Attributes["daoju_shandian"].Value);
			}
			if (childNode.Attributes["daoju_xianzhadan"] != null){
				info.daoju_xianzhadan = XmlConvert.ToInt32(childNode.Attributes["daoju_xianzhadan"].Value);
			}
			if (childNode.Attributes["daoju_quyuzhadan"] != null){
				info.daoju_quyuzhadan = XmlConvert.ToInt32(childNode.Attributes["daoju_quyuzhadan"].Value);
			}
			if (childNode.Attributes["daoju_shuazi"] != null){
				info.daoju_shuazi = XmlConvert.ToInt32(childNode.Attributes["daoju_shuazi"].Value);
			}
			if (childNode.Attributes["total_bfb"] != null){
				info.total_bfb = XmlConvert.ToInt32(childNode.Attributes["total_bfb"].Value);
			}
			if (childNode.Attributes["big_skill_num"] != null){
				info.big_skill_num = XmlConvert.ToInt32(childNode.Attributes["big_skill_num"].Value);
			}
			
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
