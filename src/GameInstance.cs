using System.Collections;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.LoadBalancing;

/// <summary>
/// The game's Photon client: it carries chat lines and moves to the other player in the room and
/// hands theirs to the game.
/// </summary>
public class GameInstance : LoadBalancingClient
{
	const byte ChatEvent = 1;
	const byte MoveEvent = 2;

	public void SendChatText(int team, string text)
	{
		Hashtable content = new Hashtable();
		content.Add("team", team);
		content.Add("text", text);
		OpRaiseEvent(ChatEvent, content, true);
	}

	public void SendMove(int column, int row, int team, int token)
	{
		Hashtable content = new Hashtable();
		content.Add("column", column);
		content.Add("row", row);
		content.Add("team", team);
		content.Add("token", token);
		OpRaiseEvent(MoveEvent, content, true);
	}

	public override void OnEvent(EventData photonEvent)
	{
		Hashtable content = photonEvent.Content;
		switch (photonEvent.Code)
		{
		case ChatEvent:
			Game._Game.ChatNetwork((Team)(int)content["team"], (string)content["text"]);
			break;
		case MoveEvent:
			Game._Game.CreateTokenNetwork((int)content["column"], (int)content["row"], (int)content["team"], (int)content["token"]);
			break;
		}
	}
}
