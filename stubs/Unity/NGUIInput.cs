// Stand-in for NGUI's input (UICamera's touches, UIInput's typing): the host's way to click, press, drag and type,
// delivered as NGUI delivers them: messages OnPress(bool)/OnClick/OnDrag(Vector2)/OnDragOver(GameObject)/OnDrop(GameObject)
// to every script on the object (private methods too), which reach the UIEventListener delegates as well.
namespace UnityEngine
{
	public static partial class Engine
	{
		// a tap: press, release, click on the same object
		public static void click(GameObject go)
		{
			if (!touchable(go, "click")) return;
			send(go, "OnPress", true);
			send(go, "OnPress", false);
			send(go, "OnClick", null);
		}

		public static void press(GameObject go, bool down)
		{
			if (touchable(go, "press")) send(go, "OnPress", down);
		}

		// press on the first, move over each next (OnDrag to the pressed one with the move, OnDragOver to the one
		// under the touch), release the pressed one, OnDrop on the last; the move is the world position difference
		public static void drag(params GameObject[] path)
		{
			if (path.Length == 0 || !touchable(path[0], "drag")) return;
			GameObject pressed = path[0];
			send(pressed, "OnPress", true);
			for (int i = 1; i < path.Length; i++)
			{
				Vector3 d = path[i].transform.position - path[i - 1].transform.position;
				send(pressed, "OnDrag", new Vector2(d.x, d.y));
				send(path[i], "OnDragOver", pressed);
			}
			send(pressed, "OnPress", false);
			GameObject last = path[path.Length - 1];
			if (last != pressed) send(last, "OnDrop", pressed);
		}

		// what an NGUI input writes into its label: the child "Label" (NGUI's layout) or the object's own UILabel
		public static void type(GameObject input, string text)
		{
			Transform label = null;
			foreach (Transform c in input.transform)
				if (string.Equals(c.name, "Label", System.StringComparison.OrdinalIgnoreCase)) { label = c; break; }
			if (label == null && input.find_component(typeof(UILabel)) == null) label = input.transform.Find("Label");
			GameObject go = label != null ? label.gameObject : input;
			UILabel l = (UILabel)go.find_component(typeof(UILabel));
			if (l == null) l = go.AddComponent<UILabel>();
			l.text = text;
		}

		static bool touchable(GameObject go, string what)
		{
			if (go && go.activeInHierarchy) return true;
			Debug.LogWarning(what + ": " + (go ? go.name + " is not active" : "no object") + ", nothing happens");
			return false;
		}

		static void send(GameObject go, string message, object value)
		{
			if (go) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
