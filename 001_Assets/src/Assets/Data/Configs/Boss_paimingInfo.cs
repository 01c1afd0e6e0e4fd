/*
 * Caches root/boss_paiming/Item rows from xmlLoader.all_xml as Boss_paimingInfo objects, parsing
 * on the first getItem or getItems call and serving rows by id or as a list in document order;
 * defaults, failure and duplicate handling follow the same pattern as the other config tables
 * here.
 */
using System.Collections.Generic;
using System.Xml;

public class Boss_paimingInfo
{
    public int id;
    /// <summary>
    /// paiming and item are stored as raw attribute text; nothing here checks or splits their
    /// content.
    /// </summary>
    public string paiming = string.Empty;
    public int zuanshi;
    public int jinbi;
    public string item = string.Empty;

    private static Dictionary<int, Boss_paimingInfo> _dicts;
    private static List<Boss_paimingInfo> _list;
    public static bool init_bool = false;
    public static Boss_paimingInfo getItem(int id)
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        Boss_paimingInfo _item;
        _dicts.TryGetValue(id, out _item);
        return _item;
    }
    public static List<Boss_paimingInfo> getItems()
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        return _list;
    }
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList _nodelist = doc.SelectNodes("root/boss_paiming/Item");
        _dicts = new Dictionary<int, Boss_paimingInfo>();
        _list = new List<Boss_paimingInfo>();
        Boss_paimingInfo _iteminfo;
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new Boss_paimingInfo();
			XmlNode _node = _nodelist[i];
            if (_node.Attributes["id"] != null)
            {
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["paiming"] != null)
            {
                _iteminfo.paiming = _node.Attributes["paiming"].Value;
            }
            if (_node.Attributes["zuanshi"] != null)
            {
                _iteminfo.zuanshi = XmlConvert.ToInt32(_node.Attributes["zuanshi"].Value);
            }
            if (_node.Attributes["jinbi"] != null)
            {
                _iteminfo.jinbi = XmlConvert.ToInt32(_node.Attributes["jinbi"].Value);
            }
            if (_node.Attributes["item"] != null)
            {
                _iteminfo.item = _node.Attributes["item"].Value;
            }
			
            // An Item without an id attribute is stored under key 0; a later Item with the same id
            // replaces it in _dicts, but both stay in _list.
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
