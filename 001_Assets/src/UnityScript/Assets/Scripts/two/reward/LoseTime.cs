/*
 * Counts a number of seconds down once per second and writes the rest into a text object as
 * hh:mm:ss. When the count reaches zero it stops, publishes event_time_to_zero with that text
 * object and clears the text. clean_time forces that end at once.
 */
using UnityEngine;
using Message;

public class LoseTime : MonoBehaviour
{
    int num;

    GameObject txt_time;
    public void init( GameObject _txt_time,int _num)
    {
        this.txt_time = _txt_time;
        this.num = _num;
        CancelInvoke("lose_time");
        // Zero delay makes the first tick run right away, so init with 10 shows 00:00:09 first.
        InvokeRepeating("lose_time", 0, 1);
    }


    void lose_time()
    {
        num--;
        if (num == 0)
        {
            CancelInvoke("lose_time");
            LoseTimeEvent.owner.publish(new EventData("event_time_to_zero", txt_time));
            UIUtil.showTxt(txt_time, string.Empty);
        }
        else
            UIUtil.showTxt(txt_time, TimeManager.format_miao_to_hms(num));
    }

    public int get_remain_miao()
    {
        return num;
    }

    public void clean_time()
    {
        // Setting 1 and ticking once makes num 0, which takes the zero branch and fires the event.
        num = 1;
        lose_time();
    }

    public void destroy()
    {
        CancelInvoke("lose_time");
        Destroy(gameObject);
    }
}
