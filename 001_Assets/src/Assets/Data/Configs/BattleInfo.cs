/*
 * Loads battle rows from the shared XML text into a static table, one BattleInfo per
 * root/battle/Item element, and serves them by id or as an ordered list. getItem and getItems each
 * check init_bool and parse xmlLoader.all_xml on first use, so callers need not call init
 * themselves. init builds a fresh dictionary and list. It copies each attribute that is present
 * into the field of the same name, converting numeric ones with XmlConvert.ToInt32, and indexes
 * the row by its id. Both collections are static and shared by every caller.
 */
using System.Collections.Generic;
using System.Xml;

public class BattleInfo
{
    /// <summary>
    /// Int fields stay 0 and string fields stay empty when their attribute is absent, so a missing
    /// value never reads as null.
    /// </summary>
    public int id;
    public int chap_id;
    public int jingying;
    /// <summary>
    /// String columns keep the raw attribute text; nothing here splits, trims or validates it.
    /// </summary>
    public string chap_name = string.Empty;
    public int boss_fb;
    public int pet_level;
    public int bushu;
    public string guoguang_tj = string.Empty;
    public string jinru_tj = string.Empty;
    public string fb_name = string.Empty;
    public int jijie;
    public string fb_zhangai = string.Empty;
    public string bossfb_zhangai = string.Empty;
    public string fb_jiguan = string.Empty;
    public string dang = string.Empty;
    public int zhangai_jilv;
    public string guanka_intro = string.Empty;
    public string axis = string.Empty;
    public string baoxiang = string.Empty;
    public int level01_limit;
    public int rounds01_limit;
    public int actval01;
    public int exp01;
    public int money01;
    public int limit_pet;
    public int limit_step;
    public int limit_time;
    public string drop02_id = string.Empty;
    public string drop01_id = string.Empty;
    public string zhenxing_id = string.Empty;
    public int bossres_id;
    public int hardfb_rate;
    public string map_id = string.Empty;
    public int battlebj_id;
    public int battledi_id;
    public int story_id;
    public int story_id02;

