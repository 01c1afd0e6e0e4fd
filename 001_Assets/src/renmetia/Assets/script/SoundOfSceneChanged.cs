/*
 * Plays a looping season track, footsteps and one-shot effects through one AudioSource, all gated
 * by soundbool. season is remembered even while muted so unmute can restart it.
 */
using UnityEngine;

public class c_snd : MonoBehaviour {
	float v;
	bool soundbool;
	bool footstepbool;
	void Start () {
		PlayerPrefs.SetInt("soundbool", 0); // 每次进来声音还是设置成开启
		// The key was just written as 0, so soundbool is always true here, and a mute saved by
		// mute() does not last to the next Start.
		if(PlayerPrefs.GetInt("soundbool") == 0){
			soundbool = true ;
		}else{
			soundbool = false ;
		}
	}

    //如果网页离开手机的情况下 就暂停声音
    public void OnApplicationPause(bool pause)
    {
    
        //这个手机离开的时候 会调用这个的网页就不用
        if (pause)
        {
            GetComponent<AudioSource>().Pause();
        }

    }
	
	public void mute ()
	{   //用偏好设置是否要自动播放
		PlayerPrefs.SetInt("soundbool", 1);
		soundbool = false ;
		GetComponent<AudioSource>().Stop();
	}
	public void unmute()
	{
		PlayerPrefs.SetInt("soundbool", 0);
		soundbool = true ;
		playSeasonSoundID(season);
	}

    private string season = string.Empty;
    public void playSeasonSoundID(string _season)
    {
        season = _season;
        if (soundbool)
        {
            //目前暂定为100限定包 101阻力包 102秘境
            AudioClip _sfx = Resources.Load("snd/" + 100+season) as AudioClip;
            GetComponent<AudioSource>().clip = _sfx;
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().volume = 1;
            GetComponent<AudioSource>().loop = true;
        }
    }

    public void playSoundByID(string id)
    {
        if (soundbool)
        {
            AudioClip _sfx = Resources.Load(id) as AudioClip;
            // PlayOneShot mixes the effect in without replacing the current clip.
            GetComponent<AudioSource>().PlayOneShot(_sfx);
        }
    }

	public void stopFootstep()
	{
		// Clearing loop lets the current footstep pass finish instead of cutting it off.
		footstepbool = false;
		GetComponent<AudioSource>().loop = false;
		
	}
	
	//连续播角色脚步声
	public void playFootstep ()
	{   ///if听不见则跳过,else 看是否已经开启
		// footstepbool keeps repeated calls from restarting the clip; the footstep clip replaces
		// any season track on the shared AudioSource.
		if (soundbool && !footstepbool) 
		{
			footstepbool = true;
			AudioClip _sfx = Resources.Load("snd/" + 301) as AudioClip;
			GetComponent<AudioSource>().clip = _sfx;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().Play ();
		}
	}
	
    public void lowmenuvolume()
    {
        // v starts at the field default 0; each call lowers it by 0.02 and stops playback once it
        // reaches 0.05 or less.
        v -= 0.02f;
        GetComponent<AudioSource>().volume = v;
        if (v <= 0.05)
        {
            v = 0;
            CancelInvoke("lowmenuvolume");
            GetComponent<AudioSource>().Stop();
        }
    }

    public void addmenuvolume()
    {
        v += 0.02f;
        GetComponent<AudioSource>().volume = v;
        if (v >= 1.0)
        {
            CancelInvoke("addmenuvolume");
        }
    }
}
