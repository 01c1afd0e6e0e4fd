using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Role_expInfo
{
    //--list col name

    //role_exp type is int 
    //property  name = id  alias name=id
    public int id;//主键 id

    //role_exp type is int 
    //property  name = role_level  alias name=角色等级
    public int role_level;//角色的等级

    //role_exp type is int 
    //property  name = role_exp  alias name=升级经验
    public int role_exp;//角色升级经验

    //role_exp type is int 
    //property  name = total  alias name=exp总数
    public int total;//角色经验总数


    private static Dictionary<int, Role_expInfo> _dicts;
    private static List<Role_expInfo> _list;
    public static Role_expInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Role_expInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Role_expInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/role_exp/Item");
        _dicts = new Dictionary<int, Role_expInfo>();
        _list = new List<Role_expInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Role_expInfo obj = new Role_expInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["role_level"] != null) {
               obj.role_level = (int) XmlConvert.ToInt32(node.Attributes["role_level"].Value);
           }
           if (node.Attributes["role_exp"] != null) {
               obj.role_exp = (int) XmlConvert.ToInt32(node.Attributes["role_exp"].Value);
           }
           if (node.Attributes["total"] != null) {
               obj.total = (int) XmlConvert.ToInt32(node.Attributes["total"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
