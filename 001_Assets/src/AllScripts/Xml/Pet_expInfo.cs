using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Pet_expInfo
{
    //--list col name

    //pet_exp type is int 
    //property  name = id  alias name=id
    public int id;//主键 id

    //pet_exp type is int 
    //property  name = pet_level  alias name=宠物等级
    public int pet_level;//宠物的等级

    //pet_exp type is int 
    //property  name = level_exp  alias name=升级经验
    public int level_exp;//宠物升级经验

    //pet_exp type is int 
    //property  name = total  alias name=exp总数
    public int total;//宠物经验总数


    private static Dictionary<int, Pet_expInfo> _dicts;
    private static List<Pet_expInfo> _list;
    public static Pet_expInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Pet_expInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Pet_expInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/pet_exp/Item");
        _dicts = new Dictionary<int, Pet_expInfo>();
        _list = new List<Pet_expInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Pet_expInfo obj = new Pet_expInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["pet_level"] != null) {
               obj.pet_level = (int) XmlConvert.ToInt32(node.Attributes["pet_level"].Value);
           }
           if (node.Attributes["level_exp"] != null) {
               obj.level_exp = (int) XmlConvert.ToInt32(node.Attributes["level_exp"].Value);
           }
           if (node.Attributes["total"] != null) {
               obj.total = (int) XmlConvert.ToInt32(node.Attributes["total"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
