using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 排名界面: the saved scores, highest first; back as in HelpDlg.
/// </summary>
public class RankDlg : HelpDlg {
	
	public override void Show() {
		base.Show();
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, int> score in LocalDB.scores) {
			lines.Add(score.Key + " " + score.Value);
		}
		transform.FindChild("Rank").GetComponent<UILabel>().text = string.Join("\n", lines);
	}
}
