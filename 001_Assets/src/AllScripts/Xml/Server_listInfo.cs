using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Server_listInfo
{
    //--list col name

    //server_list type is int 
    //property  name = id  alias name=id
    public int id;//主键 id

    //server_list type is string 
    //property  name = ip  alias name=ip
    public string ip = string.Empty;//ip

    //server_list type is string 
    //property  name = name  alias name=名称
    public string name = string.Empty;//名称

    //server_list type is int 
    //property  name = port  alias name=port
    public int port;//port

    //server_list type is string 
    //property  name = qudao  alias name=qudao
    public string qudao = string.Empty;//qudao

    //server_list type is string 
    //property  name = qudaodenglu  alias name=qudaodenglu
    public string qudaodenglu = string.Empty;//qudaodenglu


    private static Dictionary<int, Server_listInfo> _dicts;
    private static List<Server_listInfo> _list;
    public static Server_listInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Server_listInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Server_listInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/server_list/Item");
        _dicts = new Dictionary<int, Server_listInfo>();
        _list = new List<Server_listInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Server_listInfo obj = new Server_listInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["ip"] != null) {
               obj.ip = node.Attributes["ip"].Value;
           }
           if (node.Attributes["name"] != null) {
               obj.name = node.Attributes["name"].Value;
           }
           if (node.Attributes["port"] != null) {
               obj.port = (int) XmlConvert.ToInt32(node.Attributes["port"].Value);
           }
           if (node.Attributes["qudao"] != null) {
               obj.qudao = node.Attributes["qudao"].Value;
           }
           if (node.Attributes["qudaodenglu"] != null) {
               obj.qudaodenglu = node.Attributes["qudaodenglu"].Value;
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
