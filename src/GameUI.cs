/*
 * Drives the in-game HUD: score, multiplier, distance, time, speed gauge, life bar and power-up
 * icons, plus pause toggling from the Escape and Home keys. Start caches child widgets by name and
 * publishes this component through the static instance, so it must run before other code reads
 * GameUI.instance. Score, multiplier and distance live only in their label text and are parsed
 * back on read. Time, speed and life keep a backing field and redraw their widgets on change.
 * Speed is tweened by property name, so Go drives the public speed setter.
 */
using UnityEngine;
using IceEngine.Utils;
using IceEngine.Core;
using IceEngine.Patterns;

public class GameUI : MonoBehaviour {
	public static GameUI instance = null;
	
	private GameObject BLOOD_EFFECT;
	private int selectCar;
	
	private UILabel _scoreTimes;
	private UILabel _score;
	private UILabel _distance;
	private UILabel _time;
	private UILabel _speed;
	
	private Transform _life;
	
	private UISlider leftAcc;
	private UISlider rightAcc;
	private Transform pointer;
	
	private UISprite magnet;
	private UISprite god;
	
	//计时
	private int _timeNum = 0;
	//生命值
	private int _lifeNum = 0;
	//当前速度
	private float _speedNum = 0;
	//生命值宽度改变量
	private float _lifeDeltaW;
	
