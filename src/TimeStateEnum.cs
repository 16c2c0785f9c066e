/// <summary>
/// States of the game's time: none, going on, going back, paused, ended.
/// </summary>
public enum TimeStateEnum {
	None,
	GoOn,
	GoBack,
	Pause,
	End
}
