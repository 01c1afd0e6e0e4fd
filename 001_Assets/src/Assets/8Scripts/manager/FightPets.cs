/*
 * Runs one turn-based fight scene. Start finds the UI nodes, subscribes to five event sources,
 * spawns the player's pets from UserInfoManager.zhengxing_arr one per frame and the enemy wave
 * from FightManager.other_battle_pets, and sets up the step counter and the clearance-condition
 * nodes. Matched items reach a player pet of the same type through add_friut, or wait in throw_arr
 * until a 0.16 s timer throws them. When the last bullet in mc_bullets_only lands, the next living
 * enemy attacks and one_round_finishd reopens input. Conditions live partly in label text and
 * partly in Fight.gg_items; win_battle either spawns the next wave or, two seconds later, sends
 * the result request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightPets : MonoBehaviour
{
    /// <summary>
    /// Items whose matching player pet is absent or dead wait here; throw_friut_no_pet takes them
    /// from the front, one per tick.
    /// </summary>
    List<I_J> throw_arr = new List<I_J>();
    public const int left_hit_right = 1;
    public const int right_hit_left = 2;
    /// <summary>
    /// Used both as the prefab name and as the object-name prefix; each spawned pet is named this
    /// plus its slot index 0–4, so Find lookups by slot and the Substring parsing in pc_throw_friut
    /// and play_skill_anm both depend on this exact 11-character text.
    /// </summary>
    public const string pre_one_pet = "pre_one_pet";
    private Transform mc_top;
    private Transform mc_pets;
    /// <summary>
    /// Static and set in Start, so each new instance overwrites it; holds enemy bullets, skill
    /// icons and the fly-star objects.
    /// </summary>
    public static Transform mc_bullets;
    /// <summary>
    /// Holds only the bullets from throw_friut; a childCount of zero here is how
    /// event_one_bullet_attack_finished knows the player's volley is over.
    /// </summary>
    public static Transform mc_bullets_only;
    private Transform mc_my;
    private Transform mc_other;
    public static Transform mc_skill;
    /// <summary>
    /// Infos of every player pet placed so far, including those added later by chuzhan_new_pet; its
    /// Count is compared with total_chuzhan_num to tell whether reserves remain.
    /// </summary>
    private List<OnePetInfo> my_fight_pets_infos;
    /// <summary>
    /// The current enemy wave, rebuilt by init_other_pets; list index i matches the object named
    /// pre_one_pet + i under mc_other.
    /// </summary>
    private List<OnePetInfo> other_pets;
    /// <summary>
    /// Five player slot positions filled in Start; the enemy side uses the same points with x
    /// negated.
    /// </summary>
    private List<Vector3> pets_pos = new List<Vector3>();
    private Transform toplan;
    private BoxCollider mc_black_box_bc;
    private bool is_pvp;
    /// <summary>
    /// Texture depth per slot 0–4, so overlapping pet bodies draw in a fixed order; the enemy table
    /// swaps slots 2 and 3.
    /// </summary>
    private int[] my_depth = new int[] {1005,1004,1001,1002,1003 };
    private int[] other_depth = new int[] { 1005, 1004, 1002, 1001, 1003 };
    private float scale55 = 0.55f;

    /// <summary>
    /// Sum of the def values of the pets placed by load_pets.
    /// </summary>
    public int my_def;
    /// <summary>
    /// Pooled hit points of the player's side, built up in load_pets and changed only through
    /// update_hp and the revive path.
    /// </summary>
    public int my_hp;
    /// <summary>
    /// Set once to the summed hp after load_pets places every pet; update_hp clamps my_hp to it.
    /// </summary>
    public int my_max_hp;
    public int total_hp;
    private UISprite uisprite_hp;

    private GameObject mc_black_box;
    private GameObject txt_step;
    /// <summary>
    /// Counts goods_move_to_box_finished events.
    /// </summary>
    private int drop_nums = 0;
    /// <summary>
    /// Set by lose_battle so a second loss is ignored; win_battle also does nothing while it is
    /// true, and the revive path clears it.
    /// </summary>
    public bool is_lose;
    private bool is_win;


    /// <summary>
    /// Rotating cursor into other_pets that picks which enemy attacks next; reset to 0 for every
    /// new wave.
    /// </summary>
    private int attach_round = 0;
    /// <summary>
    /// Five counters indexed by pet type minus one, each raised when chuzhan_new_pet brings in a
    /// pet of that type.
    /// </summary>
    public List<int> chuzhan_index_arr = new List<int>();
    private int total_chuzhan_num = 0;

    /// <summary>
    /// Maps pet type minus one to the slot holding that type; it starts as 0–4 and load_pets
    /// overwrites the entry for each placed pet, so fly_star_now can find where a type stands.
    /// </summary>
    public List<int> fruit_pos_arr = new List<int>();

    private GameObject xuetiao_tween;
    private GameObject xuetiao_tween_hp;
    private Transform xp_art;

    private Transform mc_tiaojian;
    private GameObject empty_mc;

    private GameObject baozou;
    private GameObject empty_panel;

    private int gray_type;
    public static Vector3 first_yindao_v3;
    /// <summary>
    /// Remaining steps, taken from battleinfo.bushu; it drops by one on round_lose, gains five when
    /// a step purchase succeeds, and its final value selects the result mode.
    /// </summary>
    private int step_or_second;

    /// <summary>
    /// One list per pet type, indexed by type minus one; get_chuzhan_pets_num sums the counts for
    /// the types in the formation.
    /// </summary>
    public List<List<int>> all_my_fight_pets;

    /// <summary>
    /// Added to both the start and the target of every bullet, so shots leave and land 50 units
    /// above the pet's origin.
    /// </summary>
    Vector3 v3_hegith_offset = new Vector3(0f, 50f, 0f);
    /// <summary>
    /// Parallel queues with the next field; entry 0 of each belongs to the same pending fly-star.
    /// </summary>
    List<int> fly_arr_ij_type = new List<int>();
    List<Vector3> fly_arr_start_pos = new List<Vector3>();

    Vector3 fly_star_scale = new Vector3(0.8f, 0.8f, 1.0f);
    

    /// <summary>
    /// Order matters here: the lists and mc_my must exist before load_pets starts, because
    /// StartCoroutine runs the coroutine up to its first yield right away and that first pass
    /// already indexes pets_pos and fruit_pos_arr.
    /// </summary>
    void Start()
    {
        // One counter per pet type, all starting at zero.
        chuzhan_index_arr.Add(0);
        chuzhan_index_arr.Add(0);
        chuzhan_index_arr.Add(0);
        chuzhan_index_arr.Add(0);
        chuzhan_index_arr.Add(0);

        // Default type-to-slot map: type 1 in slot 0 through type 5 in slot 4.
        fruit_pos_arr.Add(0);
        fruit_pos_arr.Add(1);
        fruit_pos_arr.Add(2);
        fruit_pos_arr.Add(3);
        fruit_pos_arr.Add(4);

        all_my_fight_pets = UserInfoManager.get_all_my_fight_pets();


        OtherEvent.owner.OnPublish += getevent_other;


        drop_nums = 0;

        GameUtil.set_anchor_camera(transform.Find("mc_bottom").gameObject);
        GameUtil.set_anchor_camera(transform.Find("mc_top").gameObject);

        is_pvp = false;

	  // Shifts every slot 30 units right; slot 0, for example, ends at (-157, 136).
	  int interval = 30;
        pets_pos.Add(new Vector3(-187+ interval, 136f, 0));
        pets_pos.Add(new Vector3(-112 + interval, 170f, 0));
        pets_pos.Add(new Vector3(-140 + interval, 234f, 0));
        pets_pos.Add(new Vector3(-222 + interval, 236f, 0));
        pets_pos.Add(new Vector3(-265+ interval, 177f, 0));

        mc_pets = transform.Find("mc_bottom").Find("mc_pets");
        xp_art = transform.Find("mc_bottom").Find("xp_art");
        mc_my = mc_pets.Find("mc_my");
        mc_other = mc_pets.Find("mc_other");
        mc_bullets = mc_pets.Find("mc_bullets");
        mc_bullets_only = mc_pets.Find("mc_bullets_only");
        toplan = transform.Find("mc_top").Find("toplan");
        mc_tiaojian = toplan.Find("mc_tiaojian");
        mc_skill = mc_pets.Find("mc_skill");


        mc_top = transform.Find("mc_top");
        txt_step = mc_top.Find("mc_step_bg").Find("txt").gameObject;
        mc_black_box = transform.Find("mc_bottom").Find("mc_black_box").gameObject;
        // The black box's collider is switched on when a round starts and off in
        // one_round_finishd, alongside the overlay's fade in and out.
        mc_black_box_bc = (BoxCollider)mc_black_box.GetComponent("BoxCollider");
        NGUITools.SetActive(mc_black_box, false);
        FightManager.baozou_mode = false;
        my_fight_pets_infos = new List<OnePetInfo>();
        // Places the first player pet before the next line runs and then one more pet per frame.
        StartCoroutine(load_pets());
        xuetiao_tween = xp_art.Find("xuetiao").Find("xuetiaodi01").Find("xuetiao_tween").gameObject;
        xuetiao_tween_hp = xp_art.Find("xuetiao").Find("xuetiaodi01").Find("xuetiao_tween_hp").gameObject;
        UIUtil.showTxt(transform.Find("mc_top").Find("txt_win").gameObject, string.Empty);


        EventPublisher.owner.OnPublish += getevent;
        PhpManager.publisher.OnPublish += cmd_res;



        // Spawns the enemy wave; unless the last wave of an fb_jiguan battle is loading, this also
        // schedules pet_walk_end one second later, whose event runs one_round_finishd.
        init_other_pets();
        JuqingEvent.owner.OnPublish += get_juqingevent;
        PayEvent.owner.OnPublish += event_pay;
        init_fuben_mode();
        check_world_boss_battle();

        // Battle 6520101 moves the top bar to y 800 and halves the skill charge limit to 5; every
        // other battle uses 10.
        if (FightManager.battleinfo.id == 6520101)
        {
            mc_top.localPosition = new Vector3(0f, 800f, 0f);
        }

        shilian_progress();
        UIEventListener.Get(toplan.Find("btn_kezhi").gameObject).onClick = click_kezhi;

        if (FightManager.battleinfo.id == 6520101)
        {
            PetAction.skill_chufa_num_max = 5;
        }
        else
        {
            PetAction.skill_chufa_num_max = 10;
        }
        // After 0.7 s, drains throw_arr every 0.16 s; OnDestroy cancels it.
        InvokeRepeating("throw_friut_no_pet", 0.7f, 0.16f);

        init_tiaojian_guai();
        init_tiaojian();
        UIUtil.showTxt(mc_top.Find("mc_step_bg").Find("txt").gameObject, step_or_second);

        NGUITools.SetActive(toplan.Find("txt_kezhi").gameObject, false);
        UIUtil.showTxt(toplan.Find("txt_combo").gameObject, string.Empty);

        // Must run after all_my_fight_pets is loaded, since the count sums its per-type lists.
        total_chuzhan_num = get_chuzhan_pets_num();

        // With no opening story the condition panel shows at once; otherwise get_juqingevent shows
        // it when event_juqing_finished arrives.
        if (FightManager.battleinfo.story_id == 0)
        {
            show_tiaojian();
        }
    }

    /// <summary>
    /// World position of the step counter background.
    /// </summary>
    public Vector3 get_mc_step_bg_pos()
    {
        return mc_top.Find("mc_step_bg").position;
    }

    public void show_tiaojian()
    {
        ModuleManager.loadModule("panel/Panel_tiaojian");
    }

    /// <summary>
    /// Builds condition node "tiaojian0", whose label starts at the number of formations in
    /// FightManager.zhenxings and is counted down through update_tiaojian_show(0) each time an
    /// enemy wave is wiped out; its world position is kept in first_yindao_v3.
    /// </summary>
    public void init_tiaojian_guai()
    {
        int zhenxing_size = FightManager.zhenxings.Count;
        GameObject tiaojian = UIUtil.makeui("prefab/pre_one_tiaojian");
        tiaojian.transform.parent = toplan.Find("mc_tiaojian");
        NGUITools.SetActive(tiaojian.transform.Find("mc_ok").gameObject, false);
        UIUtil.changeSprite(tiaojian.transform.Find("mc_type").gameObject, "0");
        UIUtil.showTxt(tiaojian.transform.Find("txt").gameObject, zhenxing_size);
        tiaojian.transform.localPosition = new Vector3(0, -2, 0);
        tiaojian.transform.localScale = Vector3.one;
        tiaojian.name = ("tiaojian0");
        first_yindao_v3 = tiaojian.transform.position;
    }

    /// <summary>
    /// Parses guoguang_tj as "type,count;type,count". For "3,10;5,4" it builds tiaojian3 at x 80
    /// showing 10 and tiaojian5 at x 160 showing 4; with tiaojian0 there are three children, so the
    /// row moves to x -80 to centre it. An entry without a comma makes sub[1] throw.
    /// </summary>
    public void init_tiaojian()
    {
        if (FightManager.battleinfo.guoguang_tj != string.Empty)
        {
            string[] tj = FightManager.battleinfo.guoguang_tj.Split(';');
            for (int i = 0; i < tj.Length; i++)
            {
                string[] sub = tj[i].Split(',');

                GameObject tiaojian = UIUtil.makeui("prefab/pre_one_tiaojian");
                tiaojian.transform.parent = mc_tiaojian;
                NGUITools.SetActive(tiaojian.transform.Find("mc_ok").gameObject, false);
                UIUtil.changeSprite(tiaojian.transform.Find("mc_type").gameObject, sub[0]);
                UIUtil.showTxt(tiaojian.transform.Find("txt").gameObject, sub[1]);
                tiaojian.transform.localPosition = new Vector3((i + 1) * 80, -2, 0);
                tiaojian.transform.localScale = Vector3.one;

                tiaojian.name = ("tiaojian" + sub[0]);
            }
            mc_tiaojian.localPosition = new Vector3(-40 * (mc_tiaojian.childCount-1), 80, 0);
            mc_tiaojian.localScale = new Vector3(0.8f, 0.8f, 0);
        }
    }

    /// <summary>
    /// Brings a player pet into slot pos_i during the fight. It records the info, which raises
    /// my_fight_pets_infos.Count toward total_chuzhan_num, and sets both head icons, using a darker
    /// grey than load_pets. The pet starts 301–399 units left of its slot and walks in. Its hp is
    /// not added to my_hp, and fruit_pos_arr is left unchanged.
    /// </summary>
    public void chuzhan_new_pet(int petid, int pos_i)
    {
        OnePetInfo oneinfo = UserInfoManager.get_petinfo_by_petid(petid);
        chuzhan_index_arr[oneinfo.info.type-1]++;
        my_fight_pets_infos.Add(oneinfo);
        UIUtil.changeSprite(mc_pets.Find("mc_head_icons").Find("icon" + pos_i).gameObject, "x" + (oneinfo.info.type + 10));
        GameObject hui = mc_pets.Find("mc_head_icons").Find("icon" + pos_i + "_").gameObject;
        UIUtil.changeSprite(hui, "x" + (oneinfo.info.type + 10));

        float color = 0.23529412f;
        UIUtil.changeColor(hui, new Color(color, color, color, 1));

        GameObject pet = UIUtil.makeui(pre_one_pet);
        pet.name = (pre_one_pet + pos_i);
        pet.transform.parent = mc_my;
        pet.transform.localPosition = pets_pos[pos_i] - new Vector3((300 + Random.Range(1, 100)), 0, 0);
        pet.transform.localScale = new Vector3(scale55, scale55, 1);


        pet.AddComponent<PetAction>();
        PetAction pa = (PetAction)pet.GetComponent("PetAction");
        pa.init(false, oneinfo,pos_i);

        int one_life = oneinfo.hp;
        pa.pet_walk((int)pets_pos[pos_i].x);

        UITexture ut = (UITexture)pet.transform.Find("mc_one_pet_action").Find("mc_body").Find("Texture").GetComponent("UITexture");
	    ut.depth = my_depth[pos_i];
    }

    /// <summary>
    /// A successful payment with id 11 revives the whole side.
    /// </summary>
    void event_pay(EventBasic eb)
    {
        if (eb.eventname == "event_pay_succ")
        {
            EventData ed = eb as EventData;
            int sid = (int)ed.data;
            if (sid == 11)
            {
                all_pets_live_again();
            }
        }
    }

    /// <summary>
    /// For every non-empty formation slot, a pet that no longer exists is spawned anew and one that
    /// still exists walks back to its slot. Then hp is reset: my_hp goes to 0 and
    /// update_hp(-my_max_hp / 2) adds half, so a max of 1000 gives 500. Because old is 0 in that
    /// call, update_hp cannot start a new loss.
    /// </summary>
    public void all_pets_live_again()
    {
        int len = UserInfoManager.zhengxing_arr.Count;
        for (int i = 0; i < len; i++)
        {
            if (UserInfoManager.zhengxing_arr[i] != 0)
            {
                if (mc_my.Find(pre_one_pet + i) == null) { chuzhan_new_pet(UserInfoManager.zhengxing_arr[i], i); continue; }
                GameObject pet = mc_my.Find(pre_one_pet + i).gameObject;
                PetAction due = (PetAction)pet.GetComponent("PetAction");
                due.pet_walk((int)pets_pos[i].x);
            }
        }
        play_vs();
        play_normal_sound();
        SoundManager.add_bg_volume();
        is_lose = false;
        JuqingEvent.owner.publish(new EventData("event_fight_fuhuo", null));
        my_hp = 0;
        update_hp(-my_max_hp / 2);
    }

    public void click_kezhi(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_kezhi");
    }

    /// <summary>
    /// Ends the player's lockout: the collider goes off, the overlay fades to transparent over 0.1
    /// s, and FightManager is told.
    /// </summary>
    public void one_round_finishd()
    {
        print("暗背景消失--------可以连了");
        mc_black_box_bc.enabled = false;
        TweenColor.Begin(mc_black_box, 0.1f, new Color(0f, 0f, 0f, 0f));
        FightManager.one_round_finishd();
    }

    /// <summary>
    /// The counter for condition `index` is stored only in its label text. It is parsed,
    /// decremented and written back, so "3" becomes "2" with a half-second pulse to 1.5× and back.
    /// When it reaches 0 or below, the label clears, the tick shows, and on the final wave the
    /// battle is won if every condition holds. An empty label parses as 0, so a finished condition
    /// takes the completed branch again.
    /// </summary>
    void update_tiaojian_show(int index)
    {
        var tj = toplan.Find("mc_tiaojian").Find("tiaojian" + index);
        if (tj != null)
        {
            string txt = UIUtil.getTxt(tj.Find("txt").gameObject);
            int num = 0;
            if (txt != string.Empty)
                num = int.Parse(txt);
            num--;
            if (num <= 0)
            {
                num = 0;
                UIUtil.showTxt(tj.Find("txt").gameObject, string.Empty);
                NGUITools.SetActive(tj.transform.Find("mc_ok").gameObject, true);
                if (!FightManager.have_next_wave())
                {
                    if (is_all_tiaojian_manzu())
                    {
                        win_battle();
                    }

                }
            }
            else
            {   
                UIUtil.showTxt(tj.Find("txt").gameObject, num);
                iTween.ScaleTo(tj.Find("txt").gameObject, iTween.Hash("time", 0.5f, "x", 1.5f, "y", 1.5f));
                iTween.ScaleTo(tj.Find("txt").gameObject, iTween.Hash("delay", 0.5f, "time", 0.5f, "x", 1f, "y", 1f));

                iTween.ScaleTo(tj.Find("mc_type").gameObject, iTween.Hash("time", 0.5f, "x", 1.5f, "y", 1.5f));
                iTween.ScaleTo(tj.Find("mc_type").gameObject, iTween.Hash("delay", 0.5f, "time", 0.5f, "x", 1f, "y", 1f));
            }
        }
    }

    /// <summary>
    /// Fires only when steps are exactly zero and the battle is not 6520001; cancelling first means
    /// repeated calls within 0.5 s lead to a single check.
    /// </summary>
    public void check_no_step()
    {
        if (step_or_second == 0 && FightManager.battleinfo.id != 6520001)
        {
            CancelInvoke("check_show_buy_step");
            Invoke("check_show_buy_step", 0.5f);
        }
    }


    

    /// <summary>
    /// Dispatches OtherEvent messages by name; these drive the round cycle and the condition
    /// counters.
    /// </summary>
    public void getevent_other(EventBasic eb)
    {
        EventData ed = eb as EventData;

        if (eb.eventname == "event_cancel_buy_step")
        {
            // The player declined to buy steps. With none left and conditions unmet, the loss is
            // published and step_over ends the fight; otherwise the fight continues.
            if (step_or_second <= 0 && !is_all_tiaojian_manzu())
            {
                JuqingEvent.owner.publish(new EventData("event_fight_finished_lose", null));
                step_over();
            }
            else
            {

            }
        }
        else if (eb.eventname == "event_tiaojian_manzu")
        {
            
            // The payload is the condition type, which matches the suffix of the node name.
            int tiaojian_type = (int)ed.data;
            update_tiaojian_show(tiaojian_type);
        }
        else if (eb.eventname == "event_other_pet_walk_end")
        {
            one_round_finishd();
        }
        else if (eb.eventname == "event_throw_item_finished")
        {
            // An obstacle throw of type 25 ends the round.
            Zhangai temp = (Zhangai)ed.data;
            if (temp.type == 25)
            {
                one_round_finishd();
            }
            else if (temp.type > 1000)
            {

            }
        }
        else if (eb.eventname == "event_one_bullet_attack_finished")
        {
            // Acts only once the last player bullet has landed; enemy bullets go to mc_bullets and
            // are not counted here.
            if (mc_bullets_only.childCount == 0)
            {

                // No enemies are left; on the final wave the round is released, while a pending
                // next wave leaves it closed here.
                if (FightManager.get_all_alive_other_pet().Count == 0)
                {
                    print("+++++all_other_pet_dead++win__getevent_other");
                    if(!FightManager.have_next_wave())
                        one_round_finishd();
               }
                else
                {
                    // The attack must come before the preview: round_which_pet_attack advances
                    // attach_round past the attacker, so round_which_next_pet_attack then marks
                    // the following living enemy instead of the same one.
                    round_which_pet_attack(FightManager.total_round);
                    round_which_next_pet_attack(FightManager.total_round);
                    one_round_finishd();
                    FightManager.world_boss_be_attack_send_dmg();
                }
                // Runs after every finished volley, won or not, so the step-out check and the
                // silence cleanup happen each round.
                check_no_step();
                del_chenmo();
                print("***********************event_one_bullet_attack_finished++++0+++");
            }
        }
        else if (eb.eventname == "event_start_a_round")
        {
            print("***********************event_start_a_round");
            // Shows the overlay and turns its collider on while fading it to a translucent black.
            NGUITools.SetActive(mc_black_box, true);
            mc_black_box_bc.enabled = true;
            TweenColor.Begin(mc_black_box, 0.1f, new Color(0f, 0f, 0f, 0.47058824f));
        }
        else if (eb.eventname == "event_tiaojian_moveup_finished")
        {
            iTween.MoveTo(mc_tiaojian.gameObject, iTween.Hash("y",0));

        }
    }

    void click_auto(GameObject go)
    {
        ModuleManager.loadModule("panel/Panel_help_fight");
    }

    /// <summary>
    /// Hides the step label everywhere; for battles 6520101 and 6520001 it also hides the auto and
    /// close buttons.
    /// </summary>
    void shilian_progress()
    {
        NGUITools.SetActive(toplan.Find("txt_bushu").gameObject, false);
        if (FightManager.battleinfo.id == 6520101 || FightManager.battleinfo.id == 6520001)
        {
            NGUITools.SetActive(toplan.Find("btn_auto").gameObject, false);
            NGUITools.SetActive(toplan.Find("btn_close").gameObject, false);
        }
    }

    void fight321()
    {
    }

    /// <summary>
    /// Removes the five handlers that Start added to the long-lived publishers, and stops both
    /// repeating timers; otherwise events would keep calling into this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        PayEvent.owner.OnPublish -= event_pay;
        EventPublisher.owner.OnPublish -= getevent;
        OtherEvent.owner.OnPublish -= getevent_other;
        JuqingEvent.owner.OnPublish -= get_juqingevent;
        PhpManager.publisher.OnPublish -= cmd_res;
        CancelInvoke("get_boss_hp_every_second");
        CancelInvoke("throw_friut_no_pet");
    }

    /// <summary>
    /// Animates the "+5 steps" badge: it appears at y -360 at double size, then after one second
    /// moves to the step counter and shrinks back. On completion fly_5_complete parks it at y
    /// -10000.
    /// </summary>
    void fly_5()
    {
        Transform step_5 = mc_top.Find("mc_step_5");
        step_5.localPosition = new Vector3(0, -360, 0);
        step_5.localScale = Vector3.one;
        iTween.ScaleTo(step_5.gameObject, iTween.Hash("x",2,"y",2));
        Vector3 tt = mc_top.Find("mc_step_bg").localPosition;
        iTween.MoveTo(step_5.gameObject, iTween.Hash("oncomplete", "fly_5_complete", "oncompletetarget", gameObject, "delay", 1f, "x", tt.x, "y", tt.y));
        iTween.ScaleTo(step_5.gameObject, iTween.Hash("delay", 1f, "x", 1, "y", 1));
        SoundManager.playSoundByID("snd/fight/jiabushu");
    }

    void fly_5_complete()
    {
        Transform step_5 = mc_top.Find("mc_step_5");
        step_5.localPosition = new Vector3(0, -10000f, 0);
    }

    /// <summary>
    /// Runs 1.1 s after a step purchase, just after fly_5's one-second delay, and shows the new
    /// count that cmd_res already raised by five.
    /// </summary>
    void show_step_5()
    {
        
        update_show_step();
        mc_top.Find("mc_step_5").localPosition = new Vector3(2000, 0, 0);
        JuqingEvent.owner.publish(new EventData("event_fight_fuhuo", null));
    }

    /// <summary>
    /// Handles server replies: 5006 is a step purchase, 6002 and 6003 carry world-boss hp, and any
    /// other id is ignored.
    /// </summary>
    void cmd_res(CMD_RES_BASIC cmd)
    {
        print("========ShopManager++++++cmd_res===" + cmd.cmdid);
        switch (cmd.cmdid)
        {
            case 5006:
                cmd_res_5006 cc = cmd as cmd_res_5006;
                UserInfoManager.update_money(cc.money_data);
                step_or_second += 5;
                fly_5();
                Invoke("show_step_5", 1.1f);
                break;
            case 6002:
                cmd_res_6002 world_boss_start_battle = cmd as cmd_res_6002;
                FightManager.bossdata.hp = world_boss_start_battle.boss_data.hp;
                update_boss_hp(world_boss_start_battle.boss_data);
                break;
            case 6003:
                cmd_res_6003 world_boss_get_msg = cmd as cmd_res_6003;
                print("==-=-==--=-=bossdata.hp="+ world_boss_get_msg.boss_data.hp);
                FightManager.bossdata.hp = world_boss_get_msg.boss_data.hp;
                update_boss_hp(world_boss_get_msg.boss_data);
                // Boss hp at or below zero counts one cleared formation, records who landed the
                // last hit (final_win compares it with the player), and wins.
                if (world_boss_get_msg.boss_data.hp <= 0)
                {
                    update_tiaojian_show(0);
                    FightManager.final_kill_id = world_boss_get_msg.final_kill_id;
                    boss_dead(world_boss_get_msg.final_kill);
                }
               
                break;
            default:             
                break;
        }
    }

    /// <summary>
    /// Shows who landed the final blow, stops hp polling, and goes through win_battle.
    /// </summary>
    public void boss_dead(string final_kill)
    {
        Alert.simple_show("最后一刀是:"+final_kill);
        CancelInvoke("get_boss_hp_every_second");
        win_battle();
    }


    public void update_boss_hp(BossData bossdata)
    {
        // Fill ratio from hp; 2500 of 10000 gives 0.25. Both operands are floats, so a max_hp of 0
        // gives infinity or NaN, not an exception.
        float bfb = (float)bossdata.hp / (float)bossdata.max_hp;
        UIUtil.changebfb(mc_top.Find("mc_blood").gameObject, bfb,0);
        UIUtil.showTxt(mc_top.Find("mc_blood").Find("txt").gameObject, bossdata.hp + "/" + bossdata.max_hp);
    }

    /// <summary>
    /// Polled every 2 s once check_world_boss_battle starts it; the reply arrives in cmd_res as
    /// 6003.
    /// </summary>
    public void get_boss_hp_every_second()
    {
        PhpManager.request(new cmd_req_6003(LoginProcess.key_id));
    }


    public void check_world_boss_battle()
    {

        // Boss fights hide the normal top bar and show the shared hp bar; other fights hide the hp
        // bar.
        if (FightManager.bool_world_boss)
        {
            NGUITools.SetActive(mc_top.Find("toplan").gameObject,false);
            update_boss_hp(FightManager.bossdata);
            InvokeRepeating("get_boss_hp_every_second", 1f,2f);
        }
        else
        {
            NGUITools.SetActive(mc_top.Find("mc_blood").gameObject, false);
        }

    }

    public void init_fuben_mode()
    {
        print("++++++++++fuben_mode+++++++++++++++++++++++++++++++++++++++++" + FightManager.fuben_mode);

        // Step budget for this battle.
        step_or_second = FightManager.battleinfo.bushu;

        update_show_step();
    }

    public void update_show_step()
    {
        UIUtil.showTxt(txt_step, step_or_second);
    }

   
    

    /// <summary>
    /// Icons must come first: load_other_pet reads each icon's x and then destroys it. fb is set
    /// when the battle has fb_jiguan and this is the last wave; in that case pet_walk_end is not
    /// scheduled and no event_other_pet_walk_end is sent from here.
    /// </summary>
    public void init_other_pets()
    {
        attach_round = 0;
        other_pets = new List<OnePetInfo>();
        init_other_pet_data();
        load_other_pets_icon();
        bool fb = false;
        for (int i = 0; i < other_pets.Count; i++)
        {
            if (FightManager.battleinfo.fb_jiguan != string.Empty && FightManager.is_last_wave())
            {
                fb = true;
            }
            load_other_pet(i);
        }
        
        if (!fb)
        {
            Invoke("pet_walk_end", 1f);
        }
    }

    /// <summary>
    /// Wraps each FightManager.other_battle_pets entry in an OnePetInfo, keeping its order.
    /// </summary>
    public void init_other_pet_data()
    {
        for (int i = 0; i < FightManager.other_battle_pets.Count; i++)
        {
            print(i);

            other_pets.Add(new OnePetInfo(FightManager.other_battle_pets[i].pet_id,null,true, FightManager.other_battle_pets[i]));
        }
    }

    /// <summary>
    /// Places a placeholder head icon per enemy, 62 units apart from x -40, so enemy 2 sits at x
    /// 84.
    /// </summary>
    public void load_other_pets_icon()
    {
        print("++load_other_pets_icon"+ other_pets.Count);
        for (int i = 0; i < other_pets.Count; i++)
        {
            OnePetInfo oneinfo = other_pets[i];

            GameObject icon = UIUtil.makeEmptyIcon(toplan, "icon");
            icon.transform.parent = toplan;
            icon.transform.localScale = Vector3.one;
            icon.transform.localPosition = new Vector3(-40 + i * 62, 2f, 0f);
            icon.name = "icon" + i;
            BagManager.make_quality_icon_head(other_pets[i].pet_id, 0, icon.transform,0);
        }
    }

    /// <summary>
    /// Spawns enemy `index` under mc_other. The scale depends on is_bad: 2 gives 0.9 and also
    /// records the type in FightManager.zhangai_type, 3 gives 1, and anything else gives 0.8. The
    /// negative x flips the sprite. The final position is the mirrored slot pushed right, so enemy
    /// 0 ends at (457, 186) and walks to x 157.
    /// </summary>
    public void load_other_pet(int index)
    {
        GameObject pet = UIUtil.makeui(pre_one_pet);
        pet.name = (pre_one_pet + index);
        pet.transform.parent = mc_other;
        pet.transform.localPosition = new Vector3(toplan.Find("icon" + index).localPosition.x, 500f, 0);

        if (other_pets[index].info.is_bad == 2)
        {
            FightManager.zhangai_type = other_pets[index].info.type;
            pet.transform.localScale = new Vector3(-0.9f, 0.9f, 1);
        }
        else if (other_pets[index].info.is_bad == 3)
        {
            pet.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            pet.transform.localScale = new Vector3(-0.8f, 0.8f, 1);
        }

        pet.AddComponent<PetAction>();
        PetAction mc = (PetAction)pet.GetComponent("PetAction");
        mc.init(true, other_pets[index], index);

        mc.pet_walk((int)-pets_pos[index].x);
        GameObject iii = toplan.Find("icon" + index).gameObject;
        Destroy(iii);
        // The monster head icon ends up showing the type of the last enemy loaded in the wave.
        UIUtil.changeSprite(mc_pets.Find("mc_head_icons").Find("icon_monster").gameObject, "x" + (other_pets[index].info.type + 10));

        pet.transform.localPosition = new Vector3(-pets_pos[index].x + 300 + index * 30, pets_pos[index].y + 50f, 0);

        UITexture ut = (UITexture)pet.transform.Find("mc_one_pet_action").Find("mc_body").Find("Texture").GetComponent("UITexture");
        ut.depth = other_depth[index];
    }

    void pet_walk_end()
    {
        OtherEvent.owner.publish(new EventData("event_other_pet_walk_end", null));
    }

    /// <summary>
    /// For each filled formation slot it spawns the pet, records its type-to-slot entry, and adds
    /// its hp and def. For example, pets with 300, 250 and 450 hp give my_hp and my_max_hp of 1000.
    /// It yields once per pet and once more before setting the skill-charge fills.
    /// </summary>
    IEnumerator load_pets()
    {
        int num = UserInfoManager.zhengxing_arr.Count;
        for (int i = 0; i < num; i++)
        {
            if (UserInfoManager.zhengxing_arr[i] != 0)
            {
                OnePetInfo oneinfo = UserInfoManager.get_petinfo_by_petid(UserInfoManager.zhengxing_arr[i]);
                my_fight_pets_infos.Add(oneinfo);
                UIUtil.changeSprite(mc_pets.Find("mc_head_icons").Find("icon" + i).gameObject, "x" + (oneinfo.info.type + 10));

                GameObject hui = mc_pets.Find("mc_head_icons").Find("icon" + i + "_").gameObject;
                UIUtil.changeSprite(hui, "x" + (oneinfo.info.type + 10));

                float color = 0.27450982f;
                UIUtil.changeColor(hui, new Color(color, color, color, 1));

                GameObject pet = UIUtil.makeui(pre_one_pet);
                pet.name = (pre_one_pet + i);
                pet.transform.parent = mc_my;
                pet.transform.localPosition = pets_pos[i] - new Vector3((300 + Random.Range(1, 100)), 0, 0);
                pet.transform.localScale = new Vector3(0.55f, 0.55f, 1);
                //添加petAction通知

                fruit_pos_arr[oneinfo.info.type-1] = i;
         
                pet.AddComponent<PetAction>();
                PetAction pa = (PetAction)pet.GetComponent("PetAction");
                pa.init(false, oneinfo, i);

                int one_life = oneinfo.hp;
                my_hp += one_life;

                my_def += pa.def;
                pa.pet_walk((int)pets_pos[i].x);

                UITexture ut = (UITexture)pet.transform.Find("mc_one_pet_action").Find("mc_body").Find("Texture").GetComponent("UITexture");
                ut.depth = my_depth[i];
                yield return 0;
            }
        }
        
        my_max_hp = my_hp;
        UIUtil.showTxt(xp_art.Find("txt_hp").gameObject, my_hp + "/" + my_max_hp);


        yield return 0;

        hide_head_icon();
    }

    /// <summary>
    /// Looks up each living enemy's object by its index_pos; an enemy whose object is gone is
    /// skipped.
    /// </summary>
    public List<GameObject> get_all_alive_other_pet()
    {
        List<OnePetInfo> other_pets = get_alive_pets();
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < other_pets.Count; i++)
        {
            Transform petobj = mc_other.Find(pre_one_pet + other_pets[i].index_pos);
            if(petobj != null)
                list.Add(petobj.gameObject);
        }
        return list;
    }

    /// <summary>
    /// Returns every child of mc_my, whatever its hp.
    /// </summary>
    public List<GameObject> get_all_alive_my_pet()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (Transform child in mc_my)
        {
            list.Add(child.gameObject);
        }
        return list;
    }

    /// <summary>
    /// Marks the enemy that attacks next and lets it prepare a skill; attach_round is not changed
    /// here.
    /// </summary>
    public void round_which_next_pet_attack(int total_round)
    {
        int index = get_next_alive_pet_index();
        if (index >= 0)
        {
            GameObject temp_pet = mc_other.Find(pre_one_pet + index).gameObject;
            if (temp_pet != null)
            {
                PetAction order_pet = (PetAction)temp_pet.GetComponent("PetAction");
                order_pet.show_next();
                order_pet.check_will_skill_attack();
            }
        }
    }

    /// <summary>
    /// The living enemy found from the cursor attacks the player. The cursor then moves to the slot
    /// after it, wrapping at the end: with three enemies and attacker 2 it goes to 3 and then back
    /// to 0. The cursor advances even when no enemy is alive.
    /// </summary>
    public void round_which_pet_attack(int total_round)
    {
        int index = get_next_alive_pet_index();

        if (index >= 0)
        {
            GameObject temp_pet = mc_other.Find(pre_one_pet + index).gameObject;
            if (temp_pet != null)
            {
                attach_round = index;
                PetAction order_pet = (PetAction)temp_pet.GetComponent("PetAction");

                order_pet.pc_attack_my();
            }
        }
        else
        {
            print("全挂了--------------------------------------------------------全挂了----------全挂了----全挂了="+index);
        }
        attach_round++;
        if (attach_round >= other_pets.Count)
            attach_round = 0;
    }

    /// <summary>
    /// Circular search starting at attach_round. With three enemies, the cursor at 2, enemy 2 dead
    /// and enemy 0 alive, the second loop returns 0. It returns -1 only when none has hp left.
    /// </summary>
    public int get_next_alive_pet_index()
    {
        for (int i = attach_round; i < other_pets.Count; i++)
        {
            if (other_pets[i].hp > 0)
            {
                return i;
            }
        }
        for (int i = 0; i < attach_round; i++)
        {
            if (other_pets[i].hp > 0)
            {
                return i;
            }
        }
        return -1;
    }

    public List<OnePetInfo> get_alive_pets()
    {
        List<OnePetInfo> alive_pets = new List<OnePetInfo>();
        for (int i = 0; i < other_pets.Count; i++)
        {
            if (other_pets[i].hp > 0)
            {
                alive_pets.Add(other_pets[i]);
            }
        }
        return alive_pets;
    }

    public void add_friut(I_J ij)
    {
        add_friut_now(ij);
    }

    /// <summary>
    /// Hands the item to a living player pet of the matching type; with none, it queues the item to
    /// be thrown from a fixed point by throw_friut_no_pet.
    /// </summary>
    public void add_friut_now(I_J ij)
    {
        GameObject pet = get_throw_pet_by_type(ij.type);
        if (pet != null)
        {
            PetAction mc = (PetAction)pet.GetComponent("PetAction");
            mc.add_throw_friut(ij);
        }
        else
        {
            throw_arr.Add(ij);
        }
    }

    public void hide_head_icon_one(int pos)
    {
    }

    /// <summary>
    /// Sets each present pet's head-icon fill to its skill charge: the count modulo the limit,
    /// divided by the limit. 7 with a limit of 10 gives 0.7, and 12 with a limit of 5 gives 0.4.
    /// Slots without a pet keep their fill.
    /// </summary>
    public void hide_head_icon()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject pet = mc_pets.Find("mc_head_icons").Find("icon" + i).gameObject;
            UISprite fill = (UISprite)pet.GetComponent("UISprite");
            Transform t = mc_my.Find(pre_one_pet + i);
            if (t != null)
            {
                PetAction pa = (PetAction)t.GetComponent("PetAction");
                fill.fillAmount = (pa.skill_chufa_num % PetAction.skill_chufa_num_max) / (float)PetAction.skill_chufa_num_max;
            }
        }
        
    }

    public void hide_kezhi()
    {
        NGUITools.SetActive(toplan.Find("txt_kezhi").gameObject, false);
    }

    public void hide_combo()
    {
        UIUtil.showTxt(toplan.Find("txt_combo").gameObject, string.Empty);
    }

    /// <summary>
    /// Previews a chain of num items for the pet that would throw them. The fill becomes (charge
    /// modulo limit + num) / limit, so 7 + 2 over 10 is 0.9. It aims at the enemy in the same slot
    /// or the first living one, and shows the counter label when GongShi.kezhi_type returns 1. Past
    /// combo_num_start the multiplier is 1 + 0.1 per extra item; with a start of 3 and num 6 it
    /// shows x1.3.
    /// </summary>
    public void show_head_icon(I_J ij,int num)
    {
        GameObject pet = get_throw_pet_by_type(ij.type);
        if (pet != null)
        {
            PetAction pc = (PetAction)pet.GetComponent("PetAction");
            GameObject icon = mc_pets.Find("mc_head_icons").Find("icon" + pc.pos_index).gameObject;
            NGUITools.SetActive(icon, true);
            Transform white = mc_pets.Find("mc_head_icons").Find("icon" + pc.pos_index + "_");
            NGUITools.SetActive(white.gameObject, true);
            UISprite fill = (UISprite)icon.GetComponent("UISprite");
            fill.fillAmount = ((pc.skill_chufa_num % PetAction.skill_chufa_num_max + num) / (float)PetAction.skill_chufa_num_max);

            pc.tween_big(num);



            Transform my_pet = get_will_attack_pet_by_pos(pc.pos_index);
            if (my_pet != null)
            {
                PetAction pa = (PetAction)my_pet.GetComponent("PetAction");
                pa.show_aim();
                int kezhi = GongShi.kezhi_type(ij.type, pa.biginfo.info.type);
                if (kezhi == 1)
                {
                    NGUITools.SetActive(toplan.Find("txt_kezhi").gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(toplan.Find("txt_kezhi").gameObject, false);
                }
            }

            if (num > Fight.combo_num_start)
            {
                float combox = 1f + 0.1f*(num- Fight.combo_num_start);
                UIUtil.showTxt(toplan.Find("txt_combo").gameObject, "Combo!x" +combox);
                iTween.ScaleTo(toplan.Find("txt_combo").gameObject, iTween.Hash("time", 0.2f, "x", 1.2, "y", 1.2));
                iTween.ScaleTo(toplan.Find("txt_combo").gameObject, iTween.Hash("delay", 0.2f, "x", 1, "y", 1));
            }
            else
            {
                UIUtil.showTxt(toplan.Find("txt_combo").gameObject, string.Empty);
            }
        }
    }

    /// <summary>
    /// Loses only when no placed pet is alive and no reserve pets remain.
    /// </summary>
    public void check_lose_battle()
    {   
        if (!have_alive_pet_my())
        {
            lose_battle();
        }
    }

    /// <summary>
    /// Total pets available across the battle: for each type in the formation it adds the length of
    /// that type's list in all_my_fight_pets.
    /// </summary>
    public int get_chuzhan_pets_num()
    {
        int len = UserInfoManager.zhengxing_arr.Count;
        int total_chuzhan_num = 0;
        for (int i = 0; i < len; i++)
        {
            if (UserInfoManager.zhengxing_arr[i] != 0)
            {
                OnePetInfo oneinfo = UserInfoManager.get_petinfo_by_petid(UserInfoManager.zhengxing_arr[i]);
                int type = oneinfo.info.type;
                total_chuzhan_num += all_my_fight_pets[type - 1].Count;
            }
        }
     
        return total_chuzhan_num;
    }

    /// <summary>
    /// While fewer pets have been placed than total_chuzhan_num, reserves remain and the side
    /// counts as alive; only after that does the scene's hp decide.
    /// </summary>
    public bool have_alive_pet_my()
    {
        print(my_fight_pets_infos.Count + "++have_alive_pet_my========+" + total_chuzhan_num);
        if (my_fight_pets_infos.Count < total_chuzhan_num)
        {
            return true;
        }

        return have_alive_pet_my_in_scene();
    }

    /// <summary>
    /// True if any pet object under mc_my still has positive hp.
    /// </summary>
    public bool have_alive_pet_my_in_scene()
    {
        foreach (Transform child in mc_my)
        {
            PetAction my_pet = (PetAction)child.GetComponent("PetAction");

            if (my_pet.biginfo.hp > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Lets each present player pet process its silence buff; this runs after every finished
    /// volley.
    /// </summary>
    public void del_chenmo()
    {
        for (int i = 0; i < 5;i++)
        {
            Transform my_pet = mc_my.Find(pre_one_pet + i);
            if (my_pet != null)
            {
                PetAction pc = (PetAction)my_pet.GetComponent("PetAction");
                pc.dealwith_buff_my_chennmo();
            }
            
        }
    }


    /// <summary>
    /// First slot whose pet has this type and positive hp. Failing that, it falls back to the first
    /// slot that has any pet, living or not, and returns null only if mc_my has none.
    /// </summary>
    public Transform find_my_pet_by_type(int type)
    {
        for (int i = 0; i < 5; i++)
        {
            Transform my_pet = mc_my.Find(pre_one_pet+i);
            if (my_pet != null)
            {
                PetAction pc = (PetAction)my_pet.GetComponent("PetAction");
                if (pc != null)
                    if (pc.biginfo.info.type == type && pc.biginfo.hp >0)
                    {
                        return mc_my.Find(pre_one_pet + i);
                    }
            }
        }
        return find_myside_attack_aim();
    }




    public Transform find_myside_attack_aim()
    {
        for (int i = 0; i < 5; i++)
        {
            Transform my_pet = mc_my.Find(pre_one_pet + i);
            if (my_pet != null)
            {
                return mc_my.Find(pre_one_pet + i);
            }
        }
        return null;
    }

    /// <summary>
    /// Walks mc_other in child order and returns the first enemy with positive hp.
    /// </summary>
    public Transform find_next_attack_alive_aim_new()
    {
        foreach (Transform child in mc_other)
        {
            PetAction pc = (PetAction)child.GetComponent("PetAction");
            if (pc.biginfo.hp > 0)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// Walks other_pets in list order, so hp comes from the info list, and skips enemies whose
    /// object is gone.
    /// </summary>
    public Transform find_next_attack_alive_aim()
    {
        for (int i = 0; i < other_pets.Count; i++){
            if (other_pets[i].hp > 0)
            {
                Transform my_pet = mc_other.Find(pre_one_pet + i);
                if (my_pet != null)
                {
                    return my_pet;
                }
            }
            
        }
        return null;
    }

    

    /// <summary>
    /// First existing enemy object by index, regardless of hp.
    /// </summary>
    public Transform find_next_attack_aim()
    {
        for (int i = 0; i < other_pets.Count; i++)
        {
            Transform my_pet = mc_other.Find(pre_one_pet + i);
            if (my_pet != null)
            {
                return my_pet;
            }
        }
        return null;
    }

    /// <summary>
    /// An enemy's shot at the player. pos is passed as the type to look for, so the shot goes to a
    /// pet of that type or falls back to the first present pet. The slot is read back from the
    /// object's name to find its info and speed.
    /// </summary>
    public void pc_throw_friut(Vector3 start,int dmg,int type,int pos,int spd)
    {
        if (mc_my.childCount == 0)
            return;
        start = start + v3_hegith_offset;

        Transform target = find_my_pet_by_type(pos);
        if (target == null)
            target = find_myside_attack_aim();

        print(target + "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++pc_throw_friut+++++++" + pos);

        if (target != null)
        {
            GameObject my_pet = target.gameObject;
            int pos_index = int.Parse(my_pet.name.Substring("pre_one_pet".Length));
            OnePetInfo mpinfo = get_my_petinfo_by_pos(pos_index);

            // Miss threshold out of 100. With spd 100 and a target speed of 50, go =
            // 50·100/(100+100) = 25, so about one roll in four misses.
            var go = 50*spd/(spd+ GongShi.get_total_spd(mpinfo) *2);

            if (go < 0)
            {
                go = 0;
            }


            // Random.Range(0, 100) yields 0–99; a miss still fires the bullet, only with 0 damage.
            bool miss = Random.Range(0, 100) < go;
            if (miss)
            {

            }

            Vector3 temp_v3 = my_pet.transform.localPosition + v3_hegith_offset;

            // Pooled bullet; it goes under mc_bullets and not mc_bullets_only, so the volley-end
            // check in getevent_other does not wait for it.
            Transform obj = MyPool.Spawn("pre_one_bullet");
            if (obj != null)
            {
                FruitBullet fr = (FruitBullet)obj.GetComponent("FruitBullet");
                fr.init(start, temp_v3, MathUtil.randomInt(40,50), my_pet, miss ? 0 : dmg, type, false, false);

                obj.parent = mc_bullets;
                obj.localScale = Vector3.one;
                obj.localPosition = start;
            }

        }
    }

    /// <summary>
    /// The enemy in the same slot, or the first living one if that slot is empty.
    /// </summary>
    public Transform get_will_attack_pet_by_pos(int pos)
    {
        Transform my_pet = mc_other.Find(pre_one_pet + pos);
        if (my_pet == null)
        {
            return find_next_attack_alive_aim();

        }
        
        return my_pet;
    }

    /// <summary>
    /// Throws one queued item per tick from the fixed point (-280, 130). Damage rounds the user
    /// level down to a multiple of ten and adds ten, so level 37 gives 40 and level 9 gives 10.
    /// With spd 0 the miss threshold in throw_friut is 0, so these shots carry full damage whenever
    /// the enemy speed term is not zero.
    /// </summary>
    public void throw_friut_no_pet()
    {
        if (throw_arr.Count > 0)
        {
            SoundManager.playSoundByID("snd/fight/explode1");
            Vector3 start = new Vector3(-280, 130, 0);
            int dmg = ((UserInfoManager.get_user_level() / 10) *10 +10);
            int type = throw_arr[0].type;
            int pos = 0;
            int spd = 0;
            throw_friut(start, dmg, type, pos, spd);
            throw_arr.RemoveAt(0);
        }
    }

    /// <summary>
    /// The player's shot at the first living enemy. If no enemy objects remain, it closes the round
    /// and checks steps instead. The target point is jittered by up to 20 units on each axis, and
    /// the bullet goes under mc_bullets_only so the volley-end event can count it. The check on
    /// pos_index, which is fixed at 0, returns early only when other_pets is empty.
    /// </summary>
    public void throw_friut(Vector3 start, int dmg, int type, int pos, int spd)
    {
        if (mc_other.childCount == 0)
        {
            print("++++++mc_other.childCount==0");
            one_round_finishd();
            check_no_step();
            return;
        }
        start = start + v3_hegith_offset;

        Transform target = find_next_attack_alive_aim_new();
        if (target != null)
        {
            GameObject my_pet = target.gameObject;
            int pos_index = 0;
            if (pos_index >= other_pets.Count)
            {
                return;
            }
            OnePetInfo other_pet = ((PetAction)my_pet.GetComponent("PetAction")).biginfo;

            // Same miss formula as pc_throw_friut, using the enemy's computed speed from its info,
            // level and star.
            var go = 50 *spd/(spd + GongShi.get_total_spd_pc(other_pet.info, other_pet.pet_level_star.pet_level, other_pet.pet_level_star.pet_star) * 2);

            if (go < 0)
            {
                go = 0;
            }

            bool miss = Random.Range(0, 100) < go;
            if (miss)
            {

            }


            Vector3 temp_v3 = my_pet.transform.localPosition + v3_hegith_offset + new Vector3(MathUtil.randomInt(-20,20), MathUtil.randomInt(-20, 20), 0);
            Transform obj = MyPool.Spawn("pre_one_bullet");
            if (obj != null)
            {
                FruitBullet fr = (FruitBullet)obj.GetComponent("FruitBullet");
                obj.transform.parent = mc_bullets_only;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = start;
                fr.init(start, temp_v3, MathUtil.randomInt(30, 50), my_pet, miss ? 0 : dmg, type, false, true);
            }
        }
    }

    /// <summary>
    /// Item types 10–16 map to pet types 0–6, so 13 matches a type-3 pet; it returns the first slot
    /// with a living pet of that type, or null.
    /// </summary>
    public GameObject get_throw_pet_by_type(int type)
    {
        if (type >= 10 && type <= 16)
        {
            type -= 10;
        }

        for (int i = 0; i < 5; i++)
        {
            Transform my_pet = mc_my.Find(pre_one_pet + i);
            if (my_pet != null)
            {
                PetAction pc = (PetAction)my_pet.GetComponent("PetAction");
                if (pc != null)
                    if (pc.biginfo.info.type == type && pc.biginfo.hp > 0)
                    {
                        return my_pet.gameObject;
                    }
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search of placed pets by slot; null if that slot never held one.
    /// </summary>
    public OnePetInfo get_my_petinfo_by_pos(int pos)
    {
        for (int i = 0; i < my_fight_pets_infos.Count; i++)
        {
            if (my_fight_pets_infos[i].index_pos == pos)
            {
                return my_fight_pets_infos[i];
            }
        }
        return null;
    }

    public GameObject get_throw_pet_by_pos(int pos)
    {
        if (mc_my.Find(pre_one_pet + pos) != null)
            return mc_my.Find(pre_one_pet + pos).gameObject;
        return null;
    }

    /// <summary>
    /// Player pets of every other type, plus all enemies; other_pets_gray greys exactly these.
    /// </summary>
    public List<GameObject> get_pets_by_different_type(int type)
    {
        List<GameObject> list = new List<GameObject>();
        
            for (int i = 0; i < my_fight_pets_infos.Count; i++)
            {
                if (my_fight_pets_infos[i].info.type != type)
                {
                    if(mc_my.Find(pre_one_pet + my_fight_pets_infos[i].index_pos) != null)
                        list.Add(mc_my.Find(pre_one_pet + my_fight_pets_infos[i].index_pos).gameObject);
                }
            }


        foreach (Transform child in mc_other)
        {
            list.Add(child.gameObject);
        }


        return list;
    }

    /// <summary>
    /// Counts the kill in Fight.gg_items[0]; once no enemy is alive, one formation is ticked off
    /// and win_battle decides between the next wave and victory.
    /// </summary>
    public void one_pet_dead()
    {
        Fight.gg_items[0]++;
        if (FightManager.get_all_alive_other_pet().Count == 0)
        {
            update_tiaojian_show(0);
            win_battle();
        }
    }

    /// <summary>
    /// Runs once per loss because of is_lose. The result panel follows one second later through
    /// final_lose.
    /// </summary>
    public void lose_battle()
    {
        if (is_lose) return;
        is_lose = true;
        
        JuqingEvent.owner.publish(new EventData("event_fight_finished_lose", null));


        Invoke("final_lose", 1f);



        SoundManager.low_bg_volume();
        SoundManager.playSoundByID("snd/fight/shiluo");
    }

    /// <summary>
    /// Walks pets to 300 units left of a slot, matched by their order in the child list rather than
    /// by their own slot index.
    /// </summary>
    void pet_back()
    {
        List<GameObject> alive_pets = get_all_alive_my_pet();
  
        for (int i = 0; i < alive_pets.Count; i++)
        {
            
            PetAction pc = (PetAction)alive_pets[i].GetComponent("PetAction");
            pc.pet_walk((int)pets_pos[i].x - 300);
        }
    }

    /// <summary>
    /// Battle 6520101 quits straight to home behind a white loading panel and clears the
    /// first-battle pets; every other battle opens the loss panel with the drop list.
    /// </summary>
    public void final_lose()
    {
        if (FightManager.battleinfo.id == 6520101)
        {
            FightManager.click_quit(null);
            XinShouYinDaoManager.show(4005107);
            UserInfoManager.clean_first_battle_pets();
            GameObject temp = ModuleManager.loadModule("panel/Panel_loading_empty");
            UIUtil.changeColor(temp.transform.Find("pre_loading").Find("bg").gameObject, new Color(1,1,1,1));
            FightManager.show_home();
        }
        else
        {
            GameObject fight_result = ModuleManager.loadModule("panel/Panel_fight_result_lose");
            FightResultLose flv = (FightResultLose)fight_result.GetComponent("FightResultLose");
            flv.init(FightManager.get_drops_list);
        }
       

    }

    /// <summary>
    /// Ignored after a loss. If another wave exists, a banner shows and the next wave spawns;
    /// because make_next_wave_pets advances FightManager first, is_last_wave already describes the
    /// new wave. Otherwise victory needs every condition met, and is_win makes it happen once: pets
    /// jump, the win is published, and final_win runs two seconds later. If conditions are unmet,
    /// the fight simply continues.
    /// </summary>
    void win_battle()
    {
        if (!is_lose)
        {

            if (FightManager.have_next_wave())
            {
                GameObject next_wave = UIUtil.makeui("prefab/pre_one_next_wave");
                next_wave.transform.parent = xp_art;
                next_wave.transform.localPosition = new Vector3(0, 256, 0);
                next_wave.transform.localScale = Vector3.one;
                SoundManager.playSoundByID("snd/fight/xiayiboguai");
                print("++++++++++++++++win_battle+++++++++++++++++++++");
                make_next_wave_pets();
                if (FightManager.is_last_wave())
                {
                    UIUtil.changeSprite(next_wave.transform.Find("next_anm").Find("mc_next").gameObject, "txt_bslx");
                }
                else
                {

                }
                print("还有一波");
            }
            else if (is_all_tiaojian_manzu())
            {
                
                if (!is_win)
                {
                    is_win = true;
                    CancelInvoke("final_win");


                    all_pet_jump();

                    FightManager.finished_fight = true;
                    JuqingEvent.owner.publish(new EventData("event_fight_finished_win", null));
                    SoundManager.playSoundByID("snd/fight/huanhu");
                    SoundManager.low_bg_volume();
                    Invoke("final_win", 2f);
                }                
            }
            else
            {
            }
        }
        
    }

    /// <summary>
    /// Two checks must both pass. The tiaojian0 label must be empty or at most 0, and each
    /// guoguang_tj entry needs its Fight.gg_items counter at or above the target; for "3,10" with
    /// gg_items[3] at 8 it returns false. The labels of the other conditions are not read here.
    /// </summary>
    bool is_all_tiaojian_manzu()
    {
        var tj = toplan.Find("mc_tiaojian").Find("tiaojian" + 0);
        if (tj != null)
        {
            string txt = UIUtil.getTxt(tj.Find("txt").gameObject);
            int num = 0;
            if (txt != string.Empty)
                num = int.Parse(txt);
            if (num > 0)
                return false;
        }

        if (FightManager.battleinfo.guoguang_tj != string.Empty)
        {
            string[] tj_arr = FightManager.battleinfo.guoguang_tj.Split(';');
            for (int i = 0; i < tj_arr.Length; i++)
            {
                string[] sub = tj_arr[i].Split(',');
                int type = int.Parse(sub[0]);
                int num = int.Parse(sub[1]);
                if (Fight.gg_items[type] < num)
                {
                    return false;
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// FightManager must move to the next wave before init_other_pets reads its enemy list.
    /// </summary>
    void make_next_wave_pets()
    {
        print("+++++++++++++++++++++make_next_wave_pets+++++++++++++++++++++++++++++");
        FightManager.init_next_wave();
        init_other_pets();
    }

    void all_pet_jump()
    {
        foreach (Transform child in mc_my)
        {
            PetAction pc = (PetAction)child.GetComponent("PetAction");
            pc.jump_random();
        }
    }

    /// <summary>
    /// The result mode comes from the remaining steps: 0–1 gives 1, 2–3 gives 2, and 4 or more
    /// gives 3. In a world-boss fight only the player who landed the final blow sends the 3002
    /// request; others get a local result with no goods. In other fights a pending second story is
    /// shown first, and get_juqingevent sends the request if it is skipped.
    /// </summary>
    public void final_win()
    {
        int mode = 2;
        if (step_or_second < 2)
        {
            mode = 1;
        }
        else if (step_or_second >= 4)
        {
            mode = 3;
        }
        if (FightManager.bool_world_boss)
        {  
            if (FightManager.final_kill_id == UserInfoManager.base_info.id)
            {
                PhpManager.request(new cmd_req_3002(LoginProcess.key_id, FightManager.battleinfo.id, mode, step_or_second));
            }
            else
            {
                BagManager.show_result_win(new List<NumGoods>(), mode,false);
            }
        }
        else
        {
            if (!check_story02())
            {
                PhpManager.request(new cmd_req_3002(LoginProcess.key_id, FightManager.battleinfo.id, mode, step_or_second));

            }
        }
    }

    /// <summary>
    /// The story counts as seen when SoManager stores 1 under its id. Otherwise it opens the story
    /// panel and returns true so final_win holds back its request.
    /// </summary>
    public bool check_story02()
    {
        if (FightManager.battleinfo.story_id02 != 0)
        {
            if (SoManager.GetInt(FightManager.battleinfo.story_id02 + string.Empty) != 1)
            {
                GameObject juqing = ModuleManager.loadModule("panel/Panel_juqing");
                PanelJuQing pjq1 = (PanelJuQing)juqing.GetComponent("PanelJuQing");
                pjq1.init(FightManager.battleinfo.story_id02, true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Passes the negated value to each present pet's own update_hp.
    /// </summary>
    public void add_my_hp_by_skill(int bfb)
    {
        int dmg = -bfb;
        for (int i = 0; i < 5; i++)
        {
            Transform pet = mc_my.Find(pre_one_pet + i);
            if (pet != null)
            {
                PetAction pc = (PetAction)pet.GetComponent("PetAction");
                pc.update_hp(dmg);
            }
        }
    }

    /// <summary>
    /// A positive dmg lowers pooled hp and a negative one raises it, capped at max but with no
    /// floor. With max 1000, hp 200 and dmg 350, hp becomes -150, the label reads "-150/1000" and
    /// the bar ratio is clamped to 0. The front bar scales in 0.2 s while the back bar uses
    /// iTween's default time, so it trails. A loss fires only when hp crosses from positive to zero
    /// or below and the fight is not already won.
    /// </summary>
    public void update_hp(int dmg)
    {

        int old = my_hp;
        my_hp -= dmg;
        if (my_hp > my_max_hp)
        {
            my_hp = my_max_hp;
        }
        UIUtil.showTxt(xp_art.Find("txt_hp").gameObject, my_hp + "/" + my_max_hp);

        float bfb = my_hp / (float)my_max_hp;
        if (bfb < 0)
        {
            bfb = 0;
        }

        iTween.ScaleTo(xuetiao_tween_hp, iTween.Hash("x", bfb, "time", 0.2f));
        iTween.ScaleTo(xuetiao_tween, iTween.Hash("x", bfb));


        if (my_hp <= 0 && old >0 &&!is_win)
        {
            lose_battle();
        }
    }


    /// <summary>
    /// Plays a skill from the pet matching skill_type at the enemy in the same slot; Substring(11)
    /// skips the "pre_one_pet" prefix. If that slot is empty, the first existing enemy is the
    /// target.
    /// </summary>
    public void play_skill_anm(int skill_type)
    {
        GameObject my_pet = get_throw_pet_by_type(skill_type);
        print(skill_type + "=====" + 50);
        if (my_pet != null)
        {
            PetAction pc = (PetAction)my_pet.GetComponent("PetAction");
            int pos_index = int.Parse(my_pet.name.Substring(11));
            Transform target = mc_other.Find(pre_one_pet + pos_index);
            if (target == null)
                target = find_next_attack_aim();
            if (target != null)
                pc.ready_play_skill_anm(1, target.gameObject);

        }
    }

    public Transform get_my_pet(int pos_index)
    {
        Transform my_pet = mc_my.Find(pre_one_pet + pos_index);
        if (my_pet != null)
        {
            return my_pet;
        }
        return find_myside_attack_aim();
    }

    /// <summary>
    /// Raises the black box to y 578, greys every other-type pet and all enemies, and after 0.66 s
    /// other_pets_light lowers the box to y 106 and restores all pets on both sides.
    /// </summary>
    public void other_pets_gray(int type)
    {
        gray_type = type;
        mc_black_box.transform.localPosition = new Vector3(-20f, 578f, 0f);
        List<GameObject> temp_pets = get_pets_by_different_type(type);

            for (int i = 0; i < temp_pets.Count; i++)
            {
                PetAction pc = (PetAction)temp_pets[i].GetComponent("PetAction");
                pc.change_body_color_gray();
            }
       
        Invoke("other_pets_light", 0.66f);
    }

    public List<GameObject> get_all_pets()
    {
        List<GameObject> temp_pets = new List<GameObject>();
        foreach (Transform child in mc_my)
        {
            temp_pets.Add(child.gameObject);
        }
        foreach (Transform child in mc_other)
        {
            temp_pets.Add(child.gameObject);
        }
        return temp_pets;
    }

    public void other_pets_light()
    {
        mc_black_box.transform.localPosition = new Vector3(-20f, 106f, 0f);
        List<GameObject> temp_pets = get_all_pets();

        for (int i = 0; i < temp_pets.Count; i++)
        {
            PetAction pc = (PetAction)temp_pets[i].GetComponent("PetAction");
            pc.change_body_color_white();

        }
    }

    /// <summary>
    /// The timer starts only when the queue is empty, so a burst of calls shares one timer. It
    /// keeps ticking after the queue drains, doing nothing, until the next restart.
    /// </summary>
    public void fly_star(I_J ij,Vector3 start)
    {
        if(fly_arr_ij_type.Count == 0)
        {
            CancelInvoke("fly_star_now");
            InvokeRepeating("fly_star_now", 0.01f, 0.05f);
        }
            
        fly_arr_ij_type.Add(ij.type);
        fly_arr_start_pos.Add(start);
    }

    /// <summary>
    /// Sends one queued star every 0.05 s toward the slot holding its type: a type-2 star with
    /// fruit_pos_arr[1] = 4 flies to pets_pos[4]. Types must be 1–5 to index fruit_pos_arr.
    /// </summary>
    public void fly_star_now()
    {
        if (fly_arr_ij_type.Count > 0)
        {
            Transform obj = MyPool.Spawn("prefab/pre_one_xiao_fly");
            obj.transform.parent = mc_bullets;
            obj.transform.localPosition = fly_arr_start_pos[0];
            obj.transform.localScale = fly_star_scale;
            FlyXiao fx = (FlyXiao)obj.GetComponent("FlyXiao");
            Vector3 v3 = pets_pos[fruit_pos_arr[fly_arr_ij_type[0] - 1]];
            fx.init(v3,fly_arr_ij_type[0]);


            fly_arr_ij_type.RemoveAt(0);
            fly_arr_start_pos.RemoveAt(0);
        }
    }

    public void play_vs()
    {
        GameObject vs = UIUtil.makeui("prefab/pre_one_vs");
        vs.transform.parent = xp_art;
        vs.transform.localPosition = new Vector3(0, 266, 0);
        vs.transform.localScale = Vector3.one;
        SoundManager.playSoundByID("snd/fight/zhangdouVS");
    }

    /// <summary>
    /// A true payload means the story was skipped. It computes the same step-based mode as
    /// final_win, marks both stories seen, sends the result request and returns. Otherwise a
    /// finished story on the first formation shows the conditions and the VS banner.
    /// </summary>
    public void get_juqingevent(EventBasic eb)
    {
        EventData ed = eb as EventData;
        if (ed != null && ed.data != null)
        {
            bool skip_out = (bool)ed.data;
            if (skip_out)
            {
                int mode = 2;
                if (step_or_second < 2)
                {
                    mode = 1;
                }
                else if (step_or_second >= 4)
                {
                    mode = 3;
                }
                SoManager.SetInt(FightManager.battleinfo.story_id + string.Empty, 1);
                SoManager.SetInt(FightManager.battleinfo.story_id02 + string.Empty, 1);
                PhpManager.request(new cmd_req_3002(LoginProcess.key_id, FightManager.battleinfo.id, mode, step_or_second));
                return;
            }
        }
        if (FightManager.fight_zhenxing_index == 0 && eb.eventname == "event_juqing_finished")
        {
            show_tiaojian();
            play_vs();
        }
    }

    /// <summary>
    /// Besides counting goods arrivals, only round_lose acts, by spending a step.
    /// </summary>
    public void getevent(EventBasic ev)
    {
        if (ev.eventname == "fly_finished")
        {
        }
        else if (ev.eventname == "goods_move_to_box_finished")
        {
            drop_nums++;
        }
        else if (ev.eventname == "gold_move_to_box_finished")
        {
        }
        else if (ev.eventname == "round_lose")
        {
            decide_finish_step();
        }
    }

    /// <summary>
    /// Steps keep decreasing past zero. Only the exact step to zero in chapter 20001 publishes
    /// event_cancel_buy_step, which getevent_other treats as declining to buy.
    /// </summary>
    public void decide_finish_step()
    {
        step_or_second--;
        update_show_step();
       
        if (step_or_second == 0) {

            if (FightManager.battleinfo.chap_id == 20001)
            {
                   OtherEvent.owner.publish(new EventData("event_cancel_buy_step", null));
            }
        }
    }

    /// <summary>
    /// Skips the purchase offer when the conditions are already met.
    /// </summary>
    public void check_show_buy_step()
    {
        if (!is_all_tiaojian_manzu())
        {
            show_buy_step();
        }
    }

    /// <summary>
    /// Collects every condition whose label still shows a positive count, taking the type from the
    /// node name after "tiaojian" (8 characters), so "tiaojian3" gives "3", and hands the types and
    /// counts to the purchase panel.
    /// </summary>
    public void show_buy_step()
    {
        SoundManager.playSoundByID("snd/fight/bushubuzu");
        GameObject panel_buy_step = ModuleManager.loadModule("panel/Panel_buy_step");
        PanelBuyStep panel_buy_step_ = (PanelBuyStep)panel_buy_step.GetComponent("PanelBuyStep");


        List<string> remain_type = new List<string>();
        List<int> remain_arr_num= new List<int>();

        foreach (Transform child in toplan.Find("mc_tiaojian"))
        {
            if (child != null)
            {
                print("remain_arr_type.Count==================="+ child.name);
                string txt = UIUtil.getTxt(child.Find("txt").gameObject);
                int num = 0;
                if (txt != string.Empty)
                    num = int.Parse(txt);
                if (num > 0)
                {
                    remain_type.Add(child.name.Substring(8));
                    remain_arr_num.Add(num);
                }
            }
        }

        print("remain_arr_type.Count=============================" + remain_type.Count);
        panel_buy_step_.init(remain_type,remain_arr_num);
    }

    /// <summary>
    /// Ends in defeat unless the fight is already won.
    /// </summary>
    public void step_over()
    {
        if (!is_win)
        {
            lose_battle();
   
        }
    }

    /// <summary>
    /// At most one bomb star exists at a time; it is found by its fixed name under mc_bullets.
    /// </summary>
    public void fly_star_bomb()
    {
        if (!mc_bullets.Find("pre_one_fly_star_bomb"))
        {
            GameObject fly_one = UIUtil.makeui("prefab/pre_one_fly_star_bomb");
            fly_one.transform.parent = mc_bullets;
            fly_one.name = "pre_one_fly_star_bomb";
            fly_one.transform.localPosition = new Vector3(-280, 130, 0);
            fly_one.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Plays the lead-in music and panel, then adds the background one second later.
    /// </summary>
    public void enter_baozou_mode()
    {
        SoundManager.playBGByID("snd/fight/baozou_qian", true);
        GameObject empty = ModuleManager.loadModule("panel/Panel_baozou");
        Invoke("show_baozou_bg", 1f);
    }

    public void show_baozou_bg()
    {
        SoundManager.playBGByID("snd/fight/baozou", true);
        baozou = UIUtil.makeui("prefab/pre_baozou_bg");
        baozou.transform.parent = xp_art;
        baozou.transform.localPosition = new Vector3(0, 0, 50);
        baozou.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Normal music returns after 0.6 s; the background is told to finish only if it was created.
    /// The baozou field is not cleared here.
    /// </summary>
    public void stop_baozou()
    {
        Invoke("play_normal_sound",0.6f);

        if (baozou != null)
        {
            PanelBaoZouBG pbzbg = (PanelBaoZouBG)baozou.GetComponent("PanelBaoZouBG");
            pbzbg.finished();

        }
    }

    public void play_normal_sound()
    {
        SoundManager.playBGByID("snd/fight/bgm_game", true);
    }

    /// <summary>
    /// Loads the skill icon of the formation pet at `index` and moves it to that slot over 1.3 s.
    /// </summary>
    public void fly_skill(Vector3 start,int index)
    {
        GameObject icon = UIUtil.makeEmptyIcon(mc_bullets, "icon");
        UIUtil.load_icon(icon, "resource_svn/res/pet/fight_skill/" + UserInfoManager.get_pet_id_by_index(index), 1000, 1f, false, false);
        iTween.MoveTo(icon, iTween.Hash("x",pets_pos[index].x,"y",pets_pos[index].y,"time",1.3f));
        icon.transform.localPosition = start;
    }
}
