/*
 * Holds root/caiji_base/Item rows as Caiji_baseInfo objects in a static id index and list. Unlike
 * the neighbouring tables it has no init_bool check, so init must be called with the XML text
 * before getItem or getItems.
 */
using System.Collections.Generic;
using System.Xml;

public class Caiji_baseInfo
{
    public int id;
    public int hero_level;
    public int caiji_cost_gold;
    public int caiji_cost_jingli;
    public int play_step;
    public string unlock_item = string.Empty;

    private static Dictionary<int, Caiji_baseInfo> _dicts;
    private static List<Caiji_baseInfo> _list;
    /// <summary>
    /// Before init has run, _dicts is null and this call throws NullReferenceException; after it, a
    /// missing id returns null.
    /// </summary>
    public static Caiji_baseInfo getItem(int id)
    {
        Caiji_baseInfo _item;
        _dicts.TryGetValue(id, out _item);
        return _item;
    }
    /// <summary>
    /// Returns null until init has run, and after that the shared list itself rather than a copy.
    /// </summary>
    public static List<Caiji_baseInfo> getItems()
    {
        return _list;
    }
    /// <summary>
    /// Each call rebuilds both collections from the given text, so the most recent call decides
    /// what lookups see.
    /// </summary>
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList _nodelist = doc.SelectNodes("root/caiji_base/Item");
        _dicts = new Dictionary<int, Caiji_baseInfo>();
        _list = new List<Caiji_baseInfo>();
        Caiji_baseInfo _iteminfo;
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new Caiji_baseInfo();
			XmlNode _node = _nodelist[i];
            if (_node.Attributes["id"] != null)
            {
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["hero_level"] != null)
            {
                _iteminfo.hero_level = XmlConvert.ToInt32(_node.Attributes["hero_level"].Value);
            }
            if (_node.Attributes["caiji_cost_gold"] != null)
            {
                _iteminfo.caiji_cost_gold = XmlConvert.ToInt32(_node.Attributes["caiji_cost_gold"].Value);
            }
            if (_node.Attributes["caiji_cost_jingli"] != null)
            {
                _iteminfo.caiji_cost_jingli = XmlConvert.ToInt32(_node.Attributes["caiji_cost_jingli"].Value);
            }
            if (_node.Attributes["play_step"] != null)
            {
                _iteminfo.play_step = XmlConvert.ToInt32(_node.Attributes["play_step"].Value);
            }
            if (_node.Attributes["unlock_item"] != null)
            {
                _iteminfo.unlock_item = _node.Attributes["unlock_item"].Value;
            }
			
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
