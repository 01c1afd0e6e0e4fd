/*
 * Static access point to the single HUD instance and the function panel. init stores the player's
 * UserData, which Topui.showinfo reads. The first call loads Panel_topui, initialises its Topui
 * component, loads Panel_zhanli and starts RedManager; later calls only show the panels again.
 * Other code goes through these static methods to switch tabs, open the pet list or slide the bars
 * in and out, so init, and init_gongneng for the gongneng methods, must have run first.
 */
using UnityEngine;

public class TopuiManager:MonoBehaviour
{
       /// <summary>
       /// These values match the literal strings that Topui publishes and compares on ZhuYeEvent,
       /// so changing one side means changing the other.
       /// </summary>
       public const string event_click_zhuye="event_click_zhuye";
       public const string event_click_zhuye_btn="event_click_zhuye_btn";       
       public const string event_levelup="event_levelup";
       public const string event_click_back_to_zhuye="event_click_back_to_zhuye";
       static GameObject Panel_gongneng;
       static GameObject Panel_topui;
	   public static UserData basic_info;  
	   public static bool can_click_maoxian=true;
       static Topui topui_c;
	   static PanelGongNeng gongneng_c;
	   public static Vector3 maoxian_v3;
	   /// <summary>
	   /// The load branch runs only while Panel_topui is null, so after setnull the next call loads
	   /// a fresh panel and Topui again.
	   /// </summary>
	   public static void init(UserData _basic_info)
	   {
	       basic_info = _basic_info;
	       if (Panel_topui == null)
	       {
	           UnityEngine.MonoBehaviour.print("++++++++++Panel_topui++null++");
	           Panel_topui = ModuleManager.loadModule("panel/Panel_topui");
	           topui_c = (Topui)Panel_topui.GetComponent("Topui");
	           topui_c.init();
	           ModuleManager.loadModule("panel/Panel_zhanli");
               RedManager.init();

	       }
	       else
	       {
	           UnityEngine.MonoBehaviour.print("++++++++++Panel_topui++show++");
	           show();
	       }
	   }
	
	   /// <summary>
	   /// Clears only Panel_topui; topui_c and Panel_gongneng keep their references until the next
	   /// init replaces topui_c.
	   /// </summary>
	   public static void setnull()
	   {
	       Panel_topui = null;
	   }
	   /// <summary>
	   /// Passes "pet" as the tab name, so nothing happens if the pet tab is already current.
	   /// </summary>
	   public static void goto_petlist_food_direct()
	   {
	       topui_c.goto_food("pet");
	   }
	   public static void goto_petlist_direct()
	   {
	       topui_c.click_pet_name("pet");
	   }
	   public static void init_gongneng()
	   {
	       Panel_gongneng = ModuleManager.loadModule("panel/Panel_gongneng");
	       gongneng_c = (PanelGongNeng)Panel_gongneng.GetComponent("PanelGongNeng");
	   }
	   public static GameObject get_button_by_name(string _name)
	   {
	       return topui_c.get_button_by_name(_name);
	   }
	   /// <summary>
	   /// Hides both panels; show reactivates them.
	   /// </summary>
	   public static void hide()
	   {
	       NGUITools.SetActive(Panel_topui, false);
	       NGUITools.SetActive(Panel_gongneng, false);
	   }
	
	   public static void show()
	   {
	       NGUITools.SetActive(Panel_gongneng, true);
	       NGUITools.SetActive(Panel_topui, true);
	   }
	
	   /// <summary>
	   /// Both this and click_pet skip the call when topui_c is null, whereas the move methods and
	   /// get_button_by_name dereference it directly.
	   /// </summary>
	   public static void change_btn_state(string _btn_name)
	   {
	       if (topui_c != null)
	       {
	           topui_c.show_btn_state(_btn_name);
	       }
	   }
	
	   public static void click_pet()
	   {
	       if (topui_c != null)
	       {
	           topui_c.click_pet_name("pet");
	       }
	   }
	
	   public static void move_show()
	   {
	       topui_c.move_show();
	   }
	
	   public static void move_hide(int which = 2)
	   {
	       topui_c.move_hide(which);
	   }
	
	   public static void move_show_gongneng()
	   {
	       gongneng_c.move_show();
	   }
	
	   public static void move_hide_gongneng()
	   {
	       gongneng_c.move_hide(2);
	   }


 
}
