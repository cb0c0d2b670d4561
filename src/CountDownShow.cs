/*
 * Shows a tap-to-start hint, then plays a countdown of the sprites in nums before the game starts.
 * Show slides the hint in and enables Update only when that tween ends. The first click while not
 * paused slides the hint away, and the end of that slide sets startCountDown. Update then calls
 * ShowNum, which clears the flag so each number drops and fades alone; the end of the fade sets
 * the flag again for the next number. After the last number, Hide sends START_GAME.
 */
using UnityEngine;
using System.Collections.Generic;
using IceEngine.Patterns;

/// <summary>
/// 开始游戏时点击屏幕出现倒计数
/// </summary>
public class CountDownShow : BasePopupUI {

	/// <summary>
	/// 按任意键，隐藏提示
	/// </summary>
	private bool isTouchToGo = false;
	private bool startCountDown;
	private int idxNum;
	public List<GameObject> nums;
	
	private Transform hint;
	
	public override void Show() {
		base.Show();
		this.enabled = false;
		
		hint = transform.FindChild("Hint");
		hint.position = new Vector3(1000, 0, 0);
		Go.to(hint, 0.4f,
			new GoTweenConfig()
				.position(new Vector3(-70, 0, 0))
				.setEaseType(GoEaseType.BackOut)
				.onComplete(c => {
					this.enabled = true;
					Vector3 pos = hint.position;
					pos.z--;
					hint.position = pos;
				}));
		
		foreach (GameObject num in nums) {
			num.SetActiveRecursively(false);
		}
	}
	
	public override void Hide() {
		isTouchToGo = false;
		base.Hide();
		Facade.Instance.SendNotification(Notifications.START_GAME);
	}
	
	void Update() {
		if (!parentEnabled) {
			parentEnabled = true;
		}
		if (!Global.m_gamePause && !isTouchToGo && Input.GetMouseButtonDown(0)) {
			StartCountDown();
			// idxNum is reset right after StartCountDown, but the countdown waits for the hint
			// tween, so it always begins at nums[0].
			idxNum = 0;
		} else if (!Global.m_gamePause && startCountDown) {
			ShowNum();
		}
	}
	
	private void StartCountDown() {
		isTouchToGo = true;
		Go.to(hint, 0.3f, new GoTweenConfig().position(new Vector3(-2000, 0, 0)).setEaseType(GoEaseType.BackIn).onComplete(c=> {
			startCountDown = true;
		}));
	}
	
	private void ShowNum() {
		startCountDown = false;
		GameObject num = nums[idxNum];
		num.SetActiveRecursively(true);
			
		Transform trans = num.transform;
		trans.position = new Vector3(0, 1000, 0);
		UISprite sp = trans.GetComponent<UISprite>();
		// Each number ends faded to alpha 0, so alpha is restored before it is shown again.
		sp.alpha = 1f;
		Go.to(trans, 0.6f, new GoTweenConfig()
				.position(new Vector3(0, 0, 0))
				.setEaseType(GoEaseType.BounceOut)
				.onComplete(c => Go.to(sp, 0.3f, new GoTweenConfig().floatProp("alpha", 0f).onComplete(cc => {
					trans.gameObject.SetActiveRecursively(false);
					startCountDown = true;
					idxNum++;
					// After the last entry in nums the start sound plays and Hide sends
					// START_GAME; an empty nums list would throw at nums[idxNum] above.
					if (idxNum >= nums.Count) {
						startCountDown = false;
						Facade.Instance.SendNotification(Notifications.PLAY_SOUND, Global.AU_GAME.start);
						Hide();
					}
				}))));
	}

}
