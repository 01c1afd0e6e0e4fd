/*
 * Plays background music on this object's AudioSource, with fades run by InvokeRepeating;
 * lowmenuvolume and addmenuvolume share v as the current volume. The on/off choice lives in the
 * PlayerPrefs key "musicbool", 0 meaning on and 1 off, and is loaded in Start.
 */
using UnityEngine;

public class c_music : MonoBehaviour {
    float v;
	bool musicbool ;
	bool sndbool ;
    private string currentMusicID;
	void Start () {
        v = 0.01f;
		// A missing key reads as 0, so music starts enabled on first launch.
		if(PlayerPrefs.GetInt("musicbool") == 0){
			musicbool = true ;
			SoundManager.musicbool = true ;
		}else{
			musicbool = false ;
			SoundManager.musicbool = false ;
		}
	}


    public void OnApplicationPause(bool pause)
    {
        //这个手机离开的时候 会调用这个的网页就不用
        if (pause)
        {
            GetComponent<AudioSource>().Pause();
        }
        else if (musicbool)
        {   //musicbool 设置偏好是否播放  而SoundManager.musicbool 是运行中是否开始播放
            GetComponent<AudioSource>().Play();
        }
    }
	
	public void lowMenuMusic()
	{
		// Steps every 0.02 s instead of 0.1 s, so a fade down from volume 1 lasts about 0.4 s.
		InvokeRepeating("lowmenuvolume",0.0f,0.02f);
	}
	
	public void mutemusic ()
	{
		PlayerPrefs.SetInt("musicbool", 1);
		musicbool = false ;
		
		CancelInvoke("addmenuvolume");
		InvokeRepeating("lowmenuvolume",0.0f,0.1f);
	}
	public void unmutemusic ()
	{
		PlayerPrefs.SetInt("musicbool", 0);
		musicbool = true ;
		
		CancelInvoke("lowmenuvolume");
		playBGByID(currentMusicID);///开启音乐播放
	}
	
	public void playBGByID(string id,bool loop = false)
	{
		// Stored even while music is off, so unmutemusic later starts this track. The fade-out is
		// cancelled first so it cannot stop the new clip, and v restarts at 0.01 for the fade-in.
		currentMusicID = id;
        print("playBGByID"+id+"__"+musicbool);
        if (musicbool)
        {
            CancelInvoke("lowmenuvolume");
            v = 0.01f;
            AudioClip _sfx = Resources.Load(id) as AudioClip;
            GetComponent<AudioSource>().clip = _sfx;
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().volume = v; 
            GetComponent<AudioSource>().loop = loop; 
            InvokeRepeating("addmenuvolume", 0.0f, 0.1f);
        }
	}
	
	public void low_bg_volume()
	{
		CancelInvoke("addmenuvolume");
		InvokeRepeating("lowmenuvolume",0.0f,0.1f);
	}
	
	public void add_bg_volume()
	{
		CancelInvoke("lowmenuvolume");
		InvokeRepeating("addmenuvolume",0.0f,0.1f);
	}
	
	public void stopMusicFast()
	{
		GetComponent<AudioSource>().Stop();
	}
	
    public void lowmenuvolume() {
		v-=0.05f;
        GetComponent<AudioSource>().volume = v;
        if (v <= 0.05) {
            v = 0;
            CancelInvoke("lowmenuvolume");
            GetComponent<AudioSource>().Stop();
        }
	}
	
	public void addmenuvolume() {
		// Steps of 0.02 every 0.1 s take v from 0.01 to 1.0 in about 50 calls, roughly five
		// seconds.
		v+=0.02f;
        GetComponent<AudioSource>().volume = v;
        if (v >= 1.0) {
            CancelInvoke("addmenuvolume");
        }
	}
}
