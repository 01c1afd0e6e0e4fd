using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Pet_dropInfo
{
    //--list col name

    //pet_drop type is int 
    //property  name = id  alias name=ID
    public int id;//主键 id

    //pet_drop type is int 
    //property  name = pet_id  alias name=宠物ID
    public int pet_id;//卡牌宠物id

    //pet_drop type is int 
    //property  name = baoxiang1  alias name=宝箱1
    public int baoxiang1;//宝箱1

    //pet_drop type is int 
    //property  name = baoxiang2  alias name=宝箱2
    public int baoxiang2;//宝箱2

    //pet_drop type is int 
    //property  name = baoxiang3  alias name=宝箱3
    public int baoxiang3;//宝箱3

    //pet_drop type is int 
    //property  name = baoxiang4  alias name=宝箱4
    public int baoxiang4;//宝箱4

    //pet_drop type is int 
    //property  name = baoxiang5  alias name=宝箱5
    public int baoxiang5;//宝箱5

    //pet_drop type is int 
    //property  name = baoxiang6  alias name=宝箱6
    public int baoxiang6;//宝箱6


    private static Dictionary<int, Pet_dropInfo> _dicts;
    private static List<Pet_dropInfo> _list;
    public static Pet_dropInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Pet_dropInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Pet_dropInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/pet_drop/Item");
        _dicts = new Dictionary<int, Pet_dropInfo>();
        _list = new List<Pet_dropInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Pet_dropInfo obj = new Pet_dropInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["pet_id"] != null) {
               obj.pet_id = (int) XmlConvert.ToInt32(node.Attributes["pet_id"].Value);
           }
           if (node.Attributes["baoxiang1"] != null) {
               obj.baoxiang1 = (int) XmlConvert.ToInt32(node.Attributes["baoxiang1"].Value);
           }
           if (node.Attributes["baoxiang2"] != null) {
               obj.baoxiang2 = (int) XmlConvert.ToInt32(node.Attributes["baoxiang2"].Value);
           }
           if (node.Attributes["baoxiang3"] != null) {
               obj.baoxiang3 = (int) XmlConvert.ToInt32(node.Attributes["baoxiang3"].Value);
           }
           if (node.Attributes["baoxiang4"] != null) {
               obj.baoxiang4 = (int) XmlConvert.ToInt32(node.Attributes["baoxiang4"].Value);
           }
           if (node.Attributes["baoxiang5"] != null) {
               obj.baoxiang5 = (int) XmlConvert.ToInt32(node.Attributes["baoxiang5"].Value);
           }
           if (node.Attributes["baoxiang6"] != null) {
               obj.baoxiang6 = (int) XmlConvert.ToInt32(node.Attributes["baoxiang6"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
