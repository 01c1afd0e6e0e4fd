/*
 * Loads the skill_xiaohao table from the shared XML on first use and serves its rows by id or as a
 * list. getItem and getItems each check init_bool, and the first of them to run parses
 * xmlLoader.all_xml once. init reads each root/skill_xiaohao/Item node's attributes into a new
 * row, then adds the row to both the dictionary and the list.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml;
// with table scheme.

public class Skill_xiaohaoInfo
{
    //--list col name

    //skill_xiaohao type is int 
    //property  name = id  alias name=id
    public int id;//id

    //skill_xiaohao type is int 
    //property  name = jinbi_xiaohao  alias name=jinbi_xiaohao
    public int jinbi_xiaohao;//jinbi_xiaohao


    /// <summary>
    /// Keyed by id. With two Items of id 7, the second replaces the first here, while the list
    /// keeps both.
    /// </summary>
    private static Dictionary<int, Skill_xiaohaoInfo> _dicts;
    private static List<Skill_xiaohaoInfo> _list;
    public static Skill_xiaohaoInfo getItem(int id)
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        Skill_xiaohaoInfo ret;
        // An unknown id leaves ret null, so callers get null.
        _dicts.TryGetValue(id,out ret);
        return ret;
    }
    public static List<Skill_xiaohaoInfo> getItems()
    {
        if (!init_bool)
        {
            init_bool = true;
            init(xmlLoader.all_xml);
        }
        // Returns the shared list itself, so changes a caller makes show up for every later
        // caller.
        return _list;
    }
   
    public static bool init_bool = false; 
   
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList xml_list = doc.SelectNodes("root/skill_xiaohao/Item");
        _dicts = new Dictionary<int, Skill_xiaohaoInfo>();
        _list = new List<Skill_xiaohaoInfo>();
        for (int i=0;i< xml_list.Count;i++){
		   Skill_xiaohaoInfo obj = new Skill_xiaohaoInfo();
		   XmlNode node=xml_list[i];
           // An absent attribute leaves the field at 0. A non-integer value makes
           // XmlConvert.ToInt32 throw.
           if (node.Attributes["id"] != null) {
               obj.id = (int) XmlConvert.ToInt32(node.Attributes["id"].Value);
           }
           if (node.Attributes["jinbi_xiaohao"] != null) {
               obj.jinbi_xiaohao = (int) XmlConvert.ToInt32(node.Attributes["jinbi_xiaohao"].Value);
           }
            _dicts[obj.id]=obj;
            _list.Add(obj);
	    }
    }

}
