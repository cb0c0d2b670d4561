// Stand-in for NGUI, the UI library, which can't be had here: the widgets' state that the game
// reads and writes (each shows it on the text screen), the last hit and the button message.
using UnityEngine;

public class UILabel : Component {
	public string text = "";
	public override string ToString() { return " \"" + text.Replace("\n", "\\n") + "\""; }
}

public class UISprite : Component {
	public string spriteName;
	public int width, height;
	public float alpha { get; set; } = 1f;
	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Back to the sprite's own size, scale 1.</summary>
	public void MakePixelPerfect() { transform.localScale = Vector3.one; }

	public override string ToString() { return (spriteName == null ? "" : " " + spriteName) + " width " + width; }
}

public class UISlider : Component {
	public float sliderValue;
	public override string ToString() { return " value " + sliderValue.ToString("0.00"); }
}

public class UIInput : Component {
	public string text = "";
	public override string ToString() { return " [" + text + "]"; }
}

public class UICamera : Component {
	public static RaycastHit lastHit;
}

/// <summary>Forwards a click on its object to the target's method.</summary>
public class UIButtonMessage : Component {
	public GameObject target;
	public string functionName = "OnClick";
	void OnClick() { target.SendMessage(functionName); }
}
