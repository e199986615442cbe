/// <summary>
/// Single or networked play. In Multiplayer, a non-master client drags Team2.
/// </summary>
public enum GameMode
{
	SinglePlayer,
	Multiplayer
}
