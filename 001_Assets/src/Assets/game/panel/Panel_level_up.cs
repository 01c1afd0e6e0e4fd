/*
 * Shows the level-up panel: on start it fills each before/after row from the player's current
 * level and stamina, scales in from 0.8 with a sound, and waits for a tap on its alpha background.
 * A tap plays the reverse tween and fade, then close announces that the panel is closing, may
 * start level-based guide steps, and destroys the panel.
 */
using UnityEngine;

public class PanelLevelUp : MonoBehaviour {
    void Start () {
        transform.localScale = new Vector3(0.8f,0.8f,1);
        show_info();
        iTween.ScaleTo(gameObject,iTween.Hash("time",out_time,"x",1,"y",1,"easetype",iTween.EaseType.easeOutBack));
        UIEventListener.Get(transform.Find("alpha").gameObject).onClick = click_bg;
        SoundManager.playSoundByID("snd/fight/levelup");

    }

    /// <summary>
    /// Runs only from close, and only when Panel_task is loaded. At levels 5 to 7 it requests the
    /// mail list again, and at 8, 10 and 15 it shows the matching guide step only if that step is
    /// still pending.
    /// </summary>
    void yindao(){
        int lv = UserInfoManager.base_info.user_level;
        if(lv ==5 || lv == 6 || lv == 7){
            PhpManager.request(new cmd_req_1021(LoginProcess.key_id));
        }
        if(lv == 8 && XinShouYinDaoManager.is_need_yindao_new(4005121)){
            XinShouYinDaoManager.show(4005121);
        }
        if(lv == 10 && XinShouYinDaoManager.is_need_yindao_new(4005123)){
            XinShouYinDaoManager.show(4005123);
        }
        if(lv == 15 && XinShouYinDaoManager.is_need_yindao_new(4005124)){
            XinShouYinDaoManager.show(4005124);
        }
    }

    /// <summary>
    /// Set on the first tap, so later taps during the closing tween cannot start a second close.
    /// </summary>
    bool start_close;
    float out_time = 0.5f;
    void click_bg(GameObject go){
        if(!start_close){
            start_close = true;
            iTween.ScaleTo(gameObject,iTween.Hash("time",out_time,"x",0.8f,"y",0.8f,"easetype",iTween.EaseType.easeInBack));
            // close runs after the same duration as the shrink and fade, so the panel is destroyed
            // only once they end.
            Invoke("close",out_time);
            TweenColor.Begin(gameObject,out_time,new Color(1,1,1,0));
        }
    }

    void close(){
        OtherEvent.owner.publish(new EventData("event_close_level_up_panel",null));
        if(ModuleManager.getModule("Panel_task") != null){
            yindao();
        }
        Destroy(gameObject);
    }

    void show_info(){
        int next_level = UserInfoManager.base_info.user_level;
        // The previous level is one below the current level, e.g. level 5 shows 4 to 5 in mc_1 and
        // mc_4, and 64 to 65 in the mc_3 row.
        int prev_level = next_level -1;
        UIUtil.showTxt(transform.Find("mc_1").Find("txt_prev").gameObject,prev_level);
        UIUtil.showTxt(transform.Find("mc_1").Find("txt_next").gameObject,next_level);

        UIUtil.showTxt(transform.Find("mc_2").Find("txt_prev").gameObject,UserInfoManager.tili_before_levelup);
        UIUtil.showTxt(transform.Find("mc_2").Find("txt_next").gameObject,UserInfoManager.base_info.tili);

        UIUtil.showTxt(transform.Find("mc_3").Find("txt_prev").gameObject,60+prev_level);
        UIUtil.showTxt(transform.Find("mc_3").Find("txt_next").gameObject,60+next_level);

        UIUtil.showTxt(transform.Find("mc_4").Find("txt_prev").gameObject,prev_level);
        UIUtil.showTxt(transform.Find("mc_4").Find("txt_next").gameObject,next_level);

        UIUtil.showTxt(transform.Find("mc_5").Find("txt_prev").gameObject,"");

    }

}
