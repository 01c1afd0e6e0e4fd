/*
 * Gives static access to the single xmlLoader and adds data helpers. init must run first: it finds
 * the GameObject named mc_xml and keeps its xmlLoader, and every load_ method calls through that
 * reference. The clone helpers make deep copies by running an object through BinaryFormatter and
 * back, so the object's type must be serializable. The remaining helpers turn fight and gathering
 * records into lists or single numbers.
 */
using UnityEngine;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections.Generic;
public class xmlMng : MonoBehaviour
{
	
	private static bool initbool;
	private static xmlLoader loader;
	
	public xmlMng ()
	{
	}
	
	
	public static void init ()
	{
		print ("------xmlMng init");
		loader = GameObject.Find ("mc_xml").GetComponent ("xmlLoader") as xmlLoader;
	}
	
	public static void load_items_xml ()
	{
		loader.init ();
		
	}
	
	
	public static void load_chongzhi_xml ()
	{
		loader.load_chongzhi ();
	}
	
	public static void load_server_list ()
	{
		loader.load_server_list ();
	}
	public static void load_pingbizi ()
	{
		loader.load_pingbizi ();
	}
	public static void load_gonggao ()
	{
		loader.load_gonggao ();
	}
	
	
	
	
	/// <summary>
	/// Serialize then rewind to 0 then deserialize; without the Seek the formatter would read from
	/// the end of the stream.
	/// </summary>
	public static object CloneObject (object obj) //实现序列化的Clone方法　需要序列化此类MemberwiseClone　方法为浅拷贝
	{
		using (Stream objectStream = new MemoryStream()) {
			//利用 System.Runtime.Serialization序列化与反序列化完成引用对象的复制   
			IFormatter formatter = new BinaryFormatter (null, new StreamingContext (StreamingContextStates.Clone));
			formatter.Serialize (objectStream, obj);
			objectStream.Seek (0, SeekOrigin.Begin);  
			return formatter.Deserialize (objectStream);   
		}
	}
	/// <summary>
	/// Same round trip as CloneObject, but typed, and with no Clone streaming context set.
	/// </summary>
	public static T Clone<T> (T RealObject)
	{//初始化序列化类
		using (Stream objectStream = new MemoryStream()) {
			//利用 System.Runtime.Serialization序列化与反序列化完成引用对象的复制
			IFormatter formatter = new BinaryFormatter();
			formatter.Serialize (objectStream, RealObject);
			objectStream.Seek (0, SeekOrigin.Begin);  
			return (T)formatter.Deserialize (objectStream);   
		}
	}
	
	/// <summary>
	/// Returns five values in a fixed order, fire, wood, water, light, dark; callers index the list
	/// by that order.
	/// </summary>
	public static List<int> get_bfb_arr_fight (FightInfo one)
	{
		List<int> nl=new List<int>();
		nl.Add(one.fire);
		nl.Add(one.wood);
		nl.Add(one.water);
		nl.Add(one.light);
		nl.Add(one.dark);
		return nl;
	}
	
	
		/// <summary>
		/// Returns six values in the order gold, food1, food2, food3, wood, egg1, which differs
		/// from the id order in small_2_big_num.
		/// </summary>
		public static List<int> get_bfb_arr_caiji (Caiji_seasonInfo one)
	{
		List<int> nl=new List<int>();
		nl.Add(one.get_gold);
		nl.Add(one.get_food1);
		nl.Add(one.get_food2);
		nl.Add(one.get_food3);
		nl.Add(one.get_wood);
		nl.Add(one.get_egg1);
		return nl;
	}

	public static int is_season_show( Caiji_seasonInfo one,int small_id){
		return 0;
	}
	
		//小类型到大类   整体满意度
	public static int small_2_big_num (CaijiInfo one, int small_id)
	{ 
		int num = 0;
		// Example: 1006 returns get_stone1 and 1012 returns get_fruit; any id outside 1001 to 1012
		// returns 1.
		switch (small_id) {
			case 1001:
				num = one.get_wood;
				break;
			case 1002:
				num = one.get_gold;
				break;
			case 1003:
				num = one.get_food1;
				break;
			case 1004:
				num = one.get_food2;
				break;
			case 1005:
				num = one.get_food3;
				break;
			case 1006:
				num = one.get_stone1;
				break;
			case 1007:
				num = one.get_stone2;
				break;
			case 1008:
				num = one.get_stone3;
				break;
			case 1009:
				num = one.get_egg1;
				break;
			case 1010:
				num = one.get_egg2;
				break;
			case 1011:
				num = one.get_egg3;
				break;
			case 1012:
				num = one.get_fruit;
				break;
			default:
				num = 1;
				break;
		}
		return num;
	}



}
