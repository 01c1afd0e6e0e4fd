/*
 * Reads the Item elements under root/pay_tip of an XML string into Pay_tipInfo records and caches
 * them in a static dictionary by id and a static list in document order. getItem and getItems fill
 * the cache from xmlLoader.all_xml on first use, and after that they only read it.
 */
using System.Collections.Generic;
using System.Xml;

public class Pay_tipInfo
{
    public int id;
    public int type;
    public string title = string.Empty;
    public string tips = string.Empty;

	 	
	public Pay_tipInfo()
	{
	}
	
    	
    private static Dictionary<int,Pay_tipInfo> _dicts;
    private static List<Pay_tipInfo> _list;
	public static bool init_bool;

	public static Pay_tipInfo getItem(int id){
        if (!Pay_tipInfo.init_bool){
            Pay_tipInfo.init_bool = true;
            // If init throws, the flag is already true and later calls skip loading.
            Pay_tipInfo.init(xmlLoader.all_xml);
        }
		Pay_tipInfo p;
		_dicts.TryGetValue(id, out p);
		return p;
	}
	
	public static List<Pay_tipInfo> getItems(){
        if (!Pay_tipInfo.init_bool){
            Pay_tipInfo.init_bool = true;
            Pay_tipInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		XmlNodeList list  = doc.SelectNodes("root/pay_tip/Item");
		_dicts = new Dictionary<int, Pay_tipInfo>();
		_list = new List<Pay_tipInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			Pay_tipInfo info = new Pay_tipInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				// An absent id leaves 0, so all such Items share key 0 and only the last one is
				// reachable through getItem.
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["type"] != null){
				info.type = XmlConvert.ToInt32(childNode.Attributes["type"].Value);
			}
			if (childNode.Attributes["title"] != null){
				info.title = childNode.Attributes["title"].Value;
			}
			if (childNode.Attributes["tips"] != null){
				info.tips = childNode.Attributes["tips"].Value;
			}
			
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
