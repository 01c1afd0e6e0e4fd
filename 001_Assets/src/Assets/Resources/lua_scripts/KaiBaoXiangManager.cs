/*
 * Static helpers that open the box panel and build its rewards from config tables. For battle
 * boxes, get_goods_by_id reads one KaibaoxiangInfo row and turns each of its three box fields into
 * a list of goods through chuli. For hun boxes, get_hun_by_id reads row 100001, and
 * get_nine_hun_by_hun_id keeps at most three entries per list. get_pet_drop_id picks a pet by
 * cumulative weights from Pet_dropInfo. The show methods load the panel prefab and hand these
 * lists to KaiBaoXiangPanel.init.
 */
using UnityEngine;
using System.Collections.Generic;

public class KaiBaoXiangManager : MonoBehaviour
{

	public static bool panel_shouhun_from_petlist = false;
	public static int pet_id;
	
	/// <summary>
	/// Loads the panel module, finds its KaiBaoXiangPanel component and passes the drops through
	/// unchanged; drop02 selects the panel's "high" art and key item.
	/// </summary>
	public static void show_kaibaoxiang_panel_in_battle(bool drop02,List<List<NumGoods>> get_drops_list,int battle_id,bool is_from_fight=false,bool is_from_saodang=false){
		GameObject go = ModuleManager.loadModule("panel/Panel_kaibaoxiang");
		KaiBaoXiangPanel script = (KaiBaoXiangPanel)go.GetComponent("KaiBaoXiangPanel");
		script.init(get_drops_list,drop02,battle_id,is_from_fight,is_from_saodang);
	}


	/// <summary>
	/// Always opens the panel in drop02 mode, passes hun_id in the battle id slot and sets both
	/// source flags false.
	/// </summary>
	public static void show_kaibaoxiang_panel_in_hun(List<List<NumGoods>> get_drops_list,int hun_id){
		GameObject go = ModuleManager.loadModule("panel/Panel_kaibaoxiang");
		KaiBaoXiangPanel script = (KaiBaoXiangPanel)go.GetComponent("KaiBaoXiangPanel");
		script.init(get_drops_list,true,hun_id,false,false);
	}

