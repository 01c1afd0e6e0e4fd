/*
 * Shows one item's icon in a quality frame, built by init, and opens a tips panel for that item
 * when clicked. init must run first, because click_icon looks the item up by the id it stores.
 */
using UnityEngine;
/// <summary>
/// 带品质的头像
/// </summary>
public class OneIcon : MonoBehaviour {

	public int id;
	public int hecheng_need_num;
	
	public void init(int _id,string small_or_big = "",int depth = 1099,float scale = 1,bool is_gray = false)
	{
		id = _id;
		Item_goodsInfo item_info = Item_goodsInfo.getItem(id);
		
		UIUtil.load_icon(transform.Find("mc_quality").gameObject,"resource_svn/res/item_goods/icon/" + item_info.res_id,depth,scale,is_gray);
		// An item scale of 0 is shown as quality 1, so the frame name never ends in "pinzhi00".
		int quality = item_info.scale==0?1:item_info.scale;
		UIUtil.changeSprite(transform.Find("mc_quality").gameObject,small_or_big + "pinzhi0" + quality);

        // Replaces any earlier click handler on this object.
        UIEventListener.Get(gameObject).onClick = click_icon;
	}

    public void click_icon(GameObject go)
    {
        Item_goodsInfo item_info = Item_goodsInfo.getItem(id);

        GameObject icon_tips = ModuleManager.loadModule("panel/Panel_icon_tips");
        // The tips text has its stat placeholders filled by BagManager.get_final_tips.
        UIUtil.showTxt(icon_tips.transform.Find("bg").Find("txt_title").gameObject, BagManager.get_final_tips(item_info));
        
    }

	/// <summary>
	/// 显示物体下面的文本
	/// </summary>
	/// <param name="txt">控制的文本.</param>
	/// <param name="color">这个参数的alpha值无效</param>
	public void show_txt(string txt,Color color)
	{
		// Does nothing if there is no child named "txt".
		Transform t = this.transform.Find("txt");
		if(t!=null)
		{
			UIUtil.showTxt(t.gameObject,txt);

			UIUtil.changeTextColor(t.gameObject,color);
		}
	}

}
