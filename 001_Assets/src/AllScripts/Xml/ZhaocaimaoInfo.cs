/*
 * Keeps the zhaocaimao table, with an id, xuyao_zuanshi and huode_jinbi per row. The first getItem
 * or getItems call sets init_bool and parses xmlLoader.all_xml. init turns each
 * root/zhaocaimao/Item node into one row and stores it by id and in order.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class ZhaocaimaoInfo
{
    //--list col name

    //zhaocaimao type is int 
    //property  name = id  alias name=id
    public int id;//id

    //zhaocaimao type is int 
    //property  name = xuyao_zuanshi  alias name=xuyao_zuanshi
    public int xuyao_zuanshi;//xuyao_zuanshi

    //zhaocaimao type is int 
    //property  name = huode_jinbi  alias name=huode_jinbi
    public int huode_jinbi;//huode_jinbi


    /// <summary>
    /// Null until the first parse; both lookups fill it before they read it.
    /// </summary>
    private static Dictionary<int, ZhaocaimaoInfo> _dicts;
    private static List<ZhaocaimaoInfo> _list;
    public static ZhaocaimaoInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        ZhaocaimaoInfo ret;
        // TryGetValue leaves ret null for an id with no row.
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<ZhaocaimaoInfo> getItems()
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        // The live list in XML order, not a copy.
        return _list;
    }
   
    public static bool init_bool = false; 
   
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        // Only Item nodes directly under root/zhaocaimao are read; with none, both collections end
        // up empty.
        XmlNodeList xml_list = doc.SelectNodes("root/zhaocaimao/Item");
        _dicts = new Dictionary<int, ZhaocaimaoInfo>();
        _list = new List<ZhaocaimaoInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   ZhaocaimaoInfo obj = new ZhaocaimaoInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           // An attribute that is absent keeps its default of 0, so a row missing xuyao_zuanshi
           // reads as 0.
           if (node.Attributes["xuyao_zuanshi"] != null) {
               obj.xuyao_zuanshi = (int) XmlConvert.ToInt32(node.Attributes["xuyao_zuanshi"].Value);
           }
           if (node.Attributes["huode_jinbi"] != null) {
               obj.huode_jinbi = (int) XmlConvert.ToInt32(node.Attributes["huode_jinbi"].Value);
           }
            // With ids 1, 1 and 2, the dictionary holds two rows, the second row for id 1, and the
            // list holds three.
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
