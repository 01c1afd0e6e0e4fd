/*
 * Fills one prefab row of the 8002 list: head icon, like count, rank badge, diamond_chongzhi
 * value, type label and name. It keeps the user id for the like button. A tap hides the button and
 * sends 9002, and PanelSocial later calls update_zan on this row by name.
 */
using UnityEngine;
using System.Xml.Serialization;
public class PreOneChongzhiRanking : MonoBehaviour
{ 
	private ChongzhiRankData zandata;
	private int index;
	private int user_id;
	public void init(ChongzhiRankData data,int _index,string type_name)
	{
		index=_index;
		zandata=data;


		UIUtil.load_icon(transform.Find("mc_quan").gameObject,"resource_svn/res/pet/icon/"+data.head,1,1,false,false);

		
		UIEventListener.Get(transform.Find("btn_zan").gameObject).onClick=click_zan;
		
		UIUtil.showTxt(transform.Find("icon_zan").Find("txt_num").gameObject,"x"+zandata.zan);

		print(zandata.id+"===="+zandata.diamond_chongzhi);
		// The viewer's own row gets the ui_dlhuidi2 background and white like-count text.
		if(data.id==UserInfoManager.base_info.id)
		{
			UIUtil.changeSprite(transform.Find("bg").gameObject,"ui_dlhuidi2");
			UIUtil.changeTextColor(transform.Find("icon_zan").Find("txt_num").gameObject,Color.white);
			
		}
		// index is zero-based. Indices 0 to 2 get sprites ui_paiming1 to ui_paiming3 and hide the
		// text; later rows show index+1 as text.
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
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_lv").gameObject,zandata.diamond_chongzhi);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_type").gameObject,type_name);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_name").gameObject,data.user_name);
		user_id=data.id;
	}

	/// <summary>
	/// Adds one to the stored like count and redraws the label with its x prefix.
	/// </summary>
	public void update_zan()
	{
		zandata.zan++;
		UIUtil.showTxt(transform.Find("icon_zan").Find("txt_num").gameObject,"x"+zandata.zan);
	}

	private void click_zan(GameObject go)
	{
		NGUITools.SetActive(go,false);
		PhpManager.request(new cmd_req_9002(LoginProcess.key_id,user_id));
		
	}




}
