/*
 * Builds Error_tipInfo records from the Item elements under root/error_tip of an XML string, each
 * field taken from the attribute of the same name. init fills the static dictionary and list
 * together, and getItem and getItems read them. Either getter runs init on xmlLoader.all_xml the
 * first time it is called.
 */
using System.Collections.Generic;
using System.Xml;

public class Error_tipInfo
{
    public int id;
    public int is_show;
    public string cmd = string.Empty;
    public string tips = string.Empty;

	 	
	public Error_tipInfo()
	{
	}
	
    	
    private static Dictionary<int,Error_tipInfo> _dicts;
    private static List<Error_tipInfo> _list;
	public static bool init_bool;

	public static Error_tipInfo getItem(int id){
        if (!Error_tipInfo.init_bool){
            // The flag is raised before init runs, so if init throws, later calls do not retry the
            // load.
            Error_tipInfo.init_bool = true;
            Error_tipInfo.init(xmlLoader.all_xml);
        }
		Error_tipInfo p;
		_dicts.TryGetValue(id, out p);
		return p;
	}
	
	public static List<Error_tipInfo> getItems(){
        if (!Error_tipInfo.init_bool){
            Error_tipInfo.init_bool = true;
            Error_tipInfo.init(xmlLoader.all_xml);
        }
		// This is the cached list itself, not a copy.
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		XmlNodeList list  = doc.SelectNodes("root/error_tip/Item");
		_dicts = new Dictionary<int, Error_tipInfo>();
		_list = new List<Error_tipInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			Error_tipInfo info = new Error_tipInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["is_show"] != null){
				info.is_show = XmlConvert.ToInt32(childNode.Attributes["is_show"].Value);
			}
			if (childNode.Attributes["cmd"] != null){
				info.cmd = childNode.Attributes["cmd"].Value;
			}
			if (childNode.Attributes["tips"] != null){
				info.tips = childNode.Attributes["tips"].Value;
			}
			
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
