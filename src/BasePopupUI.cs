using UnityEngine;

/// <summary>
/// 弹出界面基类: a screen that sits over the behaviour of the object it is under.
/// </summary>
public class BasePopupUI : BaseUI {
	
	/// <summary>
	/// The sibling "Background" object, or null.
	/// </summary>
	protected GameObject background {
		get {
			Transform bg = transform.parent.FindChild("Background");
			return bg ? bg.gameObject : null;
		}
	}
	
	/// <summary>
	/// The enabled flag of the behaviour on the object the popup sits under.
	/// </summary>
	protected bool parentEnabled {
		get {
			MonoBehaviour b = transform.parent.GetComponent<MonoBehaviour>();
			return b == null || b.enabled;
		}
		set {
			MonoBehaviour b = transform.parent.GetComponent<MonoBehaviour>();
			if (b != null) {
				b.enabled = value;
			}
		}
	}
	
	public override void Show() {
		parentEnabled = false;
		transform.parent.gameObject.SetActive(true);
		if (background) {
			background.SetActive(true);
		}
		base.Show();
	}
	
	public override void Hide() {
		RemoveSelf();
	}
	
	/// <summary>
	/// Hides at once and gives the parent back its input.
	/// </summary>
	public virtual void RemoveSelf() {
		base.Hide();
		parentEnabled = true;
	}
}
