using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// 选择赛车: shows the gold; a car's click picks it and loads the game, back as in HelpDlg.
/// </summary>
public class SelectCarDlg : HelpDlg {
	
	public static SelectCarDlg Instance;
	
	void Awake() {
		Instance = this;
	}
	
	public override void Show() {
		base.Show();
		RefreshGold();
	}
	
	public void RefreshGold() {
		transform.FindChild("gold").GetComponent<UILabel>().text = LocalDB.gold.ToString();
	}
	
	/// <summary>
	/// The car buttons are named car0..carN after their index.
	/// </summary>
	void OnCarClick() {
		Facade.Instance.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		LocalDB.selectCar = int.Parse(UICamera.lastHit.collider.gameObject.name.Substring(3));
		LocalDB.save();
		Facade.Instance.SendNotification(Notifications.LOAD_GAME);
	}
}
