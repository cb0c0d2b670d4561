/*
 * Builds the Menu and Game levels in code as trees of named objects, registers both builders with
 * Player, loads the menu and hands standard input to the player loop. Each builder makes its own
 * "UI Root", adds the screens and their named children, and wires buttons to screen methods
 * through UIButtonMessage. It then switches off every screen that must not show at start. The rest
 * of the game finds screens by these names and this nesting, as in "PauseLayer/PauseDlg" or
 * FindChild("gold"), so renaming or moving an object breaks those lookups.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 启动: builds the Menu and Game levels as their scenes would hold them, loads the menu and hands
/// over to the player.
/// </summary>
public static class Levels {
	
	/// <summary>
	/// The menu must be built before Run, whose first simulated second prints it; Run returns only
	/// when input ends or the game quits.
	/// </summary>
	static void Main() {
		Player.levels["Menu"] = Menu;
		Player.levels["Game"] = Game;
		Player.Load("Menu");
		Player.Run(System.Console.In);
	}
	
	static GameObject Add(Transform parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}
	
	static T Add<T>(Transform parent, string name) where T : Component, new() {
		return Add(parent, name).AddComponent<T>();
	}
	
	static UILabel Label(Transform parent, string name, string text) {
		UILabel label = Add<UILabel>(parent, name);
		label.text = text;
		return label;
	}
	
	/// <summary>
	/// Buttons whose click is forwarded to the target's method.
	/// </summary>
	static List<Transform> Buttons(Transform parent, Component target, string function, params string[] names) {
		// Each named button gets a BoxCollider, without which a click finds nothing to hit. The
		// buttons are returned in the order of the names, the order the dialogs' btns lists
		// receive.
		List<Transform> buttons = new List<Transform>();
		foreach (string name in names) {
			UIButtonMessage message = Add<UIButtonMessage>(parent, name);
			message.gameObject.AddComponent<BoxCollider>();
			message.target = target.gameObject;
			message.functionName = function;
			buttons.Add(message.transform);
		}
		return buttons;
	}
	
	/// <summary>
	/// SoundButton sets the UISprite it finds on its own object, so the sprite must sit on the same
	/// object.
	/// </summary>
	static void SoundBtn(Transform parent) {
		GameObject go = Add(parent, "SoundBtn");
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<SoundButton>();
	}
	
	static Transform Loading(Transform root) {
		Loading loading = Add<Loading>(root, "Loading");
		Label(loading.transform, "Num", "0%");
		return loading.transform;
	}
	
	static void Hide(params Component[] screens) {
		foreach (Component screen in screens) {
			screen.gameObject.SetActive(false);
		}
	}
	
	public static void Menu() {
		Transform root = new GameObject("UI Root").transform;
		MainMenu main = Add<MainMenu>(root, "MainMenu");
		Buttons(main.transform, main, "OnClick", "play", "help", "more", "rank", "rate", "free");
		
		SelectCarDlg select = Add<SelectCarDlg>(root, "SelectCarDlg");
		Label(select.transform, "gold", "0");
		// One button per car: three top speeds give car0, car1 and car2, and OnCarClick reads the
		// index from the name after its first three letters.
		for (int i = 0; i < Global.MAX_CAR_SPEED.Length; i++) {
			Buttons(select.transform, select, "OnCarClick", "car" + i);
		}
		Buttons(select.transform, select, "OnClick", "backBtn");
		
		HelpDlg help = Add<HelpDlg>(root, "HelpDlg");
		Buttons(help.transform, help, "OnClick", "backBtn");
		RankDlg rank = Add<RankDlg>(root, "RankDlg");
		Label(rank.transform, "Rank", "");
		Buttons(rank.transform, rank, "OnClick", "backBtn");
		
		QuitDlg quit = Add<QuitDlg>(root, "QuitDlg");
		Buttons(quit.transform, quit, "OnBtnClick", "confirmBtn", "cancelBtn", "exitBtn", "moreBtn");
		NotEnoughGoldDlg gold = Add<NotEnoughGoldDlg>(root, "NotEnoughGoldDlg");
		Buttons(gold.transform, gold, "OnBtnClick", "confirmBtn", "cancelBtn");
		
		// Only MainMenu stays active; the Loading screen is built inside this call and hidden with
		// the rest.
		Hide(select, help, rank, quit, gold, Loading(root));
	}
	
	public static void Game() {
		Transform root = new GameObject("UI Root").transform;
		Transform ui = Add<GameUI>(root, "GameUI").transform;
		// The blood sprite sits under BloodEffect, so hiding BloodEffect at the end hides it too.
		UISprite blood = Add<UISprite>(Add(ui, "BloodEffect").transform, "Blood");
		Add<UISprite>(ui, "Life").width = 200;
		foreach (string name in new string[] { "DistanceTxt", "ScoreTxt", "TimeTxt", "SpeedTxt", "ScoreTimes" }) {
			Label(ui, name, "0");
		}
		Add<UISlider>(ui, "LeftAcc");
		Add<UISlider>(ui, "RightAcc");
		Add(ui, "Pointer");
		UISprite magnet = Add<UISprite>(ui, "IconMagnet");
		UISprite god = Add<UISprite>(ui, "IconSuper");
		
		CountDownShow countDown = Add<CountDownShow>(ui, "CountDownShow");
		Add(countDown.transform, "Hint");
		countDown.nums = new List<GameObject>();
		foreach (string num in new string[] { "3", "2", "1" }) {
			countDown.nums.Add(Add<UISprite>(countDown.transform, num).gameObject);
		}
		
		Transform pauseLayer = Add(root, "PauseLayer").transform;
		// Background is a sibling of the dialog, which is where BasePopupUI's background property
		// looks for it.
		GameObject pauseBackground = Add(pauseLayer, "Background");
		PauseDlg pause = Add<PauseDlg>(pauseLayer, "PauseDlg");
		pause.btns = Buttons(pause.transform, pause, "OnClick", "Continue", "Menu", "Restart");
		SoundBtn(pause.transform);
		
		// Kept apart from the pause layer: OverDlg's Restart turns its whole parent off.
		Transform overLayer = Add(root, "OverLayer").transform;
		GameObject overBackground = Add(overLayer, "Background");
		OverDlg over = Add<OverDlg>(overLayer, "OverDlg");
		SoundBtn(over.transform);
		BoxCollider panel = Add<BoxCollider>(over.transform, "Panel");
		panel.size = new Vector3(800, 480, 0);
		Transform high = Add(panel.transform, "HighScore").transform;
		foreach (string name in new string[] { "Distance", "Score", "Time", "Gold" }) {
			Label(high, name, "");
		}
		over.btns = Buttons(panel.transform, over, "OnClick", "Menu", "Restart", "Submit");
		Transform submit = Add(panel.transform, "SubmitScore").transform;
		Label(submit, "Score", "");
		// EnterName is both a button that sends OnStartEnter and a text field for the type
		// command; the returned list holds just that one button.
		Buttons(submit, over, "OnStartEnter", "EnterName")[0].gameObject.AddComponent<UIInput>();
		Buttons(submit, over, "OnClick", "Yes", "No");
		Buttons(panel.transform, over, "OnClick", "Box");
		
		// Hidden at start are the blood effect, the IconMagnet and IconSuper sprites, both layers'
		// backgrounds and dialogs, and the Loading screen; the HUD labels, sliders, pointer and
		// countdown stay active.
		Hide(blood.transform.parent, magnet, god, pauseBackground.transform, pause, overBackground.transform, over, Loading(root));
	}
}
