/*
 * Slides a modal dialog down over a parent object and routes its button clicks by name. ShowOn
 * disables every BoxCollider on and under the parent so the parent's buttons ignore clicks. The
 * slide-up Hide ends in RemoveSelf, which re-enables those colliders and forgets the parent.
 * Subclasses override OnConfirm and OnCancel, or OnBtnClick for extra buttons.
 */
using UnityEngine;

/// <summary>
/// 确定、取消弹出对话框
/// </summary>
public class ConfirmDlg : BasePopupUI {
	
	private GameObject parent;
	public virtual void ShowOn(GameObject parent) {
		base.Show();
		this.parent = parent;
		SetParentBtnEnabled(false);
		
		transform.localPosition = new Vector3(0, 1200, -1);
		Go.to(transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0, 0, -1)).setEaseType(GoEaseType.BackOut));
	}
	
	public override void Hide() {
		Go.to(transform, 0.2f, new GoTweenConfig()
				.localPosition(new Vector3(0, 1200, -1))
				.onComplete(c => RemoveSelf()));
	}
	
	public virtual void OnBtnClick() {
		IceEngine.Patterns.Facade.Instance.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		
		// Dispatches on the name of the collider the UI camera hit last; any other name does
		// nothing.
		switch (UICamera.lastHit.collider.gameObject.name) {
		case "confirmBtn":
			OnConfirm();
			break;
		case "cancelBtn":
			OnCancel();
			break;
		}
	}
	
	private void SetParentBtnEnabled(bool value) {
		if (parent == null) {
			return;
		}
		foreach (BoxCollider collider in parent.GetComponentsInChildren<BoxCollider>()) {
			collider.enabled = value;
		}
	}
	
	public override void RemoveSelf () {
		base.RemoveSelf();
		SetParentBtnEnabled(true);
		parent = null;
	}
	
	protected virtual void OnConfirm() {
	}
	
	protected virtual void OnCancel() {
		Hide();
	}
	
}
