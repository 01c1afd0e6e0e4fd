/*
 * Loads root/caiji_season/Item rows from xmlLoader.all_xml into static lookups on first access,
 * then answers getItem by id and getItems with all rows in document order. Every column is an
 * integer converted with XmlConvert.ToInt32. One malformed number in any row stops the load, and
 * because init_bool is set first, no later call retries it.
 */
using System.Collections.Generic;
using System.Xml;

public class Caiji_seasonInfo
{
    /// <summary>
    /// All columns default to 0 when their attribute is missing, which looks the same here as an
    /// explicit value of 0.
    /// </summary>
    public int id;
    public int hero_level;
    public int season;
    public int get_gold;
    public int get_food1;
    public int get_food2;
    public int get_food3;
    public int get_wood;
    public int get_stone;
    public int get_iron;
    public int get_egg1;
    public int zhangai_chongzi;
    public int zhangai_laoshu;
    public int get_baoxiang;
    /// <summary>
    /// all is read as its own attribute; nothing here computes it from the other get_ columns or
    /// checks it against them.
    /// </summary>
    public int all;

    private static Dictionary<int, Caiji_seasonInfo> _dicts;
    private static List<Caiji_seasonInfo> _list;
    /// <summary>
    /// Public and never reset by this class; setting it back to false makes the next access reparse
    /// xmlLoader.all_xml into new collections.
    /// </summary>
    public static bool init_bool = false;
    /// <summary>
    /// Lookup is by the id attribute, not by position, so ids need not be contiguous or start at 1.
    /// Example: with rows of id 101 and 205, getItem(205) finds a row but getItem(2) returns null.
    /// </summary>
    public static Caiji_seasonInfo getItem(int id)
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        Caiji_seasonInfo _item;
        _dicts.TryGetValue(id, out _item);
        return _item;
    }
    public static List<Caiji_seasonInfo> getItems()
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        return _list;
    }
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        // The path is relative to the document node, so the outer element must be named root for
        // anything to match.
        XmlNodeList _nodelist = doc.SelectNodes("root/caiji_season/Item");
        _dicts = new Dictionary<int, Caiji_seasonInfo>();
        _list = new List<Caiji_seasonInfo>();
        Caiji_seasonInfo _iteminfo;
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new Caiji_seasonInfo();
			XmlNode _node = _nodelist[i];
            if (_node.Attributes["id"] != null)
            {
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["hero_level"] != null)
            {
                _iteminfo.hero_level = XmlConvert.ToInt32(_node.Attributes["hero_level"].Value);
            }
            if (_node.Attributes["season"] != null)
            {
                _iteminfo.season = XmlConvert.ToInt32(_node.Attributes["season"].Value);
            }
            if (_node.Attributes["get_gold"] != null)
            {
                _iteminfo.get_gold = XmlConvert.ToInt32(_node.Attributes["get_gold"].Value);
            }
            if (_node.Attributes["get_food1"] != null)
            {
                _iteminfo.get_food1 = XmlConvert.ToInt32(_node.Attributes["get_food1"].Value);
            }
            if (_node.Attributes["get_food2"] != null)
            {
                _iteminfo.get_food2 = XmlConvert.ToInt32(_node.Attributes["get_food2"].Value);
            }
            if (_node.Attributes["get_food3"] != null)
            {
                _iteminfo.get_food3 = XmlConvert.ToInt32(_node.Attributes["get_food3"].Value);
            }
            if (_node.Attributes["get_wood"] != null)
            {
                _iteminfo.get_wood = XmlConvert.ToInt32(_node.Attributes["get_wood"].Value);
            }
            if (_node.Attributes["get_stone"] != null)
            {
                _iteminfo.get_stone = XmlConvert.ToInt32(_node.Attributes["get_stone"].Value);
            }
            if (_node.Attributes["get_iron"] != null)
            {
                _iteminfo.get_iron = XmlConvert.ToInt32(_node.Attributes["get_iron"].Value);
            }
            if (_node.Attributes["get_egg1"] != null)
            {
                _iteminfo.get_egg1 = XmlConvert.ToInt32(_node.Attributes["get_egg1"].Value);
            }
            if (_node.Attributes["zhangai_chongzi"] != null)
            {
                _iteminfo.zhangai_chongzi = XmlConvert.ToInt32(_node.Attributes["zhangai_chongzi"].Value);
            }
            if (_node.Attributes["zhangai_laoshu"] != null)
            {
                _iteminfo.zhangai_laoshu = XmlConvert.ToInt32(_node.Attributes["zhangai_laoshu"].Value);
            }
            if (_node.Attributes["get_baoxiang"] != null)
            {
                _iteminfo.get_baoxiang = XmlConvert.ToInt32(_node.Attributes["get_baoxiang"].Value);
            }
            if (_node.Attributes["all"] != null)
            {
                _iteminfo.all = XmlConvert.ToInt32(_node.Attributes["all"].Value);
            }
			
            // Keys come from the parsed id, so id="07" and id="7" both become key 7, and the later
            // row replaces the earlier one in _dicts.
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
