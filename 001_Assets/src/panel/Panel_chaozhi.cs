/*
 * Shows a first-recharge offer built from reward row 8050009, with one icon per reward in a single
 * row. Confirming sets VipManager.panel_mode_chongzhi, so the VIP panel it loads opens on its
 * recharge tab, and then this panel destroys itself.
 */
using UnityEngine;

public class ShouChong : MonoBehaviour
{
    void Start()
    {
        YoujianInfo info = YoujianInfo.getItem(8050009);
        string reward = info.reward;
        // Entries are split by ';' and each is 'quality,count': t[0] is parsed as the icon quality
        // and t[1] is shown as text. For example, "101,5;102,2" gives two icons at x 0 and 106.
        string[] arr = reward.Split(new char[] { ';' });
        Transform tt = transform.Find("icons");
        for (int i = 0; i < arr.Length; i++)
        {
            string[] t = arr[i].Split(new char[] { ',' });
            GameObject iconobj = BagManager.make_quality_icon(int.Parse(t[0]), tt, 2, false, false);
            UIUtil.showTxt(iconobj.transform.Find("txt").gameObject, t[1]);
            iconobj.transform.localPosition = new Vector3(i * 106, 0, 0);
        }
        UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_ok;
        UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;

        UIUtil.load_icon(transform.Find("pic").gameObject, "resource_svn/res/other/ui_afanda", 1, 1f, false, false);
    }

    public void click_close(GameObject go)
    {
        Destroy(gameObject);
    }

    public void click_ok(GameObject go)
    {
        VipManager.panel_mode_chongzhi = true;
        ModuleManager.loadModule("panel/Panel_vip");
        Destroy(gameObject);
    }
}
