using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Pet_skill_artInfo
{
    //--list col name

    //pet_skill_art type is int 
    //property  name = id  alias name=技能条目ID
    public int id;//技能条目ID

    //pet_skill_art type is string 
    //property  name = name  alias name=技能名称
    public string name = string.Empty;//技能名称

    //pet_skill_art type is string 
    //property  name = self  alias name=Self
    public string self = string.Empty;//Self

    //pet_skill_art type is string 
    //property  name = air  alias name=Air
    public string air = string.Empty;//Air

    //pet_skill_art type is int 
    //property  name = air_point  alias name=AirPoint
    public int air_point;//AirPoint

    //pet_skill_art type is string 
    //property  name = hit  alias name=Hit
    public string hit = string.Empty;//Hit

    //pet_skill_art type is int 
    //property  name = fly  alias name=生成飞行器点
    public int fly;//生成飞行器点

    //pet_skill_art type is string 
    //property  name = res_id  alias name=资源ID
    public string res_id = string.Empty;//资源ID

    //pet_skill_art type is string 
    //property  name = sound  alias name=音效资源ID
    public string sound = string.Empty;//音效资源ID


    private static Dictionary<int, Pet_skill_artInfo> _dicts;
    private static List<Pet_skill_artInfo> _list;
    public static Pet_skill_artInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Pet_skill_artInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Pet_skill_artInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/pet_skill_art/Item");
        _dicts = new Dictionary<int, Pet_skill_artInfo>();
        _list = new List<Pet_skill_artInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Pet_skill_artInfo obj = new Pet_skill_artInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["name"] != null) {
               obj.name = node.Attributes["name"].Value;
           }
           if (node.Attributes["self"] != null) {
               obj.self = node.Attributes["self"].Value;
           }
           if (node.Attributes["air"] != null) {
               obj.air = node.Attributes["air"].Value;
           }
           if (node.Attributes["air_point"] != null) {
               obj.air_point = (int) XmlConvert.ToInt32(node.Attributes["air_point"].Value);
           }
           if (node.Attributes["hit"] != null) {
               obj.hit = node.Attributes["hit"].Value;
           }
           if (node.Attributes["fly"] != null) {
               obj.fly = (int) XmlConvert.ToInt32(node.Attributes["fly"].Value);
           }
           if (node.Attributes["res_id"] != null) {
               obj.res_id = node.Attributes["res_id"].Value;
           }
           if (node.Attributes["sound"] != null) {
               obj.sound = node.Attributes["sound"].Value;
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
