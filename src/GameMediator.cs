/// <summary>
/// 游戏场景的中介: joins the Game level's notifications to its screens and to GameUI.
/// </summary>
public class GameMediator : UIMediator {
	
	/// <summary>
	/// The level starts with the countdown.
	/// </summary>
	public override void OnRegister() {
		HandleNotification(Notifications.SHOW_COUNTDOWN, null);
	}
	
	public override void HandleNotification(int name, object body) {
		switch (name) {
		case Notifications.PLAY_SOUND:
			PlaySound(body);
			break;
		case Notifications.RESTART_GAME:
			GameUI.instance.Reset();
			goto case Notifications.SHOW_COUNTDOWN;
		case Notifications.SHOW_COUNTDOWN:
			// The touch that starts the countdown is taken only while the game is not paused.
			Global.m_gamePause = false;
			Get<CountDownShow>("GameUI/CountDownShow").Show();
			break;
		case Notifications.START_GAME:
			Global.m_gamePause = false;
			GameUI.instance.StartGame();
			break;
		case Notifications.PAUSE_GAME:
			Get<PauseDlg>("PauseLayer/PauseDlg").Show();
			break;
		case Notifications.RESUME_GAME:
			Global.m_gamePause = false;
			Get<PauseDlg>("PauseLayer/PauseDlg").Hide();
			break;
		case Notifications.GAME_OVER:
			// The HUD takes no pause key behind the over dialog; the next countdown gives it back.
			GameUI.instance.enabled = false;
			Get<OverDlg>("OverLayer/OverDlg").Show();
			break;
		case Notifications.SHOW_MAIN:
			Get<Loading>("Loading").Load("Menu");
			break;
		}
	}
}
