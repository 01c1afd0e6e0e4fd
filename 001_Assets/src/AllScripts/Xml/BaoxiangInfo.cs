using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class BaoxiangInfo
{
    //--list col name

    //baoxiang type is int 
    //property  name = id  alias name=id
    public int id;//id

    //baoxiang type is string 
    //property  name = axis  alias name=axis
    public string axis = string.Empty;//axis

    //baoxiang type is string 
    //property  name = drop01_id  alias name=drop01_id
    public string drop01_id = string.Empty;//drop01_id

    //baoxiang type is int 
    //property  name = star_lingqu  alias name=star_lingqu
    public int star_lingqu;//star_lingqu


    private static Dictionary<int, BaoxiangInfo> _dicts;
    private static List<BaoxiangInfo> _list;
    public static BaoxiangInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        BaoxiangInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<BaoxiangInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/baoxiang/Item");
        _dicts = new Dictionary<int, BaoxiangInfo>();
        _list = new List<BaoxiangInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   BaoxiangInfo obj = new BaoxiangInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["axis"] != null) {
               obj.axis = node.Attributes["axis"].Value;
           }
           if (node.Attributes["drop01_id"] != null) {
               obj.drop01_id = node.Attributes["drop01_id"].Value;
           }
           if (node.Attributes["star_lingqu"] != null) {
               obj.star_lingqu = (int) XmlConvert.ToInt32(node.Attributes["star_lingqu"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
