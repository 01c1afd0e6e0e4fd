/*
 * Shows one owned pet as a card and animates feeding it. The card shows the pet's level, name with
 * quality text, type sprite, quality frame and stars. init then sets up one of two layouts: mode 1
 * shows four equipment slots and a red point, and mode 3 shows an experience bar. eat_food plays a
 * flying food icon and sends request 1012. lockbool blocks further feeds until the flight ends in
 * fly_food_finished. When the server answers, update_data stores the new pet data, plays the
 * level-up effect if the level rose, and redraws the level text and the bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnePetInList : MonoBehaviour
{
		/// <summary>
		/// The pet's info and data. update_data and eat_food_back replace or change its data in
		/// place.
		/// </summary>
		private OnePetInfo biginfo;
		private int show_mode;
		private GameObject jin_hua_tiao;
		/// <summary>
		/// pet_level holds the last level shown, so update_data can tell whether incoming data is a
		/// level-up.
		/// </summary>
		private int remain_exp;
		private int willadd_exp;
		private float fill_amount;
		private float fill_amount_end;
		private bool moving = false;
		private int food_id;
		private Transform pet_zhuangbei;
		private Transform mc_name;
		private int _x;
		/// <summary>
		/// Set while a food icon is in flight. fly_food_finished clears it, so feeds requested
		/// during the 0.3 second flight are ignored.
		/// </summary>
		private bool lockbool = false;
		private int pet_level;
	
		public void init (OnePetInfo _biginfo, int _show_mode, int index = 0)
		{
				this.biginfo = _biginfo;
				this.pet_level = biginfo.data.pet_level;
				this.show_mode = _show_mode;
			
				pet_zhuangbei = this.transform.Find ("pet_zhuangbei");
				mc_name = this.transform.Find ("name");
				UIUtil.showTxt (mc_name.Find ("txt_level").gameObject, this.biginfo.data.pet_level);
				UIUtil.showTxt (mc_name.Find ("txt_name").gameObject, this.biginfo.info.name + PetManager.quality_text [biginfo.data.quality]);
				Color aaa = PetManager.quality_color [biginfo.data.quality];
				print ("color=" + aaa);
				UIUtil.changeSprite (mc_name.Find ("mc_xibie").gameObject, "pet_xibie" + this.biginfo.info.type);
				mc_name.Find ("mc_xibie").localScale = new Vector3 (0.8f, 0.8f, 1);
		
				// Mode 1 is the equipment view, so the experience bar parts are hidden.
				// jin_hua_tiao is still assigned here because show_jindu draws into it.
				if (show_mode == 1) {
						NGUITools.SetActive (mc_name.Find ("mc_on_zhengxing").gameObject, UserInfoManager.is_on_zhenxing (biginfo.pet_id));
						NGUITools.SetActive (mc_name.Find ("txt_on").gameObject, false);
						this.jin_hua_tiao = transform.Find ("jindutiao").Find ("jinhuatiao2").gameObject;
						NGUITools.SetActive (transform.Find ("jindutiao").Find ("jinhuatiao2").gameObject, false);
						NGUITools.SetActive (transform.Find ("jindutiao").Find ("jinhuatiao1").gameObject, false);
						NGUITools.SetActive (transform.Find ("jindutiao").Find ("jinhuadi").gameObject, false);
						show_four_state ();
				} else if (show_mode == 3) {
						NGUITools.SetActive (mc_name.Find ("mc_on_zhengxing").gameObject, UserInfoManager.is_on_zhenxing (biginfo.pet_id));
						NGUITools.SetActive (mc_name.Find ("txt_on").gameObject, false);
						NGUITools.SetActive (mc_name.Find ("red_point").gameObject, false);
						NGUITools.SetActive (pet_zhuangbei.gameObject, false);
						this.jin_hua_tiao = transform.Find ("jindutiao").Find ("jinhuatiao1").gameObject;
						NGUITools.SetActive (transform.Find ("jindutiao").Find ("jinhuatiao2").gameObject, false);
						show_jindu ();
						UIUtil.changebfb (this.jin_hua_tiao, fill_amount_end);
			
				}
		
				UIUtil.changeSprite (transform.Find ("mc_quality").Find ("kuang").gameObject, "pinzhi0" + PetManager.quality_to_num (biginfo.data.quality));
				UIUtil.changeSprite (transform.Find ("mc_quality").Find ("quality_star").gameObject, "tp" + biginfo.data.quality);
				show_stars (biginfo.data.star);
		}
	
		public void show_stars (int star)
		{
				UIUtil.changeSprite (transform.Find ("mc_star").gameObject, "ui_allstar" + star);
		}
	
		/// <summary>
		/// The level must be compared before biginfo.data is overwritten, otherwise the level-up
		/// could never be detected.
		/// </summary>
		public void update_data (PetData petdata)
		{
				if (petdata.pet_level > pet_level) {
						pet_level_up ();
				} 
				biginfo.data = petdata;
				pet_level = biginfo.data.pet_level;
				UIUtil.showTxt (mc_name.Find ("txt_level").gameObject, biginfo.data.pet_level);
				show_jindu ();
		}
	
		private void move_in ()
		{
				iTween.MoveTo (this.gameObject, iTween.Hash ("x", _x, "time", 0.6f));
		}
	
		private void show_four_state ()
		{
				// Both lists are indexed 0 to 3 below, so each needs at least four entries.
				List<int> state = PetManager.get_zhuangbei_state (biginfo);
				List<int> zhengxing_goods = BagManager.get_tupo_need_goods (biginfo.pet_id, biginfo.data.quality);
				bool is_can_tupo = false;

				for (int i = 0; i < 4; i++) {
						int state_num = state [i];
						Transform zhuangbei = pet_zhuangbei.Find ("zhuangbei" + i);
						int goods_item_id = zhengxing_goods [i];
						GameObject jia01 = zhuangbei.Find ("jia01").gameObject;
						GameObject jia02 = zhuangbei.Find ("jia02").gameObject;
						NGUITools.SetActive (jia01, false);
						NGUITools.SetActive (jia02, false);
						UIUtil.destroyChildren (zhuangbei.Find ("zhuangbei"));

						// States 1 and 4 both show the plus sprite and light the red point. State
						// 0 draws the equipped item's icon. State 3 shows the other plus sprite.
						// State 2, and any value not listed, leaves the slot empty.
						switch (state_num) {
						case 0: //已穿戴
								BagManager.make_quality_icon (goods_item_id, zhuangbei.Find ("zhuangbei"),0);
								break;
						case 1: //可装精华
								NGUITools.SetActive (jia02, true);
								is_can_tupo = true;
								break;
						case 2: //没有装备
			
								break;
						case 3: //缺少装备
				
								NGUITools.SetActive (jia01, true);
								break;
						case 4: //可装备
								NGUITools.SetActive (jia02, true);
								is_can_tupo = true;
								break;
						}
                }

				NGUITools.SetActive (mc_name.Find ("red_point").gameObject, is_can_tupo);
        }

        private void click_zhuangbei(GameObject btn)
        {

        }

        private void show_jindu ()
        {
			// Reads the experience row keyed by 4200000 plus the current level. total is taken as
			// the cumulative experience at the end of this level, and level_exp as the span of the
			// level itself.
			Pet_expInfo exp_info = Pet_expInfo.getItem(4200000+this.biginfo.data.pet_level);
			int level_exp = exp_info.level_exp;
			int now_exp = biginfo.data.pet_exp;
			// Converts total experience into progress within the level. For example, total 500,
			// level_exp 200 and pet_exp 380 give 380 - (500 - 200) = 80, so the fill is 0.4 and
			// the text reads "80/200".
			int now_exp_this_level = now_exp - (exp_info.total - level_exp);
			print ("now_exp_this_level=" + now_exp_this_level);
			float fillamount = (float)now_exp_this_level / (float)level_exp;
			fill_amount_end = fillamount;
			UIUtil.showTxt (transform.Find ("jindutiao").Find ("txt_exp").gameObject, now_exp_this_level + "/" + level_exp);
			UIUtil.changebfb(jin_hua_tiao,fill_amount_end);
        }
	
		public void add_exp (int exp)
		{
		}
	
		/// <summary>
		/// food_id is overwritten even when the lock is held, so the fragment sprites made when the
		/// current flight lands use the most recently requested id. Nothing changes locally here;
		/// the new experience arrives with the 1012 response through update_data.
		/// </summary>
		public void eat_food (int _food_id)
		{
				food_id = _food_id;
				if (!lockbool) {
						lockbool = true;
			
						Vector3 pos = new Vector3 (-75, 0, 0);
						fly_food (_food_id, pos);
				
						cmd_req_1012 req = new cmd_req_1012 (LoginProcess.key_id, biginfo.data.id, food_id, 1);
						PhpManager.request (req);
				}
		}
	
		/// <summary>
		/// Adds the food's experience to the local data right away, before the server answers. If
		/// the computed level is higher, it also raises the level and plays the level-up effect. It
		/// then redraws the bar and sends the same request as eat_food.
		/// </summary>
		public void eat_food_back (int _food_id)
		{
				food_id = _food_id;
				if (!lockbool) {
						lockbool = true;
						Item_goodsInfo iteminfo = Item_goodsInfo.getItem (food_id);
						print ("eat_food+" + food_id + "   food_exp" + iteminfo.food_exp);
						willadd_exp = iteminfo.food_exp;
						biginfo.data.pet_exp += willadd_exp;
						int aim_level = PetManager.get_pet_level_by_exp (biginfo.data.pet_exp, pet_level);
						if (aim_level > pet_level) {
								biginfo.data.pet_level = aim_level;
								pet_level = aim_level;
								pet_level_up ();
								UIUtil.showTxt (transform.Find ("name").Find ("txt_level").gameObject, biginfo.data.pet_level);
								fill_amount = 0;
						} else {
								UISprite quan = this.jin_hua_tiao.GetComponent<UISprite> ();
								fill_amount = quan.fillAmount;
						}
						moving = true;

						show_jindu ();

						Vector3 pos = new Vector3 (-75, 0, 0);
						fly_food (_food_id, pos);

						cmd_req_1012 req = new cmd_req_1012 (LoginProcess.key_id, biginfo.data.id, food_id, 1);
						PhpManager.request (req);
				}
		}

		void pet_level_up ()
		{
				// Invoke calls pet_level_up_anm by name 0.8 seconds later, so renaming that method
				// stops the effect without any error.
				Invoke ("pet_level_up_anm", 0.8f);
		}

		void pet_level_up_anm ()
		{
				SoundManager.playSoundByID ("snd/ui/pet_shengji");
				GameObject pets_level_up = UIUtil.makeui ("prefab/pre_one_pet_levelup");
				pets_level_up.transform.parent = transform.Find ("mc_quality");
				pets_level_up.transform.localPosition = new Vector3 (0, 0, 0);
				pets_level_up.transform.localScale = new Vector3 (4, 4, 1);

				// The moving and scaling effect is run on the levelup child of a prefab that is
				// scaled to 4.
				iTween.MoveTo (pets_level_up.transform.Find ("levelup").gameObject, iTween.Hash ("y", 16));
				iTween.ScaleTo (pets_level_up.transform.Find ("levelup").gameObject, iTween.Hash ("x", 0.55f, "y", 0.55f));
		}

		void fly_food (int _food_id, Vector3 aim_v3)
		{
				GameObject food_fly = UIUtil.makeui ("prefab/pre_one_eat_food_fly");
				food_fly.transform.parent = transform;
				// The icon starts 50 to the right of the target and 100 below it. For the (-75, 0)
				// target used by the feeding methods, it starts at (-25, -100) and travels there
				// in 0.3 seconds while shrinking to half size.
				food_fly.transform.localPosition = aim_v3 + new Vector3 (50, -100, 0);
				food_fly.transform.localScale = Vector3.one;
				
				UIUtil.changeSprite(food_fly.transform.Find("food").gameObject,""+_food_id);
				// iTween calls fly_food_finished by name on this object, passing the icon, once
				// the move completes.
				iTween.MoveTo (food_fly, iTween.Hash ("time", 0.3f, "x", aim_v3.x, "y", aim_v3.y, "oncomplete", "fly_food_finished", "oncompletetarget", this.gameObject, "oncompleteparams", food_fly));
				iTween.ScaleTo (food_fly, iTween.Hash ("time", 0.3f, "x", 0.5f, "y", 0.5f));
		}

		/// <summary>
		/// Clearing lockbool here is what lets the next feed start. The two calls to
		/// eat_anm_suipain throw one fragment to the left and one to the right.
		/// </summary>
		void fly_food_finished (GameObject go)
		{
				iTween.ScaleTo (go, iTween.Hash ("time", 0.3f, "x", 1, "y", 1));
				TweenColor.Begin (go, 0.3f, new Color (1, 1, 1, 0));
				eat_anm ();
				eat_food_icon_big ();

				eat_anm_suipain ();
				eat_anm_suipain (true);
				lockbool = false;
		}

		void eat_food_icon_big ()
		{
				float size = 1.2f;
				// Pulses the quality frame up to 1.2, and eat_food_icon_big_finished scales it
				// back to 1 when the tween completes.
				iTween.ScaleTo (transform.Find ("mc_quality").gameObject, iTween.Hash ("time", 0.3f, "x", size, "y", size, "oncomplete", "eat_food_icon_big_finished", "oncompletetarget", this.gameObject));
		}

		void eat_food_icon_big_finished ()
		{
				float size = 1f;
				iTween.ScaleTo (transform.Find ("mc_quality").gameObject, iTween.Hash ("time", 0.3f, "x", size, "y", size));
		}

		void eat_anm ()
		{
				SoundManager.playSoundByID ("snd/ui/chidongxi");
				GameObject eat_ = UIUtil.makeui ("prefab/pre_one_pet_weishi");

				eat_.transform.parent = transform.Find ("mc_quality");
				eat_.transform.localPosition = new Vector3 (0, 0, 0);
				eat_.transform.localScale = Vector3.one;
		}

		void eat_anm_suipain (bool right = false)
		{
				GameObject eat_ = UIUtil.makeui ("prefab/pre_one_pet_weishi_suipian");
				eat_.transform.parent = transform.Find ("mc_quality");
				eat_.transform.localPosition = new Vector3 (0, 0, 0);
				eat_.transform.localScale = Vector3.one;
				UIUtil.changeSprite (eat_.transform.Find ("food").gameObject, "UI_suipian_" + food_id);
				// Each fragment flies for 0.6 to 0.8 seconds. The integer Random.Range excludes
				// its maximum, so the angle is -100 to -31 on the left and 30 to 99 on the right.
				// The same number is also used as the target x, and y falls between -100 and -51.
				float time = 0.6f + Random.Range (0.0f, 0.2f);
				int rotate = Random.Range (-100, -30);
				if (right) {
						rotate = Random.Range (30, 100);
				}
				iTween.MoveTo (eat_, iTween.Hash ("easetype", iTween.EaseType.easeInSine, "time", time, "x", rotate, "y", Random.Range (-100, -50), "oncomplete", "fly_suipain_finished", "oncompletetarget", this.gameObject, "oncompleteparams", eat_));
				iTween.ScaleTo (eat_, iTween.Hash ("time", time, "x", 0.6f, "y", 0.6f));
				iTween.RotateTo (eat_, iTween.Hash ("easetype", iTween.EaseType.linear, "time", time, "z", rotate));
				TweenColor.Begin (eat_, time, new Color (1, 1, 1, 0.5f));
		}
	
		/// <summary>
		/// Called by iTween when a fragment's move ends, so each fragment removes itself.
		/// </summary>
		void fly_suipain_finished (GameObject food)
		{
				Destroy (food);
		}

}
