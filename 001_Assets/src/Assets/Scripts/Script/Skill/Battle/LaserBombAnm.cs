/*
 * Plays a laser-bomb effect: after an optional delay the object stretches along x to the given
 * distance while a child fades in, then its height collapses to zero and it destroys itself. Each
 * step starts the next through a callback named by string.
 */
using UnityEngine;

public class LaserBombAnm : MonoBehaviour {
    private GameObject xiao_bg;
    private int dis;

    public LaserBombAnm() {
    }

    public void init(int _dis, float time) {
        this.dis = _dis;
        this.xiao_bg = base.transform.Find("xiao_bg").gameObject;
        // Starts the child fully transparent so the 0.1-second tween in start_laser can fade it
        // in.
        UIUtil.changeColor(this.xiao_bg, new Color(1f, 1f, 1f, 0f));
        if (time > 0f) {
            // Invoke finds the method by name, so renaming start_laser breaks only the delayed
            // path.
            base.Invoke("start_laser", time);
        } else {
            this.start_laser();
        }
    }

    public void start_laser() {
        iTween.ScaleTo(base.gameObject, iTween.Hash("x", this.dis, "time", 0.1f, "oncomplete", "big", "oncompletetarget", base.gameObject));
        TweenColor.Begin(this.xiao_bg, 0.1f, new Color(1f, 1f, 1f, 1f));
    }

    public void big() {
        iTween.ScaleTo(base.gameObject, iTween.Hash("time", 0.3f, "y", 0, "easetype", iTween.EaseType.easeInBounce, "oncomplete", "destroy", "oncompletetarget", base.gameObject));
    }

    public void destroy() {
        Object.Destroy(base.gameObject);
    }
}
