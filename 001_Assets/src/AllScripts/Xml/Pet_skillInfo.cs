using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Pet_skillInfo
{
    //--list col name

    //pet_skill type is int 
    //property  name = id  alias name=编号
    public int id;//编号

    //pet_skill type is string 
    //property  name = name  alias name=名称
    public string name = string.Empty;//名称

    //pet_skill type is int 
    //property  name = skill_level  alias name=技能等级
    public int skill_level;//技能等级

    //pet_skill type is int 
    //property  name = maxlevel  alias name=最高等级
    public int maxlevel;//最高等级

    //pet_skill type is string 
    //property  name = intro  alias name=技能简介
    public string intro = string.Empty;//技能简介

    //pet_skill type is string 
    //property  name = levelup_cost  alias name=升级消耗
    public string levelup_cost = string.Empty;//升级消耗

    //pet_skill type is int 
    //property  name = target  alias name=技能目标
    public int target;//技能目标

    //pet_skill type is int 
    //property  name = skill_Hit  alias name=SkillHit
    public int skill_Hit;//SkillHit

    //pet_skill type is int 
    //property  name = dmg_ture  alias name=具体伤害计算
    public int dmg_ture;//具体伤害计算

    //pet_skill type is int 
    //property  name = type  alias name=类型
    public int type;//类型

    //pet_skill type is int 
    //property  name = buff_round  alias name=buff_round
    public int buff_round;//buff_round

    //pet_skill type is string 
    //property  name = bianzhu  alias name=说明
    public string bianzhu = string.Empty;//说明

    //pet_skill type is int 
    //property  name = dmg_fix  alias name=伤害固定值
    public int dmg_fix;//伤害固定值

    //pet_skill type is int 
    //property  name = dmg_fix_rate  alias name=伤害固定值系数
    public int dmg_fix_rate;//伤害固定值系数

    //pet_skill type is int 
    //property  name = dmg  alias name=技能固定伤害
    public int dmg;//技能固定伤害

    //pet_skill type is int 
    //property  name = dmg_rate  alias name=技能伤害加成
    public int dmg_rate;//技能伤害加成

    //pet_skill type is int 
    //property  name = dmg_buff  alias name=技能固定伤害战术加成
    public int dmg_buff;//技能固定伤害战术加成

    //pet_skill type is int 
    //property  name = dmg_buff_rate  alias name=技能伤害加成战术加成
    public int dmg_buff_rate;//技能伤害加成战术加成

    //pet_skill type is int 
    //property  name = icon  alias name=图标
    public int icon;//图标

    //pet_skill type is string 
    //property  name = buff_res  alias name=buff资源
    public string buff_res = string.Empty;//buff资源

    //pet_skill type is int 
    //property  name = skill_effect  alias name=技能效果飞行
    public int skill_effect;//技能效果飞行


    private static Dictionary<int, Pet_skillInfo> _dicts;
    private static List<Pet_skillInfo> _list;
    public static Pet_skillInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Pet_skillInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Pet_skillInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/pet_skill/Item");
        _dicts = new Dictionary<int, Pet_skillInfo>();
        _list = new List<Pet_skillInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Pet_skillInfo obj = new Pet_skillInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["skill_level"] != null) {
               obj.skill_level = (int) XmlConvert.ToInt32(node.Attributes["skill_level"].Value);
           }
           if (node.Attributes["maxlevel"] != null) {
               obj.maxlevel = (int) XmlConvert.ToInt32(node.Attributes["maxlevel"].Value);
           }
           if (node.Attributes["name"] != null) {
               obj.name = node.Attributes["name"].Value;
           }
           if (node.Attributes["intro"] != null) {
               obj.intro = node.Attributes["intro"].Value;
           }
           if (node.Attributes["levelup_cost"] != null) {
               obj.levelup_cost = node.Attributes["levelup_cost"].Value;
           }
           if (node.Attributes["target"] != null) {
               obj.target = (int) XmlConvert.ToInt32(node.Attributes["target"].Value);
           }
           if (node.Attributes["skill_Hit"] != null) {
               obj.skill_Hit = (int) XmlConvert.ToInt32(node.Attributes["skill_Hit"].Value);
           }
           if (node.Attributes["dmg_ture"] != null) {
               obj.dmg_ture = (int) XmlConvert.ToInt32(node.Attributes["dmg_ture"].Value);
           }
           if (node.Attributes["type"] != null) {
               obj.type = (int) XmlConvert.ToInt32(node.Attributes["type"].Value);
           }
           if (node.Attributes["buff_round"] != null) {
               obj.buff_round = (int) XmlConvert.ToInt32(node.Attributes["buff_round"].Value);
           }
           if (node.Attributes["bianzhu"] != null) {
               obj.bianzhu = node.Attributes["bianzhu"].Value;
           }
           if (node.Attributes["dmg_fix"] != null) {
               obj.dmg_fix = (int) XmlConvert.ToInt32(node.Attributes["dmg_fix"].Value);
           }
           if (node.Attributes["dmg_fix_rate"] != null) {
               obj.dmg_fix_rate = (int) XmlConvert.ToInt32(node.Attributes["dmg_fix_rate"].Value);
           }
           if (node.Attributes["dmg"] != null) {
               obj.dmg = (int) XmlConvert.ToInt32(node.Attributes["dmg"].Value);
           }
           if (node.Attributes["dmg_rate"] != null) {
               obj.dmg_rate = (int) XmlConvert.ToInt32(node.Attributes["dmg_rate"].Value);
           }
           if (node.Attributes["dmg_buff"] != null) {
               obj.dmg_buff = (int) XmlConvert.ToInt32(node.Attributes["dmg_buff"].Value);
           }
           if (node.Attributes["dmg_buff_rate"] != null) {
               obj.dmg_buff_rate = (int) XmlConvert.ToInt32(node.Attributes["dmg_buff_rate"].Value);
           }
           if (node.Attributes["icon"] != null) {
               obj.icon = (int) XmlConvert.ToInt32(node.Attributes["icon"].Value);
           }
           if (node.Attributes["buff_res"] != null) {
               obj.buff_res = node.Attributes["buff_res"].Value;
           }
           if (node.Attributes["skill_effect"] != null) {
               obj.skill_effect = (int) XmlConvert.ToInt32(node.Attributes["skill_effect"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
