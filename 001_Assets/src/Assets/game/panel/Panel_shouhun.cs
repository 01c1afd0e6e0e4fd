/*
 * Runs a draw of four pet cards. The day's four pets are picked at random, or read back from
 * PlayerPrefs under a key that holds the server date, and then dealt onto fixed slots one per
 * timer tick and made clickable. Picking a card flies the other three away and brings the picked
 * one to the centre with a buy button; buying sends request 1033, whose reply adds the pet and
 * updates money. A refresh flies all cards out and sends request 4007, whose reply picks a new set
 * and deals again. fly_index and show_pets are shared by all the timed steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelShouHun : MonoBehaviour {
    int num = 4;
    /// <summary>
    /// Target slots for cards 0 to 3, laid out in a two by two grid.
    /// </summary>
    List<Vector3> pos_arr;
    Transform mc_bottom;
    Transform mc_cards;

    List<Pet_baseInfo> show_pets;

    List<Pet_baseInfo> all_pets;

    int fly_index;
    int select_i;

    List<int> three_out_list;
    void Start () {
        pos_arr = new List<Vector3>();
        pos_arr.Add(new Vector3(-147,209,0));
        pos_arr.Add(new Vector3(147,209,0));
        pos_arr.Add(new Vector3(-147,-137,0));
        pos_arr.Add(new Vector3(147,-137,0));

        mc_bottom = transform.Find("mc_bottom");
        mc_cards = mc_bottom.Find("mc_cards");
        mc_cards.localScale = Vector3.one*0.8f;

        // Picks are cached per server day, so reopening the panel on the same day shows the same
        // four pets.
        string old_str = PlayerPrefs.GetString("hun_refresh"+ServerTime.dt.ToString("yyyyMMdd"));
        if(old_str == null || old_str == string.Empty){
            make_random_pet_ids();
        }else{
            make_random_pet_ids_frame_local(old_str);
        }
        fly_in();
        UIEventListener.Get(mc_bottom.Find("btn_close").gameObject).onClick = click_close;
        UIEventListener.Get(mc_bottom.Find("btn_long").gameObject).onClick = click_refresh;
        UIEventListener.Get(mc_bottom.Find("btn_buy").gameObject).onClick = click_buy;
        PhpManager.publisher.OnPublish += cmd_res;
        XiaohaoInfo xh = XiaohaoInfo.getItem(5009);
        UIUtil.showTxt(mc_bottom.Find("mc_diamond").Find("txt").gameObject,xh.xiaohao_cishu);

        // The refresh and buy controls stay hidden until the dealing in fly_card_in ends or a card
        // is chosen.
        NGUITools.SetActive(mc_bottom.Find("btn_long").gameObject,false);
        NGUITools.SetActive(mc_bottom.Find("btn_buy").gameObject,false);
        NGUITools.SetActive(mc_bottom.Find("mc_diamond_buy").gameObject,false);
    }

    void OnDestroy(){
        PhpManager.publisher.OnPublish -= cmd_res;
    }

    void cmd_res(CMD_RES_BASIC cmd){
        print("========PanelShouHun++++++cmd_res==="+cmd.cmdid);
        switch(cmd.cmdid){
            // Reply to the refresh request: money is updated, then a fresh set is picked and
            // dealt.
            case 4007:
                cmd_res_4007 result = cmd as cmd_res_4007;
                UserInfoManager.update_money(result.money_data);
                make_random_pet_ids();
                fly_in();
            break;
            case 1033:
                UserInfoManager.add_pet_info((cmd as cmd_res_1033).petdata);
                UserInfoManager.update_money((cmd as cmd_res_1033).money_data);
                XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(mc_bottom.Find("btn_close").position),true,100,100);
            break;
        }
    }

    /// <summary>
    /// Closing completes guide 4005109 if it is pending and may start 4005115. It returns to the
    /// pet list only when the panel was opened from there, and it clears that flag either way.
    /// </summary>
    void click_close(GameObject go){
        XinShouYinDaoManager.hide_yuan();
        if(XinShouYinDaoManager.is_need_yindao_new(4005109)){
            XinShouYinDaoManager.finish_yindao_new (4005109);
            if(XinShouYinDaoManager.is_need_yindao_new(4005115)){
                XinShouYinDaoManager.show(4005115);
                XinShouYinDaoManager.hide_yuan();
            }
        }
        if(KaiBaoXiangManager.panel_shouhun_from_petlist){
            ModuleManager.loadModule("panel/Panel_petlist");
        }
        KaiBaoXiangManager.panel_shouhun_from_petlist = false;
        Destroy(gameObject);
    }

    void fly_in(){
        fly_index = 0;
        InvokeRepeating("fly_card_in",0.1f,0.2f);
    }

    void fly_out(){
        fly_index = 0;
        InvokeRepeating("fly_card",0.1f,0.3f);
    }
    /// <summary>
    /// Each tick of the 0.3 s repeat sends one card off to the right. The fifth tick, with all four
    /// cards gone, stops the repeat and asks for a new set one second later.
    /// </summary>
    void fly_card(){
        if(fly_index < 4){
            Transform card = mc_cards.Find("card"+fly_index);
            iTween.MoveTo(card.gameObject,iTween.Hash("easetype",iTween.EaseType.easeInBack,"x",600,"y",0));
            iTween.RotateTo(card.gameObject,iTween.Hash("z",135,"easetype",iTween.EaseType.easeInBack)); 
            fly_index++;
        }else{
            Invoke("req_data",1);
            CancelInvoke("fly_card");
        }
    }

    /// <summary>
    /// The old card objects are removed before the request, so the 4007 reply can deal new ones
    /// under the same names, card0 to card3.
    /// </summary>
    void req_data(){
        UIUtil.destroyChildren(mc_cards);
        PhpManager.request(new cmd_req_4007(LoginProcess.key_id));
    }
    void click_refresh(GameObject go){

        // The refresh cost is read from the same XiaohaoInfo entry 5009 whose value is shown at
        // start. With too few diamonds a top-up alert is shown and no card moves.
        if(UserInfoManager.base_info.diamond >= int.Parse(XiaohaoInfo.getItem(5009).xiaohao_cishu)){
            NGUITools.SetActive(go,false);
            fly_out();
        }else{
            Alert.show_alert_chongzhi(string.Empty,Error_tipInfo.getItem(1087).tips);
        }
    }

    /// <summary>
    /// Rebuilds show_pets from the cached comma list. When the guide pet is needed it fills slot 0,
    /// and the loop reads cached ids from the same index on, e.g. with the guide pending, slots 1
    /// to 3 come from entries 1 to 3. The trailing comma leaves an empty last entry that is never
    /// read.
    /// </summary>
    void make_random_pet_ids_frame_local(string str){
        all_pets = PetManager.get_all_pets_in_xml();
        show_pets = new List<Pet_baseInfo>();
        string[] pet_arr = str.Split(',');
        if(XinShouYinDaoManager.is_need_yindao_new(4005109)){
            Pet_baseInfo one = Pet_baseInfo.getItem(4600003);
            show_pets.Add(one);
        }
        while(show_pets.Count < 4){
            int c = show_pets.Count;
            show_pets.Add(Pet_baseInfo.getItem(int.Parse(pet_arr[c])));
        }
    }
    /// <summary>
    /// Draws without repeats by removing each picked pet from all_pets. It saves the ids as a comma
    /// list with a trailing comma, e.g. a,b,c,d, for make_random_pet_ids_frame_local to read back.
    /// </summary>
    void make_random_pet_ids(){
        all_pets = PetManager.get_all_pets_in_xml();
        show_pets = new List<Pet_baseInfo>();

        string str = string.Empty;
        if(XinShouYinDaoManager.is_need_yindao_new(4005109)){
            Pet_baseInfo one = Pet_baseInfo.getItem(4600003);
            show_pets.Add(one);
            str+=one.id+",";
            all_pets.RemoveAt(2);
        }
        while(show_pets.Count < 4){
            int index = Random.Range(0,all_pets.Count);
            show_pets.Add(all_pets[index]);
            str+=all_pets[index].id+",";
            all_pets.RemoveAt(index);
        }

        PlayerPrefs.SetString("hun_refresh"+ServerTime.dt.ToString("yyyyMMdd"),str);
    }

    /// <summary>
    /// Each tick of the 0.2 s repeat builds card fly_index at x 600 and tweens it to its slot. The
    /// tick after card 3 shows the refresh button, stops the repeat and enables clicks, after a 0.5
    /// s delay when guide 4005109 points at card0.
    /// </summary>
    void fly_card_in(){
        if(fly_index < 4){
            Pet_baseInfo one = show_pets[fly_index];
            GameObject obj = UIUtil.makeui("prefab/pet_card_huode");
            obj.name = "card"+fly_index;
            obj.transform.parent = mc_cards;
            obj.transform.localPosition = new Vector3(600,0,0);
            obj.transform.localScale = Vector3.one;
            Destroy(obj.transform.Find("Texture").gameObject);
            UIUtil.showTxt(obj.transform.Find("txt_name").gameObject,one.name);
            UIUtil.changeSprite(obj.transform.Find("mc_type").gameObject,"pet_xibie"+one.type);
            UIUtil.load_icon(obj.transform.Find("Sprite").gameObject,"resource_svn/res/pet/pet_card/"+one.res_id);
            UIUtil.load_icon(obj.transform.Find("di").gameObject,"resource_svn/res/pet/kuang/"+one.star);

            int num = one.star;
            Transform t = obj.transform.Find("stars");
            // Hides stars from the pet's star count up to star5 and shifts the row by (6 - stars)
            // * 17, e.g. 3 stars hides star3 to star5 and moves the row 51 units.
            for(int c=num;c<6;c++){
                NGUITools.SetActive(t.Find("star"+c).gameObject,false);
            }
            t.localPosition = new Vector3((6-num)*17,0,0);

            UIEventListener.Get(obj).onClick=click_card;

            iTween.MoveTo(obj,iTween.Hash("time",1,"easetype",iTween.EaseType.easeOutBack,"x",pos_arr[fly_index].x,"y",pos_arr[fly_index].y));
            iTween.RotateTo(obj,iTween.Hash("z",135,"easetype",iTween.EaseType.easeInBack)); 
            fly_index++;
        }else{
            NGUITools.SetActive(mc_bottom.Find("btn_long").gameObject,true);
            NGUITools.SetActive(mc_bottom.Find("mc_diamond").gameObject,true);
            CancelInvoke("fly_card_in");

            if(XinShouYinDaoManager.is_need_yindao_new(4005109)){
                print("+++++++++++4005109+++++");
                XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(mc_cards.Find("card0").position),true,100,100);
                Invoke("do_can_click",0.5f);
            }else{
                do_can_click();
            }
        }
    }
    bool can_click;
    void do_can_click(){
        can_click = true;
    }

    void fly_out_three(){
        fly_index = 0;
        InvokeRepeating("fly_card_three",0.1f,0.3f);
    }

    /// <summary>
    /// three_out_list holds the unchosen cards first and the chosen one last. Ticks 0 to 2 fly the
    /// others out, and tick 3 moves the chosen card to (0, 125) at 1.5 scale and calls show_buy_btn
    /// when that move ends.
    /// </summary>
    void fly_card_three(){
        if(fly_index < 4){
            Transform card = mc_cards.Find("card"+three_out_list[fly_index]);
            if(fly_index < 3){
                iTween.MoveTo(card.gameObject,iTween.Hash("easetype",iTween.EaseType.easeInBack,"x",600,"y",0));
                iTween.RotateTo(card.gameObject,iTween.Hash("z",135,"easetype",iTween.EaseType.easeInBack)); 
            }else{
                Destroy(card.GetComponent("Animator"));
                iTween.MoveTo(card.gameObject,iTween.Hash("easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","show_buy_btn","x",0,"y",125)); 
                iTween.ScaleTo(card.gameObject,iTween.Hash("x",1.5f,"y",1.5f,"easetype",iTween.EaseType.linear)); 
            }

            fly_index++;
        }else{
            CancelInvoke("fly_card_three");
        }
    }

    void show_buy_btn(){
        Pet_baseInfo one = show_pets[select_i];

        UIUtil.showTxt(mc_bottom.Find("mc_diamond_buy").Find("txt").gameObject,one.zhaohuan_num);
        NGUITools.SetActive(mc_bottom.Find("mc_diamond_buy").gameObject,true);
        NGUITools.SetActive(mc_bottom.Find("btn_buy").gameObject,true);
        if(XinShouYinDaoManager.is_need_yindao_new(4005109)){
            XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(mc_bottom.Find("btn_buy").position),true,100,100);
        }
    }

    /// <summary>
    /// If the player already owns the pet, a tip is shown and no request is sent.
    /// </summary>
    void click_buy(GameObject go){
        int pet_id = show_pets[select_i].id;

        if(PetManager.have_this_pet(pet_id)){
            Alert.show_alert_ok(string.Empty,Error_tipInfo.getItem(1186).tips);
            return;
        }

        PhpManager.request(new cmd_req_1033(LoginProcess.key_id,pet_id));
        if(XinShouYinDaoManager.is_need_yindao_new(4005109)){
            XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(mc_bottom.Find("btn_close").position),true,100,100);
        }

    }

    void destroy_this(){
        int pet_id = show_pets[select_i].id;
        int hun_id = show_pets[select_i].zhaohuan_id;
        MM.shakescreen(0.5f);
        List<List<NumGoods>> nine_list = KaiBaoXiangManager.get_nine_hun_by_hun_id(hun_id);
        KaiBaoXiangManager.pet_id = pet_id;
        KaiBaoXiangManager.show_kaibaoxiang_panel_in_hun(nine_list,hun_id);
        Destroy(gameObject);

    }

    bool bool_second_panel;
    /// <summary>
    /// can_click is cleared here and set again only by do_can_click after a deal, so a second click
    /// during the fly-out is ignored.
    /// </summary>
    void click_card(GameObject go){
        if(!can_click){
            return;
        }
        can_click = false;
        XinShouYinDaoManager.hide_yuan();
        // Card names are card plus the slot index, so card2 gives 2.
        select_i = int.Parse(go.name.Substring(4));
        NGUITools.SetActive(mc_bottom.Find("btn_long").gameObject,false);

        //三张牌飞出
        three_out_list = new List<int>();
        for(int c=0;c<4;c++){
            if(c != select_i){
                three_out_list.Add(c);
            }
        }
        three_out_list.Add(select_i);
        fly_out_three();
        NGUITools.SetActive(mc_bottom.Find("mc_diamond").gameObject,false);
        bool_second_panel = true;
    }
}
