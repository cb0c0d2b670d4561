/*
 * Pause dialog whose buttons slide in from the left, staggered, and slide back out before the
 * dialog and its sibling Background are deactivated. Show sets the global pause flag and records
 * each button's resting position on its first call. Hide must therefore follow a Show, and the
 * buttons must be at rest on that first Show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using IceEngine.Patterns;

/// <summary>
/// 暂停时弹出对话框
/// </summary>
public class PauseDlg : BasePopupUI {

	public List<Transform> btns;
	List<Vector3> originPositions;
	
	void Awake() {
		enabled = false;
		addShowList = false;
	}
    protected override bool selfEnabled
    {
        get
        {
            // The enabled state follows whether the GameObject is active.
            return gameObject.active;
        }
        set
        {
            base.selfEnabled = value;
        }
    }
	public override void Show() {
		Global.m_gamePause = true;
		if (originPositions == null) {
			originPositions = new List<Vector3>();
			foreach (Transform trans in btns) {
				originPositions.Add(trans.position);
			}
		}
		int i = 0;
		Go.killAllTweensWithTarget(transform);
		foreach (Transform trans in btns) {
			Vector3 pos = originPositions[i];
			// Button i starts 1000 + 500i units to the left and takes 0.3 + 0.1i seconds, so the
			// third button starts 2000 left and takes 0.5 seconds.
			pos.x -= 1000 + 500 * i;
			trans.position = pos;
			Go.to(trans, 0.3f + 0.1f * i, new GoTweenConfig().position(originPositions[i]));
			i++;
		}
		base.Show();
		transform.FindChild("SoundBtn").GetComponent<SoundButton>().soundOff = LocalDB.soundOff;
	}
	
	public override void Hide() {
		// Unity cannot start a coroutine on an inactive object, so hiding an already hidden dialog
		// does nothing.
		if (gameObject.active) {
			StartCoroutine(_Hide());
		}
	}
	
	protected override void _OnBackCommand() {
	}
	
	IEnumerator _Hide() {
		int i = 0;
		foreach (Transform trans in btns) {
			Vector3 pos = originPositions[i];
			pos.x -= 1000f;
			// Buttons leave 0.1 seconds apart; only the last one's tween deactivates the dialog.
			if (i == btns.Count - 1) {
				Go.to(trans, 0.2f, new GoTweenConfig().position(pos).onComplete(c => {
					gameObject.SetActive(false);
					transform.parent.FindChild("Background").gameObject.SetActive(false);
				}));
			} else {
				Go.to(trans, 0.2f, new GoTweenConfig().position(pos));
			}
			yield return new WaitForSeconds(0.1f);
			i++;
		}
	}
	
	void OnClick() {
		IceEngine.Interfaces.IFacade facade = Facade.Instance;
		facade.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		GameObject obj = UICamera.lastHit.collider.gameObject;
		switch (obj.name) {
		case "Continue":
			Hide();
			facade.SendNotification(Notifications.RESUME_GAME);
			break;
		case "Menu":
			transform.parent.gameObject.SetActiveRecursively(false);
			facade.SendNotification(Notifications.SHOW_MAIN);
			break;
		case "Restart":
			Hide();
			facade.SendNotification(Notifications.RESTART_GAME);
			break;
		}
	}
}
