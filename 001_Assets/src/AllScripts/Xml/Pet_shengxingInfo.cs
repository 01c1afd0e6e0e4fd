using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Pet_shengxingInfo
{
    //--list col name

    //pet_shengxing type is int 
    //property  name = id  alias name=主键id
    public int id;//主键id

    //pet_shengxing type is int 
    //property  name = star_level  alias name=升星级别
    public int star_level;//升星级别

    //pet_shengxing type is int 
    //property  name = shouhun  alias name=消耗兽魂
    public int shouhun;//消耗兽魂

    //pet_shengxing type is int 
    //property  name = jinbi  alias name=消耗筋币
    public int jinbi;//消耗筋币


    private static Dictionary<int, Pet_shengxingInfo> _dicts;
    private static List<Pet_shengxingInfo> _list;
    public static Pet_shengxingInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Pet_shengxingInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Pet_shengxingInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/pet_shengxing/Item");
        _dicts = new Dictionary<int, Pet_shengxingInfo>();
        _list = new List<Pet_shengxingInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Pet_shengxingInfo obj = new Pet_shengxingInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["star_level"] != null) {
               obj.star_level = (int) XmlConvert.ToInt32(node.Attributes["star_level"].Value);
           }
           if (node.Attributes["shouhun"] != null) {
               obj.shouhun = (int) XmlConvert.ToInt32(node.Attributes["shouhun"].Value);
           }
           if (node.Attributes["jinbi"] != null) {
               obj.jinbi = (int) XmlConvert.ToInt32(node.Attributes["jinbi"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
