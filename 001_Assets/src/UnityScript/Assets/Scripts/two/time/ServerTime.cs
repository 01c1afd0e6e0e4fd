/*
 * Keeps a local clock from the server's count of seconds since 1970. init requests the time and
 * subscribes to responses. Each 1024 response sets miao and dt and restarts a one-second ticker,
 * which sends request 1021 when dt reaches 12:00:00 or 22:00:00. On resume after init, a new
 * request is flagged, so that a gap above 600 seconds shows the relogin alert instead.
 */
using System;
using UnityEngine;
using Message;

public class ServerTime : MonoBehaviour
{
    public static DateTime dt;
    public  void init()
    {
		bool_pause=false;
		print("1024======================================================================ServerTime++++++init===");
		req_server_time();
		
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
		PhpManager.publisher.OnPublish += new Publisher.PublishEventHander(cmd_res);
		init_bool=true;
    }
	
	public static bool init_bool;
	public static bool bool_pause;
	void OnApplicationPause(bool _bool)
	{
		print("1024===="+"OnApplicationPause"+_bool);
		if(init_bool)
		{
			print("1024="+"++++++++==="+"OnApplicationPause"+_bool);
			if(_bool==false)
			{
				print("1024="+"--------==="+"OnApplicationPause"+_bool);
				bool_pause=true;
				
				req_server_time();
			}
		}
	}
	
	void cmd_res(CMD_RES_BASIC cmd)
    {
		switch(cmd.cmdid)
		{
			case 1024:
				cmd_res_1024 c1024=(cmd_res_1024)cmd;
				
				print(miao+"+++++++++++1024++++++++++"+c1024.miao);
				
				// Applies only after a resume: a jump over 600 s, say 700, shows the alert and
				// breaks out before dt and the ticker are reset.
				if(bool_pause&&c1024.miao-miao>600)
				{
					bool_pause=false;
					miao=c1024.miao;
					Alert.show_alert_relogin("超时",Error_tipInfo.getItem(1169).tips);
					
					break;
				}
				
				
				
				miao=c1024.miao;
				// dt counts from 1970-01-01 with no eight-hour shift, unlike TimeManager's
				// formatters.
				dt = new DateTime(1970,1,1).AddSeconds(miao);
				
				CancelInvoke("add_time");
				InvokeRepeating("add_time",1,1);
		
				break;
		}
    }

    void add_time()
    {
        miao++;
		dt = dt.AddSeconds(1);
		
		// Triggers only on exact ticks, and dt advances with the ticker, not the device clock.
		if(dt.Minute==0&&dt.Second==0)
		{
			if(dt.Hour==12||dt.Hour==22)
			{
				PhpManager.request(new cmd_req_1021(LoginProcess.key_id));
			}
		}
    }
	
	public static  int miao=0;
	public static int get_miao()
	{
		return miao;
	}
	
	public static int get_day()
	{		
		return miao;
	}
	
	
	void OnDestroy()
    {
		PhpManager.publisher.OnPublish -= new Publisher.PublishEventHander(cmd_res);
    }
	
	void req_server_time()
	{
		PhpManager.request(new cmd_req_1024(LoginProcess.key_id));
	}
}
