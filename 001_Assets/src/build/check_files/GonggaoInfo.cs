/*
 * Loads the Item elements under root/gonggao of an XML string into GonggaoInfo records. getItem
 * reaches a record by id and getItems returns them all. Both getters share one lazily built pair
 * of static collections, filled from xmlLoader.all_xml on first use.
 */
using System.Collections.Generic;
using System.Xml;

public class GonggaoInfo
{
    public int id;
    public string zhengwen = string.Empty;
    public int xuhao;
    public int kaiguan;

	 	
	public GonggaoInfo()
	{
	}
	
    	
    private static Dictionary<int,GonggaoInfo> _dicts;
    private static List<GonggaoInfo> _list;
	public static bool init_bool;

	public static GonggaoInfo getItem(int id){
        if (!GonggaoInfo.init_bool){
            GonggaoInfo.init_bool = true;
            GonggaoInfo.init(xmlLoader.all_xml);
        }
		GonggaoInfo p;
		_dicts.TryGetValue(id, out p);
		return p;
	}
	
	public static List<GonggaoInfo> getItems(){
        if (!GonggaoInfo.init_bool){
            GonggaoInfo.init_bool = true;
            GonggaoInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		// Malformed XML throws here, before the collections are replaced, so any earlier data
		// stays in place.
		doc.LoadXml(xml);
		XmlNodeList list  = doc.SelectNodes("root/gonggao/Item");
		_dicts = new Dictionary<int, GonggaoInfo>();
		_list = new List<GonggaoInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			GonggaoInfo info = new GonggaoInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["zhengwen"] != null){
				// The text is copied as is; a missing attribute leaves an empty string.
				info.zhengwen = childNode.Attributes["zhengwen"].Value;
			}
			if (childNode.Attributes["xuhao"] != null){
				info.xuhao = XmlConvert.ToInt32(childNode.Attributes["xuhao"].Value);
			}
			if (childNode.Attributes["kaiguan"] != null){
				info.kaiguan = XmlConvert.ToInt32(childNode.Attributes["kaiguan"].Value);
			}
			
			// For duplicate ids, getItem returns the last Item.
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
