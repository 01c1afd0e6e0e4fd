/*
 * Parses root/caiji_shengji/Item rows from xmlLoader.all_xml into Caiji_shengjiInfo objects on the
 * first getItem or getItems call. It keeps them in a static id index plus a list in document
 * order. Every column is an int, read with XmlConvert.ToInt32 only when its attribute is present.
 * The lazy check sets init_bool before parsing, so the load happens at most once unless outside
 * code clears the flag.
 */
using System.Collections.Generic;
using System.Xml;

public class Caiji_shengjiInfo
{
    public int id;
    /// <summary>
    /// The shengji_ and combine_ columns are separate integers; init copies each one on its own and
    /// does not relate or validate them against each other.
    /// </summary>
    public int shengji_gold;
    public int shengji_food1;
    public int combine_food1;
    public int shengji_food2;
    public int combine_food2;
    public int shengji_food3;
    public int combine_food3;
    public int shengji_wood;
    public int combine_wood;
    public int shengji_stone;
    public int combine_stone;
    public int shengji_iron;
    public int combine_iron;
    public int shengji_egg1;
    public int combine_egg1;

    private static Dictionary<int, Caiji_shengjiInfo> _dicts;
    private static List<Caiji_shengjiInfo> _list;
    /// <summary>
    /// Shared by getItem and getItems; whichever is called first triggers the parse.
    /// </summary>
    public static bool init_bool = false;
    public static Caiji_shengjiInfo getItem(int id)
    {
		// If xmlLoader.all_xml is not well-formed, LoadXml throws XmlException before _dicts is
		// assigned. Since init_bool is already true, later getItem calls then throw
		// NullReferenceException when no earlier init succeeded.
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        Caiji_shengjiInfo _item;
        _dicts.TryGetValue(id, out _item);
        return _item;
    }
    public static List<Caiji_shengjiInfo> getItems()
    {
		if(init_bool==false){init_bool=true;init(xmlLoader.all_xml);}
        return _list;
    }
    public static void init(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNodeList _nodelist = doc.SelectNodes("root/caiji_shengji/Item");
        _dicts = new Dictionary<int, Caiji_shengjiInfo>();
        _list = new List<Caiji_shengjiInfo>();
        Caiji_shengjiInfo _iteminfo;
        // Signed text such as "-5" parses as a negative number; nothing here limits values beyond
        // the Int32 range.
        for(int i=0;i<_nodelist.Count;i++)
        {
            _iteminfo = new Caiji_shengjiInfo();
			XmlNode _node = _nodelist[i];
            if (_node.Attributes["id"] != null)
            {
                _iteminfo.id = XmlConvert.ToInt32(_node.Attributes["id"].Value);
            }
            if (_node.Attributes["shengji_gold"] != null)
            {
                _iteminfo.shengji_gold = XmlConvert.ToInt32(_node.Attributes["shengji_gold"].Value);
            }
            if (_node.Attributes["shengji_food1"] != null)
            {
                _iteminfo.shengji_food1 = XmlConvert.ToInt32(_node.Attributes["shengji_food1"].Value);
            }
            if (_node.Attributes["combine_food1"] != null)
            {
                _iteminfo.combine_food1 = XmlConvert.ToInt32(_node.Attributes["combine_food1"].Value);
            }
            if (_node.Attributes["shengji_food2"] != null)
            {
                _iteminfo.shengji_food2 = XmlConvert.ToInt32(_node.Attributes["shengji_food2"].Value);
            }
            if (_node.Attributes["combine_food2"] != null)
            {
                _iteminfo.combine_food2 = XmlConvert.ToInt32(_node.Attributes["combine_food2"].Value);
            }
            if (_node.Attributes["shengji_food3"] != null)
            {
                _iteminfo.shengji_food3 = XmlConvert.ToInt32(_node.Attributes["shengji_food3"].Value);
            }
            if (_node.Attributes["combine_food3"] != null)
            {
                _iteminfo.combine_food3 = XmlConvert.ToInt32(_node.Attributes["combine_food3"].Value);
            }
            if (_node.Attributes["shengji_wood"] != null)
            {
                _iteminfo.shengji_wood = XmlConvert.ToInt32(_node.Attributes["shengji_wood"].Value);
            }
            if (_node.Attributes["combine_wood"] != null)
            {
                _iteminfo.combine_wood = XmlConvert.ToInt32(_node.Attributes["combine_wood"].Value);
            }
            if (_node.Attributes["shengji_stone"] != null)
            {
                _iteminfo.shengji_stone = XmlConvert.ToInt32(_node.Attributes["shengji_stone"].Value);
            }
            if (_node.Attributes["combine_stone"] != null)
            {
                _iteminfo.combine_stone = XmlConvert.ToInt32(_node.Attributes["combine_stone"].Value);
            }
            if (_node.Attributes["shengji_iron"] != null)
            {
                _iteminfo.shengji_iron = XmlConvert.ToInt32(_node.Attributes["shengji_iron"].Value);
            }
            if (_node.Attributes["combine_iron"] != null)
            {
                _iteminfo.combine_iron = XmlConvert.ToInt32(_node.Attributes["combine_iron"].Value);
            }
            if (_node.Attributes["shengji_egg1"] != null)
            {
                _iteminfo.shengji_egg1 = XmlConvert.ToInt32(_node.Attributes["shengji_egg1"].Value);
            }
            if (_node.Attributes["combine_egg1"] != null)
            {
                _iteminfo.combine_egg1 = XmlConvert.ToInt32(_node.Attributes["combine_egg1"].Value);
            }
			
            // Duplicate ids keep the last row in _dicts while _list keeps both, so
            // getItems().Count can exceed the number of distinct ids. Example: three Items with
            // ids 1, 2, 2 give a list of 3 and a dictionary of 2.
            _dicts[_iteminfo.id]= _iteminfo;
            _list.Add(_iteminfo);
		}
    }
}
