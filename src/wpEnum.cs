/*
 * Shared enumerations for banner platforms, music tracks, game modes, stage names and wallpaper
 * screen views.
 */
using UnityEngine;
public enum bannerpf{
	both = 0,
	ios,
	android,
}
public enum BgmTrack{
	Title = 0,
	Main,
}
public enum GameMode{
	Title = 0,
	Configration,
	Infomation,
	HowTo,
	Prepare,
	Main,
	Waiting,
	GameOver,
	GameOver2,
	Ranking,
	WallPaper,
	Loading,
}
public enum StageName{
	Don = 0,
	Curry,
	Kyuu,
	Tako,
	Cake,
	Pizza,
	Ramen,
}
public enum wpmode{
	List = 0,
	Download,
	Proccessing,
}
