using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// 100001.
/// </summary>
public class cmd_res_100001:CMD_RES_BASIC
{
    public List<NumGoods> get_goods;
    public cmd_res_100001()
    {
        cmdid = 100001;
    }
}

/// <summary>
/// 100002.
/// </summary>
public class cmd_res_100002:CMD_RES_BASIC
{
    public int vip_level;
    public cmd_res_100002()
    {
        cmdid = 100002;
    }
}

/// <summary>
/// 100003.
/// </summary>
public class cmd_res_100003:CMD_RES_BASIC
{
    public MoneyData money_data;
    public cmd_res_100003()
    {
        cmdid = 100003;
    }
}

/// <summary>
/// 1001.
/// </summary>
public class cmd_res_1001:CMD_RES_BASIC
{
    public UserBaseData data;
    public cmd_res_1001()
    {
        cmdid = 1001;
    }
}

/// <summary>
/// 1002.
/// </summary>
public class cmd_res_1002:CMD_RES_BASIC
{
    public UserBaseData data;
    public cmd_res_1002()
    {
        cmdid = 1002;
    }
}

/// <summary>
/// 1003.
/// </summary>
public class cmd_res_1003:CMD_RES_BASIC
{
    public UserBaseData data;
    public cmd_res_1003()
    {
        cmdid = 1003;
    }
}

/// <summary>
/// 1004.
/// </summary>
public class cmd_res_1004:CMD_RES_BASIC
{
    public string sex;
    public string people_name;
    public cmd_res_1004()
    {
        cmdid = 1004;
    }
}

/// <summary>
/// 1005.
/// </summary>
public class cmd_res_1005:CMD_RES_BASIC
{
    public UserBaseData data;
    public cmd_res_1005()
    {
        cmdid = 1005;
    }
}

/// <summary>
/// 1005_.
/// </summary>
public class cmd_res_1005_:CMD_RES_BASIC
{
    public int _key_id;
    public string _guid;
    public string _sex;
    public string _people_name;
    public cmd_res_1005_()
    {
    }
}

/// <summary>
/// 1006.
/// </summary>
public class cmd_res_1006:CMD_RES_BASIC
{
    public UserData userdata;
    public cmd_res_1006()
    {
        cmdid = 1006;
    }
}

/// <summary>
/// 1007.
/// </summary>
public class cmd_res_1007:CMD_RES_BASIC
{
    public UserData userdata;
    public cmd_res_1007()
    {
        cmdid = 1007;
    }
}

/// <summary>
/// 1008.
/// </summary>
public class cmd_res_1008:CMD_RES_BASIC
{
    public PetData petdata;
    public cmd_res_1008()
    {
        cmdid = 1008;
    }
}

/// <summary>
/// 1009.
/// </summary>
public class cmd_res_1009:CMD_RES_BASIC
{
    public List<PetData> pets_infos;
    public cmd_res_1009()
    {
        cmdid = 1009;
    }
}

/// <summary>
/// 1010.
/// </summary>
public class cmd_res_1010:CMD_RES_BASIC
{
    public List<NumGoods> bag_goods;
    public cmd_res_1010()
    {
        cmdid = 1010;
    }
}

/// <summary>
/// 1011.
/// </summary>
public class cmd_res_1011:CMD_RES_BASIC
{
    public int id;
    public int user_id;
    public int item_id;
    public cmd_res_1011()
    {
        cmdid = 1011;
    }
}

/// <summary>
/// 1012.
/// </summary>
public class cmd_res_1012:CMD_RES_BASIC
{
    public PetData petdata;
    public NumGoods numgoods;
    public cmd_res_1012()
    {
        cmdid = 1012;
    }
}

/// <summary>
/// 1013.
/// </summary>
public class cmd_res_1013:CMD_RES_BASIC
{
    public NumGoods numgoods;
    public PetData petdata;
    public cmd_res_1013()
    {
        cmdid = 1013;
    }
}

/// <summary>
/// 1014.
/// </summary>
public class cmd_res_1014:CMD_RES_BASIC
{
    public cmd_res_1014()
    {
        cmdid = 1014;
    }
}

/// <summary>
/// 1015.
/// </summary>
public class cmd_res_1015:CMD_RES_BASIC
{
    public int item_id;
    public int item_num;
    public cmd_res_1015()
    {
        cmdid = 1015;
    }
}

