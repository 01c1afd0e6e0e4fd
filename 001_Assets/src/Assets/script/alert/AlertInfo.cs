/*
 * Holds one alert table entry (code, text, title, whether to show). getItem looks it up in the
 * static dictionary that Alert.init fills and returns null for an unknown code.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlertInfo
{
    public static Dictionary<int, AlertInfo> _dicts = null;
    public int id;
    public bool is_show;
    public string content;
    public string title;

    public AlertInfo(int _id, string _content,bool _is_show = true,string _title = "错误")
    {
        this.id = _id;
        this.is_show = _is_show;
        this.content = _content;
        this.title = _title;
    }
    public static AlertInfo getItem(int id)
    {
        AlertInfo item;
        _dicts.TryGetValue(id, out item);
        return item;
    }
}
