/*
 * Plays a timed opening animation on the baoxiang child, then flies each reward icon into a grid.
 * init schedules three one-shot steps by delay: open at 1 s, fade at 1.5 s and reveal at 1.7 s.
 * The reveal destroys baoxiang, starts the light spinning in Update and repeats fly_one_goods
 * every 0.5 s. Once the list is used up, the OK button appears and closes the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Message;

public class PanelRewards : MonoBehaviour
{
    List<NumGoods> get_goods_list;

    Transform icons;
    int fly_index;

    bool rotate_bool;
    Transform bg_light;
    Vector3 ro = new Vector3(0,0,1);
    public void init(List<NumGoods> _rewards)
    {
        get_goods_list = _rewards;

        icons = transform.Find("icons");

        fly_index = 0;

        // Stops a fly timer left over from an earlier init, so calling init again does not run two
        // fly loops over the same index.
        CancelInvoke("fly_one_goods");
        Invoke("open_baoxiang", 1);
        Invoke("xiaoshi_baoxiang", 1.5f);
        Invoke("show_reward", 1.7f);

        // The OK button and the light stay hidden until the reveal and the last icon turn them on.
        NGUITools.SetActive(transform.Find("btn_ok").gameObject, false);
        NGUITools.SetActive(transform.Find("light").gameObject, false);
    }

    private void xiaoshi_baoxiang()
    {
        TweenColor.Begin(transform.Find("baoxiang").Find("feidie_zhaohuan").Find("guang").Find("Sprite").gameObject, 0.1f,new Color(1,1,1,0));
        TweenColor.Begin(transform.Find("baoxiang").Find("feidie_zhaohuan").Find("Sprite").gameObject, 0.1f, new Color(1, 1, 1, 0));
    }


    private void open_baoxiang()
    {
        show_effect1();

        UIUtil.changeSprite(transform.Find("baoxiang").Find("feidie_zhaohuan").Find("Sprite").gameObject, "UI_item_1011_k");
        transform.Find("baoxiang").Find("feidie_zhaohuan").Find("Sprite").localScale = new Vector3(1.5f, 1.5f, 1);
    }

    private void show_reward()
    {
        rotate_bool = true;
        NGUITools.SetActive(transform.Find("light").gameObject, true);
        
        Destroy(transform.Find("baoxiang").gameObject);
        // The first icon flies 0.1 s after the reveal, then one every 0.5 s, using the list and
        // the index that init set.
        InvokeRepeating("fly_one_goods", 0.1f, 0.5f);
        bg_light = transform.Find("light");
    }

    void show_effect1()
    {
        GameObject bg = UIUtil.makeui("prefab/pre_one_fuben_effect");
        bg.transform.parent = transform.Find("baoxiang");
        bg.transform.localScale = Vector3.one * 2.5f;
        bg.transform.localPosition = new Vector3(0, 132, 0);
    }

    void fly_one_goods()
    {
        if (fly_index < get_goods_list.Count)
        {
            NumGoods ng = get_goods_list[fly_index];
            GameObject icon = BagManager.make_quality_icon(ng.item_id, icons, 2, false);
            
            icon.transform.localPosition = new Vector3(0, 200, 0);
            // The icon starts above the grid at y 200, turned 90 degrees, and rotates back to 0 on
            // its local z while it moves.
            icon.transform.localEulerAngles = new Vector3(0, 0, 90);

            UIUtil.showTxt(icon.transform.Find("txt").gameObject, ng.item_num);
            // Five icons per row, 120 units apart and centred on x 0: index 7 gives column 2, so x
            // = 0, and row 1, so y = -120.
            int x = 120 * (fly_index % 5) - 240;
            int y = -120 * (fly_index / 5);
            iTween.MoveTo(icon, iTween.Hash("x", x, "y", y));
            iTween.RotateTo(icon, iTween.Hash("z", 0, "islocal", true));

            fly_index++;
        }
        else
        {
            // Runs on the tick after the last icon, so the OK button appears 0.5 s after the final
            // flight starts.
            CancelInvoke("fly_one_goods");
            NGUITools.SetActive(transform.Find("btn_ok").gameObject, true);
            UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
        }
    }

    void click_ok(GameObject go)
    {
        Destroy(gameObject);
    }

    void Update()
    {
        if (rotate_bool)
        {
            // Turns the light one degree about z per frame, so its speed follows the frame rate.
            bg_light.localEulerAngles += ro;
        }
    }
}
