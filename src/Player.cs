// The letters of Game.matrix: Team1 is 'R', Team2 is 'B', an empty slot 'N'.
public class Player
{
	public const char RIGHT_PLAYER = 'R';
	public const char LEFT_PLAYER = 'B';
	public const char NONE = 'N';
}