	void Start() {
		instance = this;
		BaseUI.ClearShowList();
		Transform trans = transform;
		
		BLOOD_EFFECT = trans.FindChild("BloodEffect").gameObject;
		
		_life = trans.FindChild("Life");
		// Each life point is a quarter of the bar's starting width; a 200-wide sprite gives 50 per
		// point.
		_lifeDeltaW = _life.GetComponent<UISprite>().localSize.x / 4f;
		
		_distance = trans.FindChild("DistanceTxt").GetComponent<UILabel>();
		_score = trans.FindChild("ScoreTxt").GetComponent<UILabel>();
		_time = trans.FindChild("TimeTxt").GetComponent<UILabel>();
		_speed = trans.FindChild("SpeedTxt").GetComponent<UILabel>();
		
		_scoreTimes = trans.FindChild("ScoreTimes").GetComponent<UILabel>();
		
		rightAcc = trans.FindChild("RightAcc").GetComponent<UISlider>();
		leftAcc = trans.FindChild("LeftAcc").GetComponent<UISlider>();
		pointer = trans.FindChild("Pointer");
		
		magnet = trans.FindChild("IconMagnet").GetComponent<UISprite>();
		god = trans.FindChild("IconSuper").GetComponent<UISprite>();
		
		Facade.Instance.RegisterMediator(new GameMediator());
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
			if (Global.m_gamePause) {
				Facade.Instance.SendNotification(Notifications.RESUME_GAME);
			} else {
				Facade.Instance.SendNotification(Notifications.PAUSE_GAME);
				// Pausing also requests an interstitial ad; resuming does not.
				IvyFacade.Instance.ShowAd(AD_MODE.INTER, AD_POS.PAUSE);
			}
		}
	}
	
	public void Reset(bool resetAll = true) {
		Global.isShowMagnet = false;
		magnet.gameObject.SetActiveRecursively(false);
		Global.isShowGod = false;
		god.gameObject.SetActiveRecursively(false);
		scoreTimes = 1;
		ShowBlood(0);
		// With resetAll false, time, score and distance carry over, and only the multiplier,
		// icons, blood overlay and speed restart.
		if (resetAll) {
			time = 0;
			score = 0;
			distance = 0;
		}
		// Speed drops to 0 and then ramps to the start speed over 2 seconds through the speed
		// setter.
		speed = 0;
		Go.to(this, 2f, new GoTweenConfig().floatProp("speed", Global.START_CAR_SPEED.z));
	}
	
	public void StartGame() {
		this.selectCar = LocalDB.selectCar;
		Go.to(this, 2, new GoTweenConfig().floatProp("speed", Global.START_CAR_SPEED.z));
	}
	
	public void ShowBlood(float alpha = 1) {
		if (this.BLOOD_EFFECT == null) {
			return;
		}
		// Any positive alpha shows the overlay and applies to every child sprite; zero or less
		// hides it.
		if (alpha > 0){
			if (!this.BLOOD_EFFECT.active) {
				this.BLOOD_EFFECT.SetActiveRecursively(true);
			}
			UISprite[] effects = this.BLOOD_EFFECT.GetComponentsInChildren<UISprite>();
			foreach (UISprite fx in effects){
				fx.alpha = alpha;
			}
		} else {
			if (this.BLOOD_EFFECT.active) {
				this.BLOOD_EFFECT.SetActiveRecursively(false);
			}
		}
	}
	
	/// <summary>
	/// Sets the game point.
	/// </summary>
	/// <value>The point.</value>
	public int score {
		get {
			// The label is the only storage, so a non-numeric label text makes int.Parse throw.
			return int.Parse(_score.text);
		}
		set {
			_score.text = value.ToString();
		}
	}
	
	/// <summary>
	/// Sets the times of get score. 2倍，3倍，但百分比/心型
	/// </summary>
	/// <value>The times.</value>
	public int scoreTimes {
		get {
			return int.Parse(_scoreTimes.text);
		}
		set {
			_scoreTimes.text = value.ToString();
		}
	}
	
	/// <summary>
	/// Sets the distance.
	/// </summary>
	/// <value>The distance.</value>
	public int distance {
		get {
			return int.Parse(_distance.text);
		}
		set {
			_distance.text = value.ToString();
		}
	}
	
	/// <summary>
	/// Sets the speed.
	/// </summary>
	/// <value>The speed.</value>
	public float speed {
		get { 
			return _speedNum;
		}
		set {
			// Unchanged values are skipped, as is any value while selectCar is negative; selectCar
			// stays 0 until StartGame copies LocalDB.selectCar.
			if (_speedNum == value || selectCar < 0) {
				return;
			}
			float max = Global.MAX_CAR_SPEED[selectCar];
			// Values above the selected car's maximum are clamped to it.
			_speedNum = value > max ? max : value;
			
			Vector3 angle = pointer.eulerAngles;
			// The needle sits at 90 degrees at speed 0 and turns SPEED_RATE degrees per speed
			// unit; with a rate of 1, speed 60 gives 30 degrees.
			angle.z = 90 - _speedNum * Global.SPEED_RATE[selectCar];
			pointer.eulerAngles = angle;
			
			_speed.text = ((int)_speedNum).ToString();
			
			// Both sliders show speed as a fraction of the maximum, so half the maximum fills them
			// to 0.5.
			value = _speedNum / max;
			leftAcc.sliderValue = value;
			rightAcc.sliderValue = value;
		}
	}
	
	/// <summary>
	/// Sets the time.
	/// </summary>
	/// <value>The time.</value>
	public int time {
		get {
			return _timeNum;
		}
		set {
			if (_timeNum == value) {
				return;
			}
			_timeNum = value;
			_time.text = TimeUtil.FormatMilliSecondsToString(this._timeNum);
		}
	}
	
	public string timeStr {
		get {
			return _time.text;
		}
	}
	
	public int life {
		get {
			return _lifeNum;
		}
		set {
			if (_lifeNum == value) {
				return;
			}
			// Life is clamped to 0..4, and the bar width is life times the per-point width; life 3
			// at 50 per point gives 150.
			_lifeNum = value > 4 ? 4 : (value < 0 ? 0 : value);
			_life.GetComponent<UISprite>().width = _lifeNum * (int)_lifeDeltaW;
		}
	}
	
	void OnClick() {
	}
	
	public void ShowManget() {
		// Killing the icon's tweens stops a pending HideMagnet tween from hiding the icon once it
		// completes.
		Go.killAllTweensWithTarget(magnet.gameObject.transform);
		magnet.MakePixelPerfect();
		magnet.alpha = 1f;
		magnet.gameObject.SetActiveRecursively(true);
		Global.isShowMagnet = true;
	}
	
	public void HideMagnet(float duration) {
		Go.to(magnet.gameObject.transform, duration, new GoTweenConfig().scale(1.2f).onComplete(c => {
			magnet.gameObject.SetActiveRecursively(false);
			Global.isShowMagnet = false;
		}));
	}
	
	public void ShowGod() {
		Go.killAllTweensWithTarget(god.gameObject.transform);
		god.MakePixelPerfect();
		god.alpha = 1f;
		god.gameObject.SetActiveRecursively(true);
		Global.isShowGod = true;
	}
	
	public void HideGod(float duration, System.Action callback) {
		Go.to(god.gameObject.transform, duration, new GoTweenConfig().scale(1.2f).onComplete(c => {
			god.gameObject.SetActiveRecursively(false);
			Global.isShowGod = false;
			// callback may be null; it runs only after the icon is hidden.
			if (callback != null) {
				callback();
			}
		}));
	}
	
}
