/*
 * Loads root/chongzhi/Item rows from xmlLoader.all_xml into a static id index and list on first
 * access, then serves them through getItem and getItems.
 */
using System.Collections.Generic;
using System.Xml;

public class ChongzhiInfo
{
    public int id;
    /// <summary>
    /// chongzhi_money is kept as the raw attribute string rather than parsed, so any numeric use
    /// must convert it; diamond, zengsong_diamond and res are parsed as Int32.
    /// </summary>
    public string chongzhi_money = string.Empty;
    public int diamond;
    public int zengsong_diamond;
    public int res;

    private static Dictionary<int, ChongzhiInfo> _dicts;
    private static List<ChongzhiInfo> _list;
    public static bool init_bool = false;
    public static ChongzhiInfo getItem(int id)
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        ChongzhiInfo _item;
        _dicts.TryGetValue(id, out _item);
        // Returns null for an unknown id; an Item with no id attribute is stored under key 0.
        return _item;
    }
    public static List<ChongzhiInfo> getItems()
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        return _list;
    }
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList _nodelist = doc.SelectNodes("root/chongzhi/Item");
        _dicts = new Dictionary<int, ChongzhiInfo>();
        _list = new List<ChongzhiInfo>();
        ChongzhiInfo _iteminfo;
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new ChongzhiInfo();
			XmlNode _node = _nodelist[i];
            if (_node.Attributes["id"] != null)
            {
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["chongzhi_money"] != null)
            {
                _iteminfo.chongzhi_money = _node.Attributes["chongzhi_money"].Value;
            }
            if (_node.Attributes["diamond"] != null)
            {
                _iteminfo.diamond = XmlConvert.ToInt32(_node.Attributes["diamond"].Value);
            }
            if (_node.Attributes["zengsong_diamond"] != null)
            {
                _iteminfo.zengsong_diamond = XmlConvert.ToInt32(_node.Attributes["zengsong_diamond"].Value);
            }
            if (_node.Attributes["res"] != null)
            {
                _iteminfo.res = XmlConvert.ToInt32(_node.Attributes["res"].Value);
            }
			
            // A repeated id replaces the earlier row in _dicts, while _list keeps every row in
            // document order.
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
