// Stand-in for 2D Toolkit (tk2d): camera, sprites, text meshes, fonts and buttons, written from
// the game's calls, not tk2d's code. Nothing is drawn: a sprite is a placeholder size, a text
// mesh shows the text last committed, and a button is pressed by the host.
using UnityEngine;

public class tk2dCamera : MonoBehaviour {
	public Vector2 TargetResolution;
	public Vector2 NativeResolution;
}

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
	/// <summary>
	/// The placeholder art's size, given by the host.
	/// </summary>
	public Vector3 placeholderSize;

	public Bounds GetBounds() {
		return new Bounds(placeholderSize);
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dFontData : Object {
	public tk2dFontData(string name) {
		this.name = name;
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public tk2dFontData font;
	public Vector3 scale = Vector3.one;
	[SerializeField]
	private string shown = "";

	/// <summary>
	/// What the mesh shows: the text as of the last Commit.
	/// </summary>
	public string Shown {
		get { return shown; }
	}

	public void Commit() {
		shown = text;
	}
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	/// <summary>
	/// The host's press: down event, up event, then the message to the target (or to
	/// the button's own object).
	/// </summary>
	public void Press() {
		if (ButtonDownEvent != null) {
			ButtonDownEvent(this);
		}
		if (ButtonUpEvent != null) {
			ButtonUpEvent(this);
		}
		if (messageName != "") {
			(targetObject != null ? targetObject : gameObject).SendMessage(messageName);
		}
	}
}
