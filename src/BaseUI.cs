using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面基类: show and hide, and the back key for the screen shown last.
/// </summary>
public class BaseUI : MonoBehaviour {
	
	static List<BaseUI> showList = new List<BaseUI>();
	
	/// <summary>
	/// Off for screens kept out of the show list; those get the back key whenever they are shown.
	/// </summary>
	protected bool addShowList = true;
	
	protected virtual bool selfEnabled {
		get {
			return enabled;
		}
		set {
			enabled = value;
		}
	}
	
	public static void ClearShowList() {
		showList.Clear();
	}
	
	public virtual void Show() {
		gameObject.SetActive(true);
		selfEnabled = true;
		if (addShowList) {
			showList.Remove(this);
			showList.Add(this);
		}
	}
	
	public virtual void Hide() {
		gameObject.SetActive(false);
		selfEnabled = false;
		showList.Remove(this);
	}
	
	protected virtual void _OnBackCommand() {
		Hide();
	}
	
	void Update() {
		// The press reaches the screen shown last, and those kept out of the list while shown.
		bool top = !addShowList || showList.Count > 0 && showList[showList.Count - 1] == this;
		if (top && Input.GetKeyDown(KeyCode.Escape)) {
			_OnBackCommand();
		}
	}
}
