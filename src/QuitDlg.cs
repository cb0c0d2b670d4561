/*
 * Quit dialog: confirm closes it and opens the vote page when voting is on, exitBtn hides ads and
 * quits, and moreBtn opens the more-games page.
 */
using UnityEngine;

/// <summary>
/// 退出弹出对话框
/// </summary>
public class QuitDlg : ConfirmDlg {

	protected override void OnConfirm () {
		Hide();
		
		if (IvyConf.voteOn) {
			Application.OpenURL(IvyConf.voteUrl);
		}
	}
	
	protected void OnExit() {
		IvyFacade.Instance.HideAd(AD_MODE.BANNER);
		IvyFacade.Instance.HideAd(AD_MODE.INTER);
		Application.Quit();
	}
	
	public override void OnBtnClick() {
		IceEngine.Patterns.Facade.Instance.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		
		// Repeats the base buttons and adds the exit and more-games buttons.
		switch (UICamera.lastHit.collider.gameObject.name) {
		case "confirmBtn":
			OnConfirm();
			break;
		case "cancelBtn":
			OnCancel();
			break;
		case "exitBtn":
			OnExit();
			break;
		case "moreBtn":
			IvyFacade.Instance.ShowMoreGame(true);
			break;
		}
	}


}
