// Stand-in for the Ivy ad SDK, which can't be had here: it shows no ads and prints each call it
// gets. ShowFreeCoin stands for a rewarded video watched to its end.
using System;

public enum AD_MODE { BANNER, INTER }
public enum AD_POS { MAIN, PAUSE, OVER, OVER_BOX }

/// <summary>The SDK's settings; IVY_VOTE_ON=1 in the environment turns the vote page on.</summary>
public static class IvyConf {
	public static bool voteOn = Environment.GetEnvironmentVariable("IVY_VOTE_ON") == "1";
	public static string voteUrl = "http://localhost/vote";
	public static int freeCoinReward = 100;
}

public static class FacadeListener {
	public static Action<int> GetFreeGoldSuccessEvent;
}

public class IvyFacade {
	public static readonly IvyFacade Instance = new IvyFacade();

	static void Print(string call) { Console.WriteLine("[ad] " + call); }

	public void Init() { Print("Init"); }
	public bool HasFreeCoin() { return true; }
	public void Toast(string message) { Print("Toast " + message); }
	public void ShowAd(AD_MODE mode, AD_POS pos) { Print("ShowAd " + mode + " " + pos); }
	public void HideAd(AD_MODE mode) { Print("HideAd " + mode); }
	public void ShowMoreGame(bool show) { Print("ShowMoreGame"); }

	public void ShowFreeCoin() {
		Print("ShowFreeCoin");
		if (FacadeListener.GetFreeGoldSuccessEvent != null) {
			FacadeListener.GetFreeGoldSuccessEvent(IvyConf.freeCoinReward);
		}
	}
}
