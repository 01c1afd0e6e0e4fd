using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class QiandaoInfo
{
    //--list col name

    //qiandao type is int 
    //property  name = id  alias name=编号
    public int id;//编号

    //qiandao type is int 
    //property  name = huode  alias name=获得
    public int huode;//获得

    //qiandao type is int 
    //property  name = nume  alias name=数值
    public int nume;//数值

    //qiandao type is int 
    //property  name = vip_jiangli  alias name=VIP奖励
    public int vip_jiangli;//VIP奖励


    private static Dictionary<int, QiandaoInfo> _dicts;
    private static List<QiandaoInfo> _list;
    public static QiandaoInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        QiandaoInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<QiandaoInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/qiandao/Item");
        _dicts = new Dictionary<int, QiandaoInfo>();
        _list = new List<QiandaoInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   QiandaoInfo obj = new QiandaoInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["huode"] != null) {
               obj.huode = (int) XmlConvert.ToInt32(node.Attributes["huode"].Value);
           }
           if (node.Attributes["nume"] != null) {
               obj.nume = (int) XmlConvert.ToInt32(node.Attributes["nume"].Value);
           }
           if (node.Attributes["vip_jiangli"] != null) {
               obj.vip_jiangli = (int) XmlConvert.ToInt32(node.Attributes["vip_jiangli"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
