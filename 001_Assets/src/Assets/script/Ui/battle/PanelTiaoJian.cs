/*
 * Shows a panel of battle conditions. The panel slides up from below, stays for five seconds or
 * until its background is clicked, then slides out upward. When the slide-out ends it publishes
 * "event_tiaojian_moveup_finished" and destroys itself. Start builds the rows: first a row for the
 * count of FightManager.zhenxings, then one row per ';'-separated "type,value" entry of
 * guoguang_tj.
 */
using System;
using UnityEngine;

public class PanelTiaoJian : MonoBehaviour
{
    Transform toplan;

    public void Start()
    {
        toplan = transform.Find ("mc");
        init_tiaojian_guai ();
        init_tiaojian ();
        UIEventListener.Get (toplan.Find ("bg").gameObject).onClick = click_bg;
        transform.localPosition = new Vector3(0,-800,0);
        iTween.MoveTo(gameObject,iTween.Hash("easetype",iTween.EaseType.easeOutBack,"time",0.8f,"y",-100));
        // The timed exit starts five seconds after Start, whether or not the entry tween has
        // finished.
        Invoke ("moveup",5);
    }

    public void moveup()
    {
        // Clearing the pending timed call stops a background click before five seconds from being
        // followed by a second exit tween.
        CancelInvoke("moveup");
        // The oncomplete callback makes the event publish and the Destroy wait until the slide-out
        // ends.
        iTween.MoveTo(gameObject,iTween.Hash("easetype",iTween.EaseType.easeInBack,"time",1,"y",800,"oncomplete","moveup_finish","oncompletetarget",gameObject));
    }

    public void click_bg(GameObject go)
    {
        moveup ();
    }

    public void moveup_finish()
    {
        OtherEvent.owner.publish(new EventData ("event_tiaojian_moveup_finished",null));
        Destroy (gameObject);
    }

    //有几个对怪人数
    public void init_tiaojian_guai()
    {
        int shilizhenxing = FightManager.zhenxings.Count;
        GameObject txt = UIUtil.makeui ("prefab/pre_one_tiaojian_txt");
        txt.transform.parent = toplan.Find ("mc_tiaojian");
        UIUtil.changeSprite (txt.transform.Find ("mc_type").gameObject,"0");
        UIUtil.showTxt (txt.transform.Find ("txt").gameObject, Error_tipInfo.getItem (1177).tips.Replace ("#",shilizhenxing.ToString ()+""));
        txt.transform.localPosition = Vector3.zero;
        txt.transform.localScale = Vector3.one;
        txt.name = "tiaojian0";
    }

    public void init_tiaojian()
    {
        if (FightManager.battleinfo.guoguang_tj != string.Empty) {
            string[] arr = FightManager.battleinfo.guoguang_tj.Split (';');
            for (int i=0; i<arr.Length; i++) {
                string[] arr1 = arr [i].Split (',');
                GameObject txt = UIUtil.makeui ("prefab/pre_one_tiaojian_txt");
                txt.transform.parent = toplan.Find ("mc_tiaojian");
                UIUtil.changeSprite (txt.transform.Find ("mc_type").gameObject,arr1[0]);
                string content = string.Empty;
                // A type code above 5 picks tip 1179, otherwise 1178; for example "7,3" uses 1179
                // with "#" replaced by "3".
                if (int.Parse(arr1[0]) > 5) {
                    content = Error_tipInfo.getItem (1179).tips.Replace ("#",arr1[1]);
                }else{
                    content = Error_tipInfo.getItem (1178).tips.Replace ("#",arr1[1]);
                }
                UIUtil.showTxt (txt.transform.Find ("txt").gameObject, content);
                // Entries stack 60 units apart below the first row at 0, so i=0 gives -60 and i=1
                // gives -120.
                txt.transform.localPosition = new Vector3 (0,-(i+1)*60,0);
                txt.transform.localScale = Vector3.one;
                txt.name = "tiaojian" + arr1 [0];
            }
            // The container moves up 40 units per child beyond the first; with the first row plus
            // two entries, y is 80.
            toplan.Find("mc_tiaojian").transform.localPosition = new Vector3(80,40*(toplan.Find("mc_tiaojian").childCount-1),0);
        }
    }
}
