/*
 * Parses each Item element under root/pet_base of an XML string into a Pet_baseInfo record, taking
 * int fields through XmlConvert.ToInt32 and string fields verbatim from attributes of the same
 * name. init stores the records in a static dictionary keyed by id and a static list in document
 * order. getItem and getItems run init on xmlLoader.all_xml the first time either is called, then
 * hand out the cached objects. clone gives a caller a separate copy of a cached record to change.
 */
using System.Collections.Generic;
using System.Xml;

public class Pet_baseInfo
{
    /// <summary>
    /// An absent attribute leaves its field at 0 or an empty string, so a table value of 0 and a
    /// missing one look the same.
    /// </summary>
    public int id;
    public int is_bad;
    public int type;
    public int mianyi_type;
    public int chouka_type;
    public int star;
    public string name = string.Empty;
    public string pet_waizhuan = string.Empty;
    public string guaiwu_miaoshu = string.Empty;
    public int round;
    public int skill_open;
    public int ext_res;
    public int res_id;
    public int zhaohuan_id;
    public int zhaohuan_num;
    public int hp;
    public int dmg;
    public int def;
    public int spd;
    public int hp_jc;
    public int dmg_jc;
    public int def_jc;
    public int spd_jc;
    public int star_rate;
    public int skill_act;
    public int skill_level;
    public string tupo_bai = string.Empty;
    public string tupo_lu = string.Empty;
    public string tupo_lu1 = string.Empty;
    public string tupo_lan = string.Empty;
    public string tupo_lan1 = string.Empty;
    public string tupo_lan2 = string.Empty;
    public string tupo_zi = string.Empty;
    public string tupo_zi1 = string.Empty;
    public string tupo_zi2 = string.Empty;
    public string tupo_zi3 = string.Empty;
    public int fate_id;

	 	
	public Pet_baseInfo()
	{
	}
	
    	
    /// <summary>
    /// Built only by init; it stays null until init has run.
    /// </summary>
    private static Dictionary<int,Pet_baseInfo> _dicts;
    private static List<Pet_baseInfo> _list;
	/// <summary>
	/// This flag is public, so setting it to false from outside makes the next getter call reload
	/// from xmlLoader.all_xml.
	/// </summary>
	public static bool init_bool;

	public static Pet_baseInfo getItem(int id){
        if (!Pet_baseInfo.init_bool){
            Pet_baseInfo.init_bool = true;
            Pet_baseInfo.init(xmlLoader.all_xml);
        }
		Pet_baseInfo p;
		_dicts.TryGetValue(id, out p);
		// Returns the cached instance itself, or null for an unknown id; changes to its fields are
		// seen by every later lookup.
		return p;
	}
	
