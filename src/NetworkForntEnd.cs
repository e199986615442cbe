using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the game's Photon client: made for the saved user, connected into the lobby, and
/// serviced every frame.
/// </summary>
public class NetworkForntEnd : MonoBehaviour
{
	public static NetworkForntEnd _NetworkForntEnd;
	public string serverAddress;
	public GameInstance GameInstance;

	void Awake()
	{
		_NetworkForntEnd = this;
	}

	public void InitStart()
	{
		// A client made before, for another user, leaves the server first.
		if (GameInstance != null)
			GameInstance.Disconnect();

		GameInstance = new GameInstance();
		GameInstance.MasterServerAddress = serverAddress;
		GameInstance.UserId = PlayerPrefs.GetString("username");

		Hashtable puPropToSet = new Hashtable();
		puPropToSet.Add(PlayerKeys.PlayerName.ToString(), PlayerPrefs.GetString("username"));
		puPropToSet.Add(PlayerKeys.Point.ToString(), PlayerPrefs.GetInt("score"));
		puPropToSet.Add(PlayerKeys.Character.ToString(), 0);
		puPropToSet.Add(PlayerKeys.Token.ToString(), 1);
		puPropToSet.Add(PlayerKeys.PlayerState.ToString(), "1");
		GameInstance.LocalPlayer.SetCustomProperties(puPropToSet);
	}

	public void Connect()
	{
		GameInstance.Connect();
	}

	void Update()
	{
		if (GameInstance != null)
			GameInstance.Service();
	}
}
