/*
 * Shows the pets needed for a pet's fate bond and whether all of them are in the current
 * formation. init runs its body only once per component. It parses the bond row's comma-separated
 * pet id list into my_pets and calls show_list when the row exists. show_list places a head icon
 * for each pet and overlays a select mark on those found in UserInfoManager.zhengxing_arr. It
 * appends the names of missing pets to a prompt, then shows either that prompt or the completed
 * message.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelYuanFen : MonoBehaviour
{
	Transform pet_yf;
	Transform mc_icons;
	bool init_bool;
	List<int> my_pets = new List<int>();

	public void init(int pet_id)
	{
		// Guards against a second init, which would otherwise add the same pet ids to my_pets
		// again and rebuild the icons.
		if (!init_bool)
		{
			init_bool = true;
			pet_yf = transform.Find("pet_yf");
			mc_icons = pet_yf.Find("mc_icons");

			Pet_yuanfenInfo oneyfifno = Pet_yuanfenInfo.getItem(Pet_baseInfo.getItem(pet_id).fate_id);
			if (oneyfifno != null)
			{
				// Each comma-separated entry must parse as an int or int.Parse throws.
				string[] arrs = oneyfifno.pet_if.Split(',');

				for (int i = 0, max = arrs.Length; i < max; i++)
				{
					my_pets.Add(int.Parse(arrs[i]));
				}

				show_list(oneyfifno);
			}
		}
	}

	public void show_list(Pet_yuanfenInfo info)
	{
		int allibn = my_pets.Count;

		int iconheight = 115;
		int iconwidth = 115;

		bool bool_have_all = true;
		string alert = "要激活这个缘分([ff0000]" + info.name + "[-])还要把下面没点亮的宠物带上阵";

		string alert1 = "恭喜,你已经激活这个缘分([ff0000]" + info.name + "[-])";

		for (int i = 0; i < allibn; i++)
		{

			int tmp_pet_id = my_pets[i];

			GameObject of = BagManager.make_quality_icon_head(tmp_pet_id, 1, mc_icons, 1);


			// x is -230 + (i % 5) * 115, giving five slots from -230 to 230 at y -34.
			of.transform.localPosition = new Vector3(-230 + i % 5 * iconheight, -34, 0);
			of.transform.localScale = Vector3.one;
			of.name = tmp_pet_id + string.Empty;

			// A pet counts as fielded only if its id appears in the formation list; any one
			// missing switches the panel to the prompt listing missing names.
			if (UserInfoManager.zhengxing_arr.IndexOf(tmp_pet_id) < 0)
			{
				bool_have_all = false;

				print(tmp_pet_id + "---这个宠物不在阵型里");
				alert = alert + Pet_baseInfo.getItem(tmp_pet_id).name + " ";
			}
			else
			{
				GameObject xuanzhe = UIUtil.makeui("prefab/pre_one_select_pet");
				xuanzhe.name = "select" + tmp_pet_id;
				xuanzhe.transform.parent = of.transform;
				xuanzhe.transform.localScale = Vector3.one;
				xuanzhe.transform.localPosition = new Vector3(30, -30);

			}

		}

		if (bool_have_all)
		{
			UIUtil.showTxt(pet_yf.Find("txt_need").gameObject, alert1);
		}
		else
		{
			UIUtil.showTxt(pet_yf.Find("txt_need").gameObject, alert);
		}
	}
}
