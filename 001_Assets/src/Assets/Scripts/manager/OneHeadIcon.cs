/*
 * Shows a pet head icon with a quality frame and star sprite, set up by init, which
 * BagManager.make_quality_icon_head calls; it can also write a caption into an optional "txt"
 * child.
 */
using UnityEngine;
/// <summary>
/// 带品质的头像
/// </summary>
public class OneHeadIcon : MonoBehaviour {
	public int id;
	public int hecheng_need_num;

	public void init(int id,int quality,string small_or_big = "",int depth = 1099,float scale = 1)
	{
		Pet_baseInfo pet_info = Pet_baseInfo.getItem(id);

		UIUtil.load_icon(transform.Find("mc_quality").gameObject,"resource_svn/res/pet/icon/" + pet_info.res_id,depth,scale);
		// The frame sprite is the size prefix plus "pinzhi0" plus PetManager's number for the
		// quality; the star sprite below uses the raw quality.
		UIUtil.changeSprite(transform.Find("mc_quality").gameObject,small_or_big + "pinzhi0" + PetManager.quality_to_num(quality));

        UIUtil.changeSprite(transform.Find("mc_quality_star").gameObject, "tp" + quality);
	}

	/// <summary>
	/// 显示物体下面的文本
	/// </summary>
	/// <param name="txt">控制的文本.</param>
	/// <param name="color">The alpha component is ignored.</param>
	public void show_txt(string txt,Color color)
	{
		// Does nothing if the prefab has no child named "txt".
		Transform t = this.transform.Find("txt");
		if(t!=null)
		{
			UIUtil.showTxt(t.gameObject,txt);
			UIUtil.changeTextColor(t.gameObject,color);
		}
	}

}
