/// <summary>
/// Folder paths under a Resources folder. Each ends in "/" because callers append asset names
/// directly, for example str_FloorPlayerPath + "floorCat" gives "AniPrefabs/FloorChoose/floorCat".
/// AudioMgr loads all the audio folders at once.
/// </summary>
public class GameResourcePath {

	//AudioChoose
	/// <summary>
	/// 背景音乐 主界面
	/// </summary>
	public static string str_MainGameAudioPath = "Audio/mainGame/";
	/// <summary>
	/// 开售货机
	/// </summary>
	public static string str_VendingMachineAudioPath = "Audio/VendingMachine/";
	/// <summary>
	/// 榨果汁
	/// </summary>
	public static string str_JuiceAudioPath = "Audio/Juice/";
	/// <summary>
	/// 开飞机 超市
	/// </summary>
	public static string str_SuperMarketAudioPath = "Audio/SuperMarket/";
	/// <summary>
	/// 制作棉花糖
	/// </summary>
	public static string str_FairyFlossAudioPath = "Audio/fairyFloss/";
	/// <summary>
	/// 游戏房
	/// </summary>
	public static string str_GameRoomAudioPath = "Audio/gameRoom/";
	/// <summary>
	/// 电影院
	/// </summary>
	public static string str_CinemaAudioPath = "Audio/cinema/";
	/// <summary>
	/// 放烟火
	/// </summary>
	public static string str_FireWorksAudioPath = "Audio/fireWorks/";
	/// <summary>
	/// 玩家音效
	/// </summary>
	public static string str_PlayerAudioPath = "Audio/Player/";

	//Animation
	//GameRoom
	public static string str_GameRoomPlayerPath = "AniPrefabs/GameRoom/";
	//FloorChoose
	public static string str_FloorPlayerPath = "AniPrefabs/FloorChoose/";
	//VendingMachine
	public static string str_VendingPlayerPath = "AniPrefabs/VendingMachine/";
	//GameOverPlayerAni
	public static string str_GameOverPlayerPath = "AniPrefabs/";


}