    /// <summary>
    /// Id-keyed index built by init; it stays null until an init call gets past LoadXml.
    /// </summary>
    private static Dictionary<int, BattleInfo> _dicts;
    /// <summary>
    /// Rows in document order, including rows whose id repeats an earlier one, so it can hold more
    /// entries than _dicts.
    /// </summary>
    private static List<BattleInfo> _list;
    /// <summary>
    /// Set to true before init runs, so if init throws, later calls do not retry and the tables
    /// stay null or partly filled, depending on where parsing stopped. Because it is public,
    /// outside code can set it back to false to force a reparse on the next access.
    /// </summary>
    public static bool init_bool = false;
    /// <summary>
    /// Returns the row with this id, or null on a miss, because TryGetValue leaves _item null.
    /// Example: with Items id="3" and id="5", getItem(4) returns null.
    /// </summary>
    public static BattleInfo getItem(int id)
    {
		// A direct call to init does not set this flag, so the first getItem after it still
		// reparses xmlLoader.all_xml and replaces whatever init loaded.
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        BattleInfo _item;
        _dicts.TryGetValue(id, out _item);
        return _item;
    }
    /// <summary>
    /// Returns the cached list itself, so adding or removing entries through it changes what later
    /// getItems calls see; getItem is unaffected because it reads _dicts.
    /// </summary>
    public static List<BattleInfo> getItems()
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        return _list;
    }
    /// <summary>
    /// Replaces both tables with new collections, so a list obtained earlier from getItems keeps
    /// pointing at the old rows. LoadXml throws XmlException on text that is not well-formed.
    /// </summary>
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        // Only Item elements under battle under a document element named root are read; if the
        // path matches nothing, both tables end up empty and every getItem returns null.
        XmlNodeList _nodelist = doc.SelectNodes("root/battle/Item");
        _dicts = new Dictionary<int, BattleInfo>();
        _list = new List<BattleInfo>();
        BattleInfo _iteminfo;
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new BattleInfo();
			XmlNode _node = _nodelist[i];
            // If id is absent the row keeps id 0 and is indexed under key 0.
            if (_node.Attributes["id"] != null)
            {
                // XmlConvert.ToInt32 throws FormatException on non-integer text such as "1.5" and
                // OverflowException outside the Int32 range, which aborts the whole load, not just
                // this row.
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["chap_id"] != null)
            {
                _iteminfo.chap_id = XmlConvert.ToInt32(_node.Attributes["chap_id"].Value);
            }
            if (_node.Attributes["jingying"] != null)
            {
                _iteminfo.jingying = XmlConvert.ToInt32(_node.Attributes["jingying"].Value);
            }
            if (_node.Attributes["chap_name"] != null)
            {
                _iteminfo.chap_name = _node.Attributes["chap_name"].Value;
            }
            if (_node.Attributes["boss_fb"] != null)
            {
                _iteminfo.boss_fb = XmlConvert.ToInt32(_node.Attributes["boss_fb"].Value);
            }
            if (_node.Attributes["pet_level"] != null)
            {
                _iteminfo.pet_level = XmlConvert.ToInt32(_node.Attributes["pet_level"].Value);
            }
            if (_node.Attributes["bushu"] != null)
            {
                _iteminfo.bushu = XmlConvert.ToInt32(_node.Attributes["bushu"].Value);
            }
            if (_node.Attributes["guoguang_tj"] != null)
            {
                _iteminfo.guoguang_tj = _node.Attributes["guoguang_tj"].Value;
            }
            if (_node.Attributes["jinru_tj"] != null)
            {
                _iteminfo.jinru_tj = _node.Attributes["jinru_tj"].Value;
            }
            if (_node.Attributes["fb_name"] != null)
            {
                _iteminfo.fb_name = _node.Attributes["fb_name"].Value;
            }
            if (_node.Attributes["jijie"] != null)
            {
                _iteminfo.jijie = XmlConvert.ToInt32(_node.Attributes["jijie"].Value);
            }
            if (_node.Attributes["fb_zhangai"] != null)
            {
                _iteminfo.fb_zhangai = _node.Attributes["fb_zhangai"].Value;
            }
            if (_node.Attributes["bossfb_zhangai"] != null)
            {
                _iteminfo.bossfb_zhangai = _node.Attributes["bossfb_zhangai"].Value;
            }
            if (_node.Attributes["fb_jiguan"] != null)
            {
                _iteminfo.fb_jiguan = _node.Attributes["fb_jiguan"].Value;
            }
            if (_node.Attributes["dang"] != null)
            {
                _iteminfo.dang = _node.Attributes["dang"].Value;
            }
            if (_node.Attributes["zhangai_jilv"] != null)
            {
                _iteminfo.zhangai_jilv = XmlConvert.ToInt32(_node.Attributes["zhangai_jilv"].Value);
            }
            if (_node.Attributes["guanka_intro"] != null)
            {
                _iteminfo.guanka_intro = _node.Attributes["guanka_intro"].Value;
            }
            if (_node.Attributes["axis"] != null)
            {
                _iteminfo.axis = _node.Attributes["axis"].Value;
            }
            if (_node.Attributes["baoxiang"] != null)
            {
                _iteminfo.baoxiang = _node.Attributes["baoxiang"].Value;
            }
            if (_node.Attributes["level01_limit"] != null)
            {
                _iteminfo.level01_limit = XmlConvert.ToInt32(_node.Attributes["level01_limit"].Value);
            }
            if (_node.Attributes["rounds01_limit"] != null)
            {
                _iteminfo.rounds01_limit = XmlConvert.ToInt32(_node.Attributes["rounds01_limit"].Value);
            }
            if (_node.Attributes["actval01"] != null)
            {
                _iteminfo.actval01 = XmlConvert.ToInt32(_node.Attributes["actval01"].Value);
            }
            if (_node.Attributes["exp01"] != null)
            {
                _iteminfo.exp01 = XmlConvert.ToInt32(_node.Attributes["exp01"].Value);
            }
            if (_node.Attributes["money01"] != null)
            {
                _iteminfo.money01 = XmlConvert.ToInt32(_node.Attributes["money01"].Value);
            }
            if (_node.Attributes["limit_pet"] != null)
            {
                _iteminfo.limit_pet = XmlConvert.ToInt32(_node.Attributes["limit_pet"].Value);
            }
            if (_node.Attributes["limit_step"] != null)
            {
                _iteminfo.limit_step = XmlConvert.ToInt32(_node.Attributes["limit_step"].Value);
            }
            if (_node.Attributes["limit_time"] != null)
            {
                _iteminfo.limit_time = XmlConvert.ToInt32(_node.Attributes["limit_time"].Value);
            }
            if (_node.Attributes["drop02_id"] != null)
            {
                _iteminfo.drop02_id = _node.Attributes["drop02_id"].Value;
            }
            if (_node.Attributes["drop01_id"] != null)
            {
                _iteminfo.drop01_id = _node.Attributes["drop01_id"].Value;
            }
            if (_node.Attributes["zhenxing_id"] != null)
            {
                _iteminfo.zhenxing_id = _node.Attributes["zhenxing_id"].Value;
            }
            if (_node.Attributes["bossres_id"] != null)
            {
                _iteminfo.bossres_id = XmlConvert.ToInt32(_node.Attributes["bossres_id"].Value);
            }
            if (_node.Attributes["hardfb_rate"] != null)
            {
                _iteminfo.hardfb_rate = XmlConvert.ToInt32(_node.Attributes["hardfb_rate"].Value);
            }
            if (_node.Attributes["map_id"] != null)
            {
                _iteminfo.map_id = _node.Attributes["map_id"].Value;
            }
            if (_node.Attributes["battlebj_id"] != null)
            {
                _iteminfo.battlebj_id = XmlConvert.ToInt32(_node.Attributes["battlebj_id"].Value);
            }
            if (_node.Attributes["battledi_id"] != null)
            {
                _iteminfo.battledi_id = XmlConvert.ToInt32(_node.Attributes["battledi_id"].Value);
            }
            if (_node.Attributes["story_id"] != null)
            {
                _iteminfo.story_id = XmlConvert.ToInt32(_node.Attributes["story_id"].Value);
            }
            if (_node.Attributes["story_id02"] != null)
            {
                _iteminfo.story_id02 = XmlConvert.ToInt32(_node.Attributes["story_id02"].Value);
            }
			
            // The indexer overwrites on a repeated id, so the last Item wins in _dicts. Example:
            // two Items with id="10" leave the second in _dicts while _list holds both.
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
