/*
 * Holds the xiaohao table as rows of an int id and a string xiaohao_cishu. It is filled lazily
 * from xmlLoader.all_xml on the first getItem or getItems call, and kept both in a dictionary by
 * id and in file order.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class XiaohaoInfo
{
    //--list col name

    //xiaohao type is int 
    //property  name = id  alias name=id
    public int id;//id

    //xiaohao type is string 
    //property  name = xiaohao_cishu  alias name=xiaohao_cishu
    public string xiaohao_cishu = string.Empty;//xiaohao_cishu


    private static Dictionary<int, XiaohaoInfo> _dicts;
    private static List<XiaohaoInfo> _list;
    public static XiaohaoInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        XiaohaoInfo ret;
        // A missing id returns null.
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<XiaohaoInfo> getItems()
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        return _list;
    }
   
    /// <summary>
    /// Set before init runs, so a later lookup never parses a second time.
    /// </summary>
    public static bool init_bool = false; 
   
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList xml_list = doc.SelectNodes("root/xiaohao/Item");
        // Calling init again builds fresh collections and drops the earlier rows.
        _dicts = new Dictionary<int, XiaohaoInfo>();
        _list = new List<XiaohaoInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   XiaohaoInfo obj = new XiaohaoInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           // Kept as text. PanelBuyStep.cost runs int.Parse on row 5011's value, so that row must
           // hold a plain integer.
           if (node.Attributes["xiaohao_cishu"] != null) {
               obj.xiaohao_cishu = node.Attributes["xiaohao_cishu"].Value;
           }
            // A duplicate id overwrites the earlier row here, but both rows stay in _list.
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
