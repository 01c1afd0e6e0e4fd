using UnityEngine;

//one static door to the two players of the scene: the music on "c_music" (c_music) and the effects on "c_snd" (c_snd)
public class SoundManager
{
	//whether the music is on; c_music.Start sets it from the saved preference
	public static bool musicbool = true;

	static c_music music()
	{
		GameObject go = GameObject.Find("c_music");
		return go == null ? null : go.GetComponent<c_music>();
	}

	static c_snd snd()
	{
		GameObject go = GameObject.Find("c_snd");
		return go == null ? null : go.GetComponent<c_snd>();
	}

	public static void playBGByID(string id, bool loop = false)
	{
		c_music m = music();
		if (m != null) m.playBGByID(id, loop);
	}

	public static void lowMenuMusic()
	{
		c_music m = music();
		if (m != null) m.lowMenuMusic();
	}

	public static void low_bg_volume()
	{
		c_music m = music();
		if (m != null) m.low_bg_volume();
	}

	public static void add_bg_volume()
	{
		c_music m = music();
		if (m != null) m.add_bg_volume();
	}

	public static void mutemusic()
	{
		musicbool = false;
		c_music m = music();
		if (m != null) m.mutemusic();
	}

	public static void unmutemusic()
	{
		musicbool = true;
		c_music m = music();
		if (m != null) m.unmutemusic();
	}

	public static void playSoundByID(string id)
	{
		c_snd s = snd();
		if (s != null) s.playSoundByID(id);
	}

	public static void playclickbtn()
	{
		playSoundByID("snd/ui/click_btn");
	}

	public static void playclickback()
	{
		playSoundByID("snd/ui/click_back");
	}
}
