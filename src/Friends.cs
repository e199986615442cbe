// One friend: the name from the data storage, the online state and room from Photon.
public class Friends
{
	public string Name;
	public string RoomName;
	public bool isOnline;
}
