/*
 * Drives one piece on a board of staggered columns 0 to 6, forwarding its NGUI input to MM.uim and
 * planning and animating its falls. The check_can_move_down methods walk the piece down through
 * the shared Fight.map and Fight.dang_map, moving its value one cell at a time and recording each
 * cell in move_road. check_can_move_down_xxx_left_right then animates along that road with iTween.
 * Pieces share the static counters Fight.fall_num and Fight.fall_num_duibi, and the piece whose
 * finish makes them equal publishes event_fall_down_first_finished. I_J is the record of
 * coordinates and attributes that roads and board logic pass around.
 */
using UnityEngine;
using System.Collections.Generic;

public class IJ : MonoBehaviour
{
    /// <summary>
    /// Seconds per grid step: a whole path lasts 0.15 times its point count, so 4 points take 0.6
    /// s. Start delays are also counted in these steps.
    /// </summary>
    private const float one_step_time = 0.15f;
    public int i;
    public int j;
    public int type;
    public int step;
    public int ice_step;//小于0不给覆盖，用以辨识是不是冰块消除的时候把大于0的过滤出去的
    public int angle;
    public List<I_J> move_road;
    /// <summary>
    /// Index of the next road point for the step-by-step walk in move_to_nextxxx. It is reset
    /// together with move_road.
    /// </summary>
    private int move_index;
    private float fall_time;
    private I_J line_fall_aim;

    /// <summary>
    /// Guards add_fall_num so a piece adds to Fight.fall_num only once per fall. It is cleared when
    /// the piece's animation ends.
    /// </summary>
    private bool need_move;

    /// <summary>
    /// Start delay counted in one_step_time units. Each left/right check adds to it, and a direct
    /// line check replaces it.
    /// </summary>
    private int wait_index;

