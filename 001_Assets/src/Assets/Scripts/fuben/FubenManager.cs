/*
 * Keeps the player's dungeon progress in static state and answers queries about it for the rest of
 * the game. init subscribes cmd_res to server replies once and requests command 3005. That reply
 * fills fuben_all_datas, and the star string of each chapter is parsed into allfubenStars, keyed
 * by chapter id and mode. Unlock checks, star totals and chapter progress all read that
 * dictionary. update_fuben_star rewrites one chapter's entry locally and sends the whole string
 * back with command 3006. The 3010 reply finishes a sweep and releases lock_once_sao, and the map
 * methods record the chapter and mode and rebuild Panel_fuben.
 */
using UnityEngine;
using System.Collections.Generic;

public class FubenManager : MonoBehaviour {
    public const int normal_mode_tili_cost = 6;
    public const int hard_mode_tili_cost = 12;
    /// <summary>
    /// Guards init so the handler is added and 3005 requested only once; setnull clears it along
    /// with the subscription, so a later init does both again.
    /// </summary>
    private static bool init_bool;
    public static List<FubenData> fuben_all_datas;
    /// <summary>
    /// Star records per chapter under keys like "3_1" (chapter 3, mode 1); each list holds only
    /// battles that have a stored star count, in the order of the server string.
    /// </summary>
    public static Dictionary<string, List<OneFubenStar>> allfubenStars;
    public static int fuben_chap_id = 0;
    public static int fuben_jingying = 0;
    public static int current_select_id = -1;
    public const string so_nearest_jingying_mode = "so_nearest_jingying_mode";
    public const string so_nearest_chap_id = "so_nearest_chap_id";

