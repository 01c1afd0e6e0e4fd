/*
 * Static time helpers: init starts ServerTime on the scene object named server_timer, and the
 * other methods format second counts or read the ticking ServerTime values.
 */
using System;
using UnityEngine;
using Message;

public class TimeManager : MonoBehaviour
{

    public static void init()
    {
        // Requires a server_timer object that holds a ServerTime component in the scene.
        GameObject go = GameObject.Find("server_timer").gameObject;
        ServerTime st = (ServerTime)go.GetComponent("ServerTime");
        st.init();
    }

    public static int get_miao()
    {
        return ServerTime.get_miao();
    }


    public static string format_miao1970_to_ymd(int num)
    {
        // Adds eight hours before formatting, then joins year, month and day with colons, padding
        // month and day to two digits.
        int time = num + 3600*8;
        DateTime dt = new DateTime(1970, 1, 1).AddSeconds(time);
        int year = dt.Year;
        int m = dt.Month;
        int d = dt.Day;

        string str_year = year.ToString();
        if (year < 10)
            str_year = "0" + year;

        string str_m = m.ToString();
        if (m < 10)
            str_m = "0" + m;
        
        string str_d = d.ToString();
        if (d < 10)
            str_d = "0" + d;

        return str_year + ":" + str_m + ":" + str_d;
    }

    public static string format_miao1970_to_hms(int num)
    {
        // Applies the same eight-hour shift, so 0 gives 08:00:00.
        int time = num + 3600 * 8;
        DateTime dt = new DateTime(1970, 1, 1).AddSeconds(time);

        int h = dt.Hour;
        int m = dt.Minute;
        int s = dt.Second;

        string str_h = h.ToString();
        if (h < 10)
            str_h = "0" + h;

        string str_m = m.ToString();
        if (m < 10)
            str_m = "0" + m;
        
        string str_s = s.ToString();
        if (s < 10)
            str_s = "0" + s;

        return str_h + ":" + str_m + ":" + str_s;
    }


    public static string format_miao_to_hms(int num)
    {
        // Splits a duration: 3725 gives 01:02:05. Hours are not capped at 24, and from 100 they
        // run past two digits.
        int h = num / 3600;
        int m = (num % 3600)/60;
        int s = (num % 60);

        string str_h = h.ToString();
        if (h < 10)
            str_h = "0" + h;

        string str_m = m.ToString();
        if (m < 10)
            str_m = "0" + m;
        
        string str_s = s.ToString();
        if (s < 10)
            str_s = "0" + s;

        return str_h + ":" + str_m + ":" + str_s;
    }

    public static bool between_two_time(int time,int start,int end)
    {
        // Both ends count as inside.
        if(time>=start&&time<=end)
            return true;
        else
            return false;
    }

    public static int get_day()
    {
        // Format "d" yields the weekday number of ServerTime.dt, from Sunday 0 to Saturday 6.
        return int.Parse(ServerTime.dt.DayOfWeek.ToString("d")); 
    }

    public static void get_m_sec(int biaoji)
    {
        Debug.Log(biaoji+"------------------------------get_m_sec==sec="+System.DateTime.Now.Second+"-------msec="+System.DateTime.Now.Millisecond);
    }
}
