/*
 * Fills one row of the 8004 list with the same layout as the other ranking rows. The number shown
 * is not taken as given but derived from fighting. Its like button hides itself and sends 9002,
 * and PanelSocial calls update_zan when the reply names this user.
 */
using UnityEngine;
using System.Xml.Serialization;
public class PreOneFarest : MonoBehaviour
{ 
	private FarestLevelData zandata;
	private int index;
	private int user_id;
	public void init(FarestLevelData data,int _index,string type_name)
	{
		index=_index;
		zandata=data;


		UIUtil.load_icon(transform.Find("mc_quan").gameObject,"resource_svn/res/pet/icon/"+data.head,1,1,false,false);

		
		UIEventListener.Get(transform.Find("btn_zan").gameObject).onClick=click_zan;
		
		UIUtil.showTxt(transform.Find("icon_zan").Find("txt_num").gameObject,"x"+zandata.zan);
		if(data.id==UserInfoManager.base_info.id)
		{
			UIUtil.changeSprite(transform.Find("bg").gameObject,"ui_dlhuidi2");
			UIUtil.changeTextColor(transform.Find("icon_zan").Find("txt_num").gameObject,Color.white);
			
		}
		// Same badge rule as the other rows: indices 0 to 2 get a sprite, and later rows show
		// index+1 as text.
		if(index<3)
		{
			UIUtil.changeSprite(transform.Find("mc_rank").gameObject,"ui_paiming"+(index+1));
			NGUITools.SetActive(transform.Find("txt_rank").gameObject,false);
		}
		else
		{
			NGUITools.SetActive(transform.Find("mc_rank").gameObject,false);
			UIUtil.showTxt(transform.Find("txt_rank").gameObject,index+1);
		}
		// A fighting value below 6500000 gives 0. Example: fighting 6500100 gives tmp_fight 100,
		// then 100*15/30 = 50 plus 100%30 = 10, shown as 60.
		int tmp_fight=zandata.fighting-6500000;
		if(tmp_fight<0)
		{
			tmp_fight=0;
		}
		int tmp=tmp_fight*15/30+tmp_fight%30;
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_lv").gameObject,tmp);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_type").gameObject,type_name);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_name").gameObject,data.user_name);
		user_id=data.id;
	}
	
	public void update_zan()
	{
		zandata.zan++;
		UIUtil.showTxt(transform.Find("icon_zan").Find("txt_num").gameObject,"x"+zandata.zan);
	}
	/// <summary>
	/// Hiding the button keeps this row from sending a second request until the list is rebuilt.
	/// </summary>
	private void click_zan(GameObject go)
	{
		NGUITools.SetActive(go,false);
		PhpManager.request(new cmd_req_9002(LoginProcess.key_id,user_id));
		
	}




}
