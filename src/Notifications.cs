/// <summary>
/// 事件通知
/// </summary>
public sealed class Notifications {
	
	/// 显示倒数
	public const int SHOW_COUNTDOWN = 0;
	
	/// 播放音效
	public const int PLAY_SOUND = 1;
	
	/// 暂停音效
	public const int STOP_SOUND = 2;
	
	/// 播放声音
	public const int PLAY_MUSIC = 3;
	
	/// 播放背景音乐
	public const int PLAY_BGMUSIC = 4;
	
	/// 显示主菜单
	public const int SHOW_MAIN = 5;
	
	/// 隐藏主菜单
	public const int HIDE_MAIN = 6;
	
	/// 显示帮助
	public const int SHOW_HELP = 7;
	
	/// 隐藏帮助
	public const int HIDE_HELP = 8;
	
	/// 显示排名
	public const int SHOW_RANK = 9;
	
	/// 显示评价
	public const int SHOW_RATE = 10;
	
	/// <summary>
	/// 显示加载界面，并加载场景
	/// </summary>
	public const int LOAD_GAME = 11;
	
	/// <summary>
	/// 显示选择玩家
	/// </summary>
	public const int SHOW_SELECT_CAR = 12;
	
	/// <summary>
	/// 隐藏选择玩家
	/// </summary>
	public const int HIDE_SELECT_CAR = 13;
	
	/// <summary>
	/// 提示金币不足
	/// </summary>
	public const int SHOW_NOT_ENOUGH_GOLD = 14;
	
	/// <summary>
	/// 退出
	/// </summary>
	public const int SHOW_EXIT = 15;
	
	/// <summary>
	/// 开始游戏
	/// </summary>
	public const int START_GAME = 16;
	
	/// <summary>
	/// 重新开始游戏
	/// </summary>
	public const int RESTART_GAME = 17;
	
	/// <summary>
	/// 暂停
	/// </summary>
	public const int PAUSE_GAME = 18;
	
	/// <summary>
	/// 游戏结束
	/// </summary>
	public const int GAME_OVER = 19;
	
	/// <summary>
	/// 继续
	/// </summary>
	public const int RESUME_GAME = 20;
	
	/// <summary>
	/// 声音开关
	/// </summary>
	public const int SOUND_OFF = 21;
}
