/// <summary>
/// Kinds of popup that UIPopup.ShowPopup is asked to open.
/// </summary>
public enum PopType
{
	Warning,
	YesNo,
	Loading,
	SelectionModeGame,
	CreateRoom,
	EnterPassword,
	ADDFriend,
	ADS
}
