/*
 * Parses the Item elements under root/juqing of an XML string into JuqingInfo records, each with
 * an int id and a string talk. getItem and getItems share the static collections that init fills.
 * Each getter first calls init on xmlLoader.all_xml if init_bool is still false.
 */
using System.Collections.Generic;
using System.Xml;

public class JuqingInfo
{
    public int id;
    public string talk = string.Empty;

	 	
	public JuqingInfo()
	{
	}
	
    	
    private static Dictionary<int,JuqingInfo> _dicts;
    private static List<JuqingInfo> _list;
	public static bool init_bool;

	public static JuqingInfo getItem(int id){
        if (!JuqingInfo.init_bool){
            JuqingInfo.init_bool = true;
            JuqingInfo.init(xmlLoader.all_xml);
        }
		JuqingInfo p;
		_dicts.TryGetValue(id, out p);
		// A missing id yields null.
		return p;
	}
	
	public static List<JuqingInfo> getItems(){
        if (!JuqingInfo.init_bool){
            JuqingInfo.init_bool = true;
            JuqingInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		XmlNodeList list  = doc.SelectNodes("root/juqing/Item");
		_dicts = new Dictionary<int, JuqingInfo>();
		_list = new List<JuqingInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			JuqingInfo info = new JuqingInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["talk"] != null){
				// A talk attribute that is present but empty gives the same empty string as an
				// absent one.
				info.talk = childNode.Attributes["talk"].Value;
			}
			
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
