/*
 * Runs a seven-by-six four-in-a-row board for one scene. A static char grid holds 'N' for an empty
 * cell and 'B' or 'R' for a placed piece, and GetWinner scans that grid every frame. Start clears
 * the grid and, in single-player mode, assigns fixed token and character looks; SetToken does the
 * same from the networked room's player properties. Update moves the turn marker, then either
 * schedules FinishGame on a win or resets the board once every _Token entry reports six pieces.
 * PlayAI picks the computer's column by trying each open column on a copy of the grid and scoring
 * it through the mutually recursive Max and Min, which share one move counter capped by Max_Deep.
 * Chat lines are shown through SendChat or ChatNetwork, and only SendChat forwards them over the
 * network.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The component stores itself in the static _Game during Start, so other components reach the
/// active board through that field; a later instance replaces the reference.
/// </summary>
public class Game : MonoBehaviour {
	
	/// <summary>
	/// Stays null until Start runs, so anything reading it before then finds no instance.
	/// </summary>
	public static Game _Game;

	/// <summary>
	/// Indexed by column in PlayAI and CreateTokenNetwork. Update's full-board check reads each
	/// entry's row field, and Rest sets every row back to zero.
	/// </summary>
	public Token[] _Token;
	/// <summary>
	/// SetToken and SetTokenSinglePlayer give each shape a token id and give the same id to the
	/// TokenAnimation on the shape's first child; Rest calls OnMouseUp on both shapes.
	/// </summary>
	public Dragable team1Shape;
	public Dragable team2Shape;

	/// <summary>
	/// The master client's Character property goes to player1, and any other player's goes to
	/// player2.
	/// </summary>
	public AnimationControll player1;
	public AnimationControll player2;

	/// <summary>
	/// Counts the moves Max and Min have evaluated since PlayAI last reset it for a root column. It
	/// is a total across all levels of the recursion, not a depth, because every evaluated move at
	/// any level adds one.
	/// </summary>
	private int TMP_Max_Deep;
	/// <summary>
	/// Budget for TMP_Max_Deep. The initializer gives 100, but Start overwrites it with 120, so 120
	/// is what the search uses once the scene runs.
	/// </summary>
	private int Max_Deep = 100;
	/// <summary>
	/// PlayAI sets this to 100 for each root column. The recursion passes it down one lower per
	/// level, so a four found sooner weighs more.
	/// </summary>
	private int p = 10;

	/// <summary>
	/// Indexed [column, row] with 7 columns and 6 rows; rows fill from index 0 upward, so row 0 is
	/// the bottom. Because it is static, it outlives this component and is shared with the static
	/// GetWinner, which is why Start and Rest refill it with 'N'.
	/// </summary>
	public static char[,] matrix = new char[7,6];

	/// <summary>
	/// Latches once a win is seen so Update schedules FinishGame only once; Rest clears it.
	/// </summary>
	[HideInInspector]
	public bool isWin = false;

	/// <summary>
	/// Prefab instantiated at pos1 or pos2 to show one chat line.
	/// </summary>
	public GameObject chatBox;
	/// <summary>
	/// pos1 is used for Team1 and pos2 for any other team. Each anchor also carries its own
	/// UITextboxChat, which receives EnableTextTime before the anchor is deactivated.
	/// </summary>
	public Transform pos1;
	public Transform pos2;

	/// <summary>
	/// Update sets this marker's local position every frame from whose turn it is.
	/// </summary>
	public Transform Turn;

	// Use this for initialization
	void Start () {
		// Registered first, so anything that reads Game._Game later in Start already finds this
		// instance.
		_Game = this;
		// The static grid may still hold pieces from an earlier session, so every cell is set to
		// 'N' before play.
		for(int i=0;i<7;i++){
			for(int j=0;j<6;j++){
				matrix[i,j]='N';
			}
		}

		Debug.Log("2");
		// Only the single-player case assigns looks here; SetToken fills them from room player
		// properties instead.
		switch (Config._GameMode) 
		{
		case GameMode.SinglePlayer:
			{
				SetTokenSinglePlayer();
				break;
			}
		}
		// Overrides the field initializer of 100, so the search budget becomes 120 evaluated moves
		// per root column.
		Max_Deep = 120;
	}

	/// <summary>
	/// Shows the text in a new chat box on the sender's side, then sends it with the team number
	/// through the network front end. ChatNetwork shows incoming text without sending it again.
	/// </summary>
	public void SendChat(Team tmp, string text)
	{
		if (tmp == Team.Team1) 
		{
			// The new instance carries the text, while the anchor's own text box is set by
			// EnableTextTime and then hidden.
			GameObject c1 = Instantiate(chatBox, pos1.position, Quaternion.identity) as GameObject;
			c1.GetComponent<UITextboxChat>().Start(text);
			pos1.gameObject.GetComponent<UITextboxChat>().EnableTextTime();
			pos1.gameObject.SetActive(false);

			// The Team value is sent as its int.
			NetworkForntEnd._NetworkForntEnd.GameInstance.SendChatText((int)tmp,text);
		}
		else
		{
			GameObject c1 = Instantiate(chatBox, pos2.position, Quaternion.identity) as GameObject;
			c1.GetComponent<UITextboxChat>().Start(text);
			pos2.gameObject.GetComponent<UITextboxChat>().EnableTextTime();
			pos2.gameObject.SetActive(false);

			NetworkForntEnd._NetworkForntEnd.GameInstance.SendChatText((int)tmp,text);
		}
	}

	/// <summary>
	/// Display-only counterpart of SendChat. It never calls SendChatText, so a line received here
	/// is not sent out again.
	/// </summary>
	public void ChatNetwork(Team tmp, string text)
	{
		if (tmp == Team.Team1) 
		{
			GameObject c1 = Instantiate(chatBox, pos1.position, Quaternion.identity) as GameObject;
			pos1.gameObject.GetComponent<UITextboxChat>().EnableTextTime();
			pos1.gameObject.SetActive(false);

			// Here Start(text) runs after the anchor is deactivated, the reverse of the order in
			// SendChat.
			c1.GetComponent<UITextboxChat>().Start(text);
		}
		else
		{
			GameObject c1 = Instantiate(chatBox, pos2.position, Quaternion.identity) as GameObject;
			pos2.gameObject.GetComponent<UITextboxChat>().EnableTextTime();
			pos2.gameObject.SetActive(false);


			c1.GetComponent<UITextboxChat>().Start(text);
		}
	}

	/// <summary>
	/// Reads each room player's Token and Character custom properties and applies them. The master
	/// client goes to team1Shape and player1, and every other player goes to team2Shape and
	/// player2, so with several non-master players the last one enumerated wins. Each value is
	/// turned into a string and parsed by Convert.ToInt32, which throws if the text is not an
	/// integer.
	/// </summary>
	public void SetToken()
	{
		// Walks the current room's player table, so CurrentRoom must be set before this is called.
		foreach (ExitGames.Client.Photon.LoadBalancing.Player p in NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.Players.Values)
		{
			if(p.IsMasterClient)
			{
				team1Shape.SetToken( Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString()) );
				// The same token id goes to the shape and to the TokenAnimation on its first
				// child, and then Crying is played on that child.
				team1Shape.transform.GetChild(0).GetComponent<TokenAnimation>().setToken(Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString()));
				team1Shape.transform.GetChild(0).GetComponent<TokenAnimation>().Crying();
				
				player1.SetCharacter(Convert.ToInt32(p.AllProperties[PlayerKeys.Character.ToString()].ToString()));
			}
			else
			{
				team2Shape.SetToken(Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString()));
				team2Shape.transform.GetChild(0).GetComponent<TokenAnimation>().setToken(Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString()));
				team2Shape.transform.GetChild(0).GetComponent<TokenAnimation>().Crying();
				
				player2.SetCharacter(Convert.ToInt32(p.AllProperties[PlayerKeys.Character.ToString()].ToString()));
			}
		}
	}

	/// <summary>
	/// Fixed looks for offline play. The team2 token id 2 is the same id PlayAI passes when it
	/// places the computer's piece.
	/// </summary>
	private void SetTokenSinglePlayer()
	{
		team1Shape.SetToken( 0 );
		team1Shape.transform.GetChild(0).GetComponent<TokenAnimation>().setToken( 0 );
		team1Shape.transform.GetChild(0).GetComponent<TokenAnimation>().Crying();
		player1.SetCharacter(1);
		
		team2Shape.SetToken( 2 );
		team2Shape.transform.GetChild(0).GetComponent<TokenAnimation>().setToken( 2 );
		team2Shape.transform.GetChild(0).GetComponent<TokenAnimation>().Crying();
		player2.SetCharacter(4);
	}

	/// <summary>
	/// Returns the board to empty. It releases both shapes, clears isWin, zeroes every per-column
	/// row count, destroys the objects tagged "Token" and refills the static grid with 'N'.
	/// FinishGame calls it after a win, and Update calls it after a full board.
	/// </summary>
	public void Rest()
	{
		// Calls each shape's OnMouseUp handler directly, without any mouse event.
		team1Shape.OnMouseUp();
		team2Shape.OnMouseUp();

		isWin = false;

		for(int i=0;i<_Token.Length;i++)
		{
			_Token[i].row = 0;
		}

		// FindGameObjectsWithTag returns only active objects, so only active pieces tagged "Token"
		// are destroyed here.
		GameObject[] atk = GameObject.FindGameObjectsWithTag("Token");
		
		for (int i = 0; i < atk.Length; i++)
		{
			Destroy(atk[i].gameObject);
		}

		// The grid is cleared last. FinishGame must read GetWinner before calling here, because
		// afterwards the scan returns 'N'.
		for(int i=0;i<7;i++)
		{
			for(int j=0;j<6;j++)
			{
				matrix[i,j]='N';
			}
		}
	}

	// Update is called once per frame
	void Update () {

		// Pressing A posts a fixed line as Team1 through SendChat, and that includes the network
		// send.
		if (Input.GetKeyDown (KeyCode.A)) 
		{
			SendChat(Team.Team1,"asdasd asdasdasdasd asdasd asda sd");		
		}

		// Places the turn marker each frame. Multiplayer reads the room's PlayerTurn property, and
		// any other mode reads Config._GameTrun; in both cases the value 1 selects the first of
		// the two positions.
		switch (Config._GameMode) 
		{
		case GameMode.Multiplayer:
		{			
			// The short-circuit order checks the front end and then the room for null before the
			// property is read. The property is compared as the string "1".
			if(NetworkForntEnd._NetworkForntEnd != null && 
			   NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom != null && 
			   NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.PlayerTurn.ToString()].ToString() == "1")
			{
				Turn.localPosition = new Vector3(-1.169134f, 4.177399f, -1f);
			}
			else
			{
				Turn.localPosition = new Vector3(8.143074f, 4.177399f, -1f);
			}
			break;
		}
		default:
		{
			// PlayAI sets Config._GameTrun to 1 after its move, which moves the marker to the
			// first position here.
			if(Config._GameTrun == 1)
			{
				Turn.localPosition = new Vector3(-1.169134f, 4.177399f, -1f);
			}
			else
			{
				Turn.localPosition = new Vector3(8.143074f, 4.177399f, -1f);
			}
			break;
		}
		}

		// Win detection runs only while the game window is showing and no win is pending.
		// GetWinner is the last condition, so the 69-window scan is skipped whenever an earlier
		// condition fails.
		if (GUIManager.guiManager != null && 
		    GUIManager.guiManager._GUIWindow == GUIWindow.GameWindow && 
		    !isWin && 
		    GetWinner () != 'N') 
		{
			// isWin is latched before the two-second Invoke, so the following frames, which still
			// see the winning board, do not schedule FinishGame again.
			isWin = true;
			Invoke("FinishGame",2f);
		} 
		else if (!isWin)
		{
			// Also reached when the game window is not showing, as long as no win is pending. The
			// board counts as finished only if every _Token entry has a row of at least 6; an
			// empty _Token array also counts as finished.
			bool isFinish = true;

			// Every entry is checked without an early exit, and a single column below 6 keeps play
			// going.
			for(int i=0;i<_Token.Length;i++)
			{
				if( _Token[i].row < 6 )
				{
					isFinish = false;
				}
			}

			if(isFinish)
			{
				// Rest runs before the notification is posted, so the board is already empty when
				// it goes out.
				Rest();

				// The payload maps the byte key 1 to "FinishedGame" and is posted under the name
				// "OnMouseDownButton" through the default NotificationCenter.
				Hashtable hashData = new Hashtable ();
				hashData.Add ((byte)1, "FinishedGame");
				
				NotificationCenter.DefaultCenter.PostNotification (this, "OnMouseDownButton", hashData);
			}
		}

	}

	/// <summary>
	/// Invoked by name two seconds after a win. It hands GetWinner's character to Result before
	/// Rest wipes the grid, then switches the GUI to the result window.
	/// </summary>
	private void FinishGame()
	{
		Result._Result.SetTeamWin (GetWinner ());
		Rest ();
		
		GUIManager.guiManager._GUIWindow = GUIWindow.ResultWindow;
	}

	public void CreateTokenNetwork(int col, int row, int team, int token)
	{
		// Applies a piece received from the network. The int team is cast back to Team and passed,
		// with the row and token id, to the token at index col.
		_Token [col].CreateTokenNetwork ((Team)team, row , token);
	}

	/// <summary>
	/// Scans the shared grid for four equal 'B' or 'R' cells in a line and returns that character,
	/// or 'N' if there are none. It checks 69 windows in a fixed order: 24 horizontal (four start
	/// columns in each of six rows), then 21 vertical (three start rows in each of seven columns),
	/// then 24 diagonal. Within each window 'B' is tested before 'R', and the first match returns,
	/// so if both sides have a four, the earlier window decides.
	/// </summary>
	public static char GetWinner()
	{
		// Row Computations

		if (matrix [0, 0] == 'B' && matrix [1, 0] == 'B' && matrix [2, 0] == 'B' && matrix [3, 0] == 'B')
			return 'B';
		else if (matrix [0, 0] == 'R' && matrix [1, 0] == 'R' && matrix [2, 0] == 'R' && matrix [3, 0] == 'R')
			return 'R';
		else if (matrix [1, 0] == 'B' && matrix [2, 0] == 'B' && matrix [3, 0] == 'B' && matrix [4, 0] == 'B')
			return 'B';
		else if (matrix [1, 0] == 'R' && matrix [2, 0] == 'R' && matrix [3, 0] == 'R' && matrix [4, 0] == 'R')
			return 'R';
		else if (matrix [2, 0] == 'B' && matrix [3, 0] == 'B' && matrix [4, 0] == 'B' && matrix [5, 0] == 'B')
			return 'B';
		else if (matrix [2, 0] == 'R' && matrix [3, 0] == 'R' && matrix [4, 0] == 'R' && matrix [5, 0] == 'R')
			return 'R';
		else if (matrix [3, 0] == 'B' && matrix [4, 0] == 'B' && matrix [5, 0] == 'B' && matrix [6, 0] == 'B')
			return 'B';
		else if (matrix [3, 0] == 'R' && matrix [4, 0] == 'R' && matrix [5, 0] == 'R' && matrix [6, 0] == 'R')
			return 'R';

		// Each horizontal row block, from row 0 to row 5, tests four runs starting at columns 0 to
		// 3. For row 1 here, 'R' at [2,1] through [5,1] matches the sixth test.
		if (matrix [0, 1] == 'B' && matrix [1, 1] == 'B' && matrix [2, 1] == 'B' && matrix [3, 1] == 'B')
			return 'B';
		else if (matrix [0, 1] == 'R' && matrix [1, 1] == 'R' && matrix [2, 1] == 'R' && matrix [3, 1] == 'R')
			return 'R';
		else if (matrix [1, 1] == 'B' && matrix [2, 1] == 'B' && matrix [3, 1] == 'B' && matrix [4, 1] == 'B')
			return 'B';
		else if (matrix [1, 1] == 'R' && matrix [2, 1] == 'R' && matrix [3, 1] == 'R' && matrix [4, 1] == 'R')
			return 'R';
		else if (matrix [2, 1] == 'B' && matrix [3, 1] == 'B' && matrix [4, 1] == 'B' && matrix [5, 1] == 'B')
			return 'B';
		else if (matrix [2, 1] == 'R' && matrix [3, 1] == 'R' && matrix [4, 1] == 'R' && matrix [5, 1] == 'R')
			return 'R';
		else if (matrix [3, 1] == 'B' && matrix [4, 1] == 'B' && matrix [5, 1] == 'B' && matrix [6, 1] == 'B')
			return 'B';
		else if (matrix [3, 1] == 'R' && matrix [4, 1] == 'R' && matrix [5, 1] == 'R' && matrix [6, 1] == 'R')
			return 'R';

		if (matrix [0, 2] == 'B' && matrix [1, 2] == 'B' && matrix [2, 2] == 'B' && matrix [3, 2] == 'B')
			return 'B';
		else if (matrix [0, 2] == 'R' && matrix [1, 2] == 'R' && matrix [2, 2] == 'R' && matrix [3, 2] == 'R')
			return 'R';
		else if (matrix [1, 2] == 'B' && matrix [2, 2] == 'B' && matrix [3, 2] == 'B' && matrix [4, 2] == 'B')
			return 'B';
		else if (matrix [1, 2] == 'R' && matrix [2, 2] == 'R' && matrix [3, 2] == 'R' && matrix [4, 2] == 'R')
			return 'R';
		else if (matrix [2, 2] == 'B' && matrix [3, 2] == 'B' && matrix [4, 2] == 'B' && matrix [5, 2] == 'B')
			return 'B';
		else if (matrix [2, 2] == 'R' && matrix [3, 2] == 'R' && matrix [4, 2] == 'R' && matrix [5, 2] == 'R')
			return 'R';
		else if (matrix [3, 2] == 'B' && matrix [4, 2] == 'B' && matrix [5, 2] == 'B' && matrix [6, 2] == 'B')
			return 'B';
		else if (matrix [3, 2] == 'R' && matrix [4, 2] == 'R' && matrix [5, 2] == 'R' && matrix [6, 2] == 'R')
			return 'R';

		if (matrix [0, 3] == 'B' && matrix [1, 3] == 'B' && matrix [2, 3] == 'B' && matrix [3, 3] == 'B')
			return 'B';
		else if (matrix [0, 3] == 'R' && matrix [1, 3] == 'R' && matrix [2, 3] == 'R' && matrix [3, 3] == 'R')
			return 'R';
		else if (matrix [1, 3] == 'B' && matrix [2, 3] == 'B' && matrix [3, 3] == 'B' && matrix [4, 3] == 'B')
			return 'B';
		else if (matrix [1, 3] == 'R' && matrix [2, 3] == 'R' && matrix [3, 3] == 'R' && matrix [4, 3] == 'R')
			return 'R';
		else if (matrix [2, 3] == 'B' && matrix [3, 3] == 'B' && matrix [4, 3] == 'B' && matrix [5, 3] == 'B')
			return 'B';
		else if (matrix [2, 3] == 'R' && matrix [3, 3] == 'R' && matrix [4, 3] == 'R' && matrix [5, 3] == 'R')
			return 'R';
		else if (matrix [3, 3] == 'B' && matrix [4, 3] == 'B' && matrix [5, 3] == 'B' && matrix [6, 3] == 'B')
			return 'B';
		else if (matrix [3, 3] == 'R' && matrix [4, 3] == 'R' && matrix [5, 3] == 'R' && matrix [6, 3] == 'R')
			return 'R';

		if (matrix [0, 4] == 'B' && matrix [1, 4] == 'B' && matrix [2, 4] == 'B' && matrix [3, 4] == 'B')
			return 'B';
		else if (matrix [0, 4] == 'R' && matrix [1, 4] == 'R' && matrix [2, 4] == 'R' && matrix [3, 4] == 'R')
			return 'R';
		else if (matrix [1, 4] == 'B' && matrix [2, 4] == 'B' && matrix [3, 4] == 'B' && matrix [4, 4] == 'B')
			return 'B';
		else if (matrix [1, 4] == 'R' && matrix [2, 4] == 'R' && matrix [3, 4] == 'R' && matrix [4, 4] == 'R')
			return 'R';
		else if (matrix [2, 4] == 'B' && matrix [3, 4] == 'B' && matrix [4, 4] == 'B' && matrix [5, 4] == 'B')
			return 'B';
		else if (matrix [2, 4] == 'R' && matrix [3, 4] == 'R' && matrix [4, 4] == 'R' && matrix [5, 4] == 'R')
			return 'R';
		else if (matrix [3, 4] == 'B' && matrix [4, 4] == 'B' && matrix [5, 4] == 'B' && matrix [6, 4] == 'B')
			return 'B';
		else if (matrix [3, 4] == 'R' && matrix [4, 4] == 'R' && matrix [5, 4] == 'R' && matrix [6, 4] == 'R')
			return 'R';

		if (matrix [0, 5] == 'B' && matrix [1, 5] == 'B' && matrix [2, 5] == 'B' && matrix [3, 5] == 'B')
			return 'B';
		else if (matrix [0, 5] == 'R' && matrix [1, 5] == 'R' && matrix [2, 5] == 'R' && matrix [3, 5] == 'R')
			return 'R';
		else if (matrix [1, 5] == 'B' && matrix [2, 5] == 'B' && matrix [3, 5] == 'B' && matrix [4, 5] == 'B')
			return 'B';
		else if (matrix [1, 5] == 'R' && matrix [2, 5] == 'R' && matrix [3, 5] == 'R' && matrix [4, 5] == 'R')
			return 'R';
		else if (matrix [2, 5] == 'B' && matrix [3, 5] == 'B' && matrix [4, 5] == 'B' && matrix [5, 5] == 'B')
			return 'B';
		else if (matrix [2, 5] == 'R' && matrix [3, 5] == 'R' && matrix [4, 5] == 'R' && matrix [5, 5] == 'R')
			return 'R';
		else if (matrix [3, 5] == 'B' && matrix [4, 5] == 'B' && matrix [5, 5] == 'B' && matrix [6, 5] == 'B')
			return 'B';
		else if (matrix [3, 5] == 'R' && matrix [4, 5] == 'R' && matrix [5, 5] == 'R' && matrix [6, 5] == 'R')
			return 'R';
		// Row Computation Done

		// Column Computations

		if (matrix [0, 0] == 'B' && matrix [0, 1] == 'B' && matrix [0, 2] == 'B' && matrix [0, 3] == 'B')
			return 'B';
		else if (matrix [0, 0] == 'R' && matrix [0, 1] == 'R' && matrix [0, 2] == 'R' && matrix [0, 3] == 'R')
			return 'R';
		else if (matrix [0, 1] == 'B' && matrix [0, 2] == 'B' && matrix [0, 3] == 'B' && matrix [0, 4] == 'B')
			return 'B';
		else if (matrix [0, 1] == 'R' && matrix [0, 2] == 'R' && matrix [0, 3] == 'R' && matrix [0, 4] == 'R')
			return 'R';
		else if (matrix [0, 2] == 'B' && matrix [0, 3] == 'B' && matrix [0, 4] == 'B' && matrix [0, 5] == 'B')
			return 'B';
		else if (matrix [0, 2] == 'R' && matrix [0, 3] == 'R' && matrix [0, 4] == 'R' && matrix [0, 5] == 'R')
			return 'R';

		// Each vertical block tests three runs starting at rows 0, 1 and 2, because a run of four
		// fits only three ways into six rows. Here 'B' at [1,2] through [1,5] matches the fifth
		// test.
		if (matrix [1, 0] == 'B' && matrix [1, 1] == 'B' && matrix [1, 2] == 'B' && matrix [1, 3] == 'B')
			return 'B';
		else if (matrix [1, 0] == 'R' && matrix [1, 1] == 'R' && matrix [1, 2] == 'R' && matrix [1, 3] == 'R')
			return 'R';
		else if (matrix [1, 1] == 'B' && matrix [1, 2] == 'B' && matrix [1, 3] == 'B' && matrix [1, 4] == 'B')
			return 'B';
		else if (matrix [1, 1] == 'R' && matrix [1, 2] == 'R' && matrix [1, 3] == 'R' && matrix [1, 4] == 'R')
			return 'R';
		else if (matrix [1, 2] == 'B' && matrix [1, 3] == 'B' && matrix [1, 4] == 'B' && matrix [1, 5] == 'B')
			return 'B';
		else if (matrix [1, 2] == 'R' && matrix [1, 3] == 'R' && matrix [1, 4] == 'R' && matrix [1, 5] == 'R')
			return 'R';

		if (matrix [2, 0] == 'B' && matrix [2, 1] == 'B' && matrix [2, 2] == 'B' && matrix [2, 3] == 'B')
			return 'B';
		else if (matrix [2, 0] == 'R' && matrix [2, 1] == 'R' && matrix [2, 2] == 'R' && matrix [2, 3] == 'R')
			return 'R';
		else if (matrix [2, 1] == 'B' && matrix [2, 2] == 'B' && matrix [2, 3] == 'B' && matrix [2, 4] == 'B')
			return 'B';
		else if (matrix [2, 1] == 'R' && matrix [2, 2] == 'R' && matrix [2, 3] == 'R' && matrix [2, 4] == 'R')
			return 'R';
		else if (matrix [2, 2] == 'B' && matrix [2, 3] == 'B' && matrix [2, 4] == 'B' && matrix [2, 5] == 'B')
			return 'B';
		else if (matrix [2, 2] == 'R' && matrix [2, 3] == 'R' && matrix [2, 4] == 'R' && matrix [2, 5] == 'R')
			return 'R';

		if (matrix [3, 0] == 'B' && matrix [3, 1] == 'B' && matrix [3, 2] == 'B' && matrix [3, 3] == 'B')
			return 'B';
		else if (matrix [3, 0] == 'R' && matrix [3, 1] == 'R' && matrix [3, 2] == 'R' && matrix [3, 3] == 'R')
			return 'R';
		else if (matrix [3, 1] == 'B' && matrix [3, 2] == 'B' && matrix [3, 3] == 'B' && matrix [3, 4] == 'B')
			return 'B';
		else if (matrix [3, 1] == 'R' && matrix [3, 2] == 'R' && matrix [3, 3] == 'R' && matrix [3, 4] == 'R')
			return 'R';
		else if (matrix [3, 2] == 'B' && matrix [3, 3] == 'B' && matrix [3, 4] == 'B' && matrix [3, 5] == 'B')
			return 'B';
		else if (matrix [3, 2] == 'R' && matrix [3, 3] == 'R' && matrix [3, 4] == 'R' && matrix [3, 5] == 'R')
			return 'R';

		if (matrix [4, 0] == 'B' && matrix [4, 1] == 'B' && matrix [4, 2] == 'B' && matrix [4, 3] == 'B')
			return 'B';
		else if (matrix [4, 0] == 'R' && matrix [4, 1] == 'R' && matrix [4, 2] == 'R' && matrix [4, 3] == 'R')
			return 'R';
		else if (matrix [4, 1] == 'B' && matrix [4, 2] == 'B' && matrix [4, 3] == 'B' && matrix [4, 4] == 'B')
			return 'B';
		else if (matrix [4, 1] == 'R' && matrix [4, 2] == 'R' && matrix [4, 3] == 'R' && matrix [4, 4] == 'R')
			return 'R';
		else if (matrix [4, 2] == 'B' && matrix [4, 3] == 'B' && matrix [4, 4] == 'B' && matrix [4, 5] == 'B')
			return 'B';
		else if (matrix [4, 2] == 'R' && matrix [4, 3] == 'R' && matrix [4, 4] == 'R' && matrix [4, 5] == 'R')
			return 'R';

		if (matrix [5, 0] == 'B' && matrix [5, 1] == 'B' && matrix [5, 2] == 'B' && matrix [5, 3] == 'B')
			return 'B';
		else if (matrix [5, 0] == 'R' && matrix [5, 1] == 'R' && matrix [5, 2] == 'R' && matrix [5, 3] == 'R')
			return 'R';
		else if (matrix [5, 1] == 'B' && matrix [5, 2] == 'B' && matrix [5, 3] == 'B' && matrix [5, 4] == 'B')
			return 'B';
		else if (matrix [5, 1] == 'R' && matrix [5, 2] == 'R' && matrix [5, 3] == 'R' && matrix [5, 4] == 'R')
			return 'R';
		else if (matrix [5, 2] == 'B' && matrix [5, 3] == 'B' && matrix [5, 4] == 'B' && matrix [5, 5] == 'B')
			return 'B';
		else if (matrix [5, 2] == 'R' && matrix [5, 3] == 'R' && matrix [5, 4] == 'R' && matrix [5, 5] == 'R')
			return 'R';

		if (matrix [6, 0] == 'B' && matrix [6, 1] == 'B' && matrix [6, 2] == 'B' && matrix [6, 3] == 'B')
			return 'B';
		else if (matrix [6, 0] == 'R' && matrix [6, 1] == 'R' && matrix [6, 2] == 'R' && matrix [6, 3] == 'R')
			return 'R';
		else if (matrix [6, 1] == 'B' && matrix [6, 2] == 'B' && matrix [6, 3] == 'B' && matrix [6, 4] == 'B')
			return 'B';
		else if (matrix [6, 1] == 'R' && matrix [6, 2] == 'R' && matrix [6, 3] == 'R' && matrix [6, 4] == 'R')
			return 'R';
		else if (matrix [6, 2] == 'B' && matrix [6, 3] == 'B' && matrix [6, 4] == 'B' && matrix [6, 5] == 'B')
			return 'B';
		else if (matrix [6, 2] == 'R' && matrix [6, 3] == 'R' && matrix [6, 4] == 'R' && matrix [6, 5] == 'R')
			return 'R';
		// Column Computations Done

		// Diag Computation

		if (matrix [0, 3] == 'B' && matrix [1, 2] == 'B' && matrix [2, 1] == 'B' && matrix [3, 0] == 'B')
			return 'B';
		else if (matrix [0, 3] == 'R' && matrix [1, 2] == 'R' && matrix [2, 1] == 'R' && matrix [3, 0] == 'R')
			return 'R';

		// Diagonal blocks alternate direction: this one rises from [0,0] to [3,3], and the one
		// before falls from [0,3] to [3,0]. Start columns 0 to 3 give twelve runs in each
		// direction.
		if (matrix [3, 3] == 'B' && matrix [2, 2] == 'B' && matrix [1, 1] == 'B' && matrix [0, 0] == 'B')
			return 'B';
		else if (matrix [3, 3] == 'R' && matrix [2, 2] == 'R' && matrix [1, 1] == 'R' && matrix [0, 0] == 'R')
			return 'R';

		if (matrix [0, 4] == 'B' && matrix [1, 3] == 'B' && matrix [2, 2] == 'B' && matrix [3, 1] == 'B')
			return 'B';
		else if (matrix [0, 4] == 'R' && matrix [1, 3] == 'R' && matrix [2, 2] == 'R' && matrix [3, 1] == 'R')
			return 'R';

		if (matrix [3, 4] == 'B' && matrix [2, 3] == 'B' && matrix [1, 2] == 'B' && matrix [0, 1] == 'B')
			return 'B';
		else if (matrix [3, 4] == 'R' && matrix [2, 3] == 'R' && matrix [1, 2] == 'R' && matrix [0, 1] == 'R')
			return 'R';

		if (matrix [0, 5] == 'B' && matrix [1, 4] == 'B' && matrix [2, 3] == 'B' && matrix [3, 2] == 'B')
			return 'B';
		else if (matrix [0, 5] == 'R' && matrix [1, 4] == 'R' && matrix [2, 3] == 'R' && matrix [3, 2] == 'R')
			return 'R';

		if (matrix [3, 5] == 'B' && matrix [2, 4] == 'B' && matrix [1, 3] == 'B' && matrix [0, 2] == 'B')
			return 'B';
		else if (matrix [3, 5] == 'R' && matrix [2, 4] == 'R' && matrix [1, 3] == 'R' && matrix [0, 2] == 'R')
			return 'R';

		if (matrix [1, 3] == 'B' && matrix [2, 2] == 'B' && matrix [3, 1] == 'B' && matrix [4, 0] == 'B')
			return 'B';
		else if (matrix [1, 3] == 'R' && matrix [2, 2] == 'R' && matrix [3, 1] == 'R' && matrix [4, 0] == 'R')
			return 'R';

		if (matrix [4, 3] == 'B' && matrix [3, 2] == 'B' && matrix [2, 1] == 'B' && matrix [1, 0] == 'B')
			return 'B';
		else if (matrix [4, 3] == 'R' && matrix [3, 2] == 'R' && matrix [2, 1] == 'R' && matrix [1, 0] == 'R')
			return 'R';

		if (matrix [1, 4] == 'B' && matrix [2, 3] == 'B' && matrix [3, 2] == 'B' && matrix [4, 1] == 'B')
			return 'B';
		else if (matrix [1, 4] == 'R' && matrix [2, 3] == 'R' && matrix [3, 2] == 'R' && matrix [4, 1] == 'R')
			return 'R';

		if (matrix [4, 4] == 'B' && matrix [3, 3] == 'B' && matrix [2, 2] == 'B' && matrix [1, 1] == 'B')
			return 'B';
		else if (matrix [4, 4] == 'R' && matrix [3, 3] == 'R' && matrix [2, 2] == 'R' && matrix [1, 1] == 'R')
			return 'R';

		if (matrix [1, 5] == 'B' && matrix [2, 4] == 'B' && matrix [3, 3] == 'B' && matrix [4, 2] == 'B')
			return 'B';
		else if (matrix [1, 5] == 'R' && matrix [2, 4] == 'R' && matrix [3, 3] == 'R' && matrix [4, 2] == 'R')
			return 'R';

		if (matrix [4, 5] == 'B' && matrix [3, 4] == 'B' && matrix [2, 3] == 'B' && matrix [1, 2] == 'B')
			return 'B';
		else if (matrix [4, 5] == 'R' && matrix [3, 4] == 'R' && matrix [2, 3] == 'R' && matrix [1, 2] == 'R')
			return 'R';

		if (matrix [2, 3] == 'B' && matrix [3, 2] == 'B' && matrix [4, 1] == 'B' && matrix [5, 0] == 'B')
			return 'B';
		else if (matrix [2, 3] == 'R' && matrix [3, 2] == 'R' && matrix [4, 1] == 'R' && matrix [5, 0] == 'R')
			return 'R';

		if (matrix [5, 3] == 'B' && matrix [4, 2] == 'B' && matrix [3, 1] == 'B' && matrix [2, 0] == 'B')
			return 'B';
		else if (matrix [5, 3] == 'R' && matrix [4, 2] == 'R' && matrix [3, 1] == 'R' && matrix [2, 0] == 'R')
			return 'R';

		if (matrix [2, 4] == 'B' && matrix [3, 3] == 'B' && matrix [4, 2] == 'B' && matrix [5, 1] == 'B')
			return 'B';
		else if (matrix [2, 4] == 'R' && matrix [3, 3] == 'R' && matrix [4, 2] == 'R' && matrix [5, 1] == 'R')
			return 'R';


		if (matrix [5, 4] == 'B' && matrix [4, 3] == 'B' && matrix [3, 2] == 'B' && matrix [2, 1] == 'B')
			return 'B';
		else if (matrix [5, 4] == 'R' && matrix [4, 3] == 'R' && matrix [3, 2] == 'R' && matrix [2, 1] == 'R')
			return 'R';

		if (matrix [2, 5] == 'B' && matrix [3, 4] == 'B' && matrix [4, 3] == 'B' && matrix [5, 2] == 'B')
			return 'B';
		else if (matrix [2, 5] == 'R' && matrix [3, 4] == 'R' && matrix [4, 3] == 'R' && matrix [5, 2] == 'R')
			return 'R';

		if (matrix [5, 5] == 'B' && matrix [4, 4] == 'B' && matrix [3, 3] == 'B' && matrix [2, 2] == 'B')
			return 'B';
		else if (matrix [5, 5] == 'R' && matrix [4, 4] == 'R' && matrix [3, 3] == 'R' && matrix [2, 2] == 'R')
			return 'R';


		// From here every run starts at column 3, the highest possible start, since four cells
		// from column 3 end at column 6.
		if (matrix [3, 3] == 'B' && matrix [4, 2] == 'B' && matrix [5, 1] == 'B' && matrix [6, 0] == 'B')
			return 'B';
		else if (matrix [3, 3] == 'R' && matrix [4, 2] == 'R' && matrix [5, 1] == 'R' && matrix [6, 0] == 'R')
			return 'R';

		if (matrix [6, 3] == 'B' && matrix [5, 2] == 'B' && matrix [4, 1] == 'B' && matrix [3, 0] == 'B')
			return 'B';
		else if (matrix [6, 3] == 'R' && matrix [5, 2] == 'R' && matrix [4, 1] == 'R' && matrix [3, 0] == 'R')
			return 'R';

		if (matrix [3, 4] == 'B' && matrix [4, 3] == 'B' && matrix [5, 2] == 'B' && matrix [6, 1] == 'B')
			return 'B';
		else if (matrix [3, 4] == 'R' && matrix [4, 3] == 'R' && matrix [5, 2] == 'R' && matrix [6, 1] == 'R')
			return 'R';


		if (matrix [6, 4] == 'B' && matrix [5, 3] == 'B' && matrix [4, 2] == 'B' && matrix [3, 1] == 'B')
			return 'B';
		else if (matrix [6, 4] == 'R' && matrix [5, 3] == 'R' && matrix [4, 2] == 'R' && matrix [3, 1] == 'R')
			return 'R';

		if (matrix [3, 5] == 'B' && matrix [4, 4] == 'B' && matrix [5, 3] == 'B' && matrix [6, 2] == 'B')
			return 'B';
		else if (matrix [3, 5] == 'R' && matrix [4, 4] == 'R' && matrix [5, 3] == 'R' && matrix [6, 2] == 'R')
			return 'R';

		if (matrix [6, 5] == 'B' && matrix [5, 4] == 'B' && matrix [4, 3] == 'B' && matrix [3, 2] == 'B')
			return 'B';
		else if (matrix [6, 5] == 'R' && matrix [5, 4] == 'R' && matrix [4, 3] == 'R' && matrix [3, 2] == 'R')
			return 'R';

		// Diag End Computation

		return 'N';
	}
		
	/// <summary>
	/// Chooses and plays the computer's column. For each column whose top cell [col,5] is empty, it
	/// drops a 'B' into the lowest empty cell of a grid copy, scores the result and keeps the
	/// highest score. Ties keep the lowest column because the comparison is strict. The chosen
	/// column gets a Team2 piece, and Config._GameTrun is set to 1. If no column is open, input
	/// stays 0 and column 0 is played.
	/// </summary>
	public int PlayAI()
	{	
		// The search works on this copy, so the live grid that GetWinner reads each frame is not
		// touched during evaluation.
		char[,] fieldCopy = new char[7, 6];

		for(int i=0;i<7;i++)
			for(int j=0;j<6;j++)
				fieldCopy[i,j]=matrix[i,j];

		// Starts far below any reachable score so the first open column always replaces it. A root
		// score is either 100 or lies between -99 and 0.
		int winCol=-20000000;
		// Column to play; it only changes when a strictly higher score is found.
		int input=0;
		int row=-1;
		int score;
		for(int col=0;col<7;col++)
		{
			// Reset for each root column, so every candidate is weighed from 100 downward. An
			// immediate four here scores 1*100, while an 'R' four found one level down scores
			// -1*99.
			p=100;
			score=0;

			// Index 5 is the top row; if that cell is empty, the column can take another piece.
			if(fieldCopy[col,5]=='N')
			{
				// Searching from row 0 upward puts the piece on the lowest empty cell, like a
				// drop.
				for(int rowOne=0;rowOne<6;rowOne++)
				{
					if(fieldCopy[col,rowOne]=='N')
					{
						fieldCopy[col,rowOne]='B';
						row=rowOne;
						break;
					}
				}
				// Because the top cell is empty, the loop above always finds a cell, so this check
				// passes whenever it is reached.
				if(row!=-1)
				{
					// The budget is per root column: Max and Min below evaluate moves for this
					// candidate until the counter reaches Max_Deep, after which deeper calls
					// return 0.
					TMP_Max_Deep=0;
					// evaluationFunction gives 1 for a 'B' four, -1 for an 'R' four and 0
					// otherwise, scaled here by p, which is 100.
					int value=evaluationFunction(fieldCopy)*p;

					// Any four on the board ends the search for this column. Only a value of 0
					// goes on to Max, with the weight one lower at 99.
					if(value==0)
					{	
						score+=value+Max(fieldCopy,(p-1));
					}
					else
					{
						score+=value;
					}

					// Removes the trial piece, and RestToken below then recopies the whole grid
					// from matrix.
					fieldCopy[col,row]='N';
					// Strict comparison: when every candidate scores 0, the lowest open column is
					// kept.
					if(score>winCol)
					{
						winCol=score;
						input=col;
					}
					RestToken(fieldCopy);
				}
			}
		}

		// input ranges over 0 to 6, so _Token needs an entry for each of those columns. The piece
		// is placed with Team2 and token id 2.
		_Token [input].CreateToken (Team.Team2, 2);
		// Update reads this value to move the turn marker back to the first position.
		Config._GameTrun = 1;
		return input;
	}

	/// <summary>
	/// Overwrites the given grid with the live matrix, so the next root column starts from the real
	/// board.
	/// </summary>
	void RestToken(char[,] fieldCopy)
	{
		for(int i=0;i<7;i++)
			for(int j=0;j<6;j++)
				fieldCopy[i,j]=matrix[i,j];		
	}

	/// <summary>
	/// Max and Min call this before each trial, so every move starts from the parent board instead
	/// of the previous sibling's board.
	/// </summary>
	void CopyToken(char[,] fieldCopy, char[,] org)
	{
		for(int i=0;i<7;i++)
			for(int j=0;j<6;j++)
				fieldCopy[i,j]=org[i,j];		
	}

	/// <summary>
	/// Scores a board after a 'B' move by trying each open column for 'R'. A trial scores -_p if
	/// the 'R' piece completes a four, otherwise the result of Min one weight lower, and the lowest
	/// score is kept. The result is never above 0.
	/// </summary>
	public int Max(char[,] fieldCopy, int _p)
	{
		// If Over Tmp Max Deep
		if (TMP_Max_Deep >= Max_Deep)
		{
			// The budget is checked only on entry. A call entered with the counter at 119 still
			// evaluates up to seven moves, raising it to 126, but each child it starts returns 0
			// here at once.
			return 0;
		}

		// A fresh scratch board per call, so the caller's board is never changed by this level.
		char[,] fields = new char[7, 6];
		// Starting at 0 caps the result at 0: only negative scores replace it, and a level with no
		// open column returns 0.
		int least = 0;
		int score;
		int row = -1;

		for (int col = 0; col < 7; col++) 
		{
			// Restores the parent board before each column, which removes the previous trial
			// piece.
			CopyToken(fields,fieldCopy);
			score = 0;

			if (fields [col, 5] == 'N')
			{
				for (int rowOne = 0; rowOne < 6; rowOne++) 
				{
					if (fields [col, rowOne] == 'N') 
					{
						// Max places 'R', so this level tries the replies to the 'B' move that
						// PlayAI or Min just made.
						fields [col, rowOne] = 'R';
						row = rowOne;
						break;
					}
				}
				if(row!=-1)
				{
					// Every evaluated move at any level counts against the shared budget.
					TMP_Max_Deep++;
					int value = evaluationFunction (fields)*_p;

					if (value == 0) 
					{
						// A value of 0 means no four, so the board goes to Min with the weight
						// lowered by one. Min's result is never below 0, so such a trial cannot
						// lower least.
						score = value + Min (fields, (_p-1));
					} 
					else 
					{
						score = value;
					}

					// Keeps the lowest score: for example, trials scoring 0, -97 and 0 give -97.
					if (score < least) 
					{
						least = score; 
					}
				}
			}
		}
		return least;
	}

	/// <summary>
	/// Mirror of Max for 'B' moves. Each open column gets a 'B' and scores _p on a four, otherwise
	/// the result of Max one weight lower. The highest score is kept with 0 as the floor, and the
	/// same entry cutoff on TMP_Max_Deep applies.
	/// </summary>
	public int Min(char[,] fieldCopy,int _p)
	{
		// If Over Tmp Max Deep
		if (TMP_Max_Deep >= Max_Deep)
		{
			// Same entry-only check as in Max. Because the counter is shared, the first branches
			// explored can use up the budget and leave later branches at 0.
			return 0;
		}

		char[,] fields=new char[7,6];
		// This holds the highest score so far; starting at 0 means the result is never negative.
		int least=0;
		int score;
		int row=-1;

		for(int col=0;col<7;col++)
		{
			CopyToken(fields,fieldCopy);
			score=0;

			if(fields[col,5]=='N')
			{
				for(int rowOne=0;rowOne<6;rowOne++)
				{
					if(fields[col,rowOne]=='N')
					{
						// 'B' is the same mark PlayAI places for its own candidate.
						fields[col,rowOne]='B';
						row=rowOne;
						break;
					}
				}
				if(row!=-1)
				{
					TMP_Max_Deep++;
					// Value and weight are multiplied in two steps, with the same result as in
					// Max. For example, a 'B' four at weight 98 scores 98.
					int value=evaluationFunction(fields);
					value=value*_p;
					if(value==0)
					{
						// Only a board with no four reaches Max, and Max's result is never above
						// 0, so such a trial cannot raise least.
						score=value+Max(fields,(_p-1));
					}
					else
					{
						score=value;
					}
					// Keeps the highest score, so one winning 'B' reply is enough to lift the
					// result above 0.
					if(score>least)
					{
						least=score;
					}
				}
			}	
		}
		return least;
	}

	/// <summary>
	/// Maps a board to 1 when GetWinnerAI reports a 'B' four, -1 for an 'R' four and 0 otherwise.
	/// GetWinnerAI may run twice for one board, once for each comparison.
	/// </summary>
	public int evaluationFunction(char[,] fieldCopy)
	{
		if(GetWinnerAI(fieldCopy)=='R')
			return -1;
		else if(GetWinnerAI(fieldCopy)=='B')
			return 1;
		else
			return 0;
	}

	/// <summary>
	/// Repeats GetWinner's scan window for window and in the same order, but on the board passed in
	/// instead of the static grid, so the search can test boards that are not on screen. It returns
	/// 'B', 'R' or 'N', and the first matching window decides.
	/// </summary>
	public static char GetWinnerAI(char[,] fieldCopy)
	{
		// Row Computations
		if(fieldCopy[0,0]=='B' && fieldCopy[1,0]=='B' && fieldCopy[2,0]=='B' && fieldCopy[3,0]=='B')
			return 'B';
		else if(fieldCopy[0,0]=='R' && fieldCopy[1,0]=='R' && fieldCopy[2,0]=='R' && fieldCopy[3,0]=='R')
			return 'R';
		else if(fieldCopy[1,0]=='B' && fieldCopy[2,0]=='B' && fieldCopy[3,0]=='B' && fieldCopy[4,0]=='B')
			return 'B';
		else if(fieldCopy[1,0]=='R' && fieldCopy[2,0]=='R' && fieldCopy[3,0]=='R' && fieldCopy[4,0]=='R')
			return 'R';
		else if(fieldCopy[2,0]=='B' && fieldCopy[3,0]=='B' && fieldCopy[4,0]=='B' && fieldCopy[5,0]=='B')
			return 'B';
		else if(fieldCopy[2,0]=='R' && fieldCopy[3,0]=='R' && fieldCopy[4,0]=='R' && fieldCopy[5,0]=='R')
			return 'R';
		else if(fieldCopy[3,0]=='B' && fieldCopy[4,0]=='B' && fieldCopy[5,0]=='B' && fieldCopy[6,0]=='B')
			return 'B';
		else if(fieldCopy[3,0]=='R' && fieldCopy[4,0]=='R' && fieldCopy[5,0]=='R' && fieldCopy[6,0]=='R')
			return 'R';

		// The horizontal blocks for rows 1 to 5 repeat the row-0 pattern: four runs starting at
		// columns 0 to 3.
		if(fieldCopy[0,1]=='B' && fieldCopy[1,1]=='B' && fieldCopy[2,1]=='B' && fieldCopy[3,1]=='B')
			return 'B';
		else if(fieldCopy[0,1]=='R' && fieldCopy[1,1]=='R' && fieldCopy[2,1]=='R' && fieldCopy[3,1]=='R')
			return 'R';
		else if(fieldCopy[1,1]=='B' && fieldCopy[2,1]=='B' && fieldCopy[3,1]=='B' && fieldCopy[4,1]=='B')
			return 'B';
		else if(fieldCopy[1,1]=='R' && fieldCopy[2,1]=='R' && fieldCopy[3,1]=='R' && fieldCopy[4,1]=='R')
			return 'R';
		else if(fieldCopy[2,1]=='B' && fieldCopy[3,1]=='B' && fieldCopy[4,1]=='B' && fieldCopy[5,1]=='B')
			return 'B';
		else if(fieldCopy[2,1]=='R' && fieldCopy[3,1]=='R' && fieldCopy[4,1]=='R' && fieldCopy[5,1]=='R')
			return 'R';
		else if(fieldCopy[3,1]=='B' && fieldCopy[4,1]=='B' && fieldCopy[5,1]=='B' && fieldCopy[6,1]=='B')
			return 'B';
		else if(fieldCopy[3,1]=='R' && fieldCopy[4,1]=='R' && fieldCopy[5,1]=='R' && fieldCopy[6,1]=='R')
			return 'R';

		if(fieldCopy[0,2]=='B' && fieldCopy[1,2]=='B' && fieldCopy[2,2]=='B' && fieldCopy[3,2]=='B')
			return 'B';
		else if(fieldCopy[0,2]=='R' && fieldCopy[1,2]=='R' && fieldCopy[2,2]=='R' && fieldCopy[3,2]=='R')
			return 'R';
		else if(fieldCopy[1,2]=='B' && fieldCopy[2,2]=='B' && fieldCopy[3,2]=='B' && fieldCopy[4,2]=='B')
			return 'B';
		else if(fieldCopy[1,2]=='R' && fieldCopy[2,2]=='R' && fieldCopy[3,2]=='R' && fieldCopy[4,2]=='R')
			return 'R';
		else if(fieldCopy[2,2]=='B' && fieldCopy[3,2]=='B' && fieldCopy[4,2]=='B' && fieldCopy[5,2]=='B')
			return 'B';
		else if(fieldCopy[2,2]=='R' && fieldCopy[3,2]=='R' && fieldCopy[4,2]=='R' && fieldCopy[5,2]=='R')
			return 'R';
		else if(fieldCopy[3,2]=='B' && fieldCopy[4,2]=='B' && fieldCopy[5,2]=='B' && fieldCopy[6,2]=='B')
			return 'B';
		else if(fieldCopy[3,2]=='R' && fieldCopy[4,2]=='R' && fieldCopy[5,2]=='R' && fieldCopy[6,2]=='R')
			return 'R';

		if(fieldCopy[0,3]=='B' && fieldCopy[1,3]=='B' && fieldCopy[2,3]=='B' && fieldCopy[3,3]=='B')
			return 'B';
		else if(fieldCopy[0,3]=='R' && fieldCopy[1,3]=='R' && fieldCopy[2,3]=='R' && fieldCopy[3,3]=='R')
			return 'R';
		else if(fieldCopy[1,3]=='B' && fieldCopy[2,3]=='B' && fieldCopy[3,3]=='B' && fieldCopy[4,3]=='B')
			return 'B';
		else if(fieldCopy[1,3]=='R' && fieldCopy[2,3]=='R' && fieldCopy[3,3]=='R' && fieldCopy[4,3]=='R')
			return 'R';
		else if(fieldCopy[2,3]=='B' && fieldCopy[3,3]=='B' && fieldCopy[4,3]=='B' && fieldCopy[5,3]=='B')
			return 'B';
		else if(fieldCopy[2,3]=='R' && fieldCopy[3,3]=='R' && fieldCopy[4,3]=='R' && fieldCopy[5,3]=='R')
			return 'R';
		else if(fieldCopy[3,3]=='B' && fieldCopy[4,3]=='B' && fieldCopy[5,3]=='B' && fieldCopy[6,3]=='B')
			return 'B';
		else if(fieldCopy[3,3]=='R' && fieldCopy[4,3]=='R' && fieldCopy[5,3]=='R' && fieldCopy[6,3]=='R')
			return 'R';

		if(fieldCopy[0,4]=='B' && fieldCopy[1,4]=='B' && fieldCopy[2,4]=='B' && fieldCopy[3,4]=='B')
			return 'B';
		else if(fieldCopy[0,4]=='R' && fieldCopy[1,4]=='R' && fieldCopy[2,4]=='R' && fieldCopy[3,4]=='R')
			return 'R';
		else if(fieldCopy[1,4]=='B' && fieldCopy[2,4]=='B' && fieldCopy[3,4]=='B' && fieldCopy[4,4]=='B')
			return 'B';
		else if(fieldCopy[1,4]=='R' && fieldCopy[2,4]=='R' && fieldCopy[3,4]=='R' && fieldCopy[4,4]=='R')
			return 'R';
		else if(fieldCopy[2,4]=='B' && fieldCopy[3,4]=='B' && fieldCopy[4,4]=='B' && fieldCopy[5,4]=='B')
			return 'B';
		else if(fieldCopy[2,4]=='R' && fieldCopy[3,4]=='R' && fieldCopy[4,4]=='R' && fieldCopy[5,4]=='R')
			return 'R';
		else if(fieldCopy[3,4]=='B' && fieldCopy[4,4]=='B' && fieldCopy[5,4]=='B' && fieldCopy[6,4]=='B')
			return 'B';
		else if(fieldCopy[3,4]=='R' && fieldCopy[4,4]=='R' && fieldCopy[5,4]=='R' && fieldCopy[6,4]=='R')
			return 'R';

		if(fieldCopy[0,5]=='B' && fieldCopy[1,5]=='B' && fieldCopy[2,5]=='B' && fieldCopy[3,5]=='B')
			return 'B';
		else if(fieldCopy[0,5]=='R' && fieldCopy[1,5]=='R' && fieldCopy[2,5]=='R' && fieldCopy[3,5]=='R')
			return 'R';
		else if(fieldCopy[1,5]=='B' && fieldCopy[2,5]=='B' && fieldCopy[3,5]=='B' && fieldCopy[4,5]=='B')
			return 'B';
		else if(fieldCopy[1,5]=='R' && fieldCopy[2,5]=='R' && fieldCopy[3,5]=='R' && fieldCopy[4,5]=='R')
			return 'R';
		else if(fieldCopy[2,5]=='B' && fieldCopy[3,5]=='B' && fieldCopy[4,5]=='B' && fieldCopy[5,5]=='B')
			return 'B';
		else if(fieldCopy[2,5]=='R' && fieldCopy[3,5]=='R' && fieldCopy[4,5]=='R' && fieldCopy[5,5]=='R')
			return 'R';
		else if(fieldCopy[3,5]=='B' && fieldCopy[4,5]=='B' && fieldCopy[5,5]=='B' && fieldCopy[6,5]=='B')
			return 'B';
		else if(fieldCopy[3,5]=='R' && fieldCopy[4,5]=='R' && fieldCopy[5,5]=='R' && fieldCopy[6,5]=='R')
			return 'R';


		// Column Computations
		if(fieldCopy[0,0]=='B' && fieldCopy[0,1]=='B' && fieldCopy[0,2]=='B' && fieldCopy[0,3]=='B')
			return 'B';
		else if(fieldCopy[0,0]=='R' && fieldCopy[0,1]=='R' && fieldCopy[0,2]=='R' && fieldCopy[0,3]=='R')
			return 'R';
		else if(fieldCopy[0,1]=='B' && fieldCopy[0,2]=='B' && fieldCopy[0,3]=='B' && fieldCopy[0,4]=='B')
			return 'B';
		else if(fieldCopy[0,1]=='R' && fieldCopy[0,2]=='R' && fieldCopy[0,3]=='R' && fieldCopy[0,4]=='R')
			return 'R';
		else if(fieldCopy[0,2]=='B' && fieldCopy[0,3]=='B' && fieldCopy[0,4]=='B' && fieldCopy[0,5]=='B')
			return 'B';
		else if(fieldCopy[0,2]=='R' && fieldCopy[0,3]=='R' && fieldCopy[0,4]=='R' && fieldCopy[0,5]=='R')
			return 'R';

		if(fieldCopy[1,0]=='B' && fieldCopy[1,1]=='B' && fieldCopy[1,2]=='B' && fieldCopy[1,3]=='B')
			return 'B';
		else if(fieldCopy[1,0]=='R' && fieldCopy[1,1]=='R' && fieldCopy[1,2]=='R' && fieldCopy[1,3]=='R')
			return 'R';
		else if(fieldCopy[1,1]=='B' && fieldCopy[1,2]=='B' && fieldCopy[1,3]=='B' && fieldCopy[1,4]=='B')
			return 'B';
		else if(fieldCopy[1,1]=='R' && fieldCopy[1,2]=='R' && fieldCopy[1,3]=='R' && fieldCopy[1,4]=='R')
			return 'R';
		else if(fieldCopy[1,2]=='B' && fieldCopy[1,3]=='B' && fieldCopy[1,4]=='B' && fieldCopy[1,5]=='B')
			return 'B';
		else if(fieldCopy[1,2]=='R' && fieldCopy[1,3]=='R' && fieldCopy[1,4]=='R' && fieldCopy[1,5]=='R')
			return 'R';

		// Vertical blocks here also test only start rows 0, 1 and 2, so a run always ends by row
		// 5.
		if(fieldCopy[2,0]=='B' && fieldCopy[2,1]=='B' && fieldCopy[2,2]=='B' && fieldCopy[2,3]=='B')
			return 'B';
		else if(fieldCopy[2,0]=='R' && fieldCopy[2,1]=='R' && fieldCopy[2,2]=='R' && fieldCopy[2,3]=='R')
			return 'R';
		else if(fieldCopy[2,1]=='B' && fieldCopy[2,2]=='B' && fieldCopy[2,3]=='B' && fieldCopy[2,4]=='B')
			return 'B';
		else if(fieldCopy[2,1]=='R' && fieldCopy[2,2]=='R' && fieldCopy[2,3]=='R' && fieldCopy[2,4]=='R')
			return 'R';
		else if(fieldCopy[2,2]=='B' && fieldCopy[2,3]=='B' && fieldCopy[2,4]=='B' && fieldCopy[2,5]=='B')
			return 'B';
		else if(fieldCopy[2,2]=='R' && fieldCopy[2,3]=='R' && fieldCopy[2,4]=='R' && fieldCopy[2,5]=='R')
			return 'R';

		if(fieldCopy[3,0]=='B' && fieldCopy[3,1]=='B' && fieldCopy[3,2]=='B' && fieldCopy[3,3]=='B')
			return 'B';
		else if(fieldCopy[3,0]=='R' && fieldCopy[3,1]=='R' && fieldCopy[3,2]=='R' && fieldCopy[3,3]=='R')
			return 'R';
		else if(fieldCopy[3,1]=='B' && fieldCopy[3,2]=='B' && fieldCopy[3,3]=='B' && fieldCopy[3,4]=='B')
			return 'B';
		else if(fieldCopy[3,1]=='R' && fieldCopy[3,2]=='R' && fieldCopy[3,3]=='R' && fieldCopy[3,4]=='R')
			return 'R';
		else if(fieldCopy[3,2]=='B' && fieldCopy[3,3]=='B' && fieldCopy[3,4]=='B' && fieldCopy[3,5]=='B')
			return 'B';
		else if(fieldCopy[3,2]=='R' && fieldCopy[3,3]=='R' && fieldCopy[3,4]=='R' && fieldCopy[3,5]=='R')
			return 'R';

		if(fieldCopy[4,0]=='B' && fieldCopy[4,1]=='B' && fieldCopy[4,2]=='B' && fieldCopy[4,3]=='B')
			return 'B';
		else if(fieldCopy[4,0]=='R' && fieldCopy[4,1]=='R' && fieldCopy[4,2]=='R' && fieldCopy[4,3]=='R')
			return 'R';
		else if(fieldCopy[4,1]=='B' && fieldCopy[4,2]=='B' && fieldCopy[4,3]=='B' && fieldCopy[4,4]=='B')
			return 'B';
		else if(fieldCopy[4,1]=='R' && fieldCopy[4,2]=='R' && fieldCopy[4,3]=='R' && fieldCopy[4,4]=='R')
			return 'R';
		else if(fieldCopy[4,2]=='B' && fieldCopy[4,3]=='B' && fieldCopy[4,4]=='B' && fieldCopy[4,5]=='B')
			return 'B';
		else if(fieldCopy[4,2]=='R' && fieldCopy[4,3]=='R' && fieldCopy[4,4]=='R' && fieldCopy[4,5]=='R')
			return 'R';

		if(fieldCopy[5,0]=='B' && fieldCopy[5,1]=='B' && fieldCopy[5,2]=='B' && fieldCopy[5,3]=='B')
			return 'B';
		else if(fieldCopy[5,0]=='R' && fieldCopy[5,1]=='R' && fieldCopy[5,2]=='R' && fieldCopy[5,3]=='R')
			return 'R';
		else if(fieldCopy[5,1]=='B' && fieldCopy[5,2]=='B' && fieldCopy[5,3]=='B' && fieldCopy[5,4]=='B')
			return 'B';
		else if(fieldCopy[5,1]=='R' && fieldCopy[5,2]=='R' && fieldCopy[5,3]=='R' && fieldCopy[5,4]=='R')
			return 'R';
		else if(fieldCopy[5,2]=='B' && fieldCopy[5,3]=='B' && fieldCopy[5,4]=='B' && fieldCopy[5,5]=='B')
			return 'B';
		else if(fieldCopy[5,2]=='R' && fieldCopy[5,3]=='R' && fieldCopy[5,4]=='R' && fieldCopy[5,5]=='R')
			return 'R';

		if(fieldCopy[6,0]=='B' && fieldCopy[6,1]=='B' && fieldCopy[6,2]=='B' && fieldCopy[6,3]=='B')
			return 'B';
		else if(fieldCopy[6,0]=='R' && fieldCopy[6,1]=='R' && fieldCopy[6,2]=='R' && fieldCopy[6,3]=='R')
			return 'R';
		else if(fieldCopy[6,1]=='B' && fieldCopy[6,2]=='B' && fieldCopy[6,3]=='B' && fieldCopy[6,4]=='B')
			return 'B';
		else if(fieldCopy[6,1]=='R' && fieldCopy[6,2]=='R' && fieldCopy[6,3]=='R' && fieldCopy[6,4]=='R')
			return 'R';
		else if(fieldCopy[6,2]=='B' && fieldCopy[6,3]=='B' && fieldCopy[6,4]=='B' && fieldCopy[6,5]=='B')
			return 'B';
		else if(fieldCopy[6,2]=='R' && fieldCopy[6,3]=='R' && fieldCopy[6,4]=='R' && fieldCopy[6,5]=='R')
			return 'R';


		// Diag Computation
		if (fieldCopy [0, 3] == 'B' && fieldCopy [1, 2] == 'B' && fieldCopy [2, 1] == 'B' && fieldCopy [3, 0] == 'B')
			return 'B';
		else if (fieldCopy [0, 3] == 'R' && fieldCopy [1, 2] == 'R' && fieldCopy [2, 1] == 'R' && fieldCopy [3, 0] == 'R')
			return 'R';

		// Rising and falling diagonals alternate exactly as in GetWinner, twelve of each.
		if (fieldCopy [3, 3] == 'B' && fieldCopy [2, 2] == 'B' && fieldCopy [1, 1] == 'B' && fieldCopy [0, 0] == 'B')
			return 'B';
		else if (fieldCopy [3, 3] == 'R' && fieldCopy [2, 2] == 'R' && fieldCopy [1, 1] == 'R' && fieldCopy [0, 0] == 'R')
			return 'R';

		if (fieldCopy [0, 4] == 'B' && fieldCopy [1, 3] == 'B' && fieldCopy [2, 2] == 'B' && fieldCopy [3, 1] == 'B')
			return 'B';
		else if (fieldCopy [0, 4] == 'R' && fieldCopy [1, 3] == 'R' && fieldCopy [2, 2] == 'R' && fieldCopy [3, 1] == 'R')
			return 'R';

		if (fieldCopy [3, 4] == 'B' && fieldCopy [2, 3] == 'B' && fieldCopy [1, 2] == 'B' && fieldCopy [0, 1] == 'B')
			return 'B';
		else if (fieldCopy [3, 4] == 'R' && fieldCopy [2, 3] == 'R' && fieldCopy [1, 2] == 'R' && fieldCopy [0, 1] == 'R')
			return 'R';

		if (fieldCopy [0, 5] == 'B' && fieldCopy [1, 4] == 'B' && fieldCopy [2, 3] == 'B' && fieldCopy [3, 2] == 'B')
			return 'B';
		else if (fieldCopy [0, 5] == 'R' && fieldCopy [1, 4] == 'R' && fieldCopy [2, 3] == 'R' && fieldCopy [3, 2] == 'R')
			return 'R';

		if (fieldCopy [3, 5] == 'B' && fieldCopy [2, 4] == 'B' && fieldCopy [1, 3] == 'B' && fieldCopy [0, 2] == 'B')
			return 'B';
		else if (fieldCopy [3, 5] == 'R' && fieldCopy [2, 4] == 'R' && fieldCopy [1, 3] == 'R' && fieldCopy [0, 2] == 'R')
			return 'R';

		if (fieldCopy [1, 3] == 'B' && fieldCopy [2, 2] == 'B' && fieldCopy [3, 1] == 'B' && fieldCopy [4, 0] == 'B')
			return 'B';
		else if (fieldCopy [1, 3] == 'R' && fieldCopy [2, 2] == 'R' && fieldCopy [3, 1] == 'R' && fieldCopy [4, 0] == 'R')
			return 'R';

		if (fieldCopy [4, 3] == 'B' && fieldCopy [3, 2] == 'B' && fieldCopy [2, 1] == 'B' && fieldCopy [1, 0] == 'B')
			return 'B';
		else if (fieldCopy [4, 3] == 'R' && fieldCopy [3, 2] == 'R' && fieldCopy [2, 1] == 'R' && fieldCopy [1, 0] == 'R')
			return 'R';

		if (fieldCopy [1, 4] == 'B' && fieldCopy [2, 3] == 'B' && fieldCopy [3, 2] == 'B' && fieldCopy [4, 1] == 'B')
			return 'B';
		else if (fieldCopy [1, 4] == 'R' && fieldCopy [2, 3] == 'R' && fieldCopy [3, 2] == 'R' && fieldCopy [4, 1] == 'R')
			return 'R';

		if (fieldCopy [4, 4] == 'B' && fieldCopy [3, 3] == 'B' && fieldCopy [2, 2] == 'B' && fieldCopy [1, 1] == 'B')
			return 'B';
		else if (fieldCopy [4, 4] == 'R' && fieldCopy [3, 3] == 'R' && fieldCopy [2, 2] == 'R' && fieldCopy [1, 1] == 'R')
			return 'R';

		if (fieldCopy [1, 5] == 'B' && fieldCopy [2, 4] == 'B' && fieldCopy [3, 3] == 'B' && fieldCopy [4, 2] == 'B')
			return 'B';
		else if (fieldCopy [1, 5] == 'R' && fieldCopy [2, 4] == 'R' && fieldCopy [3, 3] == 'R' && fieldCopy [4, 2] == 'R')
			return 'R';

		if (fieldCopy [4, 5] == 'B' && fieldCopy [3, 4] == 'B' && fieldCopy [2, 3] == 'B' && fieldCopy [1, 2] == 'B')
			return 'B';
		else if (fieldCopy [4, 5] == 'R' && fieldCopy [3, 4] == 'R' && fieldCopy [2, 3] == 'R' && fieldCopy [1, 2] == 'R')
			return 'R';

		if (fieldCopy [2, 3] == 'B' && fieldCopy [3, 2] == 'B' && fieldCopy [4, 1] == 'B' && fieldCopy [5, 0] == 'B')
			return 'B';
		else if (fieldCopy [2, 3] == 'R' && fieldCopy [3, 2] == 'R' && fieldCopy [4, 1] == 'R' && fieldCopy [5, 0] == 'R')
			return 'R';

		if (fieldCopy [5, 3] == 'B' && fieldCopy [4, 2] == 'B' && fieldCopy [3, 1] == 'B' && fieldCopy [2, 0] == 'B')
			return 'B';
		else if (fieldCopy [5, 3] == 'R' && fieldCopy [4, 2] == 'R' && fieldCopy [3, 1] == 'R' && fieldCopy [2, 0] == 'R')
			return 'R';

		if (fieldCopy [2, 4] == 'B' && fieldCopy [3, 3] == 'B' && fieldCopy [4, 2] == 'B' && fieldCopy [5, 1] == 'B')
			return 'B';
		else if (fieldCopy [2, 4] == 'R' && fieldCopy [3, 3] == 'R' && fieldCopy [4, 2] == 'R' && fieldCopy [5, 1] == 'R')
			return 'R';


		if (fieldCopy [5, 4] == 'B' && fieldCopy [4, 3] == 'B' && fieldCopy [3, 2] == 'B' && fieldCopy [2, 1] == 'B')
			return 'B';
		else if (fieldCopy [5, 4] == 'R' && fieldCopy [4, 3] == 'R' && fieldCopy [3, 2] == 'R' && fieldCopy [2, 1] == 'R')
			return 'R';

		if (fieldCopy [2, 5] == 'B' && fieldCopy [3, 4] == 'B' && fieldCopy [4, 3] == 'B' && fieldCopy [5, 2] == 'B')
			return 'B';
		else if (fieldCopy [2, 5] == 'R' && fieldCopy [3, 4] == 'R' && fieldCopy [4, 3] == 'R' && fieldCopy [5, 2] == 'R')
			return 'R';

		if (fieldCopy [5, 5] == 'B' && fieldCopy [4, 4] == 'B' && fieldCopy [3, 3] == 'B' && fieldCopy [2, 2] == 'B')
			return 'B';
		else if (fieldCopy [5, 5] == 'R' && fieldCopy [4, 4] == 'R' && fieldCopy [3, 3] == 'R' && fieldCopy [2, 2] == 'R')
			return 'R';


		// As in GetWinner, the last six windows start at column 3 and end at column 6.
		if (fieldCopy [3, 3] == 'B' && fieldCopy [4, 2] == 'B' && fieldCopy [5, 1] == 'B' && fieldCopy [6, 0] == 'B')
			return 'B';
		else if (fieldCopy [3, 3] == 'R' && fieldCopy [4, 2] == 'R' && fieldCopy [5, 1] == 'R' && fieldCopy [6, 0] == 'R')
			return 'R';

		if (fieldCopy [6, 3] == 'B' && fieldCopy [5, 2] == 'B' && fieldCopy [4, 1] == 'B' && fieldCopy [3, 0] == 'B')
			return 'B';
		else if (fieldCopy [6, 3] == 'R' && fieldCopy [5, 2] == 'R' && fieldCopy [4, 1] == 'R' && fieldCopy [3, 0] == 'R')
			return 'R';

		if (fieldCopy [3, 4] == 'B' && fieldCopy [4, 3] == 'B' && fieldCopy [5, 2] == 'B' && fieldCopy [6, 1] == 'B')
			return 'B';
		else if (fieldCopy [3, 4] == 'R' && fieldCopy [4, 3] == 'R' && fieldCopy [5, 2] == 'R' && fieldCopy [6, 1] == 'R')
			return 'R';


		if (fieldCopy [6, 4] == 'B' && fieldCopy [5, 3] == 'B' && fieldCopy [4, 2] == 'B' && fieldCopy [3, 1] == 'B')
			return 'B';
		else if (fieldCopy [6, 4] == 'R' && fieldCopy [5, 3] == 'R' && fieldCopy [4, 2] == 'R' && fieldCopy [3, 1] == 'R')
			return 'R';

		if (fieldCopy [3, 5] == 'B' && fieldCopy [4, 4] == 'B' && fieldCopy [5, 3] == 'B' && fieldCopy [6, 2] == 'B')
			return 'B';
		else if (fieldCopy [3, 5] == 'R' && fieldCopy [4, 4] == 'R' && fieldCopy [5, 3] == 'R' && fieldCopy [6, 2] == 'R')
			return 'R';

		if (fieldCopy [6, 5] == 'B' && fieldCopy [5, 4] == 'B' && fieldCopy [4, 3] == 'B' && fieldCopy [3, 2] == 'B')
			return 'B';
		else if (fieldCopy [6, 5] == 'R' && fieldCopy [5, 4] == 'R' && fieldCopy [4, 3] == 'R' && fieldCopy [3, 2] == 'R')
			return 'R';

		// Diag End Computation
		return 'N';
	}
}
