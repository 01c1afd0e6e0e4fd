/*
 * Settings panel that shows name, id, level, zhanli, experience and the head icon. Its buttons
 * open the code, rename and head panels through ModuleManager and toggle music. It listens for the
 * 7005 rename response and then updates the shown name, the cached user name and money. The
 * listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class PanelSetUp : MonoBehaviour
{
	Transform mc_bottom;	
	Transform mc_top;
	Transform icons, touxiang;
	
	void Start() {
		touxiang = transform.Find("touxiang");
		PhpManager.publisher.OnPublish += new Publisher.PublishEventHander(cmd_res);
		init();
	}
	void OnDestroy() {
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
		
	}
	void cmd_res(CMD_RES_BASIC cmd) {
		switch(cmd.cmdid)
		{
		/// 改名
		case 7005 :
			// The new name goes both to the label and to UserInfoManager, so other panels read it
			// too.
			cmd_res_7005 cs = (cmd as cmd_res_7005);
			UIUtil.showTxt(transform.Find("txt_name").gameObject,cs.user_name);
			UserInfoManager.base_info.user_name = cs.user_name;
			UserInfoManager.update_money(cs.money_data);
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// ///////////
	/// panel初始化
	/// /////////
	/// </summary>
	void init() {
		UIUtil.showTxt(transform.Find("txt_name").gameObject,UserInfoManager.base_info.user_name);
		change_head(UserInfoManager.base_info.head);
		UIEventListener.Get(transform.Find("btn_libaoma").gameObject).onClick = click_libaoma;
		UIEventListener.Get(transform.Find("btn_rename").gameObject).onClick = click_rename;
		UIEventListener.Get(transform.Find("btn_face").gameObject).onClick = click_face;
		UIEventListener.Get(transform.Find("btn_music").gameObject).onClick = click_music;
		UIEventListener.Get(transform.Find("btn_close").gameObject).onClick = click_close;
		UIUtil.showTxt(transform.Find("txt_id").gameObject,LoginProcess.guid+string.Empty);
		/// 等级与经验值
		UIUtil.showTxt(transform.Find("txt_level").gameObject,UserInfoManager.base_info.user_level);
		UIUtil.showTxt(transform.Find("txt_level_max").gameObject,UserInfoManager.base_info.zhanli);
		// The exp needed comes from row 4200300 plus the level, so level 12 reads row 4200312; it
		// is shown as current/max.
		Role_expInfo roleInfo = Role_expInfo.getItem(4200300 + UserInfoManager.base_info.user_level);
		int max_exp = roleInfo.role_exp;
		int current_exp = GongShi.get_current_level_exp();
		UIUtil.showTxt(transform.Find("txt_exp").gameObject,current_exp + "/"+max_exp);
		
		Transform music_trans = transform.Find("btn_music");
		// The label matches the music state when the panel opens; click_music then flips the state
		// and the label together.
		if(SoundManager.musicbool)
		{
			UIUtil.showTxt(music_trans.Find("txt").gameObject,"声音:开");
		}else{
			UIUtil.showTxt(music_trans.Find("txt").gameObject,"声音:关");
		}

	}
	
	void click_libaoma(GameObject go)
	{
		ModuleManager.loadModule("panel/Panel_libaoma");
	}
	
	void click_rename(GameObject go)
	{
		ModuleManager.loadModule("panel/Panel_rename");
	}
	
	void click_face(GameObject go)
	{
		ModuleManager.loadModule("panel/Panel_head");
	}
	
	void click_music(GameObject go)
	{
		if(SoundManager.musicbool){
			SoundManager.mutemusic();	
			UIUtil.showTxt(go.transform.Find("txt").gameObject,"声音:关");
		}
		else{
			SoundManager.unmutemusic();
			UIUtil.showTxt(go.transform.Find("txt").gameObject,"声音:开");
		}
	}
	void click_close(GameObject go) {
		Destroy(gameObject);
	}
	
	void change_head(int head_type) {
		// Old icon children are removed first, so the new head does not stack over the previous
		// one.
		UIUtil.destroyChildren(touxiang.gameObject);
		UIUtil.load_icon(touxiang.gameObject,"resource_svn/res/pet/icon/"+head_type,16);
	}
}
