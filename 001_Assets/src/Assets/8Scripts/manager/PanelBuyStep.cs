using UnityEngine;
using System.Collections.Generic;

//out of steps with conditions left (panel/Panel_buy_step): the conditions' types and the numbers still missing (mc_tiaojian),
//btn_ok buys five more steps for the diamonds txt_cost shows (5006; FightPets adds them), btn_cancel gives the battle up
public class PanelBuyStep : MonoBehaviour
{
	//XiaohaoInfo: the diamonds five steps cost
	public const int xiaohao_id = 5011;
	List<string> types;
	List<int> nums;

	public void init(List<string> _types, List<int> _nums)
	{
		types = _types;
		nums = _nums;
		Transform mc_tiaojian = transform.Find("mc_tiaojian");
		for (int i = 0; i < types.Count; i++) {
			GameObject one = UIUtil.makeui("prefab/pre_one_tiaojian");
			one.transform.parent = mc_tiaojian;
			one.transform.localScale = Vector3.one;
			one.transform.localPosition = new Vector3(i * 80, 0, 0);
			one.name = "tiaojian" + types[i];
			UIUtil.changeSprite(one.transform.Find("mc_type").gameObject, types[i]);
			UIUtil.showTxt(one.transform.Find("txt").gameObject, nums[i]);
		}
		UIUtil.showTxt(transform.Find("txt_cost").gameObject, cost());
		UIEventListener.Get(transform.Find("btn_ok").gameObject).onClick = click_buy;
		UIEventListener.Get(transform.Find("btn_cancel").gameObject).onClick = click_cancel;
		PhpManager.publisher.OnPublish += cmd_res;
	}

	int cost()
	{
		return int.Parse(XiaohaoInfo.getItem(xiaohao_id).xiaohao_cishu);
	}

	void click_buy(GameObject go)
	{
		if (UserInfoManager.base_info.diamond < cost()) {
			Alert.show_alert_chongzhi("", Error_tipInfo.getItem(1087).tips);
			return;
		}
		PhpManager.request(new cmd_req_5006(LoginProcess.key_id, FightManager.battleinfo.id));
	}

	void click_cancel(GameObject go)
	{
		OtherEvent.owner.publish(new EventData("event_cancel_buy_step", null));
		Destroy(gameObject);
	}

	void cmd_res(CMD_RES_BASIC cmd)
	{
		if (cmd.cmdid == 5006) {
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		PhpManager.publisher.OnPublish -= cmd_res;
	}
}
