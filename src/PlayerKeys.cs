// Keys of a player's properties in a room.
public enum PlayerKeys
{
	PlayerName,
	Point,
	Character,
	Token,
	PlayerState
}
