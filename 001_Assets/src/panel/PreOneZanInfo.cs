/*
 * Runs a popup that shows one user's head, exp-derived level and name. It then asks for that
 * user's pets with 4005 and draws them when the reply comes. init subscribes to PhpManager
 * replies, OnDestroy removes the subscription, and tapping alpha_bg destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
public class PreOneZanInfo : MonoBehaviour
{ 
	private ZanData zandata;
	private int index;
	private int user_id;
	public void init(ZanData data,int _index)
	{
		index=_index;
		zandata=data;
		
		
		UIUtil.load_icon(transform.Find("mc_quan").gameObject,"resource_svn/res/pet/icon/"+data.head,1,1,false,false);

		int level=GongShi.get_user_level_by_exp(data.exp);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_lv").gameObject,level);
		UIUtil.showTxt(transform.Find("mc_level").Find("txt_name").gameObject,data.user_name);
		user_id=data.id;

		UIEventListener.Get(transform.Find("alpha_bg").gameObject).onClick=click_close;
		PhpManager.publisher.OnPublish+=cmd_res;
		PhpManager.request(new cmd_req_4005(LoginProcess.key_id,data.id));
	}
	void OnDestroy()
	{
		PhpManager.publisher.OnPublish-=cmd_res;
	}

	/// <summary>
	/// Every PhpManager reply reaches this handler, and only 4005 is acted on.
	/// </summary>
	private void cmd_res(CMD_RES_BASIC cmd)
	{
		print("========ShopManager++++++cmd_res==="+cmd.cmdid);
		switch(cmd.cmdid)
		{
		case 4005:
			cmd_res_4005 cr=cmd as cmd_res_4005;
			show_up_pets(cr.pets_infos);
			break;
		}
	}

	/// <summary>
	/// A null list draws nothing. Icons are scaled to two thirds and sit at y 40 and x = -144 +
	/// (i%5)*72. Indices 0 to 4 land at -144, -72, 0, 72 and 144; index 5 returns to -144.
	/// </summary>
	private void show_up_pets(List<PetData>pets_infos)
	{
		if(pets_infos!=null)
		{
			int w=72;
			int h=72;
			Transform t=transform.Find("mc_pets");
			for(int i=0;i<pets_infos.Count;i++)
			{
				GameObject head=BagManager.make_quality_icon_head(pets_infos[i].pet_id,pets_infos[i].quality,t,1);
				head.transform.localPosition=new Vector3(-w*2+i%5*w,40,0);
				head.transform.localScale=Vector3.one/1.5f;
			}

		}

	}

	private void click_close(GameObject go)
	{
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Splits zhengxing on commas and keeps each nonzero id. int.Parse throws on any entry that is
	/// not an integer.
	/// </summary>
	private List<int> get_pets()
	{
		string []zhengxing_arr=zandata.zhengxing.Split(',');

		List<int> pet_ids=new List<int>();

		for(int i=0;i<zhengxing_arr.Length;i++)
		{
			if(int.Parse(zhengxing_arr[i])!=0)
			{
				pet_ids.Add(int.Parse(zhengxing_arr[i]));
			}

		}
		return pet_ids;
	}

	/// <summary>
	/// Draws each id as a quality-1 head in the same five-slot x pattern as show_up_pets, but at y
	/// 0.
	/// </summary>
	private void show_pets(List<int>pet_ids)
	{

		int w=72;
		int h=72;
		Transform t=transform.Find("mc_pets");
		for(int i=0;i<pet_ids.Count;i++)
		{

			
			GameObject head=BagManager.make_quality_icon_head(pet_ids[i],1,t,1);

			head.transform.localPosition=new Vector3(-w*2+i%5*w,0,0);
			head.transform.localScale=Vector3.one/1.5f;
		}
	}


}
