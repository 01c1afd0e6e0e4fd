/*
 * Keeps the mail list in static state fed by server responses and draws it as a scrolling list.
 * MailManager subscribes once to the server publisher, stores the list from command 1021, and
 * removes a mail when its reward from 1023 is granted; after 1021, 1022 and 1023 it publishes
 * events. PanelMail requests the list on start and rebuilds its rows on those events, so its rows
 * follow MailManager.maildatas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailManager : MonoBehaviour{
    public static int shop_id;
    static bool init_bool;
    public static List<MailData> maildatas;

    public static cmd_res_1021 res1021;
    /// <summary>
    /// The flag stops repeated calls from adding the handler more than once; setnull must run
    /// before init can subscribe again.
    /// </summary>
    public static void init(){
        if(!init_bool){
            init_bool = true;
            PhpManager.publisher.OnPublish += cmd_res;
        }
    }

    public static void setnull(){
        init_bool = false;
        PhpManager.publisher.OnPublish -= cmd_res;
    }
    public static void req_mail(){
        PhpManager.request(new cmd_req_1021(LoginProcess.key_id));
    }

    static void cmd_res(CMD_RES_BASIC cmd){
        print("========MailManager++++++cmd_res==="+cmd.cmdid);
        switch(cmd.cmdid){
            case 1021:
                res1021 = cmd as cmd_res_1021;
                // A response without mail keeps the previous list rather than clearing it.
                if(res1021.mail != null){
                    maildatas = res1021.mail;
                }
                OtherEvent.owner.publish(new EventData("event_mail_data_loaded"));
                //有未读邮件显示红点，邮件为空需要隐藏红点
                RedEvent.owner.publish(new EventData("event_mail_chuli"));
            break;
            case 1022:

                OtherEvent.owner.publish(new EventData("event_mail_data_loaded"));
                RedEvent.owner.publish(new EventData("event_mail_chuli"));
            break;
            case 1023:
                //领取获得奖励
                cmd_res_1023 result = cmd as cmd_res_1023;
                UserInfoManager.get_reward_by_string(result.reward);
                Alert.show_rewards(string.Empty,UserInfoManager.string_to_list_numgoods(result.reward));
                //对应删除当前邮件
                delete_one_mail_data(result.id);
                OtherEvent.owner.publish(new EventData("event_mail_reward_recived"));
            break;
        }
    }

    /// <summary>
    /// Removes only the first mail with the given id and then stops; nothing happens when the list
    /// is null or no id matches.
    /// </summary>
    static void delete_one_mail_data(int id){
        if(maildatas != null){
            int mail_num = maildatas.Count;
            for(int c=0;c<mail_num;c++){
                if(maildatas[c].id == id){
                    maildatas.RemoveAt(c);
                    return;
                }
            }
        }
    }

}


public class PanelMail : MonoBehaviour {
    Transform panel_goods;

    Transform mc;
    void Start () {
        OtherEvent.owner.publish(new EventData("event_hide_zhuye_pets"));
        MailManager.init();
        mc = transform.Find("mc_bottom").Find("mc");

        panel_goods = mc.Find("Panel_goods");

        // Both subscriptions are removed in OnDestroy, so the static publishers stop calling this
        // destroyed panel.
        ZhuYeEvent.owner.OnPublish += click_zhuye;
        OtherEvent.owner.OnPublish += getevent;

        UIEventListener.Get(mc.Find("btn_back").gameObject).onClick = click_back;
        // The 1021 reply reaches MailManager.cmd_res, which publishes event_mail_data_loaded and
        // so triggers show_mail here.
        PhpManager.request(new cmd_req_1021(LoginProcess.key_id));
    }

    void OnDestroy(){
        OtherEvent.owner.OnPublish -= getevent;
        ZhuYeEvent.owner.OnPublish -= click_zhuye;
    }

    void getevent(EventBasic eb){
        if(eb.eventname == "event_mail_data_loaded"){
            print("===");
            show_mail();
        }else if(eb.eventname == "event_mail_reward_recived"){
            show_mail();
        }
    }

    void click_zhuye(EventBasic eb){
        if(eb.eventname == "event_click_zhuye"){
            destroy();
        }
    }

    void click_back(GameObject go){
        OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));
        SoundManager.playclickback();
        ZhuYeEvent.owner.publish(new EventData("event_click_back_to_zhuye"));
        destroy();
    }

    void destroy(){
        Destroy(gameObject);
    }

    void show_mail(){
        // Old rows are always cleared first; with no mail the list stays empty and the mail red
        // dot is hidden.
        UIUtil.destroyChildren(panel_goods);
        if(MailManager.maildatas != null && MailManager.maildatas.Count >0){
            StartCoroutine(start_show_mail());
        }else{
            RedEvent.owner.publish(new EventData("event_hide_red","type_mail"));
        }
    }

    /// <summary>
    /// Builds at most 100 rows, one per frame, each named by its mail id and placed 150 units below
    /// the last: row 0 at y -95, row 1 at -245.
    /// </summary>
    IEnumerator start_show_mail(){
        int max = MailManager.maildatas.Count;
        print("+++++++++++++++"+max);
        if(max > 100){
            max = 100;
        }
        for(int c=0;c<max;c++){
            GameObject one = UIUtil.makeui("prefab/pre_one_mail");
            one.transform.parent = panel_goods;
            one.transform.localPosition = new Vector3(0,-c*150-95,0);
            one.transform.localScale = Vector3.one;
            one.name = MailManager.maildatas[c].id + "";
            one.AddComponent<UIDragScrollView>();
            PreOneMail one_c = one.GetComponent("PreOneMail") as PreOneMail;
            one_c.init(MailManager.maildatas[c]);
            yield return 0;
        }
        yield return 0;
    }
}