    //NGUI's press, drag-over and release on a cell go to the board UIManager plays (the fight's or the gathering's)
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            MM.uim.click(gameObject);
        }
        else
        {
            MM.uim.OnRelease(gameObject);
        }
    }

    void OnDragOver(GameObject go)
    {
        MM.uim.OnDrag(gameObject);
    }

    /// <summary>
    /// Clears the road and the fall flags but leaves step and ice_step unchanged.
    /// </summary>
    public void init(int _i, int _j, int _type = 0, int _angle = 0)
    {
        i = _i;
        j = _j;
        type = _type;
        angle = _angle;
        move_index = 0;

        move_road = new List<I_J>();

        wait_index = 0;
        need_move = false;
    }

    /// <summary>
    /// 准备移动，保存移动记录
    /// </summary>
    public void add_move_road(I_J i_j)
    {
        move_road.Add(i_j);
    }

    /// <summary>
    /// 直接设定i和j为最后一步的i和j，用于下落层number等需要设定初始化值
    /// </summary>
    public void change_ij_to_last_move_road()
    {
        // Does nothing on an empty road. Otherwise it jumps the coordinates to the road's end and
        // renames the GameObject to match, e.g. "2_4".
        if (move_road.Count > 0)
        {
            i = move_road[move_road.Count - 1].i;
            j = move_road[move_road.Count - 1].j;
            name = i + "_" + j;
        }
    }

    public void lose_one_step()
    {
        step--;
    }

    /// <summary>
    /// 重置移动记录（下移完毕之后）
    /// </summary>
    public void reset_move_road()
    {
        move_index = 0;
        move_road = new List<I_J>();
    }

    /// <summary>
    /// 更新ui，消除的时候调用
    /// </summary>
    public void refresh_ui_anm()
    {
        // Shrinks the piece to 0.2 over 0.3 s. The oncomplete callback scale_to_1 swaps the sprite
        // while it is small and bounces it back to full size.
        iTween.ScaleTo(gameObject, iTween.Hash("easetype", iTween.EaseType.easeInBack, "x", 0.2f, "y", 0.2f, "time", 0.3f, "oncomplete", "scale_to_1", "oncompletetarget", gameObject));
    }

    public void scale_to_1()
    {
        UIUtil.changeSprite(transform.Find("xiao").gameObject, getname());
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.4f, "easetype", iTween.EaseType.easeOutBounce));
    }

    public void refresh_ui()
    {
        UIUtil.changeSprite(transform.Find("xiao").gameObject, getname());
    }

    public void tween_scale()
    {
    }


    /// <summary>
    /// Picks the sprite name. Types 22, 24 and 25 use "type_step", with step 0 shown as 1 (type 22
    /// at step 3 gives "22_3", at step 0 "22_1"). Type 21 uses FightManager.battleinfo.jijie, e.g.
    /// "cao_2_21" for 2. Any other type is just its number.
    /// </summary>
    public string getname()
    {
        if (type == 22||type==25||type==24)
        {
            if(step==0)
            {
                return type+"_"+1;
            }else
            {
                return type + "_" + step;
            }
        }else if(type==21)
        {
            int cao_pre_id = FightManager.battleinfo.jijie;
            return "cao_"+cao_pre_id+"_21";
        }
        else
        {
            return type + "";
        }
    }

    public override string ToString()
    {
        return "___i="+i+"___j=" + j + "___type:" + type+"___angle="+angle+"____ice_step"+ ice_step;
    }

    /// <summary>
    /// Makes the current cell the road's first point. The moves recorded after it then start from
    /// where the piece stands, and a road of one point means no move.
    /// </summary>
    public void move_to_map_first()
    {
        //自己也是要被过滤掉的
        add_move_road(new I_J(i, j));
    }

    public void add_fall_num()
    {
        if (!need_move)
        {
            need_move = true;
            Fight.fall_num++;
        }
    }

    /// <summary>
    /// Plans a straight drop only: it records the road and renames the object but starts no
    /// animation and does not register the fall.
    /// </summary>
    public void check_can_move_down_line(int _wait_index = 0)
    {
        wait_index = _wait_index;
        check_can_move_down_line_loop();
        name = i + "_" + j;
    }

    /// <summary>
    /// Needs at least one road point, since it reads move_road[0]. It returns true when every point
    /// shares that first point's column.
    /// </summary>
    public bool is_su_line()
    {
        int sj = move_road[0].j;
        for (int i = 1; i < move_road.Count; i++)
        {
            if (sj != move_road[i].j)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A purely vertical road eases with a bounce at the end. A road that changes column moves
    /// linearly, so the turns don't bounce.
    /// </summary>
    public void move_to_path()
    {
        Vector3[] arr = road_to_v3();

        if(is_su_line())
        {
            iTween.MoveTo(gameObject, iTween.Hash("movetopath", false, "path", arr, "time", one_step_time * arr.Length, "easetype", iTween.EaseType.easeOutBounce,
                        "oncomplete", "move_to_path_complete", "oncompletetarget", gameObject));
        }else{
            iTween.MoveTo(gameObject, iTween.Hash("movetopath", false, "path", arr, "time", one_step_time * arr.Length, "easetype", iTween.EaseType.linear,
                        "oncomplete", "move_to_path_complete", "oncompletetarget", gameObject));
        }
    }

    /// <summary>
    /// Completion counting: with three falling pieces registered in fall_num, the third call brings
    /// fall_num_duibi to 3 and publishes the event.
    /// </summary>
    public void move_to_path_complete()
    {
        need_move = false;
        Fight.fall_num_duibi++;
        if (Fight.fall_num_duibi == Fight.fall_num)
        {
            OtherEvent.owner.publish(new EventData("event_fall_down_first_finished"));
        }
    }

    /// <summary>
    /// Converts road cells to positions. Odd columns are shifted by Fight.jiange_su_half and even
    /// columns by 0, which gives the staggered column layout.
    /// </summary>
    public Vector3[] road_to_v3()
    {
        Vector3[] arr = new Vector3[move_road.Count];
        for (int i = 0; i < move_road.Count; i++)
        {
            if ((move_road[i].j) % 2 == 0)
            {
                arr[i] = Fight.six_pos(move_road[i].i, move_road[i].j, 0f);
            }
            else
            {
                arr[i] = Fight.six_pos(move_road[i].i, move_road[i].j, Fight.jiange_su_half);
            }
        }

        return arr;
    }

    /// <summary>
    /// 从满数组中找他可以移动到的最后一个位置，用move_road记录路径
    /// </summary>
    public void check_can_move_down_line_loop()
    {
        int ni = i - 1;
        if (ni >= 0)
        {
            //如果目标是空的
            if (Fight.map[ni][j] == 0)
            {
                //如果该位置上方没有机关牌
                if (Fight.dang_map[i + ni][j * 2] == 0)
                {
                    Fight.map[ni][j] = Fight.map[i][j];
                    Fight.map[i][j] = 0;
                    add_move_road(new I_J(ni, j));
                    i = ni;
                    if (ni > 0)
                    {
                        check_can_move_down_line_loop();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the road one point per call. Each iTween tween calls this method again on completion,
    /// and once past the last point the piece counts as finished.
    /// </summary>
    public void move_to_nextxxx()
    {
        Vector3 aim_pos = Vector3.zero;

        if (move_index < move_road.Count)
        {
            if ((move_road[move_index].j) % 2 == 0)
            {
                aim_pos = Fight.six_pos(move_road[move_index].i, move_road[move_index].j, 0f);
                iTween.MoveTo(gameObject, iTween.Hash("x", aim_pos.x, "y", aim_pos.y, "time", one_step_time, "easetype", iTween.EaseType.linear,
                                    "oncomplete", "move_to_nextxxx", "oncompletetarget", gameObject));
            }
            else
            {
                aim_pos = Fight.six_pos(move_road[move_index].i, move_road[move_index].j, Fight.jiange_su_half);
                iTween.MoveTo(gameObject, iTween.Hash("x", aim_pos.x, "y", aim_pos.y, "time", one_step_time, "easetype", iTween.EaseType.linear,
                                    "oncomplete", "move_to_nextxxx", "oncompletetarget", gameObject));
            }
            move_index++;
        }
        else
        {
            need_move = false;
            Fight.fall_num_duibi++;
            if (Fight.fall_num_duibi == Fight.fall_num)
            {
                OtherEvent.owner.publish(new EventData("event_fall_down_first_finished"));
            }
        }
    }

    /// <summary>
    /// Plans the fall with diagonals and registers it. A road of several points is animated as one
    /// path, and a road of a single point is walked step by step. Either one starts after
    /// wait_index × 0.15 s, e.g. 0.3 s for wait 2.
    /// </summary>
    public void check_can_move_down_xxx_left_right(int add_wait_index)
    {
        wait_index = wait_index + add_wait_index;
        check_can_move_down_xxx_left_right_loop();
        name = i + "_" + j;
        if (move_road.Count > 0)
        {
            add_fall_num();
            // Drops a still-pending delayed move_to_nextxxx from an earlier plan, so that walk
            // doesn't start on top of the new one.
            CancelInvoke("move_to_nextxxx");
            if (move_road.Count > 1)//1的话说明很舒服，不用移动
            {
                if (wait_index != 0)
                {
                    Invoke("move_to_path", wait_index * one_step_time);
                }
                else
                {
                    move_to_path();
                }
            }
            else
            {
                if (wait_index != 0)
                {
                    Invoke("move_to_nextxxx", wait_index * one_step_time);
                }
                else
                {
                    move_to_nextxxx();
                }
            }
        }
    }

    /// <summary>
    /// Tries straight down first, then down-left, then down-right. Each successful move recurses
    /// from the new cell and returns, so each level takes only one direction. For a diagonal, the
    /// dang_map index is again the sum of the two cells' rows and columns.
    /// </summary>
    private void check_can_move_down_xxx_left_right_loop()
    {
        //直下方
        int ni = i - 1;
        if (ni >= 0)
        {
            if (Fight.map[ni][j] == 0)
            {
                if (Fight.dang_map[i + ni][j * 2] == 0)
                {
                    Fight.map[ni][j] = Fight.map[i][j];
                    Fight.map[i][j] = 0;
                    add_move_road(new I_J(ni, j));//记录移动搬动到的位置
                    i = ni;
                    if (ni >= 0)
                    {
                        check_can_move_down_xxx_left_right_loop();
                    }
                    return;
                }
            }
        }
        //左下方
        int left_down_i = get_left_down_i(i, j);
        int nj = j - 1;
        if (nj >= 0 && left_down_i >= 0)
        {
            if (Fight.map[left_down_i][nj] == 0)
            {
                if (Fight.dang_map[i + left_down_i][j + nj] == 0)
                {
                    Fight.map[left_down_i][nj] = Fight.map[i][j];
                    Fight.map[i][j] = 0;
                    i = left_down_i;
                    j = nj;

                    add_move_road(new I_J(left_down_i, nj));

                    if (left_down_i >= 0)
                    {
                        check_can_move_down_xxx_left_right_loop();
                    }
                    return;
                }
            }
        }
        //右下方
        int right_down_i = get_right_down_i(i, j);
        int nj1 = j + 1;
        // Column 6 is the rightmost column. get_right_down_i also returns -1 there.
        if (nj1 <= 6 && right_down_i >= 0)
        {
            int right_i = right_down_i;
            if (Fight.map[right_i][nj1] == 0)
            {
                if (Fight.dang_map[i + right_i][j + nj1] == 0)
                {
                    Fight.map[right_i][nj1] = Fight.map[i][j];
                    Fight.map[i][j] = 0;
                    add_move_road(new I_J(right_i, nj1));
                    i = right_i;
                    j = nj1;

                    if (right_i >= 0)
                    {
                        check_can_move_down_xxx_left_right_loop();
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// In an odd column the lower-left neighbour keeps the same row index, and in an even column it
    /// is one row lower. Examples: (2,3) gives 2, (2,4) gives 1, (0,4) gives -1, and column 0 gives
    /// -1.
    /// </summary>
    public int get_left_down_i(int i, int j)
    {
        if (j == 0)
        {
            return -1;
        }
        if (j % 2 == 1)
        {
            return i;
        }
        else
        {
            if (i - 1 >= 0)
            {
                return i - 1;
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// Mirror of get_left_down_i for the right side, with column 6 as the edge. Example: (3,5)
    /// gives 3 and (3,2) gives 2.
    /// </summary>
    public int get_right_down_i(int i, int j)
    {
        if (j == 6)
        {
            return -1;
        }
        if (j % 2 == 1)
        {
            return i;
        }
        else
        {
            if (i - 1 >= 0)
            {
                return i - 1;
            }
            else
            {
                return -1;
            }
        }
    }
}

public class I_J
{
    public int i;
    public int j;
    public int type;//这是怪手改变过之后的真正类型了方便下落的时候我直接从因那取新的类型来，不用找怪手了
    public int ice_step;//小于0不给覆盖，用以辨识是不是冰块消除的时候把大于0的过滤出去的
    public int hebing;//0:正常 1：子弹 2：和子弹合并 3:和炸弹合并 4:和小怪合并,5:大于50的数字
    public int angle;
    public bool xiao_side;
    public float combo_num = 1;//combo计数 1-----

    /// <summary>
    /// Only the coordinates are required, and every other attribute defaults to 0. combo_num starts
    /// at 1.
    /// </summary>
    public I_J(int _i, int _j, int _type = 0, int _hebing = 0,int _ice_step=0, int _angle = 0)
    {
        i = _i;
        j = _j;
        type = _type;
        hebing = _hebing;
        ice_step = _ice_step;
        angle = _angle;
    }

    public override string ToString()
    {
        return "___i=" + i + "___j=" + j + "___type:" + type+"___angle="+angle+"____ice_step"+ ice_step;
    }
}
