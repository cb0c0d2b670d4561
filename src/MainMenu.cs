/*
 * Main menu screen. Start loads local data, registers the UI mediator, removes the free-coin
 * button when no free coins are offered, caches the four menu buttons and shows the menu. Show
 * slides the buttons in and refreshes the banner ad. Clicks are dispatched by button name to
 * notifications that open other screens. Free-coin rewards arrive through a static event that adds
 * the gold, saves it and updates the gold label of the car selection dialog.
 */
using UnityEngine;
using IceEngine.Patterns;
using System.Collections.Generic;

/// <summary>
/// 主菜单
/// </summary>
public class MainMenu : BaseUI {
	
	string[] btnNames = new string[] { "play", "help", "more", "rank"};
	
	List<Transform> btns;
	private Transform wheel;
	private Vector3 rotate = new Vector3(0, 0, -30);
	
	void Awake() {
		IvyFacade.Instance.Init();
	}
	
	void FixedUpdate() {
		if (wheel != null) {
			wheel.localEulerAngles += rotate;
		}
	}
	
	void GetFreeCoin(int gold) {
		// Zero or negative rewards are ignored.
		if (gold > 0) {
			LocalDB.gold += gold;
			LocalDB.save();
			IvyFacade.Instance.Toast("You have got $" + gold + ".");
			// The label is found by path from this menu's parent, so the sibling SelectCarDlg must
			// keep a child named gold.
			transform.parent.Find("SelectCarDlg/gold").GetComponent<UILabel>().text = LocalDB.gold.ToString();
		}
	}
	
	void Start() {
		LocalDB.Init();
		BaseUI.ClearShowList();
		
		if (IvyFacade.Instance.HasFreeCoin()) {
			// Removing before adding keeps one handler; OnDestroy drops it when the level is left.
			FacadeListener.GetFreeGoldSuccessEvent -= GetFreeCoin;
			FacadeListener.GetFreeGoldSuccessEvent += GetFreeCoin;
		}
		
		Facade.Instance.RegisterMediator(new UIMediator());
		
		Application.targetFrameRate = 60;
		
		if (!IvyFacade.Instance.HasFreeCoin()) {
			Transform freeTrans = transform.FindChild("free");
			if (freeTrans != null) {
				Destroy(freeTrans.gameObject);
			}
		}
		if (btns == null) {
			Transform trans = transform;
			btns = new List<Transform>();
			foreach (string name in btnNames) {
				btns.Add(trans.FindChild(name));
			}
		}
		Show();
	}
	
	void OnDestroy() {
		FacadeListener.GetFreeGoldSuccessEvent -= GetFreeCoin;
	}
	
	protected override void _OnBackCommand() {
		Facade.Instance.SendNotification(Notifications.SHOW_EXIT);
	}
	
	public void ShowBanner() {
		IvyFacade.Instance.HideAd(AD_MODE.BANNER);
		// The banner is hidden at once and shown again at the main position when a 2-second timer
		// fires.
		IceTimer.Start(2f, 1, null, () => {
			IvyFacade.Instance.ShowAd(AD_MODE.BANNER, AD_POS.MAIN);
		});
	}
	
	public override void Show() {
		base.Show();
		showBtns();
		ShowBanner();
	}
	void OnClick() {
		IceEngine.Interfaces.IFacade facade = Facade.Instance;
		facade.SendNotification(Notifications.PLAY_SOUND, Global.AU_MAIN.click);
		GameObject obj = UICamera.lastHit.collider.gameObject;
		switch (obj.name) {
		case "play":
			facade.SendNotification(Notifications.SHOW_SELECT_CAR);
			ShowBanner();
			Hide();
			break;
		case "help":
			facade.SendNotification(Notifications.SHOW_HELP);
			IvyFacade.Instance.HideAd(AD_MODE.BANNER);
			Hide();
			break;
		case "more":
			IvyFacade.Instance.ShowMoreGame(true);
			break;
		case "rank":
			facade.SendNotification(Notifications.SHOW_RANK);
			IvyFacade.Instance.HideAd(AD_MODE.BANNER);
			Hide();
			break;
		case "rate":
			facade.SendNotification(Notifications.SHOW_RATE, gameObject);
			break;
		}
	}
	
	private void showBtns() {
		Vector3 pos = Vector3.zero;
		int i = 0;
		foreach (Transform trans in btns) {
			pos = trans.position;
			// Even-indexed buttons start at x 1500 and odd ones at x -1500, so play and more enter
			// from one side and help and rank from the other, all ending at x 0.
			if (i % 2 == 0) {
				pos.x = 1500;
			} else {
				pos.x = -1500;
			}
			trans.position = pos;
			pos.x = 0;
			Go.to(trans, 0.5f, new GoTweenConfig().position(pos).setEaseType(GoEaseType.CubicIn));
			i++;
		}
	}
	
}
