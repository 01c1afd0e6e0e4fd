/*
 * Reads the zhenxing table into rows of an int id and a raw pet_id string. The rows are loaded
 * once from xmlLoader.all_xml, on whichever of getItem or getItems runs first. They can then be
 * looked up by id or listed in file order.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class ZhenxingInfo
{
    //--list col name

    //zhenxing type is int 
    //property  name = id  alias name=id
    public int id;//id

    //zhenxing type is string 
    //property  name = pet_id  alias name=pet_id
    public string pet_id = string.Empty;//pet_id


    private static Dictionary<int, ZhenxingInfo> _dicts;
    private static List<ZhenxingInfo> _list;
    public static ZhenxingInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        ZhenxingInfo ret;
        // Returns null when no row has this id.
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<ZhenxingInfo> getItems()
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        return _list;
    }
   
    public static bool init_bool = false; 
   
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        // Each matched Item node becomes one row, even one without an id attribute; such a row
        // gets id 0.
        XmlNodeList xml_list = doc.SelectNodes("root/zhenxing/Item");
        _dicts = new Dictionary<int, ZhenxingInfo>();
        _list = new List<ZhenxingInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   ZhenxingInfo obj = new ZhenxingInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["pet_id"] != null) {
               // Stored exactly as written. Any list inside it is left for callers to split.
               obj.pet_id = node.Attributes["pet_id"].Value;
           }
            // A repeated id keeps only the last row in the dictionary, while the list keeps every
            // row.
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