	/// <summary>
	/// Groups a flat list into consecutive triples, e.g. 9 goods become [0,1,2], [3,4,5], [6,7,8].
	/// The count must be a multiple of three, or reading str+1 or str+2 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static List<List<NumGoods>> get_nine_to_three(List<NumGoods> get_goods){
		List<List<NumGoods>> result = new List<List<NumGoods>>();
		for(int str=0;str<get_goods.Count;str=str+3){
			List<NumGoods> tm = new List<NumGoods>();
			tm.Add(get_goods[str]);
			tm.Add(get_goods[str+1]);
			tm.Add(get_goods[str+2]);
			result.Add(tm);
		}
		return result;
	}

	public static List<List<NumGoods>> get_nine_goods_by_id(int id){
		List<List<NumGoods>> arr = get_goods_by_id(id);
		return arr;
	}

	public static List<List<NumGoods>> get_all_drop_goods_by_id(int id){
		List<List<NumGoods>> arr = get_goods_by_id(id);
		return arr;
	}
	
	/// <summary>
	/// Each baoxiang field is a ';'-separated list of "id,num" entries; the three parsed lists are
	/// returned in field order, and a row of type 4 counts as drop02.
	/// </summary>
	private static List<List<NumGoods>> get_goods_by_id(int id){
		List<List<NumGoods>> arr = new List<List<NumGoods>>();
		
		KaibaoxiangInfo info = KaibaoxiangInfo.getItem(id);
		
		print("id:"+id);				
		string[] str = info.baoxiang1.Split(';');
		string[] baoxiang2 = info.baoxiang2.Split(';');
		string[] baoxiang3 = info.baoxiang3.Split(';');
		bool is_drop02 = (info.type==4)?true:false;
		
		arr.Add(chuli(str,is_drop02,1));
		arr.Add(chuli(baoxiang2,is_drop02,2));
		arr.Add(chuli(baoxiang3,is_drop02,3));

		return arr;
	}
	
	/// <summary>
	/// Parses each entry by splitting on ',': "101,5" gives item_id 101 and item_num 5. An empty
	/// entry, such as one left by a trailing ';', makes int.Parse throw FormatException, and an
	/// entry with no comma throws IndexOutOfRangeException.
	/// </summary>
	private static List<NumGoods> chuli(string[] bao,bool is_drop02,int baoxiang_pos){
		List<NumGoods> arr = new List<NumGoods>();
		List<NumGoods> reverse = new List<NumGoods>();
		List<int> quanzhong_arr = new List<int>();
		int quanzhong_num=0;
			for(int i=0;i<bao.Length;i++){
				NumGoods one = new NumGoods();
				string[] arr1 = bao[i].Split(',');
				one.item_id = int.Parse(arr1[0]);
				one.item_num = int.Parse(arr1[1]);
				reverse.Add(one);
			}

		return reverse;
	}

	/// <summary>
	/// drop02 reads columns baoxiang4 to 6 and otherwise columns 1 to 3; position 1 and 2 pick the
	/// first two, and any other value picks the third. Weights 10, 0, 30 build the running totals
	/// [10, 10, 40].
	/// </summary>
	public static int get_pet_drop_id(bool is_drop02,int baoxiang_pos){
		print("+++++++++++get_pet_drop_id");
		List<Pet_dropInfo> all = Pet_dropInfo.getItems();
		int count = all.Count;
		
		List<int> quanzhong_arr = new List<int>();
		int quanzhong_num=0;
		for(int i=0;i<count;i++){
			int tm = 0;
			if(is_drop02){
				if(baoxiang_pos==1){
					tm = all[i].baoxiang4;
				}else if(baoxiang_pos==2){
					tm = all[i].baoxiang5;
				}else{
					tm = all[i].baoxiang6;
				}
			}else{
				if(baoxiang_pos==1){
					tm = all[i].baoxiang1;
				}else if(baoxiang_pos==2){
					tm = all[i].baoxiang2;
				}else{
					tm = all[i].baoxiang3;
				}
			}
			
			quanzhong_num+=tm;
			quanzhong_arr.Add(quanzhong_num);
		}
		// The int overload of Random.Range excludes the max, so ran lies in [0, total). With
		// totals [10, 10, 40], ran 15 gives index 2, and the zero-weight row can never be picked.
		int ran = Random.Range(0,quanzhong_num);
		print("quanzh---ong="+quanzhong_num);
		int get_index = get_quanzhong_index(ran,quanzhong_arr);
		print(ran+"------get_index="+get_index+"++++all[get_index].pet_id="+all[get_index].pet_id);
		return all[get_index].pet_id;
	}
	
	/// <summary>
	/// Scans linearly for the first running total above ran, and returns 0 if none is found. With
	/// an empty table, the all[get_index] read in the caller throws.
	/// </summary>
	private static int get_quanzhong_index(int ran,List<int> quanzhong_arr){
		int num = quanzhong_arr.Count;
		for(int i=0;i<num;i++){
			if(ran<quanzhong_arr[i]){
				return i;
			}
		}
		return 0;
	}
	
	
	
	
	
	
	//-----------------------get hun
	public static List<List<NumGoods>> get_nine_hun_by_hun_id(int hun_id){
		// Passes each of the three lists through MathUtil.RandomSort, then removes entries from
		// the front until at most three remain; shorter lists are kept whole.
		List<List<NumGoods>> arr = get_hun_by_id(hun_id);
		List<List<NumGoods>> result = new List<List<NumGoods>>();
		for(int i=0;i<arr.Count;i++){
			List<NumGoods> tm = MathUtil.RandomSort<NumGoods>(arr[i]);
			while(tm.Count>3){
				tm.RemoveAt(0);
			}
			result.Add(tm);
		}
		return result;
	}
	
	private static List<List<NumGoods>> get_hun_by_id(int hun_id){
		List<List<NumGoods>> arr = new List<List<NumGoods>>();

		// Reads fixed row 100001 whatever hun_id is. Its fields here are plain counts separated by
		// ',', not the "id,num" format that get_goods_by_id parses.
		KaibaoxiangInfo info = KaibaoxiangInfo.getItem(100001);
		string[] baoxiang1 = info.baoxiang1.Split(',');
		string[] baoxiang2 = info.baoxiang2.Split(',');
		string[] baoxiang3 = info.baoxiang3.Split(',');
		arr.Add(chuli_hun(baoxiang1,hun_id));
		arr.Add(chuli_hun(baoxiang2,hun_id));
		arr.Add(chuli_hun(baoxiang3,hun_id));
		
		return arr;
	}
	
	/// <summary>
	/// Every entry gets hun_id as its item and the parsed count as its amount.
	/// </summary>
	private static List<NumGoods> chuli_hun(string[] bao,int hun_id){
		List<NumGoods> arr = new List<NumGoods>();
		for(int i=0;i<bao.Length;i++){
			NumGoods one = new NumGoods();
			one.item_id = hun_id;
			one.item_num = int.Parse(bao[i]);
			arr.Add(one);
		}
		return arr;
		
	}
}
