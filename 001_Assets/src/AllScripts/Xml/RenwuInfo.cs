using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class RenwuInfo
{
    //--list col name

    //renwu type is int 
    //property  name = id  alias name=id
    public int id;//主键 id

    //renwu type is string 
    //property  name = name  alias name=名称
    public string name = string.Empty;//名称

    //renwu type is int 
    //property  name = res_id  alias name=资源ID
    public int res_id;//资源ID

    //renwu type is int 
    //property  name = tiaozhuan  alias name=跳转
    public int tiaozhuan;//跳转

    //renwu type is int 
    //property  name = type  alias name=type
    public int type;//type

    //renwu type is int 
    //property  name = level  alias name=最低等级
    public int level;//最低等级

    //renwu type is string 
    //property  name = tip  alias name=tip
    public string tip = string.Empty;//tip

    //renwu type is string 
    //property  name = Conditions  alias name=Conditions
    public string Conditions = string.Empty;//Conditions

    //renwu type is string 
    //property  name = huode  alias name=huode
    public string huode = string.Empty;//huode


    private static Dictionary<int, RenwuInfo> _dicts;
    private static List<RenwuInfo> _list;
    public static RenwuInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        RenwuInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<RenwuInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/renwu/Item");
        _dicts = new Dictionary<int, RenwuInfo>();
        _list = new List<RenwuInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   RenwuInfo obj = new RenwuInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["name"] != null) {
               obj.name = node.Attributes["name"].Value;
           }
           if (node.Attributes["res_id"] != null) {
               obj.res_id = (int) XmlConvert.ToInt32(node.Attributes["res_id"].Value);
           }
           if (node.Attributes["tiaozhuan"] != null) {
               obj.tiaozhuan = (int) XmlConvert.ToInt32(node.Attributes["tiaozhuan"].Value);
           }
           if (node.Attributes["type"] != null) {
               obj.type = (int) XmlConvert.ToInt32(node.Attributes["type"].Value);
           }
           if (node.Attributes["level"] != null) {
               obj.level = (int) XmlConvert.ToInt32(node.Attributes["level"].Value);
           }
           if (node.Attributes["tip"] != null) {
               obj.tip = node.Attributes["tip"].Value;
           }
           if (node.Attributes["Conditions"] != null) {
               obj.Conditions = node.Attributes["Conditions"].Value;
           }
           if (node.Attributes["huode"] != null) {
               obj.huode = node.Attributes["huode"].Value;
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
