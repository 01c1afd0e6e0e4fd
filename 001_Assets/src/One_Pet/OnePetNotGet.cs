/*
 * Shows a card for a pet the player does not own yet. It shows the name, type sprite, stars and
 * summon progress as the number of summon items owned over the number required. Clicking the card
 * opens the simple pet info panel for this pet id. Clicking the summon button hides the guide
 * marker and sends request 1013 with the pet id. change_hun can be called again to redraw the
 * count.
 */
using UnityEngine;

public class OnePetNotGet : MonoBehaviour {
    public Pet_baseInfo info;
    
    private GameObject jindutiao;
	private Transform mc_name;
	private GameObject mc_zhaohuan;
	/// <summary>
	/// Flipped before each use in change_zhanhuan_alpha, so the first call fades to full alpha and
	/// later calls alternate with 0.5.
	/// </summary>
	private bool zero_to_one = true;
    public void init(Pet_baseInfo _info)
    {
        this.info = _info;
        mc_name = this.transform.Find("name");
        UIUtil.showTxt(mc_name.Find("txt_name").gameObject, info.name);
        UIUtil.changeSprite(mc_name.Find("mc_xibie").gameObject, "pet_xibie" + info.type);
        mc_name.Find("mc_xibie").localScale = new Vector3(0.8f, 0.8f, 1);
		int now_hun_num = BagManager.get_goods_num_by_id (info.zhaohuan_id);
		float now_bf = (float)now_hun_num/(float)info.zhaohuan_num;
		mc_zhaohuan = mc_name.Find("mc_zhaohuan").gameObject;

        UIEventListener.Get(this.gameObject).onClick = click_open;
        UIEventListener.Get(mc_zhaohuan).onClick = click_zhaohuan;
        change_hun(now_hun_num);
        show_stars(info.star);
    }
	public void change_hun(int hun)
	{
			UIUtil.showTxt (mc_name.Find ("txt_zhaohuan").gameObject, hun+"/"+info.zhaohuan_num);
	}
    public void show_stars(int star)
    {
        UIUtil.changeSprite(transform.Find("mc_star").gameObject, "ui_allstar" + star);
    }
	private void change_zhanhuan_alpha()
	{
		zero_to_one = !zero_to_one;
		if (zero_to_one) {
			TweenColor.Begin(mc_zhaohuan,1,new Color(1,1,1,0.5f));		
		} else {
			TweenColor.Begin(mc_zhaohuan,1,new Color(1,1,1,1));	
		}
	}

	void click_open (GameObject go)
	{
			GameObject bg = ModuleManager.loadModule ("panel/Panel_pet_info_simple");
			PanelSimpleInfo psi = (PanelSimpleInfo)(bg.GetComponent ("PanelSimpleInfo"));
			psi.init (info.id);
	}

	void click_zhaohuan (GameObject go)
	{
			XinShouYinDaoManager.hide_yuan ();
			PhpManager.request (new cmd_req_1013 (LoginProcess.key_id, info.id));
	}
    private void show_jindu()
    {
    
    }
}
