// Stand-in for NGUI's tweens (UITweener, TweenColor, TweenPosition, TweenAlpha): Begin(go, duration, value) moves the
// value from where it is to the given one over the duration on the frame clock, then the tween disables itself
// and calls onFinished, as NGUI does.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);
	public OnFinished onFinished;
	public float duration = 1f;
	float factor;

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		sample(factor);
		if (factor < 1f) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
	}

	protected abstract void sample(float f);

	protected static T begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = (T)go.find_component(typeof(T));
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.factor = 0;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	protected void finish_now()
	{
		if (duration > 0) return;
		sample(1f);
		enabled = false;
	}

	// the widget (or panel, for alpha) a colour/alpha tween drives: the object's own, else the first one below it
	protected T target<T>() where T : Component
	{
		Component c = gameObject.find_component(typeof(T));
		return c != null ? (T)c : GetComponentInChildren<T>();
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	Color own = Color.white;

	public Color value
	{
		get { UIWidget w = target<UIWidget>(); return w != null ? w.color : own; }
		set { UIWidget w = target<UIWidget>(); if (w != null) w.color = value; own = value; }
	}

	protected override void sample(float f) { value = Color.Lerp(from, to, f); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = begin<TweenColor>(go, duration);
		comp.from = comp.value;
		comp.to = color;
		comp.finish_now();
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	float own = 1f;

	public float value
	{
		get { UIRect r = target<UIRect>(); return r != null ? r.alpha : own; }
		set { UIRect r = target<UIRect>(); if (r != null) r.alpha = value; own = value; }
	}

	protected override void sample(float f) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		comp.finish_now();
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void sample(float f) { value = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		comp.finish_now();
		return comp;
	}
}
