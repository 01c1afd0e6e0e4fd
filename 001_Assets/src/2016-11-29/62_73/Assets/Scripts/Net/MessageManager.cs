/*
 * Defines one data class per numbered command, each derived from CMD_BASIC. Its constructor writes
 * the number in its name into the inherited cmdid, then copies every argument into the public
 * field of the same name, in parameter order. Nothing is validated, converted or deep-copied: ints
 * are stored as given, strings may be null or empty, and List or CaijiData arguments stay the
 * caller's own reference. Many classes share an identical field layout, so cmdid is the only value
 * that tells them apart. Construct the class whose number matches the command wanted.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// 100001.
/// </summary>
public class cmd_req_100001:CMD_BASIC
{
    public int user_id;
    public List<NumGoods> get_goods;
    /// <summary>
    /// Stores the caller's List itself, not a copy. Adding or removing items in that list after
    /// construction changes what this object holds, and a null list is kept as null.
    /// </summary>
    public cmd_req_100001(int _user_id, List<NumGoods> _get_goods)
    {
        // cmdid is inherited from CMD_BASIC. It is the only thing separating this class from 1017,
        // 2005, 3003 and 3004, which carry exactly the same user_id plus get_goods fields.
        cmdid = 100001;
        user_id = _user_id;
        get_goods = _get_goods;
    }
}

/// <summary>
/// 100002.
/// </summary>
public class cmd_req_100002:CMD_BASIC
{
    public int user_id;
    public int vip_level;
    /// <summary>
    /// Both parameters are ints, so swapping _user_id and _vip_level at a call site compiles
    /// without warning; only position ties each argument to its field.
    /// </summary>
    public cmd_req_100002(int _user_id, int _vip_level)
    {
        cmdid = 100002;
        user_id = _user_id;
        vip_level = _vip_level;
    }
}

/// <summary>
/// 100003.
/// </summary>
public class cmd_req_100003:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// Only user_id is carried. The same one-field shape recurs in many classes below, for example
    /// 1009, 1010, 1016 and 2000, so the cmdid set here is their sole difference.
    /// </summary>
    public cmd_req_100003(int _user_id)
    {
        cmdid = 100003;
        user_id = _user_id;
    }
}

/// <summary>
/// 1001.
/// </summary>
public class cmd_req_1001:CMD_BASIC
{
    public string guid;
    public string name;
    public string pwd;
    /// <summary>
    /// guid, name and pwd are all strings stored without trimming or null checks, so an empty or
    /// null argument reaches its field unchanged.
    /// </summary>
    public cmd_req_1001(string _guid, string _name, string _pwd)
    {
        cmdid = 1001;
        guid = _guid;
        name = _name;
        pwd = _pwd;
    }
}

/// <summary>
/// 1002.
/// </summary>
public class cmd_req_1002:CMD_BASIC
{
    public string guid;
    public cmd_req_1002(string _guid)
    {
        // Same single-guid shape as 1005; only the cmdid written here differs.
        cmdid = 1002;
        guid = _guid;
    }
}

/// <summary>
/// 1003.
/// </summary>
public class cmd_req_1003:CMD_BASIC
{
    public string name;
    public string pwd;
    /// <summary>
    /// Unlike 1001, this constructor takes name and pwd but no guid, so the guid field does not
    /// exist on this class at all.
    /// </summary>
    public cmd_req_1003(string _name, string _pwd)
    {
        cmdid = 1003;
        name = _name;
        pwd = _pwd;
    }
}

/// <summary>
/// 1004.
/// </summary>
public class cmd_req_1004:CMD_BASIC
{
    public int id;
    public string sex;
    public string people_name;
    /// <summary>
    /// sex is held as a string rather than a number, and the leading int field is named id, not
    /// user_id as in most classes here.
    /// </summary>
    public cmd_req_1004(int _id, string _sex, string _people_name)
    {
        cmdid = 1004;
        id = _id;
        sex = _sex;
        people_name = _people_name;
    }
}

/// <summary>
/// 1005.
/// </summary>
public class cmd_req_1005:CMD_BASIC
{
    public string guid;
    public cmd_req_1005(string _guid)
    {
        cmdid = 1005;
        guid = _guid;
    }
}

/// <summary>
/// 1006.
/// </summary>
public class cmd_req_1006:CMD_BASIC
{
    public int id;
    /// <summary>
    /// Takes a bare id with no user_id. Classes 1007 and 1011 have exactly this shape, so the cmdid
    /// set below is what separates them.
    /// </summary>
    public cmd_req_1006(int _id)
    {
        cmdid = 1006;
        id = _id;
    }
}

/// <summary>
/// 1007.
/// </summary>
public class cmd_req_1007:CMD_BASIC
{
    public int id;
    public cmd_req_1007(int _id)
    {
        cmdid = 1007;
        id = _id;
    }
}

/// <summary>
/// 1008.
/// </summary>
public class cmd_req_1008:CMD_BASIC
{
    public int user_id;
    public int chouka_type;
    public cmd_req_1008(int _user_id, int _chouka_type)
    {
        // chouka_type is a plain int with no range check. Class 1029 holds the same two fields and
        // differs only in this cmdid.
        cmdid = 1008;
        user_id = _user_id;
        chouka_type = _chouka_type;
    }
}

/// <summary>
/// 1009.
/// </summary>
public class cmd_req_1009:CMD_BASIC
{
    public int user_id;
    public cmd_req_1009(int _user_id)
    {
        cmdid = 1009;
        user_id = _user_id;
    }
}

/// <summary>
/// 1010.
/// </summary>
public class cmd_req_1010:CMD_BASIC
{
    public int user_id;
    public cmd_req_1010(int _user_id)
    {
        cmdid = 1010;
        user_id = _user_id;
    }
}

/// <summary>
/// 1011.
/// </summary>
public class cmd_req_1011:CMD_BASIC
{
    public int id;
    public cmd_req_1011(int _id)
    {
        cmdid = 1011;
        id = _id;
    }
}

/// <summary>
/// 1012.
/// </summary>
public class cmd_req_1012:CMD_BASIC
{
    public int user_id;
    public int pet_key_id;
    public int food_id;
    public int food_num;
    /// <summary>
    /// Four int parameters in a row: the compiler cannot catch a swap among _pet_key_id, _food_id
    /// and _food_num, so callers must follow this parameter order exactly.
    /// </summary>
    public cmd_req_1012(int _user_id, int _pet_key_id, int _food_id, int _food_num)
    {
        cmdid = 1012;
        user_id = _user_id;
        pet_key_id = _pet_key_id;
        food_id = _food_id;
        food_num = _food_num;
    }
}

/// <summary>
/// 1013.
/// </summary>
public class cmd_req_1013:CMD_BASIC
{
    public int user_id;
    public int pet_id;
    /// <summary>
    /// Shares the user_id plus pet_id shape with 1032 and 1033; those three differ only by cmdid.
    /// </summary>
    public cmd_req_1013(int _user_id, int _pet_id)
    {
        cmdid = 1013;
        user_id = _user_id;
        pet_id = _pet_id;
    }
}

/// <summary>
/// 1014.
/// </summary>
public class cmd_req_1014:CMD_BASIC
{
    public int user_id;
    public string zhengxing;
    /// <summary>
    /// zhengxing is passed through as a string exactly as given; no format, length or null check is
    /// applied here.
    /// </summary>
    public cmd_req_1014(int _user_id, string _zhengxing)
    {
        cmdid = 1014;
        user_id = _user_id;
        zhengxing = _zhengxing;
    }
}

/// <summary>
/// 1015.
/// </summary>
public class cmd_req_1015:CMD_BASIC
{
    public int user_id;
    public int item_id;
    public cmd_req_1015(int _user_id, int _item_id)
    {
        cmdid = 1015;
        user_id = _user_id;
        item_id = _item_id;
    }
}

/// <summary>
/// 1016.
/// </summary>
public class cmd_req_1016:CMD_BASIC
{
    public int user_id;
    public cmd_req_1016(int _user_id)
    {
        cmdid = 1016;
        user_id = _user_id;
    }
}

/// <summary>
/// 1017.
/// </summary>
public class cmd_req_1017:CMD_BASIC
{
    public int user_id;
    public List<NumGoods> get_goods;
    /// <summary>
    /// As with 100001, the list is shared with the caller rather than copied, so later edits to it
    /// show through get_goods.
    /// </summary>
    public cmd_req_1017(int _user_id, List<NumGoods> _get_goods)
    {
        cmdid = 1017;
        user_id = _user_id;
        get_goods = _get_goods;
    }
}

/// <summary>
/// 1018.
/// </summary>
public class cmd_req_1018:CMD_BASIC
{
    public int user_id;
    public cmd_req_1018(int _user_id)
    {
        cmdid = 1018;
        user_id = _user_id;
    }
}

/// <summary>
/// 1019.
/// </summary>
public class cmd_req_1019:CMD_BASIC
{
    public int user_id;
    public int task_id;
    public cmd_req_1019(int _user_id, int _task_id)
    {
        // 1019 and 1020 take identical arguments, so picking the class is the only way the cmdid
        // changes; nothing else in them differs.
        cmdid = 1019;
        user_id = _user_id;
        task_id = _task_id;
    }
}

/// <summary>
/// 1020.
/// </summary>
public class cmd_req_1020:CMD_BASIC
{
    public int user_id;
    public int task_id;
    public cmd_req_1020(int _user_id, int _task_id)
    {
        cmdid = 1020;
        user_id = _user_id;
        task_id = _task_id;
    }
}

/// <summary>
/// 1021.
/// </summary>
public class cmd_req_1021:CMD_BASIC
{
    public int user_id;
    public cmd_req_1021(int _user_id)
    {
        cmdid = 1021;
        user_id = _user_id;
    }
}

/// <summary>
/// 1022.
/// </summary>
public class cmd_req_1022:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// mail_id is an int stored as given; this class does no lookup or validation of it.
    /// </summary>
    public int mail_id;
    public cmd_req_1022(int _user_id, int _mail_id)
    {
        cmdid = 1022;
        user_id = _user_id;
        mail_id = _mail_id;
    }
}

/// <summary>
/// 1023.
/// </summary>
public class cmd_req_1023:CMD_BASIC
{
    public int user_id;
    public int id;
    public cmd_req_1023(int _user_id, int _id)
    {
        cmdid = 1023;
        user_id = _user_id;
        id = _id;
    }
}

/// <summary>
/// 1024.
/// </summary>
public class cmd_req_1024:CMD_BASIC
{
    public int user_id;
    public cmd_req_1024(int _user_id)
    {
        cmdid = 1024;
        user_id = _user_id;
    }
}

/// <summary>
/// 1025.
/// </summary>
public class cmd_req_1025:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// index is stored without bounds checking. 1034 carries the same user_id plus index pair under
    /// a different cmdid.
    /// </summary>
    public int index;
    public cmd_req_1025(int _user_id, int _index)
    {
        cmdid = 1025;
        user_id = _user_id;
        index = _index;
    }
}

/// <summary>
/// 1026.
/// </summary>
public class cmd_req_1026:CMD_BASIC
{
    public int user_id;
    public cmd_req_1026(int _user_id)
    {
        cmdid = 1026;
        user_id = _user_id;
    }
}

/// <summary>
/// 1027.
/// </summary>
public class cmd_req_1027:CMD_BASIC
{
    public int user_id;
    public cmd_req_1027(int _user_id)
    {
        cmdid = 1027;
        user_id = _user_id;
    }
}

/// <summary>
/// 1028.
/// </summary>
public class cmd_req_1028:CMD_BASIC
{
    public int user_id;
    public int chouka_type;
    /// <summary>
    /// is_free is an int rather than a bool, so any int, not only 0 or 1, can be stored. This class
    /// has the 1029 fields plus is_free.
    /// </summary>
    public int is_free;
    public cmd_req_1028(int _user_id, int _chouka_type, int _is_free)
    {
        cmdid = 1028;
        user_id = _user_id;
        chouka_type = _chouka_type;
        is_free = _is_free;
    }
}

/// <summary>
/// 1029.
/// </summary>
public class cmd_req_1029:CMD_BASIC
{
    public int user_id;
    public int chouka_type;
    public cmd_req_1029(int _user_id, int _chouka_type)
    {
        cmdid = 1029;
        user_id = _user_id;
        chouka_type = _chouka_type;
    }
}

/// <summary>
/// 1030.
/// </summary>
public class cmd_req_1030:CMD_BASIC
{
    public int user_id;
    public int head_type;
    public cmd_req_1030(int _user_id, int _head_type)
    {
        cmdid = 1030;
        user_id = _user_id;
        head_type = _head_type;
    }
}

/// <summary>
/// 1031.
/// </summary>
public class cmd_req_1031:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// xinshou is an int stored unchanged; nothing here limits its value.
    /// </summary>
    public int xinshou;
    public cmd_req_1031(int _user_id, int _xinshou)
    {
        cmdid = 1031;
        user_id = _user_id;
        xinshou = _xinshou;
    }
}

/// <summary>
/// 1032.
/// </summary>
public class cmd_req_1032:CMD_BASIC
{
    public int user_id;
    public int pet_id;
    public cmd_req_1032(int _user_id, int _pet_id)
    {
        cmdid = 1032;
        user_id = _user_id;
        pet_id = _pet_id;
    }
}

/// <summary>
/// 1033.
/// </summary>
public class cmd_req_1033:CMD_BASIC
{
    public int user_id;
    public int pet_id;
    public cmd_req_1033(int _user_id, int _pet_id)
    {
        cmdid = 1033;
        user_id = _user_id;
        pet_id = _pet_id;
    }
}

/// <summary>
/// 1034.
/// </summary>
public class cmd_req_1034:CMD_BASIC
{
    public int user_id;
    public int index;
    public cmd_req_1034(int _user_id, int _index)
    {
        cmdid = 1034;
        user_id = _user_id;
        index = _index;
    }
}

/// <summary>
/// 2000.
/// </summary>
public class cmd_req_2000:CMD_BASIC
{
    public int user_id;
    public cmd_req_2000(int _user_id)
    {
        cmdid = 2000;
        user_id = _user_id;
    }
}

/// <summary>
/// 2001.
/// </summary>
public class cmd_req_2001:CMD_BASIC
{
    public int user_id;
    public cmd_req_2001(int _user_id)
    {
        cmdid = 2001;
        user_id = _user_id;
    }
}

/// <summary>
/// 2002.
/// </summary>
public class cmd_req_2002:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// data refers to the caller's CaijiData object itself, so changes made to that object after
    /// construction are visible through this field.
    /// </summary>
    public CaijiData data;
    public cmd_req_2002(int _user_id, CaijiData _data)
    {
        cmdid = 2002;
        user_id = _user_id;
        data = _data;
    }
}

/// <summary>
/// 2003.
/// </summary>
public class cmd_req_2003:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// sheng_type is an int kept exactly as passed, with no range enforced here.
    /// </summary>
    public int sheng_type;
    public cmd_req_2003(int _user_id, int _sheng_type)
    {
        cmdid = 2003;
        user_id = _user_id;
        sheng_type = _sheng_type;
    }
}

/// <summary>
/// 2004.
/// </summary>
public class cmd_req_2004:CMD_BASIC
{
    public int user_id;
    public cmd_req_2004(int _user_id)
    {
        cmdid = 2004;
        user_id = _user_id;
    }
}

/// <summary>
/// 2005.
/// </summary>
public class cmd_req_2005:CMD_BASIC
{
    public int user_id;
    public List<NumGoods> get_goods;
    public cmd_req_2005(int _user_id, List<NumGoods> _get_goods)
    {
        cmdid = 2005;
        user_id = _user_id;
        get_goods = _get_goods;
    }
}

/// <summary>
/// 2006.
/// </summary>
public class cmd_req_2006:CMD_BASIC
{
    public int user_id;
    public int item_id;
    public int item_num;
    /// <summary>
    /// item_id and item_num are adjacent ints, so transposing them compiles. 5003 and 5005 use this
    /// same three-field shape with different cmdid values.
    /// </summary>
    public cmd_req_2006(int _user_id, int _item_id, int _item_num)
    {
        cmdid = 2006;
        user_id = _user_id;
        item_id = _item_id;
        item_num = _item_num;
    }
}

/// <summary>
/// 2007.
/// </summary>
public class cmd_req_2007:CMD_BASIC
{
    public int user_id;
    public int item_id;
    public cmd_req_2007(int _user_id, int _item_id)
    {
        cmdid = 2007;
        user_id = _user_id;
        item_id = _item_id;
    }
}

/// <summary>
/// 2008.
/// </summary>
public class cmd_req_2008:CMD_BASIC
{
    public int user_id;
    public cmd_req_2008(int _user_id)
    {
        cmdid = 2008;
        user_id = _user_id;
    }
}

/// <summary>
/// 3001.
/// </summary>
public class cmd_req_3001:CMD_BASIC
{
    public int user_id;
    public int battle_id;
    public int fuben_mode;
    /// <summary>
    /// battle_id and fuben_mode are both ints following user_id; swapping them at a call site
    /// compiles silently and stores the wrong values.
    /// </summary>
    public cmd_req_3001(int _user_id, int _battle_id, int _fuben_mode)
    {
        cmdid = 3001;
        user_id = _user_id;
        battle_id = _battle_id;
        fuben_mode = _fuben_mode;
    }
}

/// <summary>
/// 3002.
/// </summary>
public class cmd_req_3002:CMD_BASIC
{
    public int user_id;
    public int battle_id;
    public int star;
    public int remain_step;
    /// <summary>
    /// star and remain_step are stored as given; no limit on star or sign check on remain_step is
    /// applied.
    /// </summary>
    public cmd_req_3002(int _user_id, int _battle_id, int _star, int _remain_step)
    {
        cmdid = 3002;
        user_id = _user_id;
        battle_id = _battle_id;
        star = _star;
        remain_step = _remain_step;
    }
}

/// <summary>
/// 3003.
/// </summary>
public class cmd_req_3003:CMD_BASIC
{
    public int user_id;
    public List<NumGoods> get_goods;
    public cmd_req_3003(int _user_id, List<NumGoods> _get_goods)
    {
        // 3003 and 3004 are identical apart from cmdid, each holding a user id and a shared
        // reference to the caller's goods list.
        cmdid = 3003;
        user_id = _user_id;
        get_goods = _get_goods;
    }
}

/// <summary>
/// 3004.
/// </summary>
public class cmd_req_3004:CMD_BASIC
{
    public int user_id;
    public List<NumGoods> get_goods;
    public cmd_req_3004(int _user_id, List<NumGoods> _get_goods)
    {
        cmdid = 3004;
        user_id = _user_id;
        get_goods = _get_goods;
    }
}

/// <summary>
/// 3005.
/// </summary>
public class cmd_req_3005:CMD_BASIC
{
    public int user_id;
    public cmd_req_3005(int _user_id)
    {
        cmdid = 3005;
        user_id = _user_id;
    }
}

/// <summary>
/// 3006.
/// </summary>
public class cmd_req_3006:CMD_BASIC
{
    public int user_id;
    public int chap_id;
    public int jingying;
    public int fuben_small;
    public int fuben_star;
    public string stars_string;
    /// <summary>
    /// Five ints and one string. stars_string is kept separately from the int fuben_star, and
    /// neither is checked against the other.
    /// </summary>
    public cmd_req_3006(int _user_id, int _chap_id, int _jingying, int _fuben_small, int _fuben_star, string _stars_string)
    {
        cmdid = 3006;
        user_id = _user_id;
        chap_id = _chap_id;
        jingying = _jingying;
        fuben_small = _fuben_small;
        fuben_star = _fuben_star;
        stars_string = _stars_string;
    }
}

/// <summary>
/// 3007.
/// </summary>
public class cmd_req_3007:CMD_BASIC
{
    public int user_id;
    public cmd_req_3007(int _user_id)
    {
        cmdid = 3007;
        user_id = _user_id;
    }
}

/// <summary>
/// 3008.
/// </summary>
public class cmd_req_3008:CMD_BASIC
{
    public int user_id;
    public cmd_req_3008(int _user_id)
    {
        cmdid = 3008;
        user_id = _user_id;
    }
}

/// <summary>
/// 3009.
/// </summary>
public class cmd_req_3009:CMD_BASIC
{
    public int user_id;
    public cmd_req_3009(int _user_id)
    {
        cmdid = 3009;
        user_id = _user_id;
    }
}

/// <summary>
/// 3010.
/// </summary>
public class cmd_req_3010:CMD_BASIC
{
    public int user_id;
    public int battle_id;
    /// <summary>
    /// 3010, 3011 and 5006 share the user_id plus battle_id shape, so cmdid alone distinguishes
    /// them.
    /// </summary>
    public cmd_req_3010(int _user_id, int _battle_id)
    {
        cmdid = 3010;
        user_id = _user_id;
        battle_id = _battle_id;
    }
}

/// <summary>
/// 3011.
/// </summary>
public class cmd_req_3011:CMD_BASIC
{
    public int user_id;
    public int battle_id;
    public cmd_req_3011(int _user_id, int _battle_id)
    {
        cmdid = 3011;
        user_id = _user_id;
        battle_id = _battle_id;
    }
}

/// <summary>
/// 3012.
/// </summary>
public class cmd_req_3012:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// chap_id is an int taken as given; 3006 also carries a chap_id among its other fields.
    /// </summary>
    public int chap_id;
    public cmd_req_3012(int _user_id, int _chap_id)
    {
        cmdid = 3012;
        user_id = _user_id;
        chap_id = _chap_id;
    }
}

/// <summary>
/// 3013.
/// </summary>
public class cmd_req_3013:CMD_BASIC
{
    public int user_id;
    public cmd_req_3013(int _user_id)
    {
        cmdid = 3013;
        user_id = _user_id;
    }
}

/// <summary>
/// 4001.
/// </summary>
public class cmd_req_4001:CMD_BASIC
{
    public int user_id;
    public int pet_key_id;
    public int item_id;
    public int item_pos;
    /// <summary>
    /// pet_key_id, item_id and item_pos are consecutive ints, so only parameter position keeps them
    /// apart.
    /// </summary>
    public cmd_req_4001(int _user_id, int _pet_key_id, int _item_id, int _item_pos)
    {
        cmdid = 4001;
        user_id = _user_id;
        pet_key_id = _pet_key_id;
        item_id = _item_id;
        item_pos = _item_pos;
    }
}

/// <summary>
/// 4002.
/// </summary>
public class cmd_req_4002:CMD_BASIC
{
    public int user_id;
    public int item_id;
    public cmd_req_4002(int _user_id, int _item_id)
    {
        cmdid = 4002;
        user_id = _user_id;
        item_id = _item_id;
    }
}

/// <summary>
/// 4003.
/// </summary>
public class cmd_req_4003:CMD_BASIC
{
    public int user_id;
    public int pet_key_id;
    /// <summary>
    /// 4003, 4004 and 8001 carry the same user_id and pet_key_id pair under different cmdid values.
    /// </summary>
    public cmd_req_4003(int _user_id, int _pet_key_id)
    {
        cmdid = 4003;
        user_id = _user_id;
        pet_key_id = _pet_key_id;
    }
}

/// <summary>
/// 4004.
/// </summary>
public class cmd_req_4004:CMD_BASIC
{
    public int user_id;
    public int pet_key_id;
    public cmd_req_4004(int _user_id, int _pet_key_id)
    {
        cmdid = 4004;
        user_id = _user_id;
        pet_key_id = _pet_key_id;
    }
}

/// <summary>
/// 4005.
/// </summary>
public class cmd_req_4005:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// get_user_id is a second user id stored next to user_id. Both are ints, so passing them in
    /// the wrong order compiles.
    /// </summary>
    public int get_user_id;
    public cmd_req_4005(int _user_id, int _get_user_id)
    {
        cmdid = 4005;
        user_id = _user_id;
        get_user_id = _get_user_id;
    }
}

/// <summary>
/// 4006.
/// </summary>
public class cmd_req_4006:CMD_BASIC
{
    public int user_id;
    public int index;
    public int click_box_pos;
    public int item_id;
    public int item_num;
    public int battle_id;
    public int key_id;
    /// <summary>
    /// Seven int parameters copied positionally. A call that transposes, say, _item_id and
    /// _item_num compiles and stores each value in the other's field.
    /// </summary>
    public cmd_req_4006(int _user_id, int _index, int _click_box_pos, int _item_id, int _item_num, int _battle_id, int _key_id)
    {
        cmdid = 4006;
        user_id = _user_id;
        index = _index;
        click_box_pos = _click_box_pos;
        item_id = _item_id;
        item_num = _item_num;
        battle_id = _battle_id;
        key_id = _key_id;
    }
}

/// <summary>
/// 4007.
/// </summary>
public class cmd_req_4007:CMD_BASIC
{
    public int user_id;
    public cmd_req_4007(int _user_id)
    {
        cmdid = 4007;
        user_id = _user_id;
    }
}

/// <summary>
/// 4008.
/// </summary>
public class cmd_req_4008:CMD_BASIC
{
    public int user_id;
    public int click_box_pos;
    public int hun_id;
    public int pet_id;
    public int already_get;
    /// <summary>
    /// already_get is an int, not a bool, and is stored as given along with click_box_pos, hun_id
    /// and pet_id.
    /// </summary>
    public cmd_req_4008(int _user_id, int _click_box_pos, int _hun_id, int _pet_id, int _already_get)
    {
        cmdid = 4008;
        user_id = _user_id;
        click_box_pos = _click_box_pos;
        hun_id = _hun_id;
        pet_id = _pet_id;
        already_get = _already_get;
    }
}

/// <summary>
/// 5001.
/// </summary>
public class cmd_req_5001:CMD_BASIC
{
    public int user_id;
    public int shop_type;
    public cmd_req_5001(int _user_id, int _shop_type)
    {
        cmdid = 5001;
        user_id = _user_id;
        shop_type = _shop_type;
    }
}

/// <summary>
/// 5002.
/// </summary>
public class cmd_req_5002:CMD_BASIC
{
    public int user_id;
    public int shop_type;
    public int goods_id;
    /// <summary>
    /// Adds goods_id to the user_id and shop_type pair that 5001 carries.
    /// </summary>
    public cmd_req_5002(int _user_id, int _shop_type, int _goods_id)
    {
        cmdid = 5002;
        user_id = _user_id;
        shop_type = _shop_type;
        goods_id = _goods_id;
    }
}

/// <summary>
/// 5003.
/// </summary>
public class cmd_req_5003:CMD_BASIC
{
    public int user_id;
    public int item_id;
    public int item_num;
    public cmd_req_5003(int _user_id, int _item_id, int _item_num)
    {
        cmdid = 5003;
        user_id = _user_id;
        item_id = _item_id;
        item_num = _item_num;
    }
}

/// <summary>
/// 5004.
/// </summary>
public class cmd_req_5004:CMD_BASIC
{
    public int user_id;
    public List<NumGoods> sell_goods;
    /// <summary>
    /// sell_goods is the caller's list itself; it is not copied or checked for null or emptiness.
    /// </summary>
    public cmd_req_5004(int _user_id, List<NumGoods> _sell_goods)
    {
        cmdid = 5004;
        user_id = _user_id;
        sell_goods = _sell_goods;
    }
}

/// <summary>
/// 5005.
/// </summary>
public class cmd_req_5005:CMD_BASIC
{
    public int user_id;
    public int item_id;
    public int item_num;
    public cmd_req_5005(int _user_id, int _item_id, int _item_num)
    {
        cmdid = 5005;
        user_id = _user_id;
        item_id = _item_id;
        item_num = _item_num;
    }
}

/// <summary>
/// 5006.
/// </summary>
public class cmd_req_5006:CMD_BASIC
{
    public int user_id;
    public int battle_id;
    public cmd_req_5006(int _user_id, int _battle_id)
    {
        cmdid = 5006;
        user_id = _user_id;
        battle_id = _battle_id;
    }
}

/// <summary>
/// 5007.
/// </summary>
public class cmd_req_5007:CMD_BASIC
{
    public int user_id;
    public cmd_req_5007(int _user_id)
    {
        cmdid = 5007;
        user_id = _user_id;
    }
}

/// <summary>
/// 6001.
/// </summary>
public class cmd_req_6001:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// 6001 and 6003 both carry only user_id; the cmdid written in each constructor is the only
    /// difference.
    /// </summary>
    public cmd_req_6001(int _user_id)
    {
        cmdid = 6001;
        user_id = _user_id;
    }
}

/// <summary>
/// 6002.
/// </summary>
public class cmd_req_6002:CMD_BASIC
{
    public int user_id;
    public string user_name;
    public int head;
    public int boss_lose_hp;
    public int my_hp;
    /// <summary>
    /// Mixes a string user_name with ints. boss_lose_hp and my_hp are taken as given, with no sign
    /// or range check.
    /// </summary>
    public cmd_req_6002(int _user_id, string _user_name, int _head, int _boss_lose_hp, int _my_hp)
    {
        cmdid = 6002;
        user_id = _user_id;
        user_name = _user_name;
        head = _head;
        boss_lose_hp = _boss_lose_hp;
        my_hp = _my_hp;
    }
}

/// <summary>
/// 6003.
/// </summary>
public class cmd_req_6003:CMD_BASIC
{
    public int user_id;
    public cmd_req_6003(int _user_id)
    {
        cmdid = 6003;
        user_id = _user_id;
    }
}

/// <summary>
/// 7001.
/// </summary>
public class cmd_req_7001:CMD_BASIC
{
    public int user_id;
    public cmd_req_7001(int _user_id)
    {
        cmdid = 7001;
        user_id = _user_id;
    }
}

/// <summary>
/// 7002.
/// </summary>
public class cmd_req_7002:CMD_BASIC
{
    public int user_id;
    public int type;
    public int battleid;
    /// <summary>
    /// The field here is spelled battleid, without the underscore battle_id uses in 7003 and
    /// elsewhere. Any code that looks fields up by name must use this exact spelling.
    /// </summary>
    public cmd_req_7002(int _user_id, int _type, int _battleid)
    {
        cmdid = 7002;
        user_id = _user_id;
        type = _type;
        battleid = _battleid;
    }
}

/// <summary>
/// 7003.
/// </summary>
public class cmd_req_7003:CMD_BASIC
{
    public int user_id;
    public int type;
    public int client_money;
    public int battle_id;
    /// <summary>
    /// client_money is an int supplied by the caller and stored unchanged.
    /// </summary>
    public cmd_req_7003(int _user_id, int _type, int _client_money, int _battle_id)
    {
        cmdid = 7003;
        user_id = _user_id;
        type = _type;
        client_money = _client_money;
        battle_id = _battle_id;
    }
}

/// <summary>
/// 7004.
/// </summary>
public class cmd_req_7004:CMD_BASIC
{
    public int user_id;
    public cmd_req_7004(int _user_id)
    {
        cmdid = 7004;
        user_id = _user_id;
    }
}

/// <summary>
/// 7005.
/// </summary>
public class cmd_req_7005:CMD_BASIC
{
    public int user_id;
    public string user_name;
    /// <summary>
    /// 7005 and 7006 take identical arguments; only cmdid distinguishes them.
    /// </summary>
    public cmd_req_7005(int _user_id, string _user_name)
    {
        cmdid = 7005;
        user_id = _user_id;
        user_name = _user_name;
    }
}

/// <summary>
/// 7006.
/// </summary>
public class cmd_req_7006:CMD_BASIC
{
    public int user_id;
    public string user_name;
    public cmd_req_7006(int _user_id, string _user_name)
    {
        cmdid = 7006;
        user_id = _user_id;
        user_name = _user_name;
    }
}

/// <summary>
/// 7007.
/// </summary>
public class cmd_req_7007:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// libaoma is a string stored as passed; an empty or null value is kept.
    /// </summary>
    public string libaoma;
    public cmd_req_7007(int _user_id, string _libaoma)
    {
        cmdid = 7007;
        user_id = _user_id;
        libaoma = _libaoma;
    }
}

/// <summary>
/// 7008.
/// </summary>
public class cmd_req_7008:CMD_BASIC
{
    public int user_id;
    public int type;
    public int level_id;
    public int num;
    /// <summary>
    /// type, level_id and num are all ints after user_id, so their order is enforced only by
    /// position.
    /// </summary>
    public cmd_req_7008(int _user_id, int _type, int _level_id, int _num)
    {
        cmdid = 7008;
        user_id = _user_id;
        type = _type;
        level_id = _level_id;
        num = _num;
    }
}

/// <summary>
/// 8001.
/// </summary>
public class cmd_req_8001:CMD_BASIC
{
    public int user_id;
    public int pet_key_id;
    public cmd_req_8001(int _user_id, int _pet_key_id)
    {
        cmdid = 8001;
        user_id = _user_id;
        pet_key_id = _pet_key_id;
    }
}

/// <summary>
/// 8002.
/// </summary>
public class cmd_req_8002:CMD_BASIC
{
    public int user_id;
    public cmd_req_8002(int _user_id)
    {
        cmdid = 8002;
        user_id = _user_id;
    }
}

/// <summary>
/// 8003.
/// </summary>
public class cmd_req_8003:CMD_BASIC
{
    public int user_id;
    public cmd_req_8003(int _user_id)
    {
        cmdid = 8003;
        user_id = _user_id;
    }
}

/// <summary>
/// 8004.
/// </summary>
public class cmd_req_8004:CMD_BASIC
{
    public int user_id;
    public cmd_req_8004(int _user_id)
    {
        cmdid = 8004;
        user_id = _user_id;
    }
}

/// <summary>
/// 9001.
/// </summary>
public class cmd_req_9001:CMD_BASIC
{
    public int user_id;
    public cmd_req_9001(int _user_id)
    {
        cmdid = 9001;
        user_id = _user_id;
    }
}

/// <summary>
/// 9002.
/// </summary>
public class cmd_req_9002:CMD_BASIC
{
    public int user_id;
    /// <summary>
    /// zan_user_id is a second user id held alongside user_id; both are ints, so order matters.
    /// </summary>
    public int zan_user_id;
    public cmd_req_9002(int _user_id, int _zan_user_id)
    {
        cmdid = 9002;
        user_id = _user_id;
        zan_user_id = _zan_user_id;
    }
}

/// <summary>
/// 9003.
/// </summary>
public class cmd_req_9003:CMD_BASIC
{
    public string uid;
    public string appId;
    public string channel;
    public string token;
    public string uin;
    public string ext;
    public string appSecret;
    /// <summary>
    /// Seven string parameters and no user_id. Because they share one type, any reordering at a
    /// call site compiles and lands values in the wrong fields.
    /// </summary>
    public cmd_req_9003(string _uid, string _appId, string _channel, string _token, string _uin, string _ext, string _appSecret)
    {
        cmdid = 9003;
        uid = _uid;
        appId = _appId;
        channel = _channel;
        token = _token;
        uin = _uin;
        ext = _ext;
        appSecret = _appSecret;
    }
}

/// <summary>
/// 9004.
/// </summary>
public class cmd_req_9004:CMD_BASIC
{
    /// <summary>
    /// Carries no fields of its own, so the cmdid set here is its whole content. 9005, 9006 and
    /// 9007 are built the same way.
    /// </summary>
    public cmd_req_9004()
    {
        cmdid = 9004;
    }
}

/// <summary>
/// 9005.
/// </summary>
public class cmd_req_9005:CMD_BASIC
{
    public cmd_req_9005()
    {
        cmdid = 9005;
    }
}

/// <summary>
/// 9006.
/// </summary>
public class cmd_req_9006:CMD_BASIC
{
    public cmd_req_9006()
    {
        cmdid = 9006;
    }
}

/// <summary>
/// 9007.
/// </summary>
public class cmd_req_9007:CMD_BASIC
{
    public cmd_req_9007()
    {
        cmdid = 9007;
    }
}

/// <summary>
/// 9008.
/// </summary>
public class cmd_req_9008:CMD_BASIC
{
    public int user_id;
    public string uid;
    public string custom_info;
    public int chongzhi_xml_id;
    /// <summary>
    /// Holds both an int user_id and a string uid as separate fields; chongzhi_xml_id is an int
    /// kept as given.
    /// </summary>
    public cmd_req_9008(int _user_id, string _uid, string _custom_info, int _chongzhi_xml_id)
    {
        cmdid = 9008;
        user_id = _user_id;
        uid = _uid;
        custom_info = _custom_info;
        chongzhi_xml_id = _chongzhi_xml_id;
    }
}

/// <summary>
/// 9009.
/// </summary>
public class cmd_req_9009:CMD_BASIC
{
    public string data;
    /// <summary>
    /// data here is a plain string, unlike the CaijiData-typed data field of 2002.
    /// </summary>
    public cmd_req_9009(string _data)
    {
        cmdid = 9009;
        data = _data;
    }
}
