/*
 * Loads the Item elements under root/kaibaoxiang of an XML string into KaibaoxiangInfo records,
 * each holding an int id and type and three strings copied from same-named attributes. init fills
 * a static dictionary by id and a static list in document order. Both getters run init on
 * xmlLoader.all_xml the first time either is called.
 */
using System.Collections.Generic;
using System.Xml;

public class KaibaoxiangInfo
{
    public int id;
    public int type;
    public string baoxiang1 = string.Empty;
    public string baoxiang2 = string.Empty;
    public string baoxiang3 = string.Empty;

	 	
	public KaibaoxiangInfo()
	{
	}
	
    	
    private static Dictionary<int,KaibaoxiangInfo> _dicts;
    private static List<KaibaoxiangInfo> _list;
	public static bool init_bool;

	public static KaibaoxiangInfo getItem(int id){
        if (!KaibaoxiangInfo.init_bool){
            // Setting the flag first means a throwing init is not retried by later calls.
            KaibaoxiangInfo.init_bool = true;
            KaibaoxiangInfo.init(xmlLoader.all_xml);
        }
		KaibaoxiangInfo p;
		_dicts.TryGetValue(id, out p);
		return p;
	}
	
	public static List<KaibaoxiangInfo> getItems(){
        if (!KaibaoxiangInfo.init_bool){
            KaibaoxiangInfo.init_bool = true;
            KaibaoxiangInfo.init(xmlLoader.all_xml);
        }
		return _list;
	}
	
	public static void init(string xml){
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(xml);
		// If no Item matches, the loop is skipped and both collections are left empty.
		XmlNodeList list  = doc.SelectNodes("root/kaibaoxiang/Item");
		_dicts = new Dictionary<int, KaibaoxiangInfo>();
		_list = new List<KaibaoxiangInfo>();
		for (int i = 0; i < list.Count; i++)
		{
			KaibaoxiangInfo info = new KaibaoxiangInfo();
			XmlNode childNode = list[i];
			if (childNode.Attributes["id"] != null){
				info.id = XmlConvert.ToInt32(childNode.Attributes["id"].Value);
			}
			if (childNode.Attributes["type"] != null){
				info.type = XmlConvert.ToInt32(childNode.Attributes["type"].Value);
			}
			if (childNode.Attributes["baoxiang1"] != null){
				info.baoxiang1 = childNode.Attributes["baoxiang1"].Value;
			}
			if (childNode.Attributes["baoxiang2"] != null){
				info.baoxiang2 = childNode.Attributes["baoxiang2"].Value;
			}
			if (childNode.Attributes["baoxiang3"] != null){
				info.baoxiang3 = childNode.Attributes["baoxiang3"].Value;
			}
			
			// A duplicate id replaces the dictionary entry but is still appended to the list.
			_dicts[info.id] = info;
			_list.Add(info);
		}
	}


}
