// Stand-in for NGUI (the UI plug-in), global namespace as NGUI has it: UIEventListener, NGUITools and the widgets
// (UIWidget, UILabel, UISprite, UITexture), UIPanel, UIScrollView, UIDragScrollView, UISpriteAnimation, UIAtlas.
// Widgets keep their state (text, sprite, colour, depth ...) and draw nothing. Input reaches them through Engine.click/press/drag (NGUIInput.cs).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject obj);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public VoidDelegate onDragOver;
	public ObjectDelegate onDrop;

	// NGUI's UICamera sends these messages to the object; the listener hands them to its delegates
	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragOver(GameObject dragged) { if (onDragOver != null) onDragOver(gameObject); }
	void OnDrop(GameObject dragged) { if (onDrop != null) onDrop(gameObject, dragged); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = (UIEventListener)go.find_component(typeof(UIEventListener));
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	// NGUI's compatibility mode: activating an object whose children are all inactive activates them too
	public static void SetActive(GameObject go, bool state)
	{
		if (!go) return;
		if (state) activate(go.transform);
		else go.SetActive(false);
	}

	static void activate(Transform t)
	{
		t.gameObject.SetActive(true);
		foreach (Transform c in t) if (c.gameObject.activeSelf) return;
		foreach (Transform c in t) activate(c);
	}

	// a new child named after the widget type ("UITexture" -> "Texture"), drawn above the widgets already there
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true)) depth = Mathf.Max(depth, w.depth);
		string name = typeof(T).Name;
		GameObject child = new GameObject(name.StartsWith("UI") ? name.Substring(2) : name);
		child.layer = go.layer;
		child.transform.SetParent(go.transform, false);
		T widget = child.AddComponent<T>();
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth + 1;
		return widget;
	}
}

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	public virtual void MakePixelPerfect() { }
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Material material;
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{
	float panel_alpha = 1f;
	public int depth;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public override float alpha { get { return panel_alpha; } set { panel_alpha = value; } }
	// NGUI 2's name for the clip region, kept by NGUI 3
	public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public Movement movement = Movement.Horizontal;
	// nothing springs back here: the content stays where it was laid out or dragged to
	public void ResetPosition() { }

	// NGUI's MoveRelative: the panel's content moves by the drag along its movement, its clip window the other way
	public void Drag(Vector2 delta)
	{
		Vector3 d = new Vector3(movement == Movement.Vertical ? 0 : delta.x, movement == Movement.Horizontal ? 0 : delta.y, 0);
		transform.localPosition += d;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(d.x, d.y);
	}
}

// a drag on the object scrolls its scroll view
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
	void OnDrag(Vector2 delta) { if (scrollView) scrollView.Drag(delta); }
}

// Plays the atlas frames namePrefix..; the atlas is a placeholder, so an animation has `frames` frames (default 8).
// Not looping unless set: the game's effects wait for !isPlaying (or the last frame) to remove themselves.
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	public int framesPerSecond = 30;
	public bool loop;
	public int frames = 8;
	public int currentframe;
	bool playing = true;
	float elapsed;

	public bool isPlaying { get { return playing && enabled; } }

	public void Reset()
	{
		playing = true;
		elapsed = 0;
		currentframe = 0;
	}

	void Update()
	{
		if (!playing || frames <= 0 || framesPerSecond <= 0) return;
		elapsed += Time.deltaTime;
		int f = (int)(elapsed * framesPerSecond + 1e-4f);
		if (f < frames) currentframe = f;
		else if (loop) currentframe = f % frames;
		else { currentframe = frames - 1; playing = false; }
	}
}
