/*
 * Declares one data class per numbered command, each derived from CMD_RES_BASIC, with a
 * parameterless constructor that only writes the class number into cmdid; cmd_res_1005_ is the one
 * class whose constructor sets nothing. No field is initialised here, so ints read 0, bools false,
 * and every string, list or data object null until code outside these classes fills them. Every
 * cmdid set here is also set by a cmd_req class with the same number, so the two can be paired by
 * that value. Identical field names sometimes carry different types from class to class.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// 100001.
/// </summary>
public class cmd_res_100001:CMD_RES_BASIC
{
    /// <summary>
    /// The constructor does not create this list, so it stays null until the object is filled;
    /// readers should check for null before iterating.
    /// </summary>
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
    /// <summary>
    /// money_data appears in many classes below, such as 1028, 2006 and 4002, always typed
    /// MoneyData.
    /// </summary>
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
    /// <summary>
    /// 1001, 1002, 1003 and 1005 all expose a single UserBaseData named data, so once cmdid is
    /// known they can be read the same way.
    /// </summary>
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
    /// <summary>
    /// Carries the same two string field names as cmd_req_1004, but without its id; both start
    /// null.
    /// </summary>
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
    /// <summary>
    /// cmdid is left as CMD_RES_BASIC initialises it, so this class cannot be told apart by cmdid.
    /// Its fields also carry a leading underscore, unlike the rest.
    /// </summary>
    public cmd_res_1005_()
    {
    }
}

/// <summary>
/// 1006.
/// </summary>
public class cmd_res_1006:CMD_RES_BASIC
{
    /// <summary>
    /// 1006 and 1007 share this single UserData field named userdata.
    /// </summary>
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
    /// <summary>
    /// A list of PetData rather than the single petdata used by 1008; 4005 has this same field name
    /// and type.
    /// </summary>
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
    /// <summary>
    /// id, user_id and item_id are separate ints, all 0 until filled.
    /// </summary>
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
    /// <summary>
    /// Same two field types as 1012, declared in the opposite order.
    /// </summary>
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
    /// <summary>
    /// Adds no fields beyond CMD_RES_BASIC; 1022 and 5001 are built the same way.
    /// </summary>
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
    /// <summary>
    /// reward is a List&lt;NumGoods&gt; here, while 1023 declares reward as a string and 1025 as a
    /// single NumGoods. Code handling reward must use the type of the specific class.
    /// </summary>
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
    /// <summary>
    /// Extends the 1019 layout with a tasks list of OneTaskServer.
    /// </summary>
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
    /// <summary>
    /// A list of ChouKaData, whereas 1028 and 1029 each carry a single chouka_data.
    /// </summary>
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
    /// <summary>
    /// get_goods is a single NumGoods here but a List&lt;NumGoods&gt; in 1029, despite the same
    /// name.
    /// </summary>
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
    public NumGoods numgoods;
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
    public MoneyData money_data;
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
    /// <summary>
    /// can is an int, not a bool, and reads 0 until filled.
    /// </summary>
    public int can;
    public cmd_res_1034()
    {
        cmdid = 1034;
    }
}

/// <summary>
/// 2000.
/// </summary>
public class cmd_res_2000:CMD_RES_BASIC
{
    public DailyData daily_data;
    /// <summary>
    /// total_tili is an int that also appears in 3007, 3008 and 3010.
    /// </summary>
    public int total_tili;
    public cmd_res_2000()
    {
        cmdid = 2000;
    }
}

/// <summary>
/// 2001.
/// </summary>
public class cmd_res_2001:CMD_RES_BASIC
{
    public CaijiData data;
    public cmd_res_2001()
    {
        cmdid = 2001;
    }
}

/// <summary>
/// 2003.
/// </summary>
public class cmd_res_2003:CMD_RES_BASIC
{
    public int sheng_type;
    public NumGoods reduce_good;
    public MoneyData money_data;
    public cmd_res_2003()
    {
        cmdid = 2003;
    }
}

/// <summary>
/// 2005.
/// </summary>
public class cmd_res_2005:CMD_RES_BASIC
{
    public List<NumGoods> get_goods;
    public cmd_res_2005()
    {
        cmdid = 2005;
    }
}

/// <summary>
/// 2006.
/// </summary>
public class cmd_res_2006:CMD_RES_BASIC
{
    public MoneyData money_data;
    public NumGoods get_good;
    public cmd_res_2006()
    {
        cmdid = 2006;
    }
}

/// <summary>
/// 2007.
/// </summary>
public class cmd_res_2007:CMD_RES_BASIC
{
    public NumGoods reduce_good;
    public cmd_res_2007()
    {
        cmdid = 2007;
    }
}

/// <summary>
/// 2008.
/// </summary>
public class cmd_res_2008:CMD_RES_BASIC
{
    public List<NumGoods> rewards;
    public cmd_res_2008()
    {
        cmdid = 2008;
    }
}

/// <summary>
/// 3001.
/// </summary>
public class cmd_res_3001:CMD_RES_BASIC
{
    public int battle_id;
    public int cost_tili;
    public DailyData daily_data;
    public cmd_res_3001()
    {
        cmdid = 3001;
    }
}

/// <summary>
/// 3002.
/// </summary>
public class cmd_res_3002:CMD_RES_BASIC
{
    public List<NumGoods> get_goods;
    public int get_gold;
    public LevelInfoData levelinfo;
    public int star;
    /// <summary>
    /// is_drop02 is a bool and reads false until filled, so an absent value and an explicit false
    /// look the same.
    /// </summary>
    public bool is_drop02;
    public DailyData daily_data;
    public cmd_res_3002()
    {
        cmdid = 3002;
    }
}

/// <summary>
/// 3005.
/// </summary>
public class cmd_res_3005:CMD_RES_BASIC
{
    public List<FubenData> fubendatas;
    public cmd_res_3005()
    {
        cmdid = 3005;
    }
}

/// <summary>
/// 3006.
/// </summary>
public class cmd_res_3006:CMD_RES_BASIC
{
    public FubenData fubendata;
    public cmd_res_3006()
    {
        cmdid = 3006;
    }
}

/// <summary>
/// 3007.
/// </summary>
public class cmd_res_3007:CMD_RES_BASIC
{
    public int total_tili;
    public cmd_res_3007()
    {
        cmdid = 3007;
    }
}

/// <summary>
/// 3008.
/// </summary>
public class cmd_res_3008:CMD_RES_BASIC
{
    public int total_tili;
    public cmd_res_3008()
    {
        cmdid = 3008;
    }
}

/// <summary>
/// 3010.
/// </summary>
public class cmd_res_3010:CMD_RES_BASIC
{
    public MoneyData money_data;
    public DailyData daily_data;
    public int total_tili;
    /// <summary>
    /// The widest class here: money, daily data, total_tili, levelinfo, goods, is_drop02, exp and
    /// gold, all default until filled.
    /// </summary>
    public LevelInfoData levelinfo;
    public List<NumGoods> get_goods;
    public bool is_drop02;
    public int exp;
    public int gold;
    public cmd_res_3010()
    {
        cmdid = 3010;
    }
}

/// <summary>
/// 3012.
/// </summary>
public class cmd_res_3012:CMD_RES_BASIC
{
    public List<NumGoods> rewards;
    public cmd_res_3012()
    {
        cmdid = 3012;
    }
}

/// <summary>
/// 3013.
/// </summary>
public class cmd_res_3013:CMD_RES_BASIC
{
    public List<NumGoods> rewards;
    /// <summary>
    /// remain_egg is a single NumGoods, held beside the rewards list.
    /// </summary>
    public NumGoods remain_egg;
    public cmd_res_3013()
    {
        cmdid = 3013;
    }
}

/// <summary>
/// 4001.
/// </summary>
public class cmd_res_4001:CMD_RES_BASIC
{
    public PetData pet_info;
    public int item_pos;
    public int item_id;
    public cmd_res_4001()
    {
        cmdid = 4001;
    }
}

/// <summary>
/// 4002.
/// </summary>
public class cmd_res_4002:CMD_RES_BASIC
{
    public int item_id;
    public MoneyData money_data;
    public cmd_res_4002()
    {
        cmdid = 4002;
    }
}

/// <summary>
/// 4003.
/// </summary>
public class cmd_res_4003:CMD_RES_BASIC
{
    public PetData pet_info;
    public cmd_res_4003()
    {
        cmdid = 4003;
    }
}

/// <summary>
/// 4004.
/// </summary>
public class cmd_res_4004:CMD_RES_BASIC
{
    public MoneyData money_data;
    public NumGoods numgood;
    public PetData pet_info;
    public cmd_res_4004()
    {
        cmdid = 4004;
    }
}

/// <summary>
/// 4005.
/// </summary>
public class cmd_res_4005:CMD_RES_BASIC
{
    public List<PetData> pets_infos;
    public cmd_res_4005()
    {
        cmdid = 4005;
    }
}

/// <summary>
/// 4006.
/// </summary>
public class cmd_res_4006:CMD_RES_BASIC
{
    public int index;
    /// <summary>
    /// key_goods and get_good are separate single NumGoods objects, held beside index,
    /// click_box_pos and petdata.
    /// </summary>
    public NumGoods key_goods;
    public int click_box_pos;
    public PetData petdata;
    public NumGoods get_good;
    public cmd_res_4006()
    {
        cmdid = 4006;
    }
}

/// <summary>
/// 4007.
/// </summary>
public class cmd_res_4007:CMD_RES_BASIC
{
    public MoneyData money_data;
    public cmd_res_4007()
    {
        cmdid = 4007;
    }
}

/// <summary>
/// 5001.
/// </summary>
public class cmd_res_5001:CMD_RES_BASIC
{
    public cmd_res_5001()
    {
        cmdid = 5001;
    }
}

/// <summary>
/// 5002.
/// </summary>
public class cmd_res_5002:CMD_RES_BASIC
{
    public NumGoods buy_good;
    public MoneyData money_data;
    public cmd_res_5002()
    {
        cmdid = 5002;
    }
}

/// <summary>
/// 5003.
/// </summary>
public class cmd_res_5003:CMD_RES_BASIC
{
    public NumGoods sell_good;
    public int get_gold;
    public cmd_res_5003()
    {
        cmdid = 5003;
    }
}

/// <summary>
/// 5004.
/// </summary>
public class cmd_res_5004:CMD_RES_BASIC
{
    public List<NumGoods> sell_goods;
    public int get_gold;
    public cmd_res_5004()
    {
        cmdid = 5004;
    }
}

/// <summary>
/// 5005.
/// </summary>
public class cmd_res_5005:CMD_RES_BASIC
{
    public NumGoods buy_good;
    public MoneyData money_data;
    public cmd_res_5005()
    {
        cmdid = 5005;
    }
}

/// <summary>
/// 5006.
/// </summary>
public class cmd_res_5006:CMD_RES_BASIC
{
    public MoneyData money_data;
    public cmd_res_5006()
    {
        cmdid = 5006;
    }
}

/// <summary>
/// 5007.
/// </summary>
public class cmd_res_5007:CMD_RES_BASIC
{
    /// <summary>
    /// reward is a string in this class, not a NumGoods.
    /// </summary>
    public string reward;
    public DailyData daily_data;
    public cmd_res_5007()
    {
        cmdid = 5007;
    }
}

/// <summary>
/// 6001.
/// </summary>
public class cmd_res_6001:CMD_RES_BASIC
{
    public BossData boss_data;
    public List<BossRankingData> rankingdata;
    public int my_ranking;
    public BossRankingData my_rankingdata;
    public cmd_res_6001()
    {
        cmdid = 6001;
    }
}

/// <summary>
/// 6002.
/// </summary>
public class cmd_res_6002:CMD_RES_BASIC
{
    public BossData boss_data;
    public cmd_res_6002()
    {
        cmdid = 6002;
    }
}

/// <summary>
/// 6003.
/// </summary>
public class cmd_res_6003:CMD_RES_BASIC
{
    public BossData boss_data;
    /// <summary>
    /// final_kill_id is an int and final_kill a string; both default until filled.
    /// </summary>
    public int final_kill_id;
    public string final_kill;
    public cmd_res_6003()
    {
        cmdid = 6003;
    }
}

/// <summary>
/// 7001.
/// </summary>
public class cmd_res_7001:CMD_RES_BASIC
{
    public DailyData daily_data;
    public cmd_res_7001()
    {
        cmdid = 7001;
    }
}

/// <summary>
/// 7002.
/// </summary>
public class cmd_res_7002:CMD_RES_BASIC
{
    public DailyData daily_data;
    public cmd_res_7002()
    {
        cmdid = 7002;
    }
}

/// <summary>
/// 7003.
/// </summary>
public class cmd_res_7003:CMD_RES_BASIC
{
    public int type;
    public MoneyData money_data;
    public DailyData daily_data;
    public int tili;
    public cmd_res_7003()
    {
        cmdid = 7003;
    }
}

/// <summary>
/// 7004.
/// </summary>
public class cmd_res_7004:CMD_RES_BASIC
{
    public string user_name;
    public cmd_res_7004()
    {
        cmdid = 7004;
    }
}

/// <summary>
/// 7005.
/// </summary>
public class cmd_res_7005:CMD_RES_BASIC
{
    public string user_name;
    public MoneyData money_data;
    public cmd_res_7005()
    {
        cmdid = 7005;
    }
}

/// <summary>
/// 8001.
/// </summary>
public class cmd_res_8001:CMD_RES_BASIC
{
    public MoneyData money_data;
    public PetData petdata;
    public cmd_res_8001()
    {
        cmdid = 8001;
    }
}

/// <summary>
/// 8002.
/// </summary>
public class cmd_res_8002:CMD_RES_BASIC
{
    /// <summary>
    /// The name zandata is reused in 8002, 8003, 8004 and 9001 with four element types:
    /// ChongzhiRankData, ZhanliData, FarestLevelData and ZanData.
    /// </summary>
    public List<ChongzhiRankData> zandata;
    public cmd_res_8002()
    {
        cmdid = 8002;
    }
}

/// <summary>
/// 8003.
/// </summary>
public class cmd_res_8003:CMD_RES_BASIC
{
    public List<ZhanliData> zandata;
    public cmd_res_8003()
    {
        cmdid = 8003;
    }
}

/// <summary>
/// 8004.
/// </summary>
public class cmd_res_8004:CMD_RES_BASIC
{
    public List<FarestLevelData> zandata;
    public cmd_res_8004()
    {
        cmdid = 8004;
    }
}

/// <summary>
/// 9001.
/// </summary>
public class cmd_res_9001:CMD_RES_BASIC
{
    public List<ZanData> zandata;
    public cmd_res_9001()
    {
        cmdid = 9001;
    }
}

/// <summary>
/// 9002.
/// </summary>
public class cmd_res_9002:CMD_RES_BASIC
{
    public int tili;
    public int zan_user_id;
    public cmd_res_9002()
    {
        cmdid = 9002;
    }
}

/// <summary>
/// 9005.
/// </summary>
public class cmd_res_9005:CMD_RES_BASIC
{
    /// <summary>
    /// uid and token are strings, null until filled.
    /// </summary>
    public string uid;
    public string token;
    public cmd_res_9005()
    {
        cmdid = 9005;
    }
}

/// <summary>
/// 9008.
/// </summary>
public class cmd_res_9008:CMD_RES_BASIC
{
    public UserData userdata;
    /// <summary>
    /// chongzhi_datas holds a single ChongZhiData object, not a list, despite the plural name.
    /// </summary>
    public ChongZhiData chongzhi_datas;
    public int zengsong_diamond;
    public int chongzhi_xml_id;
    public cmd_res_9008()
    {
        cmdid = 9008;
    }
}
