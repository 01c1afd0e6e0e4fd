using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class YoujianInfo
{
    //--list col name

    //youjian type is int 
    //property  name = id  alias name=id
    public int id;//id

    //youjian type is string 
    //property  name = title  alias name=title
    public string title = string.Empty;//title

    //youjian type is string 
    //property  name = sender  alias name=sender
    public string sender = string.Empty;//sender

    //youjian type is string 
    //property  name = content  alias name=content
    public string content = string.Empty;//content

    //youjian type is string 
    //property  name = reward  alias name=reward
    public string reward = string.Empty;//reward

    //youjian type is int 
    //property  name = mail_type  alias name=mail_type
    public int mail_type;//mail_type


    private static Dictionary<int, YoujianInfo> _dicts;
    private static List<YoujianInfo> _list;
    public static YoujianInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        YoujianInfo ret;
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<YoujianInfo> getItems()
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
        XmlNodeList xml_list = doc.SelectNodes("root/youjian/Item");
        _dicts = new Dictionary<int, YoujianInfo>();
        _list = new List<YoujianInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   YoujianInfo obj = new YoujianInfo();
		   XmlNode node=xml_list[i];
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["title"] != null) {
               obj.title = node.Attributes["title"].Value;
           }
           if (node.Attributes["sender"] != null) {
               obj.sender = node.Attributes["sender"].Value;
           }
           if (node.Attributes["content"] != null) {
               obj.content = node.Attributes["content"].Value;
           }
           if (node.Attributes["reward"] != null) {
               obj.reward = node.Attributes["reward"].Value;
           }
           if (node.Attributes["mail_type"] != null) {
               obj.mail_type = (int) XmlConvert.ToInt32(node.Attributes["mail_type"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
