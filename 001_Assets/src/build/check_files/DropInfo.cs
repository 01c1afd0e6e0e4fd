/*
 * Parses the Item elements under root/drop of an XML string into DropInfo records, kept in a
 * dictionary by id and in a list in document order. getItem and getItems load xmlLoader.all_xml on
 * their first call. init can be called directly, but it leaves init_bool unset, so the first
 * getter call afterwards reloads and replaces what it built.
 */
using System.Collections.Generic;
using System.Xml;

public class DropInfo
{
    public int id;
    public int drop;
    public int bichu_cishu;
    public string drop_res = string.Empty;

	 	
	public DropInfo()
	{
	}
	
    	
    private static Dictionary<int,DropInfo> _dicts;
    private static List<DropInfo> _list;
	public static bool init_bool;

	public static DropInfo getItem(int id){
        if (!DropInfo.init_bool){
            DropInfo.init_bool = true;
            DropInfo.init(xmlLoader.all_xml);
        }
		DropInfo p;
		// An unknown id leaves p null, and null is returned.
		_dicts.TryGetValue(id, out p);
		return p;
	}
	
	public static List<DropInfo> getItems(){
        if (!DropInfo.init_bool){
            DropInfo.init_bool = true;
            DropInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		XmlNodeList list  = doc.SelectNodes("root/drop/Item");
		_dicts = new Dictionary<int, DropInfo>();
		_list = new List<DropInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			DropInfo info = new DropInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["drop"] != null){
				info.drop = XmlConvert.ToInt32(childNode.Attributes["drop"].Value);
			}
			if (childNode.Attributes["bichu_cishu"] != null){
				info.bichu_cishu = XmlConvert.ToInt32(childNode.Attributes["bichu_cishu"].Value);
			}
			if (childNode.Attributes["drop_res"] != null){
				info.drop_res = childNode.Attributes["drop_res"].Value;
			}
			
			// A repeated id overwrites the dictionary entry, while the list keeps both Items.
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