	public static List<Pet_baseInfo> getItems(){
        if (!Pet_baseInfo.init_bool){
            Pet_baseInfo.init_bool = true;
            Pet_baseInfo.init(xmlLoader.all_xml);
        }
		// The same list object is returned each time until init runs again and assigns a new one.
		return _list;
	}
	
	
	public Pet_baseInfo clone(){
		// MemberwiseClone copies each field, and every instance field is an int or a string, so
		// assigning fields on the copy leaves the cached record unchanged.
		return (Pet_baseInfo)base.MemberwiseClone();
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		// Without a resolver, external DTDs and entities referenced by the document are not
		// fetched.
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		// Matching starts at the document node, so results come only when the outer element is
		// root with pet_base directly inside it.
		XmlNodeList list  = doc.SelectNodes("root/pet_base/Item");
		_dicts = new Dictionary<int, Pet_baseInfo>();
		_list = new List<Pet_baseInfo>();
		// Items are handled in document order, which is also the order getItems returns.
		for (int i = 0; i < list.Count; i++)
		{
			// A new object is made for each Item, so no two records share state.
			Pet_baseInfo info = new Pet_baseInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				// For example, "12" becomes 12, while "12a" throws FormatException and stops init
				// with the earlier Items already stored.
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["is_bad"] != null){
				info.is_bad = XmlConvert.ToInt32(childNode.Attributes["is_bad"].Value);
			}
			if (childNode.Attributes["type"] != null){
				info.type = XmlConvert.ToInt32(childNode.Attributes["type"].Value);
			}
			if (childNode.Attributes["mianyi_type"] != null){
				info.mianyi_type = XmlConvert.ToInt32(childNode.Attributes["mianyi_type"].Value);
			}
			if (childNode.Attributes["chouka_type"] != null){
				info.chouka_type = XmlConvert.ToInt32(childNode.Attributes["chouka_type"].Value);
			}
			if (childNode.Attributes["star"] != null){
				info.star = XmlConvert.ToInt32(childNode.Attributes["star"].Value);
			}
			if (childNode.Attributes["name"] != null){
				// Text is copied unchanged; an empty attribute and an absent one both give an
				// empty string.
				info.name = childNode.Attributes["name"].Value;
			}
			if (childNode.Attributes["pet_waizhuan"] != null){
				info.pet_waizhuan = childNode.Attributes["pet_waizhuan"].Value;
			}
			if (childNode.Attributes["guaiwu_miaoshu"] != null){
				info.guaiwu_miaoshu = childNode.Attributes["guaiwu_miaoshu"].Value;
			}
			if (childNode.Attributes["round"] != null){
				info.round = XmlConvert.ToInt32(childNode.Attributes["round"].Value);
			}
			if (childNode.Attributes["skill_open"] != null){
				info.skill_open = XmlConvert.ToInt32(childNode.Attributes["skill_open"].Value);
			}
			if (childNode.Attributes["ext_res"] != null){
				info.ext_res = XmlConvert.ToInt32(childNode.Attributes["ext_res"].Value);
			}
			if (childNode.Attributes["res_id"] != null){
				info.res_id = XmlConvert.ToInt32(childNode.Attributes["res_id"].Value);
			}
			if (childNode.Attributes["zhaohuan_id"] != null){
				info.zhaohuan_id = XmlConvert.ToInt32(childNode.Attributes["zhaohuan_id"].Value);
			}
			if (childNode.Attributes["zhaohuan_num"] != null){
				info.zhaohuan_num = XmlConvert.ToInt32(childNode.Attributes["zhaohuan_num"].Value);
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
			if (childNode.Attributes["hp_jc"] != null){
				info.hp_jc = XmlConvert.ToInt32(childNode.Attributes["hp_jc"].Value);
			}
			if (childNode.Attributes["dmg_jc"] != null){
				info.dmg_jc = XmlConvert.ToInt32(childNode.Attributes["dmg_jc"].Value);
			}
			if (childNode.Attributes["def_jc"] != null){
				info.def_jc = XmlConvert.ToInt32(childNode.Attributes["def_jc"].Value);
			}
			if (childNode.Attributes["spd_jc"] != null){
				info.spd_jc = XmlConvert.ToInt32(childNode.Attributes["spd_jc"].Value);
			}
			if (childNode.Attributes["star_rate"] != null){
				info.star_rate = XmlConvert.ToInt32(childNode.Attributes["star_rate"].Value);
			}
			if (childNode.Attributes["skill_act"] != null){
				info.skill_act = XmlConvert.ToInt32(childNode.Attributes["skill_act"].Value);
			}
			if (childNode.Attributes["skill_level"] != null){
				info.skill_level = XmlConvert.ToInt32(childNode.Attributes["skill_level"].Value);
			}
			// The ten tupo strings are stored raw, with no splitting or parsing here.
			if (childNode.Attributes["tupo_bai"] != null){
				info.tupo_bai = childNode.Attributes["tupo_bai"].Value;
			}
			if (childNode.Attributes["tupo_lu"] != null){
				info.tupo_lu = childNode.Attributes["tupo_lu"].Value;
			}
			if (childNode.Attributes["tupo_lu1"] != null){
				info.tupo_lu1 = childNode.Attributes["tupo_lu1"].Value;
			}
			if (childNode.Attributes["tupo_lan"] != null){
				info.tupo_lan = childNode.Attributes["tupo_lan"].Value;
			}
			if (childNode.Attributes["tupo_lan1"] != null){
				info.tupo_lan1 = childNode.Attributes["tupo_lan1"].Value;
			}
			if (childNode.Attributes["tupo_lan2"] != null){
				info.tupo_lan2 = childNode.Attributes["tupo_lan2"].Value;
			}
			if (childNode.Attributes["tupo_zi"] != null){
				info.tupo_zi = childNode.Attributes["tupo_zi"].Value;
			}
			if (childNode.Attributes["tupo_zi1"] != null){
				info.tupo_zi1 = childNode.Attributes["tupo_zi1"].Value;
			}
			if (childNode.Attributes["tupo_zi2"] != null){
				info.tupo_zi2 = childNode.Attributes["tupo_zi2"].Value;
			}
			if (childNode.Attributes["tupo_zi3"] != null){
				info.tupo_zi3 = childNode.Attributes["tupo_zi3"].Value;
			}
			if (childNode.Attributes["fate_id"] != null){
				info.fate_id = XmlConvert.ToInt32(childNode.Attributes["fate_id"].Value);
			}
			
			// If two Items share id 3, getItem(3) returns the later one and getItems contains
			// both.
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
