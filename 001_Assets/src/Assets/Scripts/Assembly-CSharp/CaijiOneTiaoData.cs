/// <summary>
/// Holds one gathering bar: count, level, step progress and this session's gains. The constructor
/// loads Caiji_shengjiInfo 8001 + level and sets get_goods_id to 2100002 + index. It takes
/// combine_num from the info field for indexes 0 to 4; any other index leaves it 0.
/// </summary>
public class CaijiOneTiaoData
{
	public int num;

	public int level;

	public int step;

	public int this_get_num;

	public int step_add_num;

	public Caiji_shengjiInfo info;

	public int combine_num;

	public int get_goods_id;

	public CaijiOneTiaoData(int index, int _num, int _level, int _step)
	{
		num = _num;
		level = _level;
		step = _step;
		info = Caiji_shengjiInfo.getItem(8001 + level);
		get_goods_id = index + 2100002;
		switch (index)
		{
		case 0:
			combine_num = info.combine_food1;
			break;
		case 1:
			combine_num = info.combine_food2;
			break;
		case 2:
			combine_num = info.combine_food3;
			break;
		case 3:
			combine_num = info.combine_wood;
			break;
		case 4:
			combine_num = info.combine_egg1;
			break;
		}
	}
}
