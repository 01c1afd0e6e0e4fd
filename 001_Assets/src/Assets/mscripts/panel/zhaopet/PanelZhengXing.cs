/*
 * Lets the player pick a lineup of one pet per type, from types 1 to 5. Start slides the list in,
 * groups the owned pets by type with the highest stars first, and builds the icons one per frame
 * in a coroutine. Clicking a pet puts it into UserInfoManager.zhengxing_arr at slot type-1,
 * replacing the slot's old pet. The click also moves that type's selection marker and recomputes
 * the damage and HP totals. Closing saves the lineup, publishes a close event and slides out, and
 * an iTween callback destroys the panel. Tutorial steps point a guide at icons and at the close
 * button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelZhengXing : MonoBehaviour
{
    List<OnePetInfo> my_pets;
    List<List<OnePetInfo>> all_pets;

    Transform panel_list;

    Transform mc_pets;
    Transform mc_total;

    /// <summary>
    /// Stays false until the slide-in finishes in show_yindao, so close clicks before then are
    /// ignored.
    /// </summary>
    bool can_click;

    int maxhp;

    /// <summary>
    /// Counts guided picks from 1. The guide looks for the icon named by appending this index to
    /// "460000", e.g. "4600002" for 2. After five picks it points at the close button instead.
    /// </summary>
    int yindao_index = 1;

    void Start()
    {
        my_pets = UserInfoManager.my_pets;
        mc_pets = transform.Find("mc_list").Find("mc_pets");
        panel_list = mc_pets.Find("panel_list");

        mc_total = transform.Find("mc_total");

        iTween.MoveTo(mc_pets.gameObject, iTween.Hash("y", -53, "islocal", true, "oncomplete", "show_yindao", "oncompletetarget", gameObject));
        UIEventListener.Get(transform.Find("alpha_bg").gameObject).onClick = click_close;
        UIEventListener.Get(mc_pets.Find("btn_close").gameObject).onClick = click_close;

        OtherEvent.owner.publish(new EventData("event_show_zhuye_pets"));

        // Must run before the coroutine, which reads all_pets.
        sort_pet_new();
        StartCoroutine(show_list_new());

        // The totals box slides in to x -238, and click_close slides it back to -438.
        iTween.MoveTo(mc_total.gameObject, iTween.Hash("x", -238));
        show_hp_and_dmg();
    }


    /// <summary>
    /// Zeroes all five damage texts, then fills in damage only for occupied slots, keyed by pet
    /// type. HP is summed across the slots: pets with 100 and 250 HP show 350.
    /// </summary>
    public void show_hp_and_dmg()
    {
        maxhp = 0;
        for (int i = 0; i < 5; i++)
        {
            UIUtil.showTxt(mc_total.Find("txt_" + (i + 1)).gameObject, 0);
        }

        for (int i = 0; i < 5; i++)
        {
            if (UserInfoManager.zhengxing_arr[i] > 0)
            {
                print("UserInfoManager.zhengxing_arr [i]=" + UserInfoManager.zhengxing_arr[i]);
                OnePetInfo oi = UserInfoManager.get_petinfo_by_petid(UserInfoManager.zhengxing_arr[i]);
                int dmg = GongShi.get_total_dmg(oi);
                int hp = GongShi.get_total_hp(oi);
                UIUtil.showTxt(mc_total.Find("txt_" + oi.info.type).gameObject, dmg);
                maxhp = maxhp + hp;
            }
        }
        UIUtil.showTxt(mc_total.Find("txt_hp").gameObject, maxhp);
    }

    public void show_yindao()
    {
        if (UserInfoManager.get_pets_num() < 6 && XinShouYinDaoManager.is_need_yindao_new(4005110))
        {
            Transform one = panel_list.Find("460000" + yindao_index);
            if (one != null)
            {
                XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(one.position), true, 100, 100);
            }
        }
        can_click = true;
    }

    private void sort_pet_new()
    {
        all_pets = new List<List<OnePetInfo>>();
        for (int i = 0; i < 5; i++)
        {
            List<OnePetInfo> one = new List<OnePetInfo>();
            all_pets.Add(one);
        }
        int pet_num = my_pets.Count;
        for (int i = 0; i < pet_num; i++)
        {
            OnePetInfo oi = my_pets[i];
            // Assumes info.type is 1 to 5. Any other value indexes outside the five lists.
            all_pets[oi.info.type - 1].Add(oi);
        }

        for (int i = 0; i < 5; i++)
        {
            // The comparator big minus small sorts higher stars first.
            all_pets[i].Sort((OnePetInfo small, OnePetInfo big) => { return big.info.star - small.info.star; });
        }
    }

    private IEnumerator show_list_new()
    {
        maxhp = 0;
        // One column per type at x = -230 + 115·i, with rows going down from y 390. The second pet
        // of type 3 (i 2, j 1) sits at (0, 275).
        int jiange_x = 115;
        int jiange_y = 115;

        for (int i = 0; i < 5; i++)
        {
            GameObject select_icon = UIUtil.makeui("prefab/pre_one_select_pet");
            select_icon.name = "select" + (i + 1);
            select_icon.transform.parent = panel_list;
            select_icon.transform.localScale = Vector3.one;

            for (int j = 0; j < all_pets[i].Count; j++)
            {
                OnePetInfo oi = all_pets[i][j];
                GameObject one = BagManager.make_quality_icon_head(oi.pet_id, oi.data.quality, panel_list);
                NGUITools.SetActive(one.transform.Find("mc_type").Find("mc_type").gameObject, false);
                one.transform.localPosition = new Vector3(-230 + i * jiange_x, 390 - jiange_y * j, 0);
                one.transform.localScale = Vector3.one;
                UIEventListener.Get(one).onClick = click_one;
                one.name = oi.pet_id + "";

                BoxCollider bc = (BoxCollider)one.GetComponent("BoxCollider");
                // Widens each collider to 116 so neighbouring icons leave no gap. UIDragScrollView
                // lets drags on icons scroll the list.
                bc.size = new Vector3(jiange_x + 1, jiange_y + 1, 0);
                one.AddComponent<UIDragScrollView>();

                // If this pet is already in the lineup, the type's marker is shown offset (30,-30)
                // from its icon.
                if (UserInfoManager.zhengxing_arr.IndexOf(oi.pet_id) >= 0)
                {
                    NGUITools.SetActive(select_icon, true);
                    select_icon.transform.localPosition = one.transform.localPosition + new Vector3(30, -30);
                }
                // Yields after each icon so building a large list is spread across frames.
                yield return 0;
            }
        }
        yield return 0;
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    /// <param name="go"></param>
    public void click_close(GameObject go)
    {
        if (!can_click)
        {
            return;
        }
        XinShouYinDaoManager.hide_yuan();
        UserInfoManager.save_zhengxing();
        ZhengXingEvent.owner.publish(new EventData("event_zhengxing_close"));
        iTween.MoveTo(mc_pets.gameObject, iTween.Hash("y", -500, "islocal", true, "time", 0.5f, "oncomplete", "destroy", "oncompletetarget", gameObject));
        iTween.MoveTo(mc_total.gameObject, iTween.Hash("x", -438));

        //新手点击关闭触发
        if (XinShouYinDaoManager.is_need_yindao_new(4005130))
        {
            XinShouYinDaoManager.show(4005130);
        }
        else if (!XinShouYinDaoManager.is_need_yindao_new(4005115) && XinShouYinDaoManager.is_need_yindao_new(4005131))
        {
            XinShouYinDaoManager.show(4005131);
            XinShouYinDaoManager.finish_yindao_new(4005131);
        }
    }

    public void destroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 点击一个
    /// </summary>
    /// <param name="go"></param>
    public void click_one(GameObject go)
    {
        // The pet id comes from the object name that show_list_new sets.
        int one_petid = int.Parse(go.name);
        int type = Pet_baseInfo.getItem(one_petid).type;
        OnePetInfo oi = UserInfoManager.get_petinfo_by_petid(one_petid);
        GameObject select_icon = panel_list.Find("select" + type).gameObject;

        // Clicking a pet already in the lineup changes nothing.
        if (UserInfoManager.zhengxing_arr.IndexOf(one_petid) >= 0)
        {
        }
        else
        {
            // A 0 in the slot means it is empty. Otherwise the old pet is taken down first and the
            // change is announced.
            int down_pet = UserInfoManager.zhengxing_arr[type-1];
            if(down_pet!=0)
            {
                UserInfoManager.down_pet_to_zhengxing(down_pet);
                //翻页通知
                ZhengXingEvent.owner.publish(new EventData("event_zhengxing_down", down_pet));
            }
            
            select_icon.transform.localPosition = go.transform.localPosition + new Vector3(30, -30);
            SoundManager.playSoundByID("snd/pet/460000" + Pet_baseInfo.getItem(int.Parse(go.name)).type);
            NGUITools.SetActive(select_icon, true);
            UserInfoManager.up_pet_to_zhengxing(one_petid, type);
            //翻页通知
            ZhengXingEvent.owner.publish(new EventData("event_zhengxing_up", one_petid));
            show_hp_and_dmg();
            //新手检测
            if (XinShouYinDaoManager.is_need_yindao_new(4005115))
            {
                XinShouYinDaoManager.finish_yindao_new(4005115);
                XinShouYinDaoManager.hide_yuan();
            }

            // Each pick advances the guide. At 6 the list guidance finishes and the guide moves to
            // the close button.
            yindao_index++;
            if (yindao_index < 6)
            {
                show_yindao();
            }
            else
            {
                XinShouYinDaoManager.hide_yuan();
                if (XinShouYinDaoManager.is_need_yindao_new(4005110))
                {
                    XinShouYinDaoManager.finish_yindao_new(4005110);

                    Transform one = mc_pets.Find("btn_close");
                    XinShouYinDaoManager.show_yuan(MathUtil.global_positon_to_yindao_localpostion(one.position), true, 100, 100);
                }
            }
        }
    }
}
