/*
 * Confirm opens the free-coin offer, refreshes the car dialog's gold label and closes this dialog.
 */
using UnityEngine;

/// <summary>
/// 角色金币不足时，提示获得金币的弹出对话框
/// </summary>
public class NotEnoughGoldDlg : ConfirmDlg {

	public override void ShowOn (GameObject parent) {
		base.ShowOn(parent);
	}

	protected override void OnConfirm () {
		IvyFacade.Instance.ShowFreeCoin();
		SelectCarDlg.Instance.RefreshGold();
		Hide();
	}
}
