using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Pet_yuanfenInfo
{
    //--list col name

    //pet_yuanfen type is int 
    //property  name = id  alias name=id
    public int id;//主键 id

    //pet_yuanfen type is string 
    //property  name = name  alias name=名称
    public string name = string.Empty;//名称

    //pet_yuanfen type is string 
    //property  name = tip  alias name=tip
    public string tip = string.Empty;//tip

    //pet_yuanfen type is string 
    //property  name = pet_if  alias name=所需宠物
    public string pet_if = string.Empty;//所需宠物

    //pet_yuanfen type is int 
    //property  name = hp_fix  alias name=生命值固定值
    public int hp_fix;//生命值固定值

    //pet_yuanfen type is int 
    //property  name = dmg_fix  alias name=攻击力固定值
    public int dmg_fix;//攻击力固定值

    //pet_yuanfen type is int 
    //property  name = def_fix  alias name=防御力固定值
    public int def_fix;//防御力固定值

    //pet_yuanfen type is int 
    //property  name = spd_fix  alias name=速度力固定值
    public int spd_fix;//速度力固定值

    //pet_yuanfen type is int 
    //property  name = hp_per  alias name=生命值增加百分比
    public int hp_per;//生命值增加百分比

    //pet_yuanfen type is int 
    //property  name = dmg_per  alias name=攻击力增加百分比
    public int dmg_per;//攻击力增加百分比

    //pet_yuanfen type is int 
    //property  name = def_per  alias name=防御力增加百分比
    public int def_per;//防御力增加百分比

    //pet_yuanfen type is int 
    //property  name = spd_per  alias name=速度力增加百分比
    public int spd_per;//速度力增加百分比


    private static Dictionary<int, Pet_yuanfenInfo> _dicts;
    private static List<Pet_yuanfenInfo> _list;
    public static Pet_yuanfenInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Pet_yuanfenInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Pet_yuanfenInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/pet_yuanfen/Item");
        _dicts = new Dictionary<int, Pet_yuanfenInfo>();
        _list = new List<Pet_yuanfenInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Pet_yuanfenInfo obj = new Pet_yuanfenInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["name"] != null) {
               obj.name = node.Attributes["name"].Value;
           }
           if (node.Attributes["tip"] != null) {
               obj.tip = node.Attributes["tip"].Value;
           }
           if (node.Attributes["pet_if"] != null) {
               obj.pet_if = node.Attributes["pet_if"].Value;
           }
           if (node.Attributes["hp_fix"] != null) {
               obj.hp_fix = (int) XmlConvert.ToInt32(node.Attributes["hp_fix"].Value);
           }
           if (node.Attributes["dmg_fix"] != null) {
               obj.dmg_fix = (int) XmlConvert.ToInt32(node.Attributes["dmg_fix"].Value);
           }
           if (node.Attributes["def_fix"] != null) {
               obj.def_fix = (int) XmlConvert.ToInt32(node.Attributes["def_fix"].Value);
           }
           if (node.Attributes["spd_fix"] != null) {
               obj.spd_fix = (int) XmlConvert.ToInt32(node.Attributes["spd_fix"].Value);
           }
           if (node.Attributes["hp_per"] != null) {
               obj.hp_per = (int) XmlConvert.ToInt32(node.Attributes["hp_per"].Value);
           }
           if (node.Attributes["dmg_per"] != null) {
               obj.dmg_per = (int) XmlConvert.ToInt32(node.Attributes["dmg_per"].Value);
           }
           if (node.Attributes["def_per"] != null) {
               obj.def_per = (int) XmlConvert.ToInt32(node.Attributes["def_per"].Value);
           }
           if (node.Attributes["spd_per"] != null) {
               obj.spd_per = (int) XmlConvert.ToInt32(node.Attributes["spd_per"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
