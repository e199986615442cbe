using UnityEngine;
using System.Collections;

/// <summary>
/// A column slot of the board. Pieces dropped on it fill Game.matrix from row 0 up; row counts
/// the pieces in the column and is 6 when it is full.
/// </summary>
public class Token : MonoBehaviour
{
	public int row;
	public float rowHeight = 1f;

	// The slot's column is its place in Game._Token.
	int Column
	{
		get { return System.Array.IndexOf(Game._Game._Token, this); }
	}

	public void CreateToken(Team team, int token)
	{
		if (row >= 6)
		{
			// A full column takes nothing; in single play the turn goes back to the player.
			if (Config._GameMode == GameMode.SinglePlayer)
				Config._GameTrun = 1;
			return;
		}

		PlacePiece(team, row, token);

		if (Config._GameMode == GameMode.Multiplayer)
		{
			NetworkForntEnd._NetworkForntEnd.GameInstance.SendMove(Column, row - 1, (int)team, token);
			Hashtable roomPropToSet = new Hashtable();
			roomPropToSet.Add(RoomKeys.PlayerTurn.ToString(), team == Team.Team1 ? "2" : "1");
			NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.SetCustomProperties(roomPropToSet);
		}
		else if (team == Team.Team1 && Game.GetWinner() == Player.NONE)
		{
			Game._Game.PlayAI();
		}
	}

	/// <summary>
	/// The other player's piece, at the row that player placed it.
	/// </summary>
	public void CreateTokenNetwork(Team team, int row, int token)
	{
		PlacePiece(team, row, token);
	}

	void PlacePiece(Team team, int atRow, int token)
	{
		Game.matrix[Column, atRow] = team == Team.Team1 ? Player.RIGHT_PLAYER : Player.LEFT_PLAYER;

		// The piece shows the team's token sprite; Game.Rest destroys it by its tag.
		Dragable shape = team == Team.Team1 ? Game._Game.team1Shape : Game._Game.team2Shape;
		GameObject piece = new GameObject("Piece", transform);
		piece.tag = "Token";
		piece.AddComponent<SpriteRenderer>().sprite = shape.spriteTokens[token];
		piece.transform.localPosition = new Vector3(0, atRow * rowHeight, 0);
		row = atRow + 1;
	}
}
