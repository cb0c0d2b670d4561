using UnityEngine;
using IceEngine.Interfaces;

/// <summary>
/// 菜单场景的中介: joins the Menu level's notifications to its screens, found by name under its
/// UI Root.
/// </summary>
public class UIMediator : IMediator {
	
	protected Transform root = GameObject.Find("UI Root").transform;
	
	protected T Get<T>(string path) where T : Component {
		return root.Find(path).GetComponent<T>();
	}
	
	public virtual void OnRegister() {
	}
	
	/// <summary>
	/// Plays the named sound unless the sound is switched off.
	/// </summary>
	protected void PlaySound(object name) {
		if (!LocalDB.soundOff) {
			AudioSource.PlayClipAtPoint((AudioClip)Resources.Load((string)name), Vector3.zero);
		}
	}
	
	public virtual void HandleNotification(int name, object body) {
		switch (name) {
		case Notifications.PLAY_SOUND:
			PlaySound(body);
			break;
		case Notifications.SHOW_MAIN:
			Get<MainMenu>("MainMenu").Show();
			break;
		case Notifications.SHOW_HELP:
			Get<HelpDlg>("HelpDlg").Show();
			break;
		case Notifications.SHOW_RANK:
			Get<RankDlg>("RankDlg").Show();
			break;
		case Notifications.SHOW_SELECT_CAR:
			Get<SelectCarDlg>("SelectCarDlg").Show();
			break;
		case Notifications.SHOW_EXIT:
			Get<QuitDlg>("QuitDlg").ShowOn(root.Find("MainMenu").gameObject);
			break;
		case Notifications.SHOW_RATE:
			Get<QuitDlg>("QuitDlg").ShowOn((GameObject)body);
			break;
		case Notifications.SHOW_NOT_ENOUGH_GOLD:
			Get<NotEnoughGoldDlg>("NotEnoughGoldDlg").ShowOn(root.Find("SelectCarDlg").gameObject);
			break;
		case Notifications.LOAD_GAME:
			Get<Loading>("Loading").Load("Game");
			break;
		}
	}
}
