using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class ShangdianInfo
{
    //--list col name

    //shangdian type is int 
    //property  name = id  alias name=编号
    public int id;//编号

    //shangdian type is int 
    //property  name = type  alias name=商店类型
    public int type;//商店类型

    //shangdian type is int 
    //property  name = res_id  alias name=商品编号
    public int res_id;//商品编号

    //shangdian type is int 
    //property  name = res_num  alias name=商品数量
    public int res_num;//商品数量

    //shangdian type is int 
    //property  name = money_type  alias name=消费类型
    public int money_type;//消费类型

    //shangdian type is int 
    //property  name = money_num  alias name=消费金额
    public int money_num;//消费金额

    //shangdian type is int 
    //property  name = dazhe  alias name=折扣
    public int dazhe;//折扣


    private static Dictionary<int, ShangdianInfo> _dicts;
    private static List<ShangdianInfo> _list;
    public static ShangdianInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        ShangdianInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<ShangdianInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/shangdian/Item");
        _dicts = new Dictionary<int, ShangdianInfo>();
        _list = new List<ShangdianInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   ShangdianInfo obj = new ShangdianInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["type"] != null) {
               obj.type = (int) XmlConvert.ToInt32(node.Attributes["type"].Value);
           }
           if (node.Attributes["res_id"] != null) {
               obj.res_id = (int) XmlConvert.ToInt32(node.Attributes["res_id"].Value);
           }
           if (node.Attributes["res_num"] != null) {
               obj.res_num = (int) XmlConvert.ToInt32(node.Attributes["res_num"].Value);
           }
           if (node.Attributes["money_type"] != null) {
               obj.money_type = (int) XmlConvert.ToInt32(node.Attributes["money_type"].Value);
           }
           if (node.Attributes["money_num"] != null) {
               obj.money_num = (int) XmlConvert.ToInt32(node.Attributes["money_num"].Value);
           }
           if (node.Attributes["dazhe"] != null) {
               obj.dazhe = (int) XmlConvert.ToInt32(node.Attributes["dazhe"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
