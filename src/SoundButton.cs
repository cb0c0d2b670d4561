using UnityEngine;

/// <summary>
/// 声音开关: its sprite shows the state, a click flips and saves it.
/// </summary>
public class SoundButton : MonoBehaviour {
	
	public bool soundOff {
		set {
			GetComponent<UISprite>().spriteName = value ? "soundOff" : "soundOn";
		}
	}
	
	void OnClick() {
		LocalDB.soundOff = !LocalDB.soundOff;
		LocalDB.save();
		soundOff = LocalDB.soundOff;
	}
}
