using UnityEngine;

/// <summary>
/// 全局状态与设置
/// </summary>
public static class Global {
	
	public static bool m_gamePause;
	public static bool isShowMagnet;
	public static bool isShowGod;
	
	/// z is the speed a run starts at.
	public static Vector3 START_CAR_SPEED = new Vector3(0, 0, 60);
	
	/// Top speed of each car.
	public static float[] MAX_CAR_SPEED = { 120, 150, 180 };
	
	/// Needle degrees per unit of speed: 180 over the car's top speed, so the needle ends on the dial.
	public static float[] SPEED_RATE = { 1.5f, 1.2f, 1f };
	
	public static class AU_MAIN {
		public const string click = "Sounds/click";
	}
	
	public static class AU_GAME {
		public const string start = "Sounds/start";
	}
}
