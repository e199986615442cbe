// Keys of a room's properties.
public enum RoomKeys
{
	ActorHost,
	LevelName,
	RoomState,
	PlayerTurn,
	LevelPic,
	GameVerision,
	GameType,
	RoomPassword,
	RoomLevel,
	RoomRank
}
