/*
 * Shows the active skill of one of the player's pets and upgrades it by spending one skill book
 * item plus gold. init loads the pet record, slides the panel in, fills the static skill info and
 * subscribes to server replies and pay events; OnDestroy drops both subscriptions. click_update
 * checks the book count, the gold and that the skill level is below the pet level. It then sends
 * request 8001 and sets bool_lock, so clicks are ignored until cmd_res handles the reply. The
 * reply removes one book, applies the returned money and pet data, refreshes the text, plays the
 * level-up effect and recomputes zhanli.
 */
using UnityEngine;

public class PanelSkill : MonoBehaviour
{
	Transform pet_jn;
	OnePetInfo biginfo;
	int skill_book_id;

	/// <summary>
	/// True while an upgrade request is outstanding; set just before sending 8001 and cleared only
	/// when the 8001 reply arrives.
	/// </summary>
	bool bool_lock;
	public void init (int pet_id)
	{
		// Fixed item id of the skill book; one is consumed per upgrade and its bag count drives
		// both the check and the display.
		skill_book_id = 2300001;

		pet_jn = transform.Find ("pet_jn");

		biginfo = UserInfoManager.get_petinfo_by_petid (pet_id);


		// Tweens the panel to y 155 over 0.5 s, then calls move_skill_panel_finished by name on
		// this same GameObject.
		iTween.MoveTo (gameObject, iTween.Hash (
				"y", 155, "time", 0.5, "oncomplete", "move_skill_panel_finished"
				, "oncompletetarget", gameObject));

		// 技能信息部分
		Pet_skillInfo skinfo = Pet_skillInfo.getItem (biginfo.info.skill_act);

		UIUtil.load_icon (pet_jn.Find ("skill_icon").gameObject, "resource_svn/res/pet/skill_icon/" + skinfo.icon, 1000);
		UIUtil.load_icon (pet_jn.Find ("skill_icon").gameObject, "resource_svn/res/other/baikuang", 1001);

		UIUtil.showTxt (pet_jn.Find ("txt_skill_name").gameObject, skinfo.name);

		BagManager.make_quality_icon (skill_book_id, pet_jn.Find ("skill_book"), 2,false,false);




		UIEventListener.Get (pet_jn.Find ("btn_update").gameObject).onClick = click_update;

		// Removing before adding keeps a repeated init from registering cmd_res twice; delegate
		// removal matches by method and target, so a new delegate instance still removes the old
		// one.
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander (cmd_res);
		PhpManager.publisher.OnPublish += new Publisher.PublishEventHander (cmd_res);

		PayEvent.owner.OnPublish -= new PayEvent.PublishEventHander (event_pay);
		PayEvent.owner.OnPublish += new PayEvent.PublishEventHander (event_pay);

		show_which_btn ();
	}

	void move_skill_panel_finished()
	{
		// The upgrade-button highlight for tutorial step 4005121 is shown only at user level 8 and
		// only while that step is still pending.
		if(UserInfoManager.base_info.user_level == 8 && XinShouYinDaoManager.is_need_yindao_new (4005121))
		{
			Vector3 tmppp = MathUtil.global_positon_to_yindao_localpostion (pet_jn.Find("btn_update").position);
			print (tmppp);
			XinShouYinDaoManager.show_yuan(tmppp, true ,100,100 );

		}
	}

	void OnDestroy ()
	{
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander (cmd_res);
		PayEvent.owner.OnPublish -= new PayEvent.PublishEventHander (event_pay);
	}

	void event_pay (EventBasic eb)
	{
		if (eb.eventname == "event_pay_succ") {
			EventData tmp_eb =  eb as EventData ;
			// The event payload is cast to int; only value 9 triggers a refresh, delayed 0.1 s
			// through Invoke by method name.
			if(((int)tmp_eb.data)== 9)
			{
				this.Invoke ("show_which_btn", 0.1f);
			}

		}
	}

	void cmd_res (CMD_RES_BASIC cmd)
	{
		int cmdid = cmd.cmdid;
		switch (cmdid) {
		case 8001:
			// Releases the lock set in click_update so further upgrades can be requested.
			bool_lock = false;
			cmd_res_8001 recultcmd8001 = (object)cmd as cmd_res_8001;
			// The local bag count is decremented by one rather than reloaded, matching the single
			// book the upgrade consumes.
			BagManager.update_item_num(skill_book_id,-1);

			UserInfoManager.update_money(recultcmd8001.money_data);
			UserInfoManager.update_petinfo(recultcmd8001.petdata);


			show_which_btn();

			pet_level_up_anm();

			// Computed after update_petinfo so zhanli reflects the upgraded pet data.
			int zhanli8001 = UserInfoManager.get_zhanli_from_pet(recultcmd8001.petdata.pet_id);
			UserInfoManager.update_zhanli(zhanli8001);

			return;
		default:
			break;
		}
	}

