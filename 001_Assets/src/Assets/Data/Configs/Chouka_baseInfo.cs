/*
 * Builds a static table of Chouka_baseInfo rows from the root/chouka_base/Item elements in
 * xmlLoader.all_xml, parsing once on the first getItem or getItems call. Most columns are stored
 * as raw strings; only id, shichou_bide, cost and dazhe are converted to integers. Malformed
 * content in the string columns therefore does not stop the load.
 */
using System.Collections.Generic;
using System.Xml;

public class Chouka_baseInfo
{
    public int id;
    /// <summary>
    /// These string columns are copied verbatim with no splitting or validation; a missing
    /// attribute leaves string.Empty.
    /// </summary>
    public string jilv_tisheng = string.Empty;
    public int shichou_bide;
    public string zong_bfb = string.Empty;
    public string pet = string.Empty;
    public string zhaohuan_id = string.Empty;
    public string zhuangbei = string.Empty;
    public string jinbi_daoju = string.Empty;
    public string shiwu = string.Empty;
    public string daoju = string.Empty;
    /// <summary>
    /// cost and dazhe default to 0 when absent, so a row without them reads the same as one with
    /// explicit zeros.
    /// </summary>
    public int cost;
    public int dazhe;

    private static Dictionary<int, Chouka_baseInfo> _dicts;
    private static List<Chouka_baseInfo> _list;
    /// <summary>
    /// Set before init runs. A direct init call leaves it false, so the next getItem or getItems
    /// reparses xmlLoader.all_xml and discards that load.
    /// </summary>
    public static bool init_bool = false;
    public static Chouka_baseInfo getItem(int id)
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        Chouka_baseInfo _item;
        _dicts.TryGetValue(id, out _item);
        return _item;
    }
    public static List<Chouka_baseInfo> getItems()
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        return _list;
    }
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList _nodelist = doc.SelectNodes("root/chouka_base/Item");
        _dicts = new Dictionary<int, Chouka_baseInfo>();
        _list = new List<Chouka_baseInfo>();
        Chouka_baseInfo _iteminfo;
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new Chouka_baseInfo();
			XmlNode _node = _nodelist[i];
            if (_node.Attributes["id"] != null)
            {
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["jilv_tisheng"] != null)
            {
                _iteminfo.jilv_tisheng = _node.Attributes["jilv_tisheng"].Value;
            }
            if (_node.Attributes["shichou_bide"] != null)
            {
                _iteminfo.shichou_bide = XmlConvert.ToInt32(_node.Attributes["shichou_bide"].Value);
            }
            if (_node.Attributes["zong_bfb"] != null)
            {
                _iteminfo.zong_bfb = _node.Attributes["zong_bfb"].Value;
            }
            if (_node.Attributes["pet"] != null)
            {
                _iteminfo.pet = _node.Attributes["pet"].Value;
            }
            if (_node.Attributes["zhaohuan_id"] != null)
            {
                _iteminfo.zhaohuan_id = _node.Attributes["zhaohuan_id"].Value;
            }
            if (_node.Attributes["zhuangbei"] != null)
            {
                _iteminfo.zhuangbei = _node.Attributes["zhuangbei"].Value;
            }
            if (_node.Attributes["jinbi_daoju"] != null)
            {
                _iteminfo.jinbi_daoju = _node.Attributes["jinbi_daoju"].Value;
            }
            if (_node.Attributes["shiwu"] != null)
            {
                _iteminfo.shiwu = _node.Attributes["shiwu"].Value;
            }
            if (_node.Attributes["daoju"] != null)
            {
                _iteminfo.daoju = _node.Attributes["daoju"].Value;
            }
            if (_node.Attributes["cost"] != null)
            {
                // A non-integer cost such as "10.5" makes XmlConvert.ToInt32 throw, aborting the
                // load for every row.
                _iteminfo.cost = XmlConvert.ToInt32(_node.Attributes["cost"].Value);
            }
            if (_node.Attributes["dazhe"] != null)
            {
                _iteminfo.dazhe = XmlConvert.ToInt32(_node.Attributes["dazhe"].Value);
            }
			
            // The last Item with a given id wins in _dicts; _list keeps all of them.
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
