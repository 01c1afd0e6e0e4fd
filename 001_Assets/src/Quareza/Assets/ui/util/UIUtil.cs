/*
 * Static helpers for NGUI screens: they instantiate prefabs from Resources, show, hide and recolor
 * widgets, write label text, reparent objects and start iTween moves and scales. Icon and
 * background textures come first from a shared update asset bundle and otherwise from Resources.
 * That bundle sits in assetbundle, which stays null until init_update_ab loads it. Until then
 * load_png_from_bundle returns null and load_icon and load_bg fall back to Resources.
 */
using UnityEngine;
using System.Collections;

public class UIUtil : MonoBehaviour
{
	/// <summary>
	/// Joined between VersionControl.filepath and UPDATE_NAME in init_update_ab, giving a path of
	/// the form filepath + "/res/update".
	/// </summary>
	private static string folder_name = "res";
	public static string UPDATE_NAME = "update";
	
	/// <summary>
	/// Shared by every texture loader here; null until init_update_ab finds an update bundle.
	/// </summary>
	public static AssetBundle assetbundle;
	
	/// <summary>
	/// Instantiates the Resources prefab at ui_name and renames the clone to ui_name so it loses
	/// Unity's "(Clone)" suffix. Its scale is then reset to 1 and its position to the origin.
	/// </summary>
	public static GameObject makeui(string ui_name)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(ui_name));
		go.name = ui_name;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		return go;
	}
	/// <summary>
	/// Tints the UISprite black instead of applying a grayscale shader; objects without a UISprite
	/// are left alone.
	/// </summary>
	public static void grayui(GameObject mc)
	{
		UISprite icon=mc.GetComponent("UISprite") as UISprite;
		if(icon!=null)
		{
			icon.color = Color.black;
		}
		
	}
	
	/// <summary>
	/// Gives the UITexture a new material on the Sprites/GrayScale shader, one new Material per
	/// call; the object must carry a UITexture.
	/// </summary>
	public static void gray_ui_out(GameObject mc)
	{
		UITexture icon=mc.GetComponent("UITexture") as UITexture;
		icon.material = new Material(Shader.Find("Sprites/GrayScale")); 
	}
	
	
	public static void hideGameObject(GameObject mc)
	{
		NGUITools.SetActive(mc, false);
	}
	
	public static void hideUISprite(GameObject mc)
	{
		UISprite icon=mc.GetComponent("UISprite") as UISprite;
		if(icon!=null)
		{
			icon.enabled=false;
		}
	}
	
	public static void showUISprite(GameObject mc)
	{
		UISprite icon=mc.GetComponent("UISprite") as UISprite;
		if(icon!=null)
		{
			icon.enabled=true;
		}
	}
	
	
	public static void showGameObject(GameObject mc)
	{
		if(mc)
		{
			NGUITools.SetActive(mc, true);
		}
	}
	
	public static string getTxt(GameObject mc_txt)
	{
		UILabel txt=mc_txt.GetComponent ("UILabel") as UILabel;
		return txt.text;
	}
	
	/// <summary>
	/// Turns each literal backslash-n pair into a real line break, so text stored as a\nb
	/// (backslash, n) shows as two lines.
	/// </summary>
	public static void showTxt(GameObject mc_txt,string txt)
	{
		UILabel label_txt=mc_txt.GetComponent ("UILabel") as UILabel;
		string txtstr=txt.Replace("\\n","\n");
    	label_txt.text = txtstr.ToString();	
	}
	
	public static void showTxt(GameObject mc_txt,int  txt)
	{
		UILabel label_txt=mc_txt.GetComponent ("UILabel") as UILabel;
		label_txt.text = txt.ToString();	
	}
	
	public static void updateTxtNum(GameObject mc_txt, int num)
	{
		UILabel txt=mc_txt.GetComponent ("UILabel") as UILabel;
		txt.text =num.ToString();
	}
	
	/// <summary>
	/// Unlike makeui, keeps Unity's clone name and the prefab's own transform values.
	/// </summary>
	public static GameObject newobject(string path)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(path));
		return go;
	}
	
	public static void addChild(GameObject parent_mc,GameObject child, Vector3 v3)
	{
		// The parent is set first so the following localPosition is measured in the parent's
		// space.
		child.transform.parent = parent_mc.transform;
		child.transform.localPosition = v3;
		child.transform.localScale = new Vector3(1, 1, 1);
	}
	
	public static void changeColor(GameObject mc,Color color)
	{
		UISprite icon=mc.GetComponent ("UISprite") as UISprite;
		icon.color = color;
	}
	
	public static void changeTextColor(GameObject mc_txt,Color color)
	{
		UILabel txt=mc_txt.GetComponent("UILabel") as UILabel;
		txt.color = color;
	}
	
	/// <summary>
	/// Loads the atlas by Resources path; a missing or non-UIAtlas asset leaves the sprite with a
	/// null atlas.
	/// </summary>
	public static void changeAtlas(GameObject mc,string atlas_url)
	{
		
		UISprite icon=mc.GetComponent("UISprite") as UISprite;
		if(icon!=null)
		{
			icon.atlas=Resources.Load(atlas_url,typeof(UIAtlas)) as UIAtlas;
		}
		
	}
	
	public static void changeSprite(GameObject mc,string spriteName)
	{
		UISprite icon=mc.GetComponent("UISprite") as UISprite;
		if(icon!=null)
		{
			icon.spriteName = spriteName;
			icon.MakePixelPerfect();
		}
	}
	//返回名字
	public static string getSpriteName(GameObject mc)
	{
		UISprite icon = mc.GetComponent("UISprite") as UISprite;
		if (icon != null)
		{
			return icon.spriteName;
		}
		return string.Empty;
	}
	
	public static void destroyChildren(GameObject mc)
	{
		// Destroy only takes effect at the end of the frame, so the loop still visits every child,
		// and the children keep counting as children until then.
		foreach (Transform ta1 in mc.transform)
		{
    		Destroy(ta1.gameObject);
		}
	}
	
	public static void destroyChildren(Transform _parent)
	{
		foreach (Transform ta1 in _parent)
		{
    		Destroy(ta1.gameObject);
		}
	}
	
	
	/// <summary>
	/// A null handler is ignored, and btn must carry a PublicButton. Handlers add up, so
	/// subscribing the same method twice makes it run twice each time btnclick is raised.
	/// </summary>
	public static void addEvent(GameObject btn, PublicButton.BtnClick clickhandle)
	{
		if (clickhandle!=null) {
			(btn.GetComponent("PublicButton") as PublicButton).btnclick += clickhandle;
		}
	}
	
	public static void removeEvent(GameObject btn, PublicButton.BtnClick clickhandle)
	{
		if (clickhandle!=null) {
			(btn.GetComponent("PublicButton") as PublicButton).btnclick -= clickhandle;
		}
	}
	
	public static void itweenMovePanel(GameObject panel, Vector3 startv3,  Vector3 endv3, float time=0.5f)
	{
		// Snaps to startv3 first so the move always begins from a known local position, then
		// tweens x, y and z to endv3 over time seconds.
		panel.transform.localPosition = startv3;
		Hashtable itparam = new Hashtable();
		itparam.Add ("x",endv3.x);
		itparam.Add ("y",endv3.y);
		itparam.Add ("z",endv3.z);
		itparam.Add ("time",time);
		itparam.Add ("islocal",true);
		
		iTween.MoveTo (panel, itparam);
	}
	
	public static void itweenPanel(GameObject panel, Vector3 startv3,  Vector3 endv3, float time=0.5f,
	                               iTween.EaseType ease = iTween.EaseType.easeInBack)
	{
		// Sets the scale, not the position, to startv3, then tweens local scale x and y to endv3,
		// using easeInBack by default; z keeps startv3.z. Example: start (0.8, 0.8, 1) and end (1,
		// 1, 1) grow the panel by a quarter in half a second.
		panel.transform.localScale = startv3;
		Hashtable itparam = new Hashtable();
		itparam.Add ("x",endv3.x);
		itparam.Add ("y",endv3.y);
		itparam.Add ("time",time);
		itparam.Add ("islocal",true);
		itparam.Add ("easeType",ease);
		iTween.ScaleTo (panel, itparam);
	}
	
	public static void moveGameObject(GameObject panel,  Vector3 endv3, float time=0.5f,
	                                  iTween.EaseType ease = iTween.EaseType.easeInBack)
	{
		Hashtable itparam = new Hashtable();
		itparam.Add ("x",endv3.x);
		itparam.Add ("y",endv3.y);
		itparam.Add ("time",time);
		itparam.Add ("islocal",true);
		itparam.Add ("easeType",ease);
		iTween.MoveTo (panel, itparam);
	}
	
	public static void changebfb(GameObject mc,float bfb,int filltype =0)
	{
		UISprite loading_bar = mc.GetComponent ("UISprite") as UISprite;
		// bfb is written straight to fillAmount as a fraction, so 0.25 shows a quarter of a filled
		// sprite.
		loading_bar.fillAmount = bfb;
		
	}
	
	public static void init_update_ab()
	{
		// Once a bundle is held, later calls do nothing; without VersionControl.have_update_ab
		// nothing is loaded.
		if(assetbundle==null)
		{
			if(VersionControl.have_update_ab)
			{
				assetbundle = AssetBundle.CreateFromFile(VersionControl.filepath+ "/"+ folder_name+"/"+UPDATE_NAME);
			}
		}
	}
	
	public static Texture2D load_png_from_bundle(string url)
	{
		if (assetbundle==null)
		{
			return null;
		}
		
		// Names are built as the full project path: url "icon/a1" looks up
		// "assets/resources/icon/a1.png", then the .jpg variant. Null is returned when neither
		// exists.
		string p_url = "assets/resources/" +url+".png";
		if(assetbundle.Contains(p_url))
		{
			print("+++++++++++++++包含"+p_url);
			Texture2D mytex2D = assetbundle.LoadAsset(p_url) as  Texture2D;   
			return mytex2D;	
		}
		
		string jpg_url = "assets/resources/" +url+".jpg";
		if(assetbundle.Contains(jpg_url))
		{
			print("+++++++++++++++包含"+jpg_url);
			Texture2D mytex2D = assetbundle.LoadAsset(jpg_url) as  Texture2D;   
			return mytex2D;	
		}
		return null;
	}
	/// <summary>
	/// Builds a UITexture under the parent from the bundle texture or, failing that, the Resources
	/// texture at the same path. is_gray takes priority over is_texture_shadow: gray uses the
	/// transparent shader with a black tint, while shadow uses the opaque Unlit/Texture shader.
	/// </summary>
	public static Transform load_icon(GameObject parentGameObject, string pic_url,int _depth=1000, float scale=1.0f
	                                 ,bool is_gray=false,bool is_texture_shadow=false)
	{
		Texture2D map = load_png_from_bundle(pic_url);
		if (map == null)
		{
			map = Resources.Load (pic_url) as Texture2D;
		}
		UITexture texture     = NGUITools.AddWidget<UITexture>(parentGameObject);
		
		if (is_gray)
		{
			texture.material = new Material(Shader.Find("Unlit/Transparent Colored")); 
			texture.color = Color.black;
		}
		else if (is_texture_shadow)
		{
			texture.material = new Material(Shader.Find("Unlit/Texture"));
		}else
		{
			texture.material = new Material(Shader.Find("Unlit/Transparent Colored")); 
		}
		// With no texture, the widget is still created and returned, marked only by the log, and
		// its size and depth are left unset.
		if (map==null) {
			Debug.Log ("没找到这个图片  pic_url=="+pic_url);
		}else {
			
			texture.material.mainTexture = map;
			// Sized by the texture's pixel size times scale: a 64x32 image at scale 0.5 becomes 32
			// by 16.
			texture.transform.localScale = new Vector3(map.width*scale, map.height*scale,0);
			texture.transform.parent = parentGameObject.transform;
			texture.transform.localPosition = new Vector3(0, 0, -1);
			texture.depth = _depth;
		}
		return texture.transform;
	}
	
	/// <summary>
	/// Same lookup as load_icon, but always on the opaque Unlit/Texture shader and at the texture's
	/// native size, with no gray or scale options.
	/// </summary>
	public static Transform load_bg(GameObject parentGameObject, string pic_url,int _depth=1000)
	{
		Texture2D map = load_png_from_bundle(pic_url);
		if (map == null)
		{
			map = Resources.Load (pic_url) as Texture2D;
		}
		UITexture texture     = NGUITools.AddWidget<UITexture>(parentGameObject);
		texture.material = new Material(Shader.Find("Unlit/Texture"));
		if (map==null) {
			Debug.Log ("没找到这个图片  pic_url=="+pic_url);
		}else {
			texture.material.mainTexture = map;
			texture.transform.localScale = new Vector3(map.width, map.height,0);
			texture.transform.parent = parentGameObject.transform;
			texture.transform.localPosition = new Vector3(0, 0, -1);
			texture.depth = _depth;
		}
		return texture.transform;
	}
	
	public static GameObject makeEmptyIcon(Transform _parent,string _name="icon")
	{
		// A new GameObject starts at the world origin, and assigning transform.parent keeps its
		// world position. Its localPosition is therefore zero only when _parent sits at the
		// origin.
		GameObject icon = new GameObject();
		icon.transform.parent = _parent;
		icon.transform.localScale = Vector3.one;
		icon.name=_name;
		return icon;
	}
	
	
	public static GameObject makeEmptyGameObject(Transform _parent,string _name="icon")
	{
		GameObject go = new GameObject();
		go.transform.parent = _parent;
		go.transform.localScale = Vector3.one;
		go.name=_name;
		return go;
	}
	
	//重置屏幕信息
	public static void reset_screen(UIPanel uip)
	{
	}
}