	void pet_level_up_anm()
	{
		SoundManager.playSoundByID("snd/ui/pet_shengji");

		GameObject go = UIUtil.makeui("prefab/pre_one_pet_levelup");
		go.transform.parent =pet_jn.Find ("mc_anm");
		go.transform.localPosition = new Vector3(0,0,0);
		go.transform.localScale = new Vector3(4,4,1);

		iTween.MoveTo(go.transform.Find ("levelup").gameObject,iTween.Hash("y",16));
		iTween.ScaleTo(go.transform.Find ("levelup").gameObject,iTween.Hash("x",0.55,"y",0.55));
	}

	void click_get(GameObject go)
	{
		ModuleManager.loadModule ("panel/Panel_get_skill_book");
	}

	void click_update(GameObject go)
	{
		if(bool_lock )
		{
			return;
		}

		// The tutorial step is marked finished on any click that gets past the lock, even if the
		// upgrade is later refused.
		if(XinShouYinDaoManager.is_need_yindao_new (4005121))
		{
			XinShouYinDaoManager.finish_yindao_new (4005121);
		}

		int cjb_num = BagManager.get_goods_num_by_id (skill_book_id);

		// With no books the panel for obtaining books opens and the method returns before
		// hide_yuan runs.
		if(cjb_num <= 0)
		{
			ModuleManager.loadModule("panel/Panel_get_skill_book");
			return;
		}


		// The cost row key is 3000 plus the current skill level; e.g. skill level 5 reads row
		// 3005.
		int jinbi_xiaohao = Skill_xiaohaoInfo.getItem (3000 + biginfo.data.skill_level).jinbi_xiaohao;

		if (UserInfoManager.base_info.gold >= jinbi_xiaohao) {		
			// The skill level must be strictly below the pet level; when they are equal alert 1092
			// is shown and nothing is sent.
			if (biginfo.data.skill_level < biginfo.data.pet_level) {

				if(XinShouYinDaoManager.is_need_yindao_new (4005132))
				{
					XinShouYinDaoManager.show(4005132);
					XinShouYinDaoManager.finish_yindao_new(4005132);
				}

				bool_lock = true;
				PhpManager.request(new cmd_req_8001(LoginProcess.key_id,biginfo.data.id));
			} else {
				Alert.show(1092,string.Empty);
			}
		} else {
			Alert.show_alert_use_zhaocaimao(string.Empty,Error_tipInfo.getItem(1150).tips);
		}

		// Reached on every path that passed the book check, whether or not a request was sent.
		XinShouYinDaoManager.hide_yuan ();

	}

	void show_which_btn()
	{
		Pet_skillInfo skinfo = Pet_skillInfo.getItem (biginfo.info.skill_act);
		
		string skill_miaoshu = skinfo.intro;


		// Each placeholder in the intro text is replaced by a value computed from the current pet
		// data, so the description follows the skill level after an upgrade.
		skill_miaoshu = skill_miaoshu.Replace ("#dmg#", GongShi.get_skill_dmg_xishu (biginfo,false) + "");
		skill_miaoshu = skill_miaoshu.Replace ("#dmg_fix#", GongShi.get_skill_dmg_fix_xishu (biginfo,false) + "");
		skill_miaoshu = skill_miaoshu.Replace ("#buff_round#", skinfo.buff_round + "");
		skill_miaoshu = skill_miaoshu.Replace ("#dmg_buff#", GongShi.get_dmg_buff_xishu (biginfo,false) + "");


		UIUtil.showTxt (pet_jn.Find ("txt_jnmiaoshu").gameObject, skill_miaoshu);

		int jinbi_xiaohao = Skill_xiaohaoInfo.getItem (3000 + biginfo.data.skill_level).jinbi_xiaohao;
		int cjb_num = BagManager.get_goods_num_by_id (skill_book_id);

		// Reads as "1/n": one book needed against n owned.
		UIUtil.showTxt(pet_jn.Find("txt_remain").gameObject,"1"+"/"+cjb_num);
		UIUtil.showTxt(pet_jn.Find("txt_jnlevel").gameObject,"lv."+biginfo.data.skill_level);
		UIUtil.showTxt(pet_jn.Find("txt_gold").gameObject,jinbi_xiaohao);

	}



}
