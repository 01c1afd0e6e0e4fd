using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class VipInfo
{
    //--list col name

    //vip type is int 
    //property  name = id  alias name=id
    public int id;//id

    //vip type is string 
    //property  name = tips  alias name=tips
    public string tips = string.Empty;//tips

    //vip type is int 
    //property  name = yc_zuanshi  alias name=yc_zuanshi
    public int yc_zuanshi;//yc_zuanshi

    //vip type is int 
    //property  name = free_saodang  alias name=free_saodang
    public int free_saodang;//free_saodang

    //vip type is int 
    //property  name = nongchang_cishu  alias name=nongchang_cishu
    public int nongchang_cishu;//nongchang_cishu

    //vip type is int 
    //property  name = tili_cishu  alias name=tili_cishu
    public int tili_cishu;//tili_cishu

    //vip type is int 
    //property  name = zhaocaimao_cishu  alias name=zhaocaimao_cishu
    public int zhaocaimao_cishu;//zhaocaimao_cishu

    //vip type is int 
    //property  name = chongzhijingying_cishu  alias name=chongzhijingying_cishu
    public int chongzhijingying_cishu;//chongzhijingying_cishu

    //vip type is string 
    //property  name = day_zengsong  alias name=day_zengsong
    public string day_zengsong = string.Empty;//day_zengsong


    private static Dictionary<int, VipInfo> _dicts;
    private static List<VipInfo> _list;
    public static VipInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        VipInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<VipInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/vip/Item");
        _dicts = new Dictionary<int, VipInfo>();
        _list = new List<VipInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   VipInfo obj = new VipInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["tips"] != null) {
               obj.tips = node.Attributes["tips"].Value;
           }
           if (node.Attributes["yc_zuanshi"] != null) {
               obj.yc_zuanshi = (int) XmlConvert.ToInt32(node.Attributes["yc_zuanshi"].Value);
           }
           if (node.Attributes["free_saodang"] != null) {
               obj.free_saodang = (int) XmlConvert.ToInt32(node.Attributes["free_saodang"].Value);
           }
           if (node.Attributes["nongchang_cishu"] != null) {
               obj.nongchang_cishu = (int) XmlConvert.ToInt32(node.Attributes["nongchang_cishu"].Value);
           }
           if (node.Attributes["tili_cishu"] != null) {
               obj.tili_cishu = (int) XmlConvert.ToInt32(node.Attributes["tili_cishu"].Value);
           }
           if (node.Attributes["zhaocaimao_cishu"] != null) {
               obj.zhaocaimao_cishu = (int) XmlConvert.ToInt32(node.Attributes["zhaocaimao_cishu"].Value);
           }
           if (node.Attributes["chongzhijingying_cishu"] != null) {
               obj.chongzhijingying_cishu = (int) XmlConvert.ToInt32(node.Attributes["chongzhijingying_cishu"].Value);
           }
           if (node.Attributes["day_zengsong"] != null) {
               obj.day_zengsong = node.Attributes["day_zengsong"].Value;
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
