/*
 * Builds NameInfo records, each an int id and the strings xing and ming, from the Item elements
 * under root/name of an XML string. init fills the static dictionary and list together. getItem
 * and getItems call init on xmlLoader.all_xml the first time either runs.
 */
using System.Collections.Generic;
using System.Xml;

public class NameInfo
{
    public int id;
    public string xing = string.Empty;
    public string ming = string.Empty;

	 	
	public NameInfo()
	{
	}
	
    	
    private static Dictionary<int,NameInfo> _dicts;
    private static List<NameInfo> _list;
	public static bool init_bool;

	public static NameInfo getItem(int id){
        if (!NameInfo.init_bool){
            NameInfo.init_bool = true;
            NameInfo.init(xmlLoader.all_xml);
        }
		NameInfo p;
		_dicts.TryGetValue(id, out p);
		// An unknown id returns null rather than throwing.
		return p;
	}
	
	public static List<NameInfo> getItems(){
        if (!NameInfo.init_bool){
            NameInfo.init_bool = true;
            NameInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		XmlNodeList list  = doc.SelectNodes("root/name/Item");
		// Fresh collections replace the old ones here, so calling init again discards earlier
		// records.
		_dicts = new Dictionary<int, NameInfo>();
		_list = new List<NameInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			NameInfo info = new NameInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["xing"] != null){
				info.xing = childNode.Attributes["xing"].Value;
			}
			if (childNode.Attributes["ming"] != null){
				info.ming = childNode.Attributes["ming"].Value;
			}
			
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
