/*
 * Help screen that returns to the main menu by sending SHOW_MAIN, either from its back button or
 * from the back command.
 */
using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// 游戏帮助界面
/// </summary>
public class HelpDlg : BaseUI {
		
	void OnClick() {
		IceEngine.Interfaces.IFacade facade = Facade.Instance;
		facade.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		GameObject obj = UICamera.lastHit.collider.gameObject;
		if (obj.name.Equals("backBtn")) {
			facade.SendNotification(Notifications.SHOW_MAIN);
			Hide();
		}
	}
	
	protected override void _OnBackCommand() {
		base._OnBackCommand();
		Facade.Instance.SendNotification(Notifications.SHOW_MAIN);
	}
}