    public static int get_so_jingying() {
        return SoManager.GetInt(so_nearest_jingying_mode);
    }
    static void set_so_jingying(int jingying) {
        SoManager.SetInt(so_nearest_jingying_mode, jingying);
    }
    public static bool bool_show_star_anm = false;
    public static bool lock_once_sao = false;
    public static bool can_show_star_anm = false;
    public static int come_from = 0;
    public static int which_battleid_drop_item = 0;
    public static int which_battleid_drop_item_id = 0;
    public static bool only_req_data = true;
    public static void init(int _come_from = 0) {
        if (!init_bool) {
            init_bool = true;
            PhpManager.publisher.OnPublish += cmd_res;
            only_req_data = true;
            PhpManager.request(new cmd_req_3005(LoginProcess.key_id));//index/3005 玩家副本(精英/普通)数据
        }
        // come_from is overwritten on every call, even when the request was made earlier.
        come_from = _come_from;
    }
    public static void setnull() {
        init_bool = false;
        PhpManager.publisher.OnPublish -= cmd_res;
    }
    static List<OneFubenStar> try_get_list_from_dic(int chap_id, int jingying) {
        List<OneFubenStar> list = null;
        allfubenStars.TryGetValue(chap_id + "_" + jingying, out list);
        return list;
    }
    public static List<OneFubenStar> getFubenStars(int chap_id, int jingying) {
        List<OneFubenStar> list = try_get_list_from_dic(chap_id, jingying);
        // A chapter with no records yields a new empty list that is not stored, so adding to it
        // leaves the dictionary unchanged.
        if (list == null) {
            list = new List<OneFubenStar>();
        }
        return list;
    }
    static void cmd_res(CMD_RES_BASIC cmd) {
        print("==========FubenManager======+++++++cmd_res===" + cmd.cmdid);
        switch (cmd.cmdid) {
            case 3005:
                cmd_res_3005 cmd_3005 = cmd as cmd_res_3005;
                fuben_all_datas = cmd_3005.fubendatas;
                // The dictionary is built from the data just stored, and DailyManager.init is
                // called only after that.
                init_all_fuben_data();
                DailyManager.init();
                break;
            case 3006:
                cmd_res_3006 cmd_3006 = cmd as cmd_res_3006;
                update_fubendata_by_chap_id(cmd_3006.fubendata);                
                break;
            case 3010:
                cmd_res_3010 cmd_3010 = cmd as cmd_res_3010;
                // A sweep uses one item 2400013, so the local count is lowered by one here.
                BagManager.update_item_num(2400013, -1);
                UserInfoManager.update_money(cmd_3010.money_data);
                DailyManager.update_daily_data(cmd_3010.daily_data);
                UserInfoManager.update_tili(cmd_3010.total_tili);
                OtherEvent.owner.publish(new EventData("event_tili_changed", null));
                BattleEvent.owner.publish(new EventData("event_saodang_succ", null));
                BagManager.update_level_info_data(cmd_3010.levelinfo);
                List<List<NumGoods>> list = KaiBaoXiangManager.get_nine_to_three(cmd_3010.get_goods);
                KaiBaoXiangManager.show_kaibaoxiang_panel_in_battle(cmd_3010.is_drop02, list, FightManager.battleinfo.id, false, true); 
                // Clears the lock that FubenNext.click_saodang sets before sending 3010, allowing
                // the next sweep.
                lock_once_sao = false;
                break;
        }
    }
    public static FubenData have_fubendata_in_chap(int chap_id, int jingying) {
        for (int i = 0; i < fuben_all_datas.Count; i++) {
            if (fuben_all_datas[i].chap_id == chap_id && fuben_all_datas[i].jingying == jingying) {
                return fuben_all_datas[i];
            }
        }
        return null;
    }
    public static void update_fubendata_by_chap_id(FubenData fd) {
        FubenData one = have_fubendata_in_chap(fd.chap_id, fd.jingying);
        if (one == null) {
            fuben_all_datas.Add(fd);
        } else {
            // An existing record takes only the new battle_time; its stars_string is kept.
            one.battle_time = fd.battle_time;
        }
    }
    //这个战斗id可不可以玩
    public static bool can_play_this_battle(int chap_id, int battle_id) {
        BattleInfo battleinfo = BattleInfo.getItem(battle_id);
        bool b = is_unlock_this_battle(chap_id, battle_id);
        if (b) {
            return true;
        }
        // A battle without stars is still playable when the chapter's last record is the battle id
        // just before it: records ending at 104 make 105 playable. An empty list leaves only the
        // unlock check.
        List<OneFubenStar> list = getFubenStars(chap_id, battleinfo.jingying);
        if (list.Count > 0) {
            if (list[list.Count - 1].id == battle_id - 1) {
                return true;
            }
        }
        return false;
    }
    //这一个副本解锁了没有
    public static bool is_unlock_this_battle(int chap_id, int battle_id) {
        int star = get_star_by_battleid(battle_id);
        if (star > 0) {
            return true;
        }
        return false;
    }
    static void mask_small(EventBasic eb) {
        print("==========mask_small========");
    }
    //这个章节一共几颗星星
    public static int get_total_stars_in_chap(int chap_id, int jingying) {
        List<OneFubenStar> list = getFubenStars(chap_id, jingying);
        int num = 0;
        for (int i = 0; i < list.Count; i++) {
            num += list[i].star;
        }
        return num;
    }
    public static FubenData get_fuben_data_by_chap_id(int chap_id, int jingying) {
        for (int i = 0; i < fuben_all_datas.Count; i++) {
            if (fuben_all_datas[i].chap_id == chap_id && fuben_all_datas[i].jingying == jingying) {
                return fuben_all_datas[i];
            }
        }
        // A chapter the server did not report gets a fresh record with an empty stars_string,
        // which get_last_chap_id treats as not started; it is not added to fuben_all_datas.
        FubenData fd = new FubenData();
        fd.chap_id = chap_id;
        fd.jingying = jingying;
        fd.baoxiang = 0;
        fd.stars_string = string.Empty;
        return fd;
    }
    public static void next_big(int chap_id) {
        fuben_chap_id = chap_id;

        SoManager.SetInt(so_nearest_chap_id, fuben_chap_id);

        init_fuben_map();
    }
    public static void prev_big(int chap_id) {
        fuben_chap_id = chap_id;
        SoManager.SetInt(so_nearest_chap_id, fuben_chap_id);
        init_fuben_map();
    }
    public static void enter_fuben_map(int chap_id, int jingying) {
        fuben_chap_id = chap_id;
        fuben_jingying = jingying;
        // Only chapter ids below 10000 are saved as the last visited chapter and mode; higher ids
        // change the current values without being remembered.
        if (fuben_chap_id < 10000) {
            SoManager.SetInt(so_nearest_chap_id, fuben_chap_id);
            set_so_jingying(jingying);
        }
        init_fuben_map();
    }
    static void init_all_fuben_data() {
        allfubenStars = new Dictionary<string, List<OneFubenStar>>();
        for (int i = 0; i < fuben_all_datas.Count; i++) {
            FubenData fd = fuben_all_datas[i];
            // Strings shorter than three characters, the length of the smallest "id,star" pair,
            // are skipped, so such a chapter gets no dictionary entry.
            if (fd.stars_string == null || fd.stars_string.Length < 3) {
                continue;
            }
            set_one_chap_data(fd.stars_string);
        }
        print("+++++++++++init_fuben_data++++++++++++++++");
    }
    //根据服务器返回的一个章节的数据 设置一个章节的数据
    static void set_one_chap_data(string stars_string) {
        // Parses "id,star;id,star" into entries, taking each mode from BattleInfo, then stores the
        // list under the first battle's chapter and mode, replacing any old list. "101,3;102,2"
        // gives (101,3) and (102,2).
        List<OneFubenStar> list = new List<OneFubenStar>();
        string[] battlestars = stars_string.Split(';');
        for (int i = 0; i < battlestars.Length; i++) {
            string[] battlestar = battlestars[i].Split(',');
            int battle_id = int.Parse(battlestar[0]);
            int star = int.Parse(battlestar[1]);
            int jingying = BattleInfo.getItem(battle_id).jingying;
            list.Add(new OneFubenStar(battle_id, star, jingying));
        }
        BattleInfo bi = BattleInfo.getItem(list[0].id);
        allfubenStars[string.Concat(bi.chap_id, "_", bi.jingying)] = list;

        print(string.Concat(bi.chap_id, "-------init one fuben data------", bi.jingying));
    }
    //刷新页面了
    static void init_fuben_map() {
        // An open Panel_fuben is unloaded first, so the new one is built from scratch with
        // fuben_chap_id and fuben_jingying.
        GameObject go = ModuleManager.getModule("Panel_fuben");
        if (go != null) {
            ModuleManager.unloadModuleFast("Panel_fuben");
        }
        GameObject fuben = ModuleManager.loadModule("Panel_fuben");
        Fuben fuben_info = (Fuben)fuben.GetComponent("Fuben");
        fuben_info.init(fuben_chap_id, fuben_jingying);
    }
    //更新一个副本的星星数
    public static void update_fuben_star(int battle_id, int star_num) {
        // Rebuilds the chapter's whole string while walking its list, raising battle_id's stars
        // only if star_num is higher. With (101,3),(102,1), updating 102 with 2 gives
        // "101,3;102,2". A new battle 103 with 1 is appended as "101,3;102,1;103,1". The string is
        // then reparsed into the dictionary and sent with 3006.
        BattleInfo my_info = BattleInfo.getItem(battle_id);
        List<OneFubenStar> list = getFubenStars(my_info.chap_id, my_info.jingying);
        int len = list.Count;
        string stars = string.Empty;
        bool find = false;
        for (int i = 0; i < len; i++) {
            OneFubenStar one = list[i];
            if (one.id == battle_id) {
                find = true;
                if (one.star < star_num) {
                    one.star = star_num;
                }
            }
            stars += string.Concat(one.id, ",", one.star);
            if (i != len - 1) {
                stars += ";";
            }
        }
        // With no earlier records the new pair is written without a leading separator.
        if (!find) {
            OneFubenStar one = new OneFubenStar(battle_id, star_num, my_info.jingying);
            list.Add(one);
            if (list.Count == 1) {
                stars += string.Concat(one.id, ",", one.star);
            } else {
                stars += string.Concat(";", one.id, ",", one.star);
            }
        }
        set_one_chap_data(stars);
        print("update_fuben_star===str=" + stars);
        PhpManager.request(new cmd_req_3006(LoginProcess.key_id, my_info.chap_id, my_info.jingying, battle_id, star_num, stars));//index/3006 发送副本章节信息
    }

