/*
 * Geometry and match-finding helpers for a hex board of NUM_SU rows by NUM_HENG columns, where
 * each column is shifted by its parity: in an even column j the side neighbours sit in rows i and
 * i-1, and in an odd column in rows i and i+1. The line and bomb methods turn one cell into lists
 * of I_J cells clipped to the board. The can_xiao family stores the boards it is given in static
 * fields, then for each start cell searches outward through get_small_bomb_arr neighbours,
 * collecting matches in the shared can_xiao_arr. Because that state is static and reset for every
 * start cell, these searches must run one at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightMath : MonoBehaviour
{
	/// <summary>
	/// Row count; valid i runs 0 to 5.
	/// </summary>
	public static int NUM_SU;

	/// <summary>
	/// Column count; valid j runs 0 to 6. Several methods use the literals 6 and 7 instead of these
	/// fields.
	/// </summary>
	public static int NUM_HENG;

	/// <summary>
	/// Cells collected by the current search, not counting the start cell. Each start cell gets a
	/// freshly allocated list, so a list already returned to a caller is not changed by later
	/// searches.
	/// </summary>
	private static List<I_J> can_xiao_arr;

	/// <summary>
	/// Probe cell for FindIJ, which as a Predicate receives only the list element.
	/// </summary>
	private static I_J test_ij;

	/// <summary>
	/// Boards from the last public call. can_xiao_fun reads all three, but get_can_xiao_list sets
	/// only map, so it uses the ice_map and dang_map stored by an earlier can_xiao or
	/// get_auto_xiao_list call.
	/// </summary>
	private static List<List<int>> map;

	private static List<List<int>> ice_map;

	private static List<List<int>> dang_map;

	/// <summary>
	/// Start cell of the running search. Neighbour scans skip it, so it is never added to
	/// can_xiao_arr.
	/// </summary>
	private static int will_check_i;

	private static int will_check_j;

	/// <summary>
	/// Value of the start cell. A neighbour matches on this value, or also on this value + 10
	/// outside the caiji variant.
	/// </summary>
	private static int start_type;

	private static List<int> second_level_ji_i;

	private static List<int> second_level_ji_j;

	private static List<int> second_level_ou_i;

	private static List<int> second_level_ou_j;

	private static List<int> i_six_ou;

	private static List<int> i_six_ji;

	private static List<int> j_six;

	/// <summary>
	/// Builds the offset tables. Each row-offset list is read index by index together with a
	/// column-offset list of the same length.
	/// </summary>
	static FightMath()
	{
		NUM_SU = 6;
		NUM_HENG = 7;
		// Twelve row offsets for an odd column, paired with second_level_ji_j. Together they walk
		// around the cell through the ring two steps away.
		List<int> list = new List<int>();
		list.Add(2);
		list.Add(2);
		list.Add(1);
		list.Add(0);
		list.Add(-1);
		list.Add(-1);
		list.Add(-2);
		list.Add(-1);
		list.Add(-1);
		list.Add(0);
		list.Add(1);
		list.Add(2);
		FightMath.second_level_ji_i = list;
		list = new List<int>();
		list.Add(0);
		list.Add(1);
		list.Add(2);
		list.Add(2);
		list.Add(2);
		list.Add(1);
		list.Add(0);
		list.Add(-1);
		list.Add(-2);
		list.Add(-2);
		list.Add(-2);
		list.Add(-1);
		FightMath.second_level_ji_j = list;
		// Even-column version of the ring. Only the row offsets differ; the column offsets are
		// identical.
		list = new List<int>();
		list.Add(2);
		list.Add(1);
		list.Add(1);
		list.Add(0);
		list.Add(-1);
		list.Add(-2);
		list.Add(-2);
		list.Add(-2);
		list.Add(-1);
		list.Add(0);
		list.Add(1);
		list.Add(1);
		FightMath.second_level_ou_i = list;
		list = new List<int>();
		list.Add(0);
		list.Add(1);
		list.Add(2);
		list.Add(2);
		list.Add(2);
		list.Add(1);
		list.Add(0);
		list.Add(-1);
		list.Add(-2);
		list.Add(-2);
		list.Add(-2);
		list.Add(-1);
		FightMath.second_level_ou_j = list;
		// Even-column neighbours, paired with j_six: (i, j-1), (i, j+1), (i+1, j), (i-1, j), (i-1,
		// j-1), (i-1, j+1).
		list = new List<int>();
		list.Add(0);
		list.Add(0);
		list.Add(1);
		list.Add(-1);
		list.Add(-1);
		list.Add(-1);
		FightMath.i_six_ou = list;
		// Odd-column neighbours: (i+1, j-1), (i+1, j+1), (i+1, j), (i-1, j), (i, j-1), (i, j+1).
		list = new List<int>();
		list.Add(1);
		list.Add(1);
		list.Add(1);
		list.Add(-1);
		list.Add(0);
		list.Add(0);
		FightMath.i_six_ji = list;
		list = new List<int>();
		list.Add(-1);
		list.Add(1);
		list.Add(0);
		list.Add(0);
		list.Add(-1);
		list.Add(1);
		FightMath.j_six = list;
	}

	/// <summary>
	/// Returns all six lines from (i, j) as one flat list and logs each cell. Unlike
	/// get_six_line_arr, the downward column starts at (i, j) itself, so the start cell is included
	/// once.
	/// </summary>
	public static List<I_J> get_six_line(int i, int j)
	{
		List<I_J> result = new List<I_J>();
		// The step counters start at 0 or 1 by column parity, and the row moves by step / 2, so a
		// diagonal changes row every second column. Example for even j going left: steps 1, 2, 3,
		// 4 give rows i, i+1, i+1, i+2.
		int parity = j % 2;
		int step = 0;
		step = ((parity != 0) ? 1 : 0);
		// Down-left diagonal. Rows grow while columns fall, so only the NUM_SU bound can be
		// crossed, and once it is crossed every later column stays past it.
		for (int col = j - 1; col >= 0; col--)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				I_J cell = new I_J(i + step / 2, col, 0, 0, 0, 0);
				result.Add(cell);
				MonoBehaviour.print(cell);
			}
		}
		int firstStep;
		if (parity == 0)
		{
			firstStep = 1;
		}
		else
		{
			firstStep = 0;
		}
		step = firstStep;
		// Up-right diagonal. For odd j the first step is 1, giving (i, j+1); for even j it is 2,
		// giving (i-1, j+1). Both match the neighbour tables.
		for (int k = j + 1; k < FightMath.NUM_HENG; k++)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				I_J cell = new I_J(row, k, 0, 0, 0, 0);
				result.Add(cell);
				MonoBehaviour.print(cell);
			}
		}
		int secondStep;
		if (parity == 0)
		{
			secondStep = 1;
		}
		else
		{
			secondStep = 0;
		}
		step = secondStep;
		// Up-left diagonal, the mirror of the previous loop.
		for (int l = j - 1; l >= 0; l--)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				I_J cell = new I_J(row, l, 0, 0, 0, 0);
				result.Add(cell);
				MonoBehaviour.print(cell);
			}
		}
		step = ((parity != 0) ? 1 : 0);
		// Down-right diagonal.
		for (int m = j + 1; m < FightMath.NUM_HENG; m++)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				I_J cell = new I_J(i + step / 2, m, 0, 0, 0, 0);
				result.Add(cell);
				MonoBehaviour.print(cell);
			}
		}
		// The vertical column, first downward from and including (i, j), then upward from i-1.
		for (int n = i; n < FightMath.NUM_SU; n++)
		{
			I_J cell = new I_J(n, j, 0, 0, 0, 0);
			result.Add(cell);
			MonoBehaviour.print(cell);
		}
		for (int row = i - 1; row >= 0; row--)
		{
			I_J cell = new I_J(row, j, 0, 0, 0, 0);
			result.Add(cell);
			MonoBehaviour.print(cell);
		}
		return result;
	}

	/// <summary>
	/// Scans from the bottom row up and left to right, and returns the first cell holding 11 to 15,
	/// encoded as row * 7 + col (row 5, column 2 gives 37). Returns -1 when no such cell exists.
	/// </summary>
	public static int get_ran_ij_by_throw_zhangai_1()
	{
		for (int row = 5; row >= 0; row--)
		{
			for (int col = 0; col < 7; col++)
			{
				if (FightMath.map[row][col] >= 11 && FightMath.map[row][col] <= 15)
				{
					return row * 7 + col;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Draws random cells until one holds a nonzero value up to 15, and encodes it as row * 7 +
	/// col. Each miss recurses, so the call returns only once such a cell is drawn, and the board
	/// needs at least one.
	/// </summary>
	public static int get_ran_ij_by_throw_zhangai_2()
	{
		int row = UnityEngine.Random.Range(0, FightMath.NUM_SU);
		int col = UnityEngine.Random.Range(0, FightMath.NUM_HENG);
		if (FightMath.map[row][col] != 0 && FightMath.map[row][col] <= 15)
		{
			return row * 7 + col;
		}
		return FightMath.get_ran_ij_by_throw_zhangai_2();
	}

	/// <summary>
	/// Builds the same six lines as get_six_line_arr, with the start cell excluded, and returns
	/// three of them. With dir_type true these are the up-right, up-left and downward lines;
	/// otherwise the down-left, down-right and upward lines. Either trio is spaced evenly around
	/// the cell.
	/// </summary>
	public static List<List<I_J>> get_three_line_arr(int i, int j, bool dir_type)
	{
		List<I_J> line1 = new List<I_J>();
		List<I_J> line2 = new List<I_J>();
		List<I_J> line3 = new List<I_J>();
		List<I_J> line4 = new List<I_J>();
		List<I_J> line5 = new List<I_J>();
		List<I_J> line6 = new List<I_J>();
		List<List<I_J>> lines = new List<List<I_J>>();
		int parity = j % 2;
		int step = 0;
		step = ((parity != 0) ? 1 : 0);
		for (int col = j - 1; col >= 0; col--)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				I_J cell = new I_J(i + step / 2, col, 0, 0, 0, 0);
				line1.Add(cell);
			}
		}
		int firstStep;
		if (parity == 0)
		{
			firstStep = 1;
		}
		else
		{
			firstStep = 0;
		}
		step = firstStep;
		for (int k = j + 1; k < FightMath.NUM_HENG; k++)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				I_J cell = new I_J(row, k, 0, 0, 0, 0);
				line2.Add(cell);
			}
		}
		int secondStep;
		if (parity == 0)
		{
			secondStep = 1;
		}
		else
		{
			secondStep = 0;
		}
		step = secondStep;
		for (int l = j - 1; l >= 0; l--)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				I_J cell = new I_J(row, l, 0, 0, 0, 0);
				line3.Add(cell);
			}
		}
		step = ((parity != 0) ? 1 : 0);
		for (int m = j + 1; m < FightMath.NUM_HENG; m++)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				I_J cell = new I_J(i + step / 2, m, 0, 0, 0, 0);
				line4.Add(cell);
			}
		}
		for (int n = i + 1; n < FightMath.NUM_SU; n++)
		{
			I_J cell = new I_J(n, j, 0, 0, 0, 0);
			line5.Add(cell);
		}
		for (int row = i - 1; row >= 0; row--)
		{
			I_J cell = new I_J(row, j, 0, 0, 0, 0);
			line6.Add(cell);
		}
		// Line counts are logged only in this branch.
		if (dir_type)
		{
			MonoBehaviour.print(line2.Count);
			MonoBehaviour.print(line3.Count);
			MonoBehaviour.print(line5.Count);
			lines.Add(line2);
			lines.Add(line3);
			lines.Add(line5);
		}
		else
		{
			lines.Add(line1);
			lines.Add(line4);
			lines.Add(line6);
		}
		return lines;
	}

	/// <summary>
	/// Bounds check with the literals 6 rows and 7 columns.
	/// </summary>
	private static bool is_ij_in_map(I_J tmp1)
	{
		if (tmp1.i >= 0 && tmp1.i < 6 && tmp1.j >= 0 && tmp1.j < 7)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns up to four neighbours in the adjacent columns, leaving out the two in the same
	/// column. Which rows they occupy depends on column parity, as in the neighbour tables.
	/// </summary>
	public static List<I_J> get_lan_line_arr_1(int i, int j)
	{
		List<I_J> result = new List<I_J>();
		int parity = j % 2;
		if (parity == 0)
		{
			I_J cell1 = new I_J(i, j - 1, 0, 0, 0, 0);
			I_J cell2 = new I_J(i - 1, j - 1, 0, 0, 0, 0);
			I_J cell3 = new I_J(i, j + 1, 0, 0, 0, 0);
			I_J cell4 = new I_J(i - 1, j + 1, 0, 0, 0, 0);
			if (FightMath.is_ij_in_map(cell1))
			{
				result.Add(cell1);
			}
			if (FightMath.is_ij_in_map(cell2))
			{
				result.Add(cell2);
			}
			if (FightMath.is_ij_in_map(cell3))
			{
				result.Add(cell3);
			}
			if (FightMath.is_ij_in_map(cell4))
			{
				result.Add(cell4);
			}
		}
		else
		{
			I_J cell5 = new I_J(i + 1, j - 1, 0, 0, 0, 0);
			I_J cell6 = new I_J(i, j - 1, 0, 0, 0, 0);
			I_J cell7 = new I_J(i + 1, j + 1, 0, 0, 0, 0);
			I_J cell8 = new I_J(i, j + 1, 0, 0, 0, 0);
			if (FightMath.is_ij_in_map(cell5))
			{
				result.Add(cell5);
			}
			if (FightMath.is_ij_in_map(cell6))
			{
				result.Add(cell6);
			}
			if (FightMath.is_ij_in_map(cell7))
			{
				result.Add(cell7);
			}
			if (FightMath.is_ij_in_map(cell8))
			{
				result.Add(cell8);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the cells two columns away at rows i-1 and i+1, the same for both parities.
	/// Off-board cells are dropped.
	/// </summary>
	public static List<I_J> get_lan_line_arr_2(int i, int j)
	{
		List<I_J> result = new List<I_J>();
		I_J cell1 = new I_J(i + 1, j - 2, 0, 0, 0, 0);
		I_J cell2 = new I_J(i - 1, j - 2, 0, 0, 0, 0);
		I_J cell3 = new I_J(i + 1, j + 2, 0, 0, 0, 0);
		I_J cell4 = new I_J(i - 1, j + 2, 0, 0, 0, 0);
		if (FightMath.is_ij_in_map(cell1))
		{
			result.Add(cell1);
		}
		if (FightMath.is_ij_in_map(cell2))
		{
			result.Add(cell2);
		}
		if (FightMath.is_ij_in_map(cell3))
		{
			result.Add(cell3);
		}
		if (FightMath.is_ij_in_map(cell4))
		{
			result.Add(cell4);
		}
		return result;
	}

	/// <summary>
	/// Returns the four diagonals from (i, j) in the order down-left, up-right, up-left,
	/// down-right, each cut to its first juli cells. The vertical lines are not included.
	/// </summary>
	public static List<List<I_J>> get_lan_line_arr(int i, int j, int juli = 6)
	{
		List<I_J> line1 = new List<I_J>();
		List<I_J> line2 = new List<I_J>();
		List<I_J> line3 = new List<I_J>();
		List<I_J> line4 = new List<I_J>();
		List<List<I_J>> lines = new List<List<I_J>>();
		int parity = j % 2;
		int step = 0;
		step = ((parity != 0) ? 1 : 0);
		// count advances only for on-board cells. A diagonal never returns to the board once it
		// leaves, so count equals the distance from (i, j). With juli 2 and even j, line1 holds
		// (i, j-1) and (i+1, j-2).
		int count = 0;
		for (int col = j - 1; col >= 0; col--)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				count++;
				if (count <= juli)
				{
					I_J cell = new I_J(i + step / 2, col, 0, 0, 0, 0);
					line1.Add(cell);
				}
			}
		}
		count = 0;
		int firstStep;
		if (parity == 0)
		{
			firstStep = 1;
		}
		else
		{
			firstStep = 0;
		}
		step = firstStep;
		for (int k = j + 1; k < FightMath.NUM_HENG; k++)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				count++;
				if (count <= juli)
				{
					I_J cell = new I_J(row, k, 0, 0, 0, 0);
					line2.Add(cell);
				}
			}
		}
		count = 0;
		int secondStep;
		if (parity == 0)
		{
			secondStep = 1;
		}
		else
		{
			secondStep = 0;
		}
		step = secondStep;
		for (int l = j - 1; l >= 0; l--)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				count++;
				if (count <= juli)
				{
					I_J cell = new I_J(row, l, 0, 0, 0, 0);
					line3.Add(cell);
				}
			}
		}
		count = 0;
		step = ((parity != 0) ? 1 : 0);
		for (int m = j + 1; m < FightMath.NUM_HENG; m++)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				count++;
				if (count <= juli)
				{
					I_J cell = new I_J(i + step / 2, m, 0, 0, 0, 0);
					line4.Add(cell);
				}
			}
		}
		lines.Add(line1);
		lines.Add(line2);
		lines.Add(line3);
		lines.Add(line4);
		return lines;
	}

	/// <summary>
	/// Returns six lines from (i, j), excluding the start cell, in the order down-left, up-right,
	/// up-left, down-right, down, up. Each line runs outward from the cell.
	/// </summary>
	public static List<List<I_J>> get_six_line_arr(int i, int j)
	{
		List<I_J> line1 = new List<I_J>();
		List<I_J> line2 = new List<I_J>();
		List<I_J> line3 = new List<I_J>();
		List<I_J> line4 = new List<I_J>();
		List<I_J> line5 = new List<I_J>();
		List<I_J> line6 = new List<I_J>();
		List<List<I_J>> lines = new List<List<I_J>>();
		int parity = j % 2;
		int step = 0;
		step = ((parity != 0) ? 1 : 0);
		for (int col = j - 1; col >= 0; col--)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				I_J cell = new I_J(i + step / 2, col, 0, 0, 0, 0);
				line1.Add(cell);
			}
		}
		int firstStep;
		if (parity == 0)
		{
			firstStep = 1;
		}
		else
		{
			firstStep = 0;
		}
		step = firstStep;
		for (int k = j + 1; k < FightMath.NUM_HENG; k++)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				I_J cell = new I_J(row, k, 0, 0, 0, 0);
				line2.Add(cell);
			}
		}
		int secondStep;
		if (parity == 0)
		{
			secondStep = 1;
		}
		else
		{
			secondStep = 0;
		}
		step = secondStep;
		for (int l = j - 1; l >= 0; l--)
		{
			step++;
			int row = i - step / 2;
			if (row >= 0)
			{
				I_J cell = new I_J(row, l, 0, 0, 0, 0);
				line3.Add(cell);
			}
		}
		step = ((parity != 0) ? 1 : 0);
		for (int m = j + 1; m < FightMath.NUM_HENG; m++)
		{
			step++;
			int row = i + step / 2;
			if (row < FightMath.NUM_SU)
			{
				I_J cell = new I_J(i + step / 2, m, 0, 0, 0, 0);
				line4.Add(cell);
			}
		}
		for (int n = i + 1; n < FightMath.NUM_SU; n++)
		{
			I_J cell = new I_J(n, j, 0, 0, 0, 0);
			line5.Add(cell);
		}
		for (int row = i - 1; row >= 0; row--)
		{
			I_J cell = new I_J(row, j, 0, 0, 0, 0);
			line6.Add(cell);
		}
		lines.Add(line1);
		lines.Add(line2);
		lines.Add(line3);
		lines.Add(line4);
		lines.Add(line5);
		lines.Add(line6);
		return lines;
	}

	/// <summary>
	/// For each of the six neighbours, looks up dang_map at the sum of the two cells' coordinates,
	/// the doubled position of the edge between them. Nonzero entries are returned as dang_map
	/// coordinates, not board cells. Example: (2, 2) and its neighbour (2, 3) give entry [4][5].
	/// Only lower bounds are checked, so dang_map needs rows up to index 11 and columns up to index
	/// 13.
	/// </summary>
	public static List<I_J> get_side_dang(I_J ij, List<List<int>> dang_map)
	{
		List<I_J> result = new List<I_J>();
		int i = ij.i;
		int j = ij.j;
		List<int> offsets = ((j % 2 != 0) ? FightMath.i_six_ji : FightMath.i_six_ou);
		for (int k = 0; k < 6; k++)
		{
			int row = i + offsets[k];
			int col = j + FightMath.j_six[k];
			if (row + i >= 0 && col + j >= 0 && dang_map[row + i][col + j] > 0)
			{
				result.Add(new I_J(row + i, col + j, 0, 0, 0, 0));
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the cell itself first, then each on-board neighbour whose shared dang_map entry,
	/// found as in get_side_dang, is zero. The list starts empty, so the first already_in_road
	/// check always passes and the start cell is always included.
	/// </summary>
	public static List<I_J> get_side_road_no_dang(I_J ij, List<List<int>> dang_map)
	{
		List<I_J> result = new List<I_J>();
		if (!FightMath.already_in_road(result, ij.i, ij.j))
		{
			result.Add(new I_J(ij.i, ij.j, 0, 0, 0, 0));
		}
		List<int> offsets = ((ij.j % 2 != 0) ? FightMath.i_six_ji : FightMath.i_six_ou);
		for (int i = 0; i < 6; i++)
		{
			int row = ij.i + offsets[i];
			int col = ij.j + FightMath.j_six[i];
			int dangRow = row + ij.i;
			int dangCol = col + ij.j;
			if (dangRow >= 0 && dangCol >= 0 && dang_map[dangRow][dangCol] == 0 && row >= 0 && row < FightMath.NUM_SU && col >= 0 && col < FightMath.NUM_HENG && !FightMath.already_in_road(result, row, col))
			{
				result.Add(new I_J(row, col, 0, 0, 0, 0));
			}
		}
		return result;
	}

	/// <summary>
	/// Linear search by coordinates rather than by reference, so separately created I_J values for
	/// the same cell count as duplicates.
	/// </summary>
	public static bool already_in_road(List<I_J> ij_arr, int will_i, int will_j)
	{
		int count = ij_arr.Count;
		for (int i = 0; i < count; i++)
		{
			if (ij_arr[i].i == will_i && ij_arr[i].j == will_j)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the on-board neighbours of (i, j), without the cell itself, in table order. Example:
	/// (2, 2) gives (2, 1), (2, 3), (3, 2), (1, 2), (1, 1), (1, 3). At an edge or corner, fewer
	/// than six remain.
	/// </summary>
	public static List<I_J> get_small_bomb_arr(int i, int j)
	{
		List<I_J> result = new List<I_J>();
		// Inline copies of i_six_ou and i_six_ji.
		List<int> offsets = new List<int>
		{
			0, 0, 1, -1, -1, -1
		};
		int parity = j % 2;
		if (parity != 0)
		{
			offsets = new List<int>
			{
				1, 1, 1, -1, 0, 0
			};
		}
		for (int k = 0; k < 6; k++)
		{
			int row = i + offsets[k];
			int col = j + FightMath.j_six[k];
			if (row >= 0 && row < FightMath.NUM_SU && col >= 0 && col < FightMath.NUM_HENG)
			{
				result.Add(new I_J(row, col, 0, 0, 0, 0));
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the on-board cells of the twelve-cell ring two steps from (i, j), in the order of
	/// that parity's offset tables.
	/// </summary>
	public static List<I_J> get_second_level_bomb_arr(int i, int j)
	{
		List<I_J> result = new List<I_J>();
		List<int> rowOffsets;
		List<int> colOffsets;
		// Only j % 2 == 1 takes the odd table; a negative j falls to the even one.
		if (j % 2 == 1)
		{
			rowOffsets = FightMath.second_level_ji_i;
			colOffsets = FightMath.second_level_ji_j;
		}
		else
		{
			rowOffsets = FightMath.second_level_ou_i;
			colOffsets = FightMath.second_level_ou_j;
		}
		int count = rowOffsets.Count;
		for (int k = 0; k < count; k++)
		{
			int row = i + rowOffsets[k];
			int col = j + colOffsets[k];
			if (row >= 0 && row < FightMath.NUM_SU && col >= 0 && col < FightMath.NUM_HENG)
			{
				result.Add(new I_J(row, col, 0, 0, 0, 0));
			}
		}
		return result;
	}

	/// <summary>
	/// Unites the neighbourhoods of every on-board neighbour of (i, j) without duplicates, so the
	/// result holds the centre, its neighbours and the outer cells reachable through an on-board
	/// neighbour. Order follows the neighbours' order. For (2, 2), the first neighbour (2, 1) is
	/// odd and contributes (3, 0), (3, 2), (3, 1), (1, 1), (2, 0), (2, 2).
	/// </summary>
	public static List<I_J> get_big_bomb_arr(int i, int j)
	{
		List<I_J> small_bomb_arr = FightMath.get_small_bomb_arr(i, j);
		List<I_J> result = new List<I_J>();
		List<int> colOffsets = new List<int>
		{
			-1, 1, 0, 0, -1, 1
		};
		for (int k = 0; k < small_bomb_arr.Count; k++)
		{
			List<int> rowOffsets = new List<int>
			{
				0, 0, 1, -1, -1, -1
			};
			// Row offsets follow the parity of the neighbour being expanded, not that of the
			// centre.
			int parity = small_bomb_arr[k].j % 2;
			if (parity != 0)
			{
				rowOffsets = new List<int>
				{
					1, 1, 1, -1, 0, 0
				};
			}
			int centerI = small_bomb_arr[k].i;
			int centerJ = small_bomb_arr[k].j;
			for (int l = 0; l < 6; l++)
			{
				int row = centerI + rowOffsets[l];
				int col = centerJ + colOffsets[l];
				if (row >= 0 && row < FightMath.NUM_SU && col >= 0 && col < FightMath.NUM_HENG && !FightMath.is_already_in_big_bomb_arr(result, row, col))
				{
					result.Add(new I_J(row, col, 0, 0, 0, 0));
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same coordinate search as already_in_road.
	/// </summary>
	public static bool is_already_in_big_bomb_arr(List<I_J> ij_arr, int _i, int _j)
	{
		int count = ij_arr.Count;
		for (int i = 0; i < count; i++)
		{
			if (ij_arr[i].i == _i && ij_arr[i].j == _j)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when some cell links through neighbours to at least two more cells of exactly its
	/// value. The ice and dang boards are not consulted, and every cell is tried whatever its
	/// value.
	/// </summary>
	public static bool can_xiao_caiji(List<List<int>> _map)
	{
		FightMath.map = _map;
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				// will_check_i, will_check_j and start_type must be set before each search,
				// because the neighbour scans compare against them.
				FightMath.will_check_i = i;
				FightMath.will_check_j = j;
				FightMath.start_type = FightMath.map[FightMath.will_check_i][FightMath.will_check_j];
				if (FightMath.can_xiao_loop_caiji(i, j))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True as soon as one unfrozen cell of value 1 to 5 links to at least two more matching cells.
	/// A match has the same value or value + 10, is not frozen, and is not cut off by a dang_map
	/// edge. The boards are stored first because the search reads them from the static fields.
	/// </summary>
	public static bool can_xiao(List<List<int>> _map, List<List<int>> _ice_map, List<List<int>> _dang_map)
	{
		FightMath.dang_map = _dang_map;
		FightMath.map = _map;
		FightMath.ice_map = _ice_map;
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				FightMath.will_check_i = i;
				FightMath.will_check_j = j;
				FightMath.start_type = FightMath.map[FightMath.will_check_i][FightMath.will_check_j];
				// The ice and value tests run before the search, so frozen cells, cells of value 0
				// and cells above 5 never start one.
				if (FightMath.ice_map[i][j] == 0 && FightMath.start_type < 6 && FightMath.start_type > 0 && FightMath.can_xiao_loop(i, j))
				{
					// Logs the hit with row and column run together, such as 23 for (2, 3).
					MonoBehaviour.print("有的消除" + i + j);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan as can_xiao but uses the chain search. On the first hit it returns the chain with
	/// the start cell inserted at index 0, giving a path in walking order. Returns a new empty list
	/// when no cell qualifies.
	/// </summary>
	public static List<I_J> get_auto_xiao_list(List<List<int>> _map, List<List<int>> _ice_map, List<List<int>> _dang_map)
	{
		List<I_J> result = new List<I_J>();
		FightMath.dang_map = _dang_map;
		FightMath.map = _map;
		FightMath.ice_map = _ice_map;
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				FightMath.will_check_i = i;
				FightMath.will_check_j = j;
				FightMath.start_type = FightMath.map[FightMath.will_check_i][FightMath.will_check_j];
				if (FightMath.start_type < 6 && FightMath.ice_map[i][j] == 0 && FightMath.start_type > 0 && FightMath.can_xiao_loop_auto(i, j))
				{
					FightMath.can_xiao_arr.Insert(0, new I_J(i, j, 0, 0, 0, 0));
					return FightMath.can_xiao_arr;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first group found by the breadth-first search, with the start cell appended
	/// after the matches, or an empty list. have_tool_I_J returns null, so the search always runs.
	/// It tries every cell regardless of value or ice.
	/// </summary>
	public static List<I_J> get_can_xiao_list(List<List<int>> _map)
	{
		I_J toolCell = FightMath.have_tool_I_J(_map);
		List<I_J> result = new List<I_J>();
		if (toolCell != null)
		{
			result.Add(toolCell);
			return result;
		}
		FightMath.map = _map;
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				FightMath.will_check_i = i;
				FightMath.will_check_j = j;
				FightMath.start_type = FightMath.map[FightMath.will_check_i][FightMath.will_check_j];
				if (FightMath.can_xiao_loop(i, j))
				{
					FightMath.can_xiao_arr.Add(new I_J(i, j, 0, 0, 0, 0));
					return FightMath.can_xiao_arr;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// True when any cell equals type exactly.
	/// </summary>
	public static bool have_this_tool(List<List<int>> _map, int type)
	{
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				if (_map[i][j] == type)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true at the first value from 7 to 49.
	/// </summary>
	public static bool have_tool(List<List<int>> _map)
	{
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				if (_map[i][j] > 6 && _map[i][j] < 50)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static I_J have_tool_I_J(List<List<int>> _map)
	{
		return null;
	}

	/// <summary>
	/// Collects every value from 7 to 49 in row-major order, keeping duplicates.
	/// </summary>
	public static List<int> get_tools_list(List<List<int>> _map)
	{
		List<int> result = new List<int>();
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				if (_map[i][j] > 6 && _map[i][j] < 50)
				{
					result.Add(_map[i][j]);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Starts a fresh chain from the start cell and succeeds when the chain reached at least two
	/// more cells.
	/// </summary>
	private static bool can_xiao_loop_auto(int start_i, int start_j)
	{
		FightMath.can_xiao_arr = new List<I_J>();
		FightMath.can_xiao_fun_auto(start_i, start_j);
		if (FightMath.can_xiao_arr.Count >= 2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds only the first matching neighbour in table order and continues from it, so this builds
	/// a single path with no branching. The dang_map entry is read at the sum of the current cell's
	/// and the neighbour's coordinates. Recursion ends when the last cell has no unvisited match;
	/// visited cells and the start are skipped, so the depth is bounded by the 42 board cells.
	/// </summary>
	private static void can_xiao_fun_auto(int start_i, int start_j)
	{
		bool found = false;
		List<I_J> small_bomb_arr = FightMath.get_small_bomb_arr(start_i, start_j);
		for (int i = 0; i < small_bomb_arr.Count; i++)
		{
			if (small_bomb_arr[i].i != FightMath.will_check_i || small_bomb_arr[i].j != FightMath.will_check_j)
			{
				if (FightMath.map[small_bomb_arr[i].i][small_bomb_arr[i].j] == FightMath.start_type || FightMath.map[small_bomb_arr[i].i][small_bomb_arr[i].j] == FightMath.start_type + 10)
				{
					if (FightMath.ice_map[small_bomb_arr[i].i][small_bomb_arr[i].j] == 0 && FightMath.dang_map[start_i + small_bomb_arr[i].i][small_bomb_arr[i].j + start_j] == 0 && FightMath.alreadyHaveRoad(small_bomb_arr[i]) < 0)
					{
						FightMath.can_xiao_arr.Add(small_bomb_arr[i]);
						found = true;
						break;
					}
				}
			}
		}
		if (found)
		{
			I_J last = FightMath.can_xiao_arr[FightMath.can_xiao_arr.Count - 1];
			FightMath.can_xiao_fun_auto(last.i, last.j);
		}
	}

	/// <summary>
	/// Breadth-first: expands the start, then each collected cell in turn. The loop re-reads Count,
	/// so cells added during the loop are expanded later. Returns true once two cells beyond the
	/// start are found. Example: start (2, 2) holding 3 with only (2, 3) matching; the first pass
	/// adds (2, 3), then expanding (2, 3) finds (3, 3) holding 13, and the count reaches 2.
	/// </summary>
	private static bool can_xiao_loop(int start_i, int start_j)
	{
		FightMath.can_xiao_arr = new List<I_J>();
		FightMath.can_xiao_fun(start_i, start_j);
		// If nothing matched the start, the list is empty and this loop does not run.
		for (int i = 0; i < FightMath.can_xiao_arr.Count; i++)
		{
			FightMath.can_xiao_fun(FightMath.can_xiao_arr[i].i, FightMath.can_xiao_arr[i].j);
			if (FightMath.can_xiao_arr.Count >= 2)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same breadth-first search, using the exact-value neighbour test.
	/// </summary>
	private static bool can_xiao_loop_caiji(int start_i, int start_j)
	{
		FightMath.can_xiao_arr = new List<I_J>();
		FightMath.can_xiao_fun_caiji(start_i, start_j);
		for (int i = 0; i < FightMath.can_xiao_arr.Count; i++)
		{
			FightMath.can_xiao_fun_caiji(FightMath.can_xiao_arr[i].i, FightMath.can_xiao_arr[i].j);
			if (FightMath.can_xiao_arr.Count >= 2)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Adds unvisited neighbours holding exactly start_type and stops right after the list reaches
	/// two entries. If the list already held two or more, the break is never reached and every
	/// match is added.
	/// </summary>
	private static void can_xiao_fun_caiji(int start_i, int start_j)
	{
		List<I_J> small_bomb_arr = FightMath.get_small_bomb_arr(start_i, start_j);
		for (int i = 0; i < small_bomb_arr.Count; i++)
		{
			if (small_bomb_arr[i].i != FightMath.will_check_i || small_bomb_arr[i].j != FightMath.will_check_j)
			{
				if (FightMath.map[small_bomb_arr[i].i][small_bomb_arr[i].j] == FightMath.start_type && FightMath.alreadyHaveRoad(small_bomb_arr[i]) < 0)
				{
					FightMath.can_xiao_arr.Add(small_bomb_arr[i]);
					if (FightMath.can_xiao_arr.Count == 2)
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Like can_xiao_fun_caiji, but also accepts start_type + 10, skips frozen cells, and skips a
	/// neighbour whose shared dang_map entry is nonzero. The map test runs first, so the other
	/// boards are read only for matching cells.
	/// </summary>
	private static void can_xiao_fun(int start_i, int start_j)
	{
		List<I_J> small_bomb_arr = FightMath.get_small_bomb_arr(start_i, start_j);
		for (int i = 0; i < small_bomb_arr.Count; i++)
		{
			if (small_bomb_arr[i].i != FightMath.will_check_i || small_bomb_arr[i].j != FightMath.will_check_j)
			{
				if (FightMath.map[small_bomb_arr[i].i][small_bomb_arr[i].j] == FightMath.start_type || FightMath.map[small_bomb_arr[i].i][small_bomb_arr[i].j] == FightMath.start_type + 10)
				{
					if (FightMath.ice_map[small_bomb_arr[i].i][small_bomb_arr[i].j] == 0 && FightMath.dang_map[start_i + small_bomb_arr[i].i][small_bomb_arr[i].j + start_j] == 0 && FightMath.alreadyHaveRoad(small_bomb_arr[i]) < 0)
					{
						FightMath.can_xiao_arr.Add(small_bomb_arr[i]);
						if (FightMath.can_xiao_arr.Count == 2)
						{
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the index of v2's coordinates in can_xiao_arr, or -1. The probe is passed through
	/// test_ij because FindIJ receives only the list element.
	/// </summary>
	private static int alreadyHaveRoad(I_J v2)
	{
		FightMath.test_ij = v2;
		return FightMath.can_xiao_arr.FindIndex(FightMath.FindIJ);
	}

	private static bool FindIJ(I_J ij)
	{
		if (ij.i == FightMath.test_ij.i && ij.j == FightMath.test_ij.j)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shuffles the board in place by swapping each cell, row by row, with a randomly picked cell,
	/// which may be itself. The set of values is kept. Logs the new top-left value.
	/// </summary>
	public static void refresh_map(List<List<int>> _map)
	{
		for (int i = 0; i < FightMath.NUM_SU; i++)
		{
			for (int j = 0; j < FightMath.NUM_HENG; j++)
			{
				int randI = UnityEngine.Random.Range(0, FightMath.NUM_SU);
				int randJ = UnityEngine.Random.Range(0, FightMath.NUM_HENG);
				int picked = _map[randI][randJ];
				int current = _map[i][j];
				_map[i][j] = picked;
				_map[randI][randJ] = current;
			}
		}
		MonoBehaviour.print("==" + _map[0][0]);
	}
}
