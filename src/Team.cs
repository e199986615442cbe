// The room's PlayerTurn "1" or "2" is compared with (int)team.
public enum Team
{
	Team1 = 1,
	Team2 = 2
}