/// <summary>
/// 1016.
/// </summary>
public class cmd_res_1016:CMD_RES_BASIC
{
    public int tili;
    public int exp;
    public cmd_res_1016()
    {
        cmdid = 1016;
    }
}

/// <summary>
/// 1017.
/// </summary>
public class cmd_res_1017:CMD_RES_BASIC
{
    public List<NumGoods> get_goods;
    public cmd_res_1017()
    {
        cmdid = 1017;
    }
}

/// <summary>
/// 1018.
/// </summary>
public class cmd_res_1018:CMD_RES_BASIC
{
    public List<OneTaskServer> tasks;
    public cmd_res_1018()
    {
        cmdid = 1018;
    }
}

/// <summary>
/// 1019.
/// </summary>
public class cmd_res_1019:CMD_RES_BASIC
{
    public int task_id;
    public List<NumGoods> reward;
    public cmd_res_1019()
    {
        cmdid = 1019;
    }
}

/// <summary>
/// 1020.
/// </summary>
public class cmd_res_1020:CMD_RES_BASIC
{
    public int task_id;
    public List<NumGoods> reward;
    public List<OneTaskServer> tasks;
    public cmd_res_1020()
    {
        cmdid = 1020;
    }
}

/// <summary>
/// 1021.
/// </summary>
public class cmd_res_1021:CMD_RES_BASIC
{
    public List<MailData> mail;
    public cmd_res_1021()
    {
        cmdid = 1021;
    }
}

/// <summary>
/// 1022.
/// </summary>
public class cmd_res_1022:CMD_RES_BASIC
{
    public cmd_res_1022()
    {
        cmdid = 1022;
    }
}

/// <summary>
/// 1023.
/// </summary>
public class cmd_res_1023:CMD_RES_BASIC
{
    public int id;
    public string reward;
    public cmd_res_1023()
    {
        cmdid = 1023;
    }
}

/// <summary>
/// 1024.
/// </summary>
public class cmd_res_1024:CMD_RES_BASIC
{
    public int miao;
    public cmd_res_1024()
    {
        cmdid = 1024;
    }
}

/// <summary>
/// 1025.
/// </summary>
public class cmd_res_1025:CMD_RES_BASIC
{
    public QianDaoData data;
    public NumGoods reward;
    public cmd_res_1025()
    {
        cmdid = 1025;
    }
}

/// <summary>
/// 1026.
/// </summary>
public class cmd_res_1026:CMD_RES_BASIC
{
    public QianDaoData data;
    public cmd_res_1026()
    {
        cmdid = 1026;
    }
}

/// <summary>
/// 1027.
/// </summary>
public class cmd_res_1027:CMD_RES_BASIC
{
    public List<ChouKaData> data;
    public cmd_res_1027()
    {
        cmdid = 1027;
    }
}

/// <summary>
/// 1028.
/// </summary>
public class cmd_res_1028:CMD_RES_BASIC
{
    public PetData petdata;
    public NumGoods get_goods;
    public ChouKaData chouka_data;
    public MoneyData money_data;
    public cmd_res_1028()
    {
        cmdid = 1028;
    }
}

/// <summary>
/// 1029.
/// </summary>
public class cmd_res_1029:CMD_RES_BASIC
{
    public PetData petdata;
    public List<NumGoods> get_goods;
    public ChouKaData chouka_data;
    public MoneyData money_data;
    public cmd_res_1029()
    {
        cmdid = 1029;
    }
}

/// <summary>
/// 1030.
/// </summary>
public class cmd_res_1030:CMD_RES_BASIC
{
    public int head_type;
    public cmd_res_1030()
    {
        cmdid = 1030;
    }
}

/// <summary>
/// 1031.
/// </summary>
public class cmd_res_1031:CMD_RES_BASIC
{
    public int xinshou;
    public cmd_res_1031()
    {
        cmdid = 1031;
    }
}

/// <summary>
/// 1032.
/// </summary>
public class cmd_res_1032:CMD_RES_BASIC
{
    public PetData petdata;
    public cmd_res_1032()
    {
        cmdid = 1032;
    }
}

/// <summary>
/// 1033.
/// </summary>
public class cmd_res_1033:CMD_RES_BASIC
{
    public PetData petdata;
    public cmd_res_1033()
    {
        cmdid = 1033;
    }
}

/// <summary>
/// 1034.
/// </summary>
public class cmd_res_1034:CMD_RES_BASIC
{
    public int can;
    public cmd_res_1034()
    {
        cmdid = 1034;
    }
}
