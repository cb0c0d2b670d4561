/*
 * Game-over dialog built on the pause dialog: it slides a results panel in, then runs the pause
 * dialog's Show to bring in the buttons. The panel holds a high-score view filled from GameUI and
 * a name-entry view for submitting the score. To reveal the entry view, the panel slides left by
 * its own collider width, and it slides back to close it. A box graphic pulses while the
 * background is active. The back command closes the entry view before it returns to the menu.
 */
using UnityEngine;
using IceEngine.Patterns;

public class OverDlg : PauseDlg {
	
	private HighScore high;
	private SubmitScore submit;
	
	private Transform panel;
	private float panelWidth;
	
	private Transform Box;
	
	public override void Show() {
		IvyFacade.Instance.ShowAd(AD_MODE.INTER, AD_POS.OVER);
		
		background.active = true;
		
		// Children are looked up only on the first Show and reused afterwards.
		if (panel == null) {
			panel = transform.Find("Panel");
			high = new HighScore(panel.Find("HighScore"));
			submit = new SubmitScore(panel.Find("SubmitScore"));
			Box = panel.Find("Box");
		}
		// Restart turns the whole layer off, buttons included; HideSubmit closes the entry again.
		gameObject.SetActiveRecursively(true);
		
		if (panelWidth <= 0) {
			panelWidth = panel.GetComponent<BoxCollider>().size.x;
		}
		HideSubmit();
		high.active = true;
		
		panel.position = new Vector3(0, 1400, 0);
		Go.to(panel, 0.3f, new GoTweenConfig().position(Vector3.zero).setEaseType(GoEaseType.BackOut).onComplete(c => {
			// base.Show waits for the panel to land, so the pause flag and the button slide-in
			// come after it.
			base.Show();
		}));
		
		ShowBoxAnim();
	}
	
	public override void Hide() {
		// Stopping the box tweens ends the pulse loop before the panel leaves.
		Go.killAllTweensWithTarget(Box);
		Go.to(panel, 0.3f, new GoTweenConfig().position(new Vector3(0, 1400, 0)));
		base.Hide();
	}
	
	public void ShowBoxAnim() {
		Box.gameObject.active = true;
		// Box alternates between y scale 90 and 110 in 0.3-second steps. It restarts itself each
		// cycle while the background is active and hides itself once it is not.
		Box.scaleTo(0.3f, new Vector3(100, 90, 1f), false).setOnCompleteHandler(c => {
			if (background.active) {
				Box.scaleTo(0.3f, new Vector3(100, 110, 0f), false).setOnCompleteHandler(cc => {
					ShowBoxAnim();
				});
			} else {
				Box.gameObject.active = false;
			}
		});
	}
	
	protected override void _OnBackCommand() {
		if (submit.active) {
			HideSubmit();
		} else {
			Facade.Instance.SendNotification(Notifications.SHOW_MAIN);
		}
	}
	
	public bool isShow() {
		return !(gameObject && gameObject.active);
	}
	
	void OnClick() {
		IceEngine.Interfaces.IFacade facade = Facade.Instance;
		facade.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		GameObject obj = UICamera.lastHit.collider.gameObject;
		switch (obj.name) {
		case "Menu":
			Hide();
			facade.SendNotification(Notifications.SHOW_MAIN);
			break;
		case "Restart":
			transform.parent.gameObject.SetActiveRecursively(false);
			facade.SendNotification(Notifications.RESTART_GAME);
			break;
		case "Submit":
			ShowSubmit();
			break;
		case "Yes":
			Commit();
			break;
		case "No":
			HideSubmit();
			break;
		case "Box":
			IvyFacade.Instance.ShowAd(AD_MODE.INTER, AD_POS.OVER_BOX);
			break;
		}
	}
	
	private void OnStartEnter() {
		submit.ClearEnterField();
	}
	
	private void ShowSubmit() {
		submit.active = true;
		Go.to(panel, 0.3f, new GoTweenConfig().position(new Vector3(-panelWidth, 0, 0)));
	}
	
	private void HideSubmit() {
		// The entry view is deactivated only after the panel has finished sliding back.
		Go.to(panel, 0.3f, new GoTweenConfig().position(Vector3.zero)).setOnCompleteHandler(c => {
			submit.active = false;
		});
	}
	
	private void Commit() {
		HideSubmit();
		string name = submit.name;
		// The placeholder text, an empty field or null all store the score under Player1.
		LocalDB.addScore(name == "ENTER NAME" || name == string.Empty || name == null ? "Player1" : name, GameUI.instance.score);
	}
}

internal class HighScore {
	public Transform trans;
	
	public HighScore(Transform trans) {
		this.trans = trans;
	}
	
	public virtual bool active {
		get{
			return trans.gameObject.active;
		}
		set{
			// Activating fills the labels with the current distance, score and time text from
			// GameUI and the gold from LocalDB.
			trans.gameObject.SetActiveRecursively(value);
			if (value) {
				GameUI ui = GameUI.instance;
				trans.FindChild("Distance").GetComponent<UILabel>().text = ui.distance.ToString();
				trans.FindChild("Score").GetComponent<UILabel>().text = ui.score.ToString();
				trans.FindChild("Time").GetComponent<UILabel>().text = ui.timeStr;
				trans.FindChild("Gold").GetComponent<UILabel>().text = LocalDB.gold.ToString();
			}
		}
	}
	
	public Vector3 position {
		set {
			trans.position = value;
		}
		get {
			return trans.position;
		}
	}
}

internal class SubmitScore : HighScore{
	
	public SubmitScore(Transform trans) : base(trans) {
	}
	
	public override bool active {
		set{
			trans.gameObject.SetActiveRecursively(value);
			if (value) {
				trans.FindChild("Score").GetComponent<UILabel>().text = GameUI.instance.score.ToString();
				// Sets the placeholder text that Commit treats as no name.
				trans.FindChild("EnterName").GetComponent<UIInput>().text = "ENTER NAME";
			}
		}
	}
	
	public void ClearEnterField() {
		trans.FindChild("EnterName").GetComponent<UIInput>().text = string.Empty;
	}
	
	public string name {
		get{
			return trans.FindChild("EnterName").GetComponent<UIInput>().text;
		}
	}
	
}