    public static bool can_goto_next_chap(int chap_id, int jingying) {
        int num = get_pass_battle_num_in_chap(chap_id, jingying);
        // Mode 0 needs 15 battles with records before the next chapter opens; any other mode needs
        // 5.
        if (jingying == 0) {
            return num >= 15;
        }
        return num >= 5;
    }

    public static int get_pass_battle_num_in_chap(int chap_id, int jingying) {
        List<OneFubenStar> list = getFubenStars(chap_id, jingying);
        int num = list.Count;
        return num;
    }
    public static int get_star_by_battleid(int battle_id) {
        BattleInfo my_info = BattleInfo.getItem(battle_id);
        List<OneFubenStar> list = getFubenStars(my_info.chap_id, my_info.jingying);

        int count = list.Count;
        for (int i = 0; i < count; i++) {
            if (battle_id == list[i].id) {
                return list[i].star;
            }
        }
        return 0;
    }
    public static List<BattleInfo> get_big_fuben_datas(int big_id, int jingying) {
        List<BattleInfo> list = new List<BattleInfo>();
        List<BattleInfo> fulllist = BattleInfo.getItems();
        int count = fulllist.Count;
        bool b2 = false;
        // Returns only the first contiguous run of matching entries in BattleInfo.getItems order,
        // stopping at the first mismatch after it.
        for (int i = 0; i < count; i++) {
            if (big_id == fulllist[i].chap_id && fulllist[i].jingying == jingying) {
                b2 = true;
                list.Add(fulllist[i]);
            } else if (b2) {
                break;
            }
        }
        return list;
    }
    //这个怪物是不是可以掉落某个物品
    public static int is_drop_this_item(BattleInfo battleinfo,int item_id) {
        print("==" + battleinfo.drop01_id);
        // drop01_id is parsed as a chest id. The result is 1 when the item id's text appears
        // anywhere in baoxiang1, baoxiang2 or baoxiang3, otherwise 0, including when no chest is
        // found.
        int id = int.Parse(battleinfo.drop01_id);
        KaibaoxiangInfo kaibaoxiang = KaibaoxiangInfo.getItem(id);
        if (kaibaoxiang != null) {
            if (kaibaoxiang.baoxiang1.IndexOf(item_id.ToString()) >= 0) {
                return 1;
            } else if (kaibaoxiang.baoxiang2.IndexOf(item_id.ToString()) >= 0) {
                return 1;
            } else if (kaibaoxiang.baoxiang3.IndexOf(item_id.ToString()) >= 0) {
                return 1;
            }
        }
        return 0;
    }
    public static int get_last_chap_id(int jingying) {
        // Returns the first chapter from 1 to config.normal_fuben_max that has no star string or
        // too few records (under 5 for mode 1, under 15 otherwise); if none qualifies it falls
        // back to 1.
        for (int i = 1; i <= config.normal_fuben_max; i++) {
            FubenData fb = get_fuben_data_by_chap_id(i, jingying);
            if (fb.stars_string != string.Empty) {
                List<OneFubenStar> list = getFubenStars(i, jingying);
                if (jingying == 1) {
                    if (list.Count < 5) {
                        return i;
                    }
                } else {
                    if (list.Count < 15) {
                        return i;
                    }
                }
            } else {
                return i;
            }
        }
        return 1;
    }

    public static int get_battle_index_in_chap(int chap_id, int battleid) {
        // The index counts the chapter's battles in both modes, since get_battle_list_by_chap_id
        // filters by chapter only; -1 means not found.
        List<BattleInfo> list = get_battle_list_by_chap_id(chap_id);
        int n = list.Count;
        for (int i = 0; i < n; i++) {
            if (list[i].id == battleid) {
                return i;
            }
        }
        return -1;
    }

    public static List<BattleInfo> get_battle_list_by_chap_id(int chap_id) {
        List<BattleInfo> list = new List<BattleInfo>();
        List<BattleInfo> li = BattleInfo.getItems();
        int n = li.Count;
        for (int i = 0; i < n; i++) {
            if (li[i].chap_id == chap_id) {
                list.Add(li[i]);
            }
        }
        return list;
    }
}
