/*
 * Runs a coroutine client for a remote data-storage HTTP API. Each public coroutine builds a
 * WWWForm with the app and game keys from Config plus its own fields, posts it to an endpoint
 * under Config.urlDataStorage, waits for the WWW, and then compares the plain-text reply with
 * short status words such as "wrong", "error", "bye", "false" and some endpoint-specific ones. A
 * matching reply sets the private error string or shows a UIPopup; any other reply is split on
 * commas and written into PlayerPrefs (id, username, money, score, login) or into Config
 * collections. Login, SignUp and FacebookSignUp end the same way on success: they store the
 * profile, switch GUIManager's window and start NetworkForntEnd, while GameEnd, ChangeMoney and
 * ChangeItem later send the stored "id".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;
using System.Text.RegularExpressions;

public class DataStorgeApi : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the instance that woke last, so it stays unset until some instance has run
	/// Awake.
	/// </summary>
	public static DataStorgeApi _DataStorgeApi;

	// ChangeItem hands type 1 to Shop.AddItem and type 2 to Shop.AddToken.
	public enum ItemType { Watch = 1, Token = 2 }


	/// <summary>
	/// Only appended to the debug log in FacebookSignUp.
	/// </summary>
	public string textTest;
	/// <summary>
	/// Holds a message for the last recognised status reply. Login and GameEnd clear it first; the
	/// other coroutines only overwrite it on a match, so an earlier message survives a call that
	/// succeeds.
	/// </summary>
	string error;

	void Awake ()
	{
		_DataStorgeApi = this;
	}


	/// <summary>
	/// Posts the Facebook json and the platform name to api/facebooklogin. A successful reply is
	/// "id,username,money,score"; for example "42,ann,100,7" stores id "42", username "ann", money
	/// 100 and score 7. A non-numeric money or score makes Convert.ToInt32 throw, which ends the
	/// coroutine before "login" is set.
	/// </summary>
	public IEnumerator FacebookSignUp (string json)
	{

		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("json", json);
		data.AddField ("platform",Application.platform.ToString());


		WWW _www = new WWW (Config.urlDataStorage + "api/facebooklogin", data);

		// Suspends the coroutine until the request finishes, with success or with an error.
		yield return _www;

		Debug.Log (_www.data + "/" + textTest);
		// The status words are tested before the field count: a bare word such as "wrong" splits
		// into one field and would otherwise fall into the "NO ANSWER" branch.
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			error = "gameData for the given user is not available";
		} else if (_www.text.Split (',').Length < 4) {
			error = "NO ANSWER " + _www.error;
		} else {

			// Shows the raw reply in a warning popup before it is parsed.
			UIPopup.Popup.ShowPopup (PopType.Warning,_www.text);



			string[] datastorge = _www.text.Split (',');
			PlayerPrefs.SetString ("id", datastorge [0]);
			PlayerPrefs.SetString ("username", datastorge [1]);
			PlayerPrefs.SetInt ("money", System.Convert.ToInt32 (datastorge [2]));
			PlayerPrefs.SetInt ("score", System.Convert.ToInt32 (datastorge [3]));
			// Setting "login" to 1 records that a session's profile is now in PlayerPrefs.
			PlayerPrefs.SetInt("login",1);

			GUIManager.guiManager._GUIWindow = GUIWindow.MainWindow;
			NetworkForntEnd._NetworkForntEnd.InitStart ();
			NetworkForntEnd._NetworkForntEnd.Connect ();
		
		



		}
	}




	/// <summary>
	/// Posts the json and a username to api/fbconnect. Nothing is stored: the reply either sets
	/// error or is written to the log.
	/// </summary>
	public IEnumerator FacebookConnect (string json, string username)
	{

		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("json", json);
		data.AddField ("username", username);

		WWW _www = new WWW (Config.urlDataStorage + "api/fbconnect", data);

		yield return _www;

		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			error = "IF one of the users is invalid (dose not exisit) ";
		} else if (_www.data == "conflict") {
			error = "IF this user is already connected to that user ";
		} else if (_www.data == "already") {
			error = " IF this user is already connected to that user";
		} else {
			Debug.Log (_www.text);	
		}


	}





	/// <summary>
	/// Posts the old and new usernames to api/editusername. Even on "done", the "username"
	/// PlayerPrefs key is not changed here, so it keeps the old name.
	/// </summary>
	public IEnumerator EditUsername (string username, string newusername)
	{

		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("newusername", newusername);
		data.AddField ("username", username);

		WWW _www = new WWW (Config.urlDataStorage + "api/editusername", data);

		yield return _www;

		Debug.Log (_www.text);
		if (_www.data == "wrong") {
			error = " IF APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "IF ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "IF gameKEY IS invalid ";
		} else if (_www.data == "done") {
			error = "number represanting the new money ";
		} else {
			Debug.Log (_www.text);
		}
	}



	/// <summary>
	/// Validates the input locally before any request. On a failed check it shows a localized
	/// popup, sets error, yields one frame and ends without contacting the server.
	/// </summary>
	public IEnumerator SignUp (string email, string username, string password, string repassword)
	{


		bool isemail = Regex.IsMatch (email, @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");
		if (!isemail) {
			UIPopup.Popup.ShowPopup(PopType.Warning,Language.language.GetText("ErrorEmail"));
			error = "Email  not correct." ;
			yield return null;
		} else if (username.Length < 3) {
			UIPopup.Popup.ShowPopup(PopType.Warning,Language.language.GetText("ErrorUsernameLength"));
			error = "Username length must be more than 3 .";
			yield return null;
		} else if (repassword != password) {
			UIPopup.Popup.ShowPopup(PopType.Warning,Language.language.GetText("ErrorPasswordMatch"));
			error = "Passwords do not match.";
			yield return null;

		}else{
			WWWForm data = new WWWForm ();
			data.AddField ("APP_key", Config.authenticationDataStorage);
			data.AddField ("gameKEY", Config.gameKeyDataStorage);
			data.AddField ("username", username);
			data.AddField ("password", password);
			email = email.Replace ("\n", string.Empty);
			data.AddField ("email",email );


			WWW _www = new WWW (Config.urlDataStorage + "api/signup", data);
			Debug.Log ("44");


			yield return _www;
			Debug.Log ("33");

			if (_www.data == "wrong") {
				error = "APP KEY IS MISSING OR WRONG";
			} else if (_www.data == "error") {
				error = "ANY OF THE NEEDED IS MISSING  ";
			} else if (_www.data == "bye") {
				error = "gameKEY IS invalid ";
			} else if (_www.data == "false") {
				UIPopup.Popup.ShowPopup(PopType.Warning,Language.language.GetText("ErrorSignupError"));
				
			} else if (_www.text.Split (',').Length < 3) {
				error = "NO ANSWER " + _www.error;
			} else {



				string[] datastorge = _www.text.Split (',');
				PlayerPrefs.SetString ("id", datastorge [0]);

				PlayerPrefs.SetInt ("money", System.Convert.ToInt32 (datastorge [1]));
				PlayerPrefs.SetInt ("score", System.Convert.ToInt32 (datastorge [2]));
				PlayerPrefs.SetInt("login",1);
				PlayerPrefs.SetString ("username",username );



				// Both window assignments run in the same frame, so LobbyWindow is the value left
				// in place.
				GUIManager.guiManager._GUIWindow = GUIWindow.MainWindow;
			
				Debug.Log(PlayerPrefs.GetString ("username").ToString());
				GUIManager.guiManager._GUIWindow = GUIWindow.LobbyWindow;
				NetworkForntEnd._NetworkForntEnd.InitStart ();
				NetworkForntEnd._NetworkForntEnd.Connect ();
				// Shows a loading popup while NetworkForntEnd connects.
				UIPopup.Popup.ShowPopup(PopType.Loading,Language.language.GetText("Connecting"),"Connecting");


		
				
			}
		}
	}



	/// <summary>
	/// Posts the credentials to api/login. Its reply format and success steps match SignUp:
	/// "id,money,score", with the username taken from the argument.
	/// </summary>
	public IEnumerator Login (string username, string password)
	{
		error = string.Empty;

		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("username", username);
		data.AddField ("password", password);
	
		WWW _www = new WWW (Config.urlDataStorage + "api/login", data);

		yield return _www;
		Debug.Log(_www.text);
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			// A "false" reply also shows the localized login-error popup.
			UIPopup.Popup.ShowPopup(PopType.Warning,Language.language.GetText("ErrorLoginError"));
			error = "gameData for the given user is not available";
		} else if (_www.text.Split (',').Length < 3) {
			error = "NO ANSWER " + _www.error;
		} else {

			string[] authantaction = _www.text.Split (',');

			PlayerPrefs.SetString("id",authantaction[0]);
			PlayerPrefs.SetInt ("money", System.Convert.ToInt32 (authantaction [1]));
			PlayerPrefs.SetInt ("score", System.Convert.ToInt32 (authantaction [2]));
			PlayerPrefs.SetInt("login",1);
			PlayerPrefs.SetString ("username",username );
			GUIManager.guiManager._GUIWindow = GUIWindow.LobbyWindow;
			NetworkForntEnd._NetworkForntEnd.InitStart ();
			NetworkForntEnd._NetworkForntEnd.Connect ();
			UIPopup.Popup.ShowPopup(PopType.Loading,Language.language.GetText("Connecting"),"Connecting");





		
		}



	}






	/// <summary>
	/// Sends the stored "id", which a login must have written first, or PlayerPrefs returns an
	/// empty string. The same two arguments are also sent under the "players" and "position"
	/// fields.
	/// </summary>
	public IEnumerator GameEnd (string result, string gameLevel)
	{

		error = string.Empty;

		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("id", PlayerPrefs.GetString ("id"));
		data.AddField ("gamelevel", gameLevel);
		data.AddField ("result", result);
		data.AddField ("players", gameLevel);
		data.AddField ("position", result);
		WWW _www = new WWW (Config.urlDataStorage + "api/gameend", data);

		yield return _www;

		Debug.Log (_www.data);
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			error = "gameData for the given user is not available";
		} else if (_www.text.Split (',').Length < 2) {
			error = "NO ANSWER " + _www.error;
		} else {
			string [] authotaction = _www.text.Split(',');
			PlayerPrefs.SetInt ("money", System.Convert.ToInt32 (authotaction [0]));
			PlayerPrefs.SetInt ("score", System.Convert.ToInt32 (authotaction [1]));
		}


	}


	/// <summary>
	/// Posts a fixed version "1.0" and id "3" to api/version. Only the three key-related status
	/// words set error.
	/// </summary>
	public IEnumerator GameVersion ()
	{

		
		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("version", "1.0");
		data.AddField ("id", "3");
		Debug.Log(Config.urlDataStorage + "api/version");
		WWW _www = new WWW (Config.urlDataStorage + "api/version", data);

		yield return _www;

		Debug.Log (_www.data);
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else {
			string [] authotaction = _www.text.Split(',');
		}


	}




	/// <summary>
	/// Sends a reset request for the given email to api/resetemail. The literal text "Email" is
	/// rejected first, and any other address that fails the same regex as SignUp is rejected next,
	/// with the same message; both cases end after one frame without a request.
	/// </summary>
	public IEnumerator ForgotPassword (string email)
	{


		bool isemail = Regex.IsMatch (email, @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");

		if (email == "Email") {

			error = "Email  not correct." ;
			yield return null;
		} else if (!isemail && email != "Email") {
			error = "Email  not correct." ;
			yield return null;
		} else {	

			WWWForm data = new WWWForm ();
			data.AddField ("APP_key", Config.authenticationDataStorage);
			data.AddField ("gameKEY", Config.gameKeyDataStorage);
			data.AddField ("email", email);

			WWW _www = new WWW (Config.urlDataStorage + "api/resetemail", data);

			yield return _www;
			Debug.Log(_www.text);
			if (_www.data == "wrong") {
				error = "APP KEY IS MISSING OR WRONG";
			} else if (_www.data == "error") {
				error = "ANY OF THE NEEDED IS MISSING  ";
			} else if (_www.data == "bye") {
				error = "gameKEY IS invalid ";
			} else if (_www.data == "false") {
				error = "gameData for the given user is not available";
			} else if (_www.data == "sent") {
				error = "check your email" ;

			}


		}

	}



	/// <summary>
	/// Posts the stored username to api/getfriendsboard. The reply is a flat list of
	/// name,money,score triples. Only "wrong" and "bye" are treated as status words here; any other
	/// reply is parsed.
	/// </summary>
	public IEnumerator Board ()
	{


			WWWForm data = new WWWForm ();
			data.AddField ("APP_key", Config.authenticationDataStorage);
			data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField("username",PlayerPrefs.GetString("username"));

			WWW _www = new WWW (Config.urlDataStorage + "api/getfriendsboard", data);

			yield return _www;
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else {


			Debug.Log(_www.text);
			string[] ply = _www.data.Split (',');
			// The condition i + 2 < Length drops an incomplete last group. For example,
			// "ann,100,7,bob,50" has five fields: i=0 adds ann, and i=3 stops, so bob is not
			// added. An empty reply splits into one field and adds nothing.
			for (int i = 0; i + 2 < ply.Length; i+=3) {
				Leaderboard tmp = new Leaderboard();
				tmp.Name = ply[i];
				tmp.Money = ply[i+1];
				tmp.Score = ply[i+2];
				// Entries are appended to Config._LeaderBoard; this method does not clear the list
				// first.
				Config._LeaderBoard.Add(tmp);
			}





		}


	}

	// leaderBoard
	public IEnumerator BoardF ()
	{


		// Posts only the two keys to api/board and parses the reply into the same
		// Config._LeaderBoard with the same triple rule as Board, so both methods feed one list.
		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		
		WWW _www = new WWW (Config.urlDataStorage + "api/board", data);
		
		yield return _www;
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else {
				
			string[] ply = _www.data.Split (',');
			for (int i = 0; i + 2 < ply.Length; i+=3) {
				Leaderboard tmp = new Leaderboard();
				tmp.Name = ply[i];
				tmp.Money = ply[i+1];
				tmp.Score = ply[i+2];
				Config._LeaderBoard.Add(tmp);
			}
			
			
			
			
			
		}
		
		
	}



	/// <summary>
	/// Sends the new money total with the stored id. A successful reply is the single resulting
	/// amount; for example "250" stores money 250.
	/// </summary>
	public IEnumerator ChangeMoney (int money)
	{
		
		
		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);

		data.AddField ("newmoney", money);
		data.AddField ("id", PlayerPrefs.GetString("id"));



		WWW _www = new WWW (Config.urlDataStorage + "api/changemoney", data);

		yield return _www;

		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			error = "gameData for the given user is not available";
		} else if (_www.error != null) {
			error = "NO ANSWER " + _www.error;
		} else {
			
			PlayerPrefs.SetInt ("money", System.Convert.ToInt32 (_www.data));
			Debug.Log(_www.text);
		}
		
		
	}


	/// <summary>
	/// Makes the same api/changemoney request as ChangeMoney. On success it stores the returned
	/// money and then grants itemID through Shop according to ItemType; any other type value only
	/// updates money.
	/// </summary>
	public IEnumerator ChangeItem (int money , int itemID , int type)
	{
		
		
		
		
		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		
		data.AddField ("newmoney", money);
		data.AddField ("id", PlayerPrefs.GetString("id"));
		

		
		WWW _www = new WWW (Config.urlDataStorage + "api/changemoney", data);
		
		yield return _www;
		
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			error = "gameData for the given user is not available";
		} else if (_www.error != null) {
			error = "NO ANSWER " + _www.error;
		} else {
			
			PlayerPrefs.SetInt ("money", System.Convert.ToInt32 (_www.data));
			if(type == 1){
				Shop.AddItem(itemID);
			}else if (type == 2){
				Shop.AddToken(itemID);
			}

		}
		
		
	}


	public IEnumerator FriendRequest (string from, string to)
	{

		
		// A null or empty recipient shows a popup and ends the coroutine without yielding or
		// sending anything.
		if (to == null || to.Length <= 0) {
			UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("InvalidRequestFriend"));
			Debug.Log("sdadsaads");
		} else {
						

			WWWForm data = new WWWForm ();
			data.AddField ("APP_key", Config.authenticationDataStorage);
			data.AddField ("gameKEY", Config.gameKeyDataStorage);
			data.AddField ("from", from);
			data.AddField ("to", to);

			WWW _www = new WWW (Config.urlDataStorage + "api/friendrequest", data);

			yield return _www;
			Debug.Log(_www.text);
			if (_www.data == "wrong") {
				error = "APP KEY IS MISSING OR WRONG";
			} else if (_www.data == "error") {
				error = "ANY OF THE NEEDED IS MISSING  ";
			} else if (_www.data == "bye") {
				error = "gameKEY IS invalid ";
			} else if (_www.data == "false") {	
				UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("InvalidRequestFriend"));
			} else if (_www.data == "alreadysent") {	
				UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("AlreadySent"));
			} else if (_www.data == "alreadyfriends") {	
				UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("AlreadyFriends"));
			} else if (_www.error != null) {
				error = "NO ANSWER " + _www.error;
			} else {	
				UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("RequestSent"));
			}
		}

	}




	/// <summary>
	/// Passes value through to api/friendrequestreply unchanged.
	/// </summary>
	public IEnumerator FriendRequestReply (string from, string to , string value)
	{


		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		data.AddField ("from", from);
		data.AddField ("to", to);
		data.AddField ("value", value);
		
		WWW _www = new WWW (Config.urlDataStorage + "api/friendrequestreply", data);
		
		yield return _www;
		Debug.Log(_www.text);
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} 
		else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} 
		else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} 
		else if (_www.data == "false") {	
			error = "gameData for the given user is not available" ;
		} 
		else if (_www.data == "not") {	
			error = "IF No request record is available";
		} 
		else if (_www.data == "accepted") {	
			UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("FriendAccepted"));

			// Starts Getfriends as a separate coroutine on this object to refresh Config._Friends;
			// this coroutine does not wait for it.
			StartCoroutine(Getfriends(PlayerPrefs.GetString("username").ToString()));
		} 
		else if (_www.data == "rejected") {	
			UIPopup.Popup.ShowPopup (PopType.Warning, Language.language.GetText ("FriendRejected"));
		}
	
		
		
	}
	


	
	/// <summary>
	/// Posts a username to api/getrequests.
	/// </summary>
	public IEnumerator Getrequests (string username) {




		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);

		data.AddField ("username", username);
		
		WWW _www = new WWW (Config.urlDataStorage + "api/getrequests", data);
		
		yield return _www;
	
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			
			error = "gameData for the given user is not available";
		} else if (_www.data == "no") {	
	error = "IF No request record is for the given username";
		} else if (_www.text.Length >1) {
			Config._FriendsRequest = _www.data.Split(',');
		
		}
		
		
		
	}
	

	/// <summary>
	/// Posts a username to api/getfriends and rebuilds Config._Friends from the comma-separated
	/// names.
	/// </summary>
	public IEnumerator Getfriends (string username) {



		WWWForm data = new WWWForm ();
		data.AddField ("APP_key", Config.authenticationDataStorage);
		data.AddField ("gameKEY", Config.gameKeyDataStorage);
		
		data.AddField ("username", username);
		
		WWW _www = new WWW (Config.urlDataStorage + "api/getfriends", data);
		
		yield return _www;
		Debug.Log(username);
		if (_www.data == "wrong") {
			error = "APP KEY IS MISSING OR WRONG";
		} else if (_www.data == "error") {
			error = "ANY OF THE NEEDED IS MISSING  ";
		} else if (_www.data == "bye") {
			error = "gameKEY IS invalid ";
		} else if (_www.data == "false") {
			
			error = "gameData for the given user is not available";
		} else if (_www.data == "no") {	
			error = "IF No request record is for the given username";
		} else if (_www.error != null) {
			error = "NO ANSWER " + _www.error;
		} else {
			string [] str = _www.data.Split(',');
			// The list is cleared only on this success path, so a failed call keeps the old
			// friends. An empty reply with no error still adds one entry whose Name is empty,
			// because Split returns one empty field.
			Config._Friends.Clear();
			for(int i =0 ; i < str.Length ;i++){
				Debug.Log(str[i]);
					Friends f = new Friends();
					f.Name = str[i];
				
					Config._Friends.Add(f);
				
		

				
			}

		}
		
		
		
	}
	


}
