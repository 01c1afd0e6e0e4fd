/*
 * Popup for a chapter's star chest. init fills it from the BaoxiangInfo row 10000+chap_id, showing
 * the player's stars, the stars needed and one icon per drop, and then subscribes to the shared
 * reply publisher. The claim button sends request 3012 only when enough stars are held. When the
 * 3012 reply arrives, the bag is updated, the chapter's FubenData is marked as claimed,
 * "event_fuben_get_baoxiang_rewards" is published so the map can redraw the chest, and the popup
 * destroys itself. OnDestroy removes the subscription.
 */
using UnityEngine;

public class FubenBaoxiang : MonoBehaviour {
	
	BaoxiangInfo info;
	/// <summary>
	/// Star total passed in by the caller; click_get compares it, not a fresh count, against
	/// star_lingqu.
	/// </summary>
	int star;
	
	int chap_id;
	
	
	public void init(int _star,int _chap_id){
		
		star=_star;
		chap_id=_chap_id;
		
		
		int num=5;
		int gap=115;
		// Chest rows use 10000 plus the chapter id, so chapter 3 reads row 10003.
		info=BaoxiangInfo.getItem(10000+chap_id);
		
		
		
		UIUtil.showTxt(transform.Find("txt_star").gameObject,"x"+star);
		
		UIUtil.showTxt(transform.Find("txt_need_star").gameObject,"x"+info.star_lingqu);
		
		
		// drop01_id is a comma list of drop ids, and each drop's drop_res is read as
		// "itemId,count".
		string[] sa=info.drop01_id.Split(","[0]);
		
		for (int i=0;i<sa.Length;i++){
			
			DropInfo drop_info=DropInfo.getItem(int.Parse(sa[i]));
			
			int item_id=int.Parse(drop_info.drop_res.Split(","[0])[0]);
			int item_num=int.Parse(drop_info.drop_res.Split(","[0])[1]);
			
			GameObject item_game=BagManager.make_quality_icon(item_id,transform.Find("mc_goods"),2,false,false);
			
			// Icons are spaced 115 apart starting at x=60, and the column wraps every 5: index 0
			// sits at 60, index 4 at 520, and index 5 returns to 60 on the same row height.
			item_game.transform.localPosition=new Vector3((i%num)*gap+60,0,0);
			
			UIUtil.showTxt(item_game.transform.Find ("txt").gameObject,item_num);
			
			
			
		}
		
		
			UIEventListener.Get(transform.Find("btn_long").gameObject).onClick=click_get;
		UIEventListener.Get(transform.Find("btn_close").gameObject).onClick=click_close;
		
		
		//后端返回成功
		PhpManager.publisher.OnPublish+=new Publisher.PublishEventHander(cmd_res);
		
		// Placed 100 units below its parent's origin.
		transform.localPosition=new Vector3(0f,-100);
		
	}
	
	
	//后端返回成功
	
	private void cmd_res(CMD_RES_BASIC cmd){
        switch (cmd.cmdid){
			
			//领取奖励
		                        case 3012:
		              
			
			// Any 3012 reply that reaches this popup is handled, whatever chapter it was sent for.
			cmd_res_3012 cmdres=(cmd_res_3012)cmd;
			BagManager.update_items_num(cmdres.rewards);
			
			Alert.show_rewards("",cmdres.rewards);
			// Marks the normal-mode (jingying 0) record as claimed; Fuben checks this flag before
			// reopening the popup.
			FubenData fd=FubenManager.get_fuben_data_by_chap_id(chap_id,0);
			fd.baoxiang=1;
			OtherEvent.owner.publish(new EventData("event_fuben_get_baoxiang_rewards"));
			
			// The popup destroys itself, and OnDestroy then removes the publisher subscription.
			Destroy(base.gameObject);
			
			break;
			
		}
		
		
		
	}
	
	void OnDestroy(){
		
		PhpManager.publisher.OnPublish-=new Publisher.PublishEventHander(cmd_res);
		
	}
	private void click_close(GameObject go){
		
		
		Destroy(base.gameObject);
		
		
	}
	
	
	private void click_get(GameObject go){
		
		// Below the required stars, no request is sent and alert 1134 is shown.
		if(star>=info.star_lingqu){
			
			PhpManager.request(new cmd_req_3012(LoginProcess.key_id,chap_id));
		}else{
			
			Alert.show(1134,"");
		}
		
		
	}
}
