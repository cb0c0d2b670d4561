/*
 * Loading screen that starts an asynchronous level load and shows its progress as a whole
 * percentage.
 */
using UnityEngine;
using IceEngine.Core;
using IceEngine.Utils;

public class Loading : BasePopupUI {
	
	const string MAX_PROGRESS = "100%";
	
	UILabel num;
	
	void Awake() {
		// Update stays off until Load has found the Num label, since Update writes to it.
		enabled = false;
		addShowList = false;
	}
	
	public void Load(string level) {
		Show();
		
		IceEngineCore.InitBehaviour(this);
		num = transform.FindChild("Num").GetComponent<UILabel>();
		enabled = true;
		AsyncUtil.AsyncLoadLevel(level);
	}
	
	void Update() {
		num.text = string.Format("{0}%", (int)(AsyncUtil.async.progress * 100f));
	}
	
}
