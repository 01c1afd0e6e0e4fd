/*
 * Loads the monster table under root/monster the same way, but every attribute is optional, so a
 * missing one keeps the field's default of 0 or an empty string. getItems hands out the list
 * itself, so a caller's changes alter the shared table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class MonsterInfo 
{
	public int id;
	public string name = string.Empty;
	public int qulity = 0;
	public int res_id = 0;
	public int type = 0;
	public int level = 0;
	public string intro = string.Empty;
	
	private static Dictionary<int, MonsterInfo> _dicts;
	private static List<MonsterInfo> _list;

	
	
	/// <summary>
	/// Null for unknown ids; throws if init has not run.
	/// </summary>
	public static MonsterInfo getItem(int id)
	{
		MonsterInfo _monsterInfo;
		_dicts.TryGetValue(id, out _monsterInfo);
		return _monsterInfo;
	}
	
	public static List<MonsterInfo> getItems()
	{
		return _list;
	}
	
	
	public static void init(string xml)
	{
		
        XmlDocument xmldoc = new XmlDocument(); //实例化xml文档对象
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(xml);
        XmlNodeList itemList = xmldoc.SelectNodes("root/monster/Item");//读取根节点下所有子节点信息,，组成数组

        _dicts = new Dictionary<int, MonsterInfo>();
        _list  = new List<MonsterInfo>();
        for (int i = 0; i < itemList.Count; i++)
        {
            MonsterInfo _monsterInfo = new MonsterInfo();
            XmlNode x = itemList[i];
			// An Item without id is stored under key 0, and each later one without id replaces it
			// in the dictionary.
			if(x.Attributes["id"]!=null)
			{
				_monsterInfo.id = XmlConvert.ToInt32(x.Attributes["id"].Value);
			}
			if(x.Attributes["qulity"]!=null)
			{
				_monsterInfo.qulity = XmlConvert.ToInt32(x.Attributes["qulity"].Value);
			}
			if(x.Attributes["res_id"]!=null)
			{
				_monsterInfo.res_id = XmlConvert.ToInt32(x.Attributes["res_id"].Value);
			}
			if(x.Attributes["type"]!=null)
			{
				_monsterInfo.type = XmlConvert.ToInt32(x.Attributes["type"].Value);
			}
			if(x.Attributes["level"]!=null)
			{
				_monsterInfo.level = XmlConvert.ToInt32(x.Attributes["level"].Value);
			}
			if(x.Attributes["name"]!=null)
			{
				_monsterInfo.name =x.Attributes["name"].Value;
			}
			if(x.Attributes["intro"]!=null)
			{
				_monsterInfo.intro =x.Attributes["intro"].Value;
			}
			
            // The last duplicate wins in the dictionary; the list keeps all rows.
            _dicts[_monsterInfo.id] = _monsterInfo;
			_list.Add(_monsterInfo);
        }
	}
}
