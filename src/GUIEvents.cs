/*
 * Routes named button events from the notification center to login, account, room, audio, shop and
 * purchase actions. Start subscribes this component to three notification names and hooks billing
 * completion to crediting coins. OnMouseDownButton switches on the value stored under byte key 1
 * of the notification's data and runs the matching case; unknown names do nothing. The isRegister
 * flag records whether the account panel is in register or login mode, and the Invoke-driven
 * RWRegister and RWLogin finish that switch 0.3 s after its animation starts. Leaving a room is
 * retried through LeaveRoom once a second while the client is still Joined.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// holds everything about actions which can fired from the GUI.
public class GUIEvents : MonoBehaviour
{
	// member variables
	public GameObject UIPanel;
	/// <summary>
	/// Confirm-password and email boxes are only needed in register mode, so RWRegister shows them
	/// and RWLogin hides them.
	/// </summary>
	public GameObject confrimPassword;
	public GameObject email;
	public GameObject password;
	public GameObject username;
	public GameObject register;
	public GameObject login;
    /// <summary>
    /// True in register mode; it guards the RWRegister and RWLogin cases against replaying and
    /// makes RWSubmit choose SignUp over Login.
    /// </summary>
    private bool isRegister;
	/// <summary>
	/// Shown while sound is muted and hidden while it plays, as set by the "Sound" case.
	/// </summary>
	public GameObject sound;
    /// <summary>
    /// Three shop panels; the Tokens, Coins and Customize cases leave exactly one of them active.
    /// </summary>
    public GameObject panelCustomize;
    public GameObject panelTokens;
    public GameObject panelCoins;

	// constructor stuff
	#region Constructor Stuff
	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMouseDownButton");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMouseUpButton");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnMouseOverButton");
        // The panel starts in login mode, matching the enlarged login button set below.
        isRegister = false;
        // A completed coin pack adds its ValueList coins to the account.
        Unibiller.Initialise();
        // item.Id must be a key of ValueList; for example a completed "300Coins" purchase calls
        // ChangeMoney(1500) as a coroutine on the DataStorgeApi instance.
        Unibiller.onPurchaseComplete += item => DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeMoney(ValueList[item.Id]));
        register.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        login.transform.localScale = new Vector3(1f, 1f, 1f);
        // These assignments replace the two above, so the panel opens with register at 0.6 and
        // login at 1.2, the same scales the RWLogin case sets.
        register.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        login.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
	}
	#endregion
    /// <summary>
    /// Integer price per purchasable id, keyed with the same token and coin ids as ValueList.
    /// </summary>
    private static Dictionary<string, int> PriceList = new Dictionary<string, int>() {
        { "Token0", 100 },  {"Token2" , 300 } , {"Token3" , 700},
        { "50000Coins", 499 },  {"300Coins" , 299 } , {"700Coins" , 599},{"100Coins" , 199}
    };

    /// <summary>
    /// Amount credited per id when a purchase completes; the number in an id is not the amount,
    /// e.g. "300Coins" credits 1500 and "100Coins" credits 50.
    /// </summary>
    private static Dictionary<string, int> ValueList = new Dictionary<string, int>() {
        { "Token0", 100 },  {"Token2" , 300 } , {"Token3" , 700},
        { "50000Coins", 50000 },  {"300Coins" , 1500 } , {"700Coins" , 2500},{"100Coins" , 50}
    };
    /// <summary>
    /// Category code per id: 10 for the token ids, 11 for the coin packs and 2 for the four
    /// customize items.
    /// </summary>
    private static Dictionary<string, int> ItemType = new Dictionary<string, int>() {
        { "Token0", 10 },  {"Token2" , 10 } , {"Token3" , 10},
        { "50000Coins", 11 },  {"300Coins" , 11 } , {"700Coins" , 11},{"100Coins" , 11},
         { "watsh", 2 },  {"shoz" , 2 } , {"glass" , 2}, {"Larmitems" , 2}                          
    };

	// react on mouse down event
	private void OnMouseDownButton(Notification eventData)
	{
        switch (eventData.data[(byte)1].ToString())
        {
            case "RWRegister":
                {
                    // Already in register mode, so a repeat press neither replays the animation
                    // nor clears the fields.
                    if (isRegister)
                        return;
                    UIPanel.GetComponent<Animator>().Play("RegAnimation");
                    // The fields switch 0.3 s after the animation starts, when Invoke calls
                    // RWRegister by name.
                    Invoke("RWRegister", 0.3f);
                    register.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                    login.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    register.GetComponent<UIButtonAnimation>().SetScale();
                    login.GetComponent<UIButtonAnimation>().SetScale();
                    UITextbox[] T;
                    // Every UITextbox under the panel is emptied so text typed in one mode does
                    // not carry into the other.
                    T = UIPanel.GetComponentsInChildren<UITextbox>();
                    for (int i = 0; i < T.Length; i++)
                    {
                        T[i]._Text = string.Empty;
                    }

                    // Set at once so a second press within the 0.3 s delay already hits the guard;
                    // RWRegister sets it again.
                    isRegister = true;
                    break;
                }
            case "RWLogin":
                {
                    // isRegister stays true here until RWLogin runs 0.3 s later, since this case
                    // does not change it.
                    if (!isRegister)
                        return;
                    UIPanel.GetComponent<Animator>().Play("RegAnimation");
                    Invoke("RWLogin", 0.3f);
                    register.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    login.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                    register.GetComponent<UIButtonAnimation>().SetScale();
                    login.GetComponent<UIButtonAnimation>().SetScale();
                    UITextbox[] T;
                    T = UIPanel.GetComponentsInChildren<UITextbox>();
                    for (int i = 0; i < T.Length; i++)
                    {
                        T[i]._Text = string.Empty;
                    }
                    break;
                }

            case "RWSubmit":
                {
                    // Register mode sends all four fields to SignUp; login mode sends only
                    // username and password to Login, both run as coroutines on the DataStorgeApi
                    // instance.
                    if (isRegister)
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.SignUp(email.GetComponent<UITextbox>()._Text, username.GetComponent<UITextbox>()._Text, password.GetComponent<UITextbox>()._Text, confrimPassword.GetComponent<UITextbox>()._Text));
                    else
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.Login(username.GetComponent<UITextbox>()._Text, password.GetComponent<UITextbox>()._Text));
                    break;
                }

            case "SignupFacebook":
                {
                    // Pressing while already logged in to Facebook does nothing.
                    if (!FB.IsLoggedIn)
                        FacebookManager.facebookManager.CallFBLogin();
                    break;
                }
            case "LobbyLogout":
                {
                    // Hides the popup object and returns to the main window.
                    UIPopup.Popup.active = false;
                    GUIManager.guiManager._GUIWindow = GUIWindow.MainWindow;
                    break;
                }
            case "GameExit":
                {
                    // In multiplayer the game is reset, the room's PlayerTurn and the local
                    // PlayerState are both set to "1", and only then is the room left.
                    Hashtable roomuPropToSet = new Hashtable();
                    Hashtable puPropToSet = new Hashtable();
                    if (Config._GameMode == GameMode.Multiplayer)
                    {
                        Game._Game.Rest();
                        roomuPropToSet.Add(RoomKeys.PlayerTurn.ToString(), "1");
                        NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.SetCustomProperties(roomuPropToSet);
                        puPropToSet.Add(PlayerKeys.PlayerState.ToString(), "1");
                        NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.SetCustomProperties(puPropToSet);
                        GUIManager.guiManager._GUIWindow = GUIWindow.LobbyWindow;
                        NetworkForntEnd._NetworkForntEnd.GameInstance.OpLeaveRoom();
                        // The first retry runs 1 s after the leave request and keeps repeating
                        // while the client is still Joined, with a Loading popup shown meanwhile.
                        Invoke("LeaveRoom", 1.0f);
                        UIPopup.Popup.ShowPopup(PopType.Loading, Language.language.GetText("Connecting"), "Connecting");
                    }
                    else
                    {
                        // Single player has no room, so exiting only resets the game, shows the
                        // main window and sets the turn back to 1.
                        Game._Game.Rest();
                        GUIManager.guiManager._GUIWindow = GUIWindow.MainWindow;
                        Config._GameTrun = 1;
                    }
                    break;
                }
            case "Sound":
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved value the
                    // first press stores 1 and unmutes; 1 means sound on and 0 means muted.
                    var x = PlayerPrefs.GetInt("Sound");
                    if (x == 0)
                    {
                        PlayerPrefs.SetInt("Sound", 1);
                        sound.SetActive(false);
                        AudioListener.volume = 1;
                        AudioListener.pause = false;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Sound", 0);
                        sound.SetActive(true);
                        AudioListener.volume = 0;
                        AudioListener.pause = true;
                    }
                    break;
                }

            case "MWLogout":
                {
                    // This case only opens a YesNo popup tagged "Logout"; nothing else changes
                    // here.
                    UIPopup.Popup.ShowPopup(PopType.YesNo, Language.language.GetText("LogoutMessage"), "Logout");
                    break;
                }
            case "LCreateRoom":
                {
                    UIPopup.Popup.ShowPopup(PopType.CreateRoom, Language.language.GetText("LogoutMessage"), "CreateRoom");
                    break;
                }
            case "FADDFriend":
                {
                    UIPopup.Popup.ShowPopup(PopType.ADDFriend, Language.language.GetText("LogoutMessage"), "AddFriend");
                    break;
                }
            case "Play":
                {
                    // The friends request for the saved "username" starts together with the
                    // mode-selection popup.
                    DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.Getfriends(PlayerPrefs.GetString("username")));
                    UIPopup.Popup.ShowPopup(PopType.SelectionModeGame, Language.language.GetText("Connecting"), "Connecting");
                    break;
                }
            case "InviteFacebook":
                {
                    if (FB.IsLoggedIn)
                    {

                        // Any exception from opening the friend selector is caught and its message
                        // kept in status instead of propagating.
                        try
                        {
                            FacebookManager.facebookManager.CallAppRequestAsFriendSelector();
                            FacebookManager.facebookManager.status = "Friend Selector called";
                        }
                        catch (System.Exception e)
                        {
                            FacebookManager.facebookManager.status = e.Message;
                        }
                    }
                    break;

                }


            // Same leave-and-retry steps as multiplayer GameExit, but without resetting the game
            // or setting room and player properties.
            case "LeaveRoom":
                {
                    NetworkForntEnd._NetworkForntEnd.GameInstance.OpLeaveRoom();
                    Invoke("LeaveRoom", 1.0f);
                    UIPopup.Popup.ShowPopup(PopType.Loading, Language.language.GetText("Connecting"), "Connecting");
                    GUIManager.guiManager._GUIWindow = GUIWindow.LobbyWindow;
                    break;
                }
            case "IRReady":
                {
                    // Marks the local player with PlayerState "2", while GameExit and FinishedGame
                    // set it back to "1".
                    Hashtable puPropToSet = new Hashtable();
                    puPropToSet.Add(PlayerKeys.PlayerState.ToString(), "2");
                    NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.SetCustomProperties(puPropToSet);
                    break;
                }
            case "FinishedGame":
                {
                    // Multiplayer sets the same properties as GameExit but stays in the room and
                    // shows the in-room window instead of leaving.
                    if (Config._GameMode == GameMode.Multiplayer)
                    {
                        Hashtable roomuPropToSet = new Hashtable();
                        Hashtable puPropToSet = new Hashtable();
                        roomuPropToSet.Add(RoomKeys.PlayerTurn.ToString(), "1");
                        NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.SetCustomProperties(roomuPropToSet);
                        puPropToSet.Add(PlayerKeys.PlayerState.ToString(), "1");
                        NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.SetCustomProperties(puPropToSet);
                        GUIManager.guiManager._GUIWindow = GUIWindow.InroomWindow;
                    }
                    else
                    {
                        GUIManager.guiManager._GUIWindow = GUIWindow.MainWindow;
                    }
                    break;
                }
            case "Tokens":
                {
                    panelTokens.SetActive(true);
                    panelCoins.SetActive(false);
                    panelCustomize.SetActive(false);

                    break;
                }
            case "Coins":
                {
                    panelTokens.SetActive(false);
                    panelCoins.SetActive(true);
                    panelCustomize.SetActive(false);
                    break;
                }
            case "Customize":
                {
                    panelTokens.SetActive(false);
                    panelCoins.SetActive(false);
                    panelCustomize.SetActive(true);
                    break;

                }

                case "100Coins":
                    {
                        // The coin cases pick items by position 0 to 3 in AllPurchasableItems, so
                        // that list's order must match these ids; the credit then comes from
                        // ValueList by item.Id.
                        Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[0]);
                        break;
                    }
                case "300Coins":
                    {
                        Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[1]);
                        break;
                    }
                case "700Coins":
                    {
                        Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[2]);
                        break;
                    }
                case "50000Coins":
                    {
                        Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[3]);
                        break;
                    }




                case "Token3":
                    {
                        // The token cases pass 3, 2 and 0 as the second argument, taken from the
                        // digit in the id, with ItemType.Token.
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,3, (int)DataStorgeApi.ItemType.Token));

                        break;
                    }
                case "Token2":
                    {
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,2, (int)DataStorgeApi.ItemType.Token));

                        break;
                    }
                case "Token0":
                    {
                        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,0, (int)DataStorgeApi.ItemType.Token));

                        break;
                    }

                case "watsh":
                    {
                         // The customize cases watsh, shoz, glass, Larmitems and Skin pass 0 to 4
                         // as the second argument, all with ItemType.Watch; "Skin" has no entry in
                         // the ItemType dictionary.
                         DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,0, (int)DataStorgeApi.ItemType.Watch));

                        break;
                    }
                case "shoz":
                    {
                         DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,1, (int)DataStorgeApi.ItemType.Watch));

                        break;
                    }
                case "glass":
                    {
                         DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,2, (int)DataStorgeApi.ItemType.Watch));

                        break;
                    }
                case "Larmitems":
                    {
                         DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,3, (int)DataStorgeApi.ItemType.Watch));

                        break;
                    }
                case "Skin":
                    {
                         DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.ChangeItem(0,4, (int)DataStorgeApi.ItemType.Watch));

                        break;
                    }

        }


	}

    /// <summary>
    /// Runs through Invoke 0.3 s after the register animation starts and shows the extra sign-up
    /// fields.
    /// </summary>
    private void RWRegister()
    {
        confrimPassword.SetActive(true);
        email.SetActive(true);
        isRegister = true;

    }

    /// <summary>
    /// Hides the sign-up fields and leaves register mode, so the next RWSubmit calls Login.
    /// </summary>
    private void RWLogin()
    {
        confrimPassword.SetActive(false);
        email.SetActive(false);
        isRegister = false;


    }

	/// <summary>
	/// Only "mainWindowPlay" is matched on release, and it just writes a log line.
	/// </summary>
	private void OnMouseUpButton(Notification eventData)
	{
		switch (eventData.data[(byte)1].ToString())
		{
			case "mainWindowPlay":
				Debug.Log("mainWindowPlay");
				break;
		}
		
	}

	/// <summary>
	/// Matches "mainWindowPlay" on hover but performs no action.
	/// </summary>
	private void OnMouseOverButton(Notification eventData)
	{
		switch (eventData.data[(byte)1].ToString())
		{
			case "mainWindowPlay":
				break;
		}
	}

	/// <summary>
	/// Runs through Invoke after an OpLeaveRoom request and repeats the request while the client
	/// has not yet left.
	/// </summary>
	private void LeaveRoom()
	{
		// Only the Joined state sends another leave; any other client state ends the retries.
		if (NetworkForntEnd._NetworkForntEnd.GameInstance.State == ExitGames.Client.Photon.LoadBalancing.ClientState.Joined)
		{
			NetworkForntEnd._NetworkForntEnd.GameInstance.OpLeaveRoom();
			// Each retry runs 1s later and queues one more LeaveRoom while still Joined, so leaving
			// is sent once a second; the else branch cancels a pending retry once the client has left.
			Invoke("LeaveRoom", 1.0f);
		}
		else
		{
			// Also removes any other pending LeaveRoom call, such as one queued by a second
			// GameExit or LeaveRoom press.
			CancelInvoke("LeaveRoom");
		}
	}
}
