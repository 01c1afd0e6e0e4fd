/*
 * Uses the same timed fade-and-destroy as AlertSimple, with a 2-second default delay. Clicking the
 * nested bg/bg child cancels the pending fade and destroys the object at once.
 */
using UnityEngine;

public class IconTips : MonoBehaviour {
    bool initbool = false;
	// Use this for initialization
    void Start()
    {
        if (!initbool)
        {
            Invoke("tween", 2);
        }
        UIEventListener.Get(transform.Find("bg").Find("bg").gameObject).onClick = click_bg;
	}
    public void click_bg(GameObject go)
    {
        CancelInvoke("tween");
        Destroy(gameObject);
    }
    public void init(float time)
    {
        initbool = true;
        Invoke("tween", time);
    }

    void tween()
    {
        TweenColor.Begin(gameObject, 1.0f, new Color(1.0f, 1.0f, 1.0f, 0));
        Invoke("destroy", 1.0f);
    }

    void destroy()
    {
        Destroy(gameObject);
    }
}
