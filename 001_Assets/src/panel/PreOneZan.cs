/*
 * Fills one row of the 9001 list: icon, like count, rank badge, a level computed from exp, type
 * label and name. It stores the user id for the like button. PanelSocial also attaches click_one
 * to these rows, and ZanData is the same record handed to the PreOneZanInfo popup.
 */
using UnityEngine;
using System.Xml.Serialization;
public class PreOneZan : MonoBehaviour
{ 
	private ZanData zandata;
	private int index;
	private int user_id;
	public void init(ZanData data,int _index,string type_name)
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

		// The level comes from exp via GongShi, not from user_level.
		int level=GongShi.get_user_level_by_exp(data.exp);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_lv").gameObject,level);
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
	/// Hides the button, then sends 9002 for this row's user. The count changes only when
	/// PanelSocial gets the reply and calls update_zan.
	/// </summary>
	private void click_zan(GameObject go)
	{
		NGUITools.SetActive(go,false);
		PhpManager.request(new cmd_req_9002(LoginProcess.key_id,user_id));
		
	}




}

/// <summary>
/// Record for one 9001 entry; PreOneZanInfo.get_pets reads zhengxing as comma-separated integers.
/// </summary>
public class ZanData
{
	public int user_level;
	public int id;
	public int head;
	public int exp;
	public int zan;
	public string zhengxing;
	public string user_name;
}
