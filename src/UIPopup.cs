/*
 * Shows one modal popup at a time on Unity's immediate-mode GUI: a warning, a yes/no question, a
 * loading message, game-mode selection, room creation, a room password prompt, add-friend or an
 * advert. Callers pick the kind through ShowPopup, which resets the text fields and sets _PopType;
 * the setter rebuilds the button rectangles. OnGUI then draws that layout each pass and, on a
 * button press, calls CallBackPopup. CallBackPopup dispatches on the methodCallBack string to
 * change GUI windows, game mode, stored player prefs or Photon room operations. A repeating invoke
 * pulses the background by tweening backgroundRect and restoring it from backgroundRectOriginal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon.LoadBalancing;

public class UIPopup : MonoBehaviour
{
    public GUISkin guiSkin;
    /// <summary>
    /// Set to the instance in Start, so other code and the callback cases reach the popup through
    /// this static field.
    /// </summary>
    public static UIPopup Popup;
    public PopType popType;
    public Texture2D backGround;
    public float widthBackground,heightBackground;
    public float widthButton,heightButton;
    /// <summary>
    /// Positions as fractions of the virtual GUI width and height, converted into button rectangles
    /// by the _PopType setter.
    /// </summary>
    public Vector2 accpetButtonPos, rejectButtonPos;
    public Texture2D adsImage;
    public Texture2D radioEnable, radioDisable;

    [HideInInspector]
    public bool active;
    [HideInInspector]
    public string roomName = string.Empty;
    [HideInInspector]
    public string selectedRoomPassword = string.Empty;

    private string password = string.Empty;
    private float w, h;
    /// <summary>
    /// backgroundRect is the one LeanTween animates, and backgroundRectOriginal keeps the starting
    /// geometry that ScaleDownBackground tweens back to.
    /// </summary>
    private LTRect backgroundRect, backgroundRectOriginal;
    private LTRect accpetButtonRect,accpetButtonOriginal , rejectButtonRect, rejectButtonOriginal;
    private Rect messageRect;
    /// <summary>
    /// Key for the switch in CallBackPopup. One-shot cases clear it; the Connecting and JoindRoom
    /// cases keep it so they can be polled on every GUI pass.
    /// </summary>
    private string methodCallBack;
    private bool isPrivate;
    private string friendName;
    /// <summary>
    /// Say which text field Update copies the on-screen keyboard text into; the textbox buttons in
    /// OnGUI set them when they open the keyboard.
    /// </summary>
    private bool isRoomName,isPassword,isFriendName,isEnterPassowrd;
    private TouchScreenKeyboard keyboard;
    void Start()
    {
        Popup = this;
        // The virtual GUI size all rectangles are laid out in; OnGUI scales it to the real screen.
        w = GUIManager.guiManager.guiWidthNHeight.x;
        h = GUIManager.guiManager.guiWidthNHeight.y;

        // Centres the background. With w = 1024 and widthBackground = 600, x is 512 - 300 = 212.
        backgroundRect = new LTRect( 0.5f * w - widthBackground * 0.5f, 0.5f * h - heightBackground * 0.5f, widthBackground, heightBackground);
        backgroundRectOriginal = new LTRect(0.5f * w - widthBackground * 0.5f, 0.5f * h - heightBackground * 0.5f, widthBackground, heightBackground);

        // The offsets are 15% and 20% of the background's own x and y, not of its size. With x =
        // 212 the message starts at 212 + 31.8 = 243.8.
        messageRect = new Rect(backgroundRect.rect.x + backgroundRect.rect.x * 0.15f, backgroundRect.rect.y + backgroundRect.rect.y * 0.2f,  backgroundRect.rect.width * 0.8f, backgroundRect.rect.height * 0.7f);
        // Assigning through the property runs its setter, which builds the button rectangles from
        // w and h, so this has to come after they are read.
        _PopType = popType;

        // Pulses the background every 4 seconds for as long as the component lives;
        // ScaleUpBackground returns early for the popups that have text boxes.
        InvokeRepeating("ScaleUpBackground", 0.0f, 4.0f);
    }
    void Update()
    {
        // Copies the keyboard text into the field whose flag was set when that keyboard was
        // opened, on every frame while the keyboard is active.
        if (keyboard != null && keyboard.active && isRoomName && !isPassword)
        {
            roomName = keyboard.text;
        }
        if (keyboard != null && keyboard.active && !isRoomName && isPassword)
        {
            password = keyboard.text;
        }
        if (keyboard != null && keyboard.active && isFriendName)
        {
            friendName = keyboard.text;
        }
        if (keyboard != null && keyboard.active && isEnterPassowrd)
        {
            password = keyboard.text;
        }
    }
    void OnGUI()
    {
        if (!active) return;

        // Maps the virtual w by h layout onto the actual screen, so every rectangle below is in
        // virtual units.
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / w, Screen.height / h, 1.0f));
        GUI.skin = guiSkin;

        
        if (_PopType == PopType.Warning || _PopType == PopType.YesNo || _PopType == PopType.Loading)
        {
            GUI.DrawTexture(backgroundRect.rect, backGround);

            if (Language.language._GameLanguage == GameLanguage.Arabic)
            {
                GUI.Label(messageRect, Arabic.Parse(_Message), "popupMessageArabic");
            }
            else
            {
                GUI.Label(messageRect, _Message, "popupMessage");
            }

            if (_PopType == PopType.Loading)
            {
                // Called on every GUI pass while a loading popup is open. With methodCallBack set
                // to "Connecting" or "JoindRoom", the callback keeps checking the client state and
                // closes the popup once the target state is reached.
                CallBackPopup(PopType.Loading, true);
            }
            // The OK button only hides the popup and runs no callback.
            if (_PopType == PopType.Warning && GUI.Button(accpetButtonRect.rect, Language.language.GetText("OK"), "popupAccept"))
            {
                active = false;

                
            }
            if (_PopType == PopType.YesNo)
            {
                if (GUI.Button(accpetButtonRect.rect, Language.language.GetText("Yes"), "popupAccept"))
                {
                    active = false;

                    // Only Yes runs the stored callback, for example "Logout", which clears the
                    // stored login data. No just closes.
                    CallBackPopup(PopType.YesNo, true);
                    
                }
                if (GUI.Button(rejectButtonRect.rect, Language.language.GetText("No"), "popupReject"))
                {
                    active = false;
                }
            }
        }
        if (_PopType == PopType.SelectionModeGame)
        {
            // The background is drawn larger than backgroundRect: 25 units wider on each side,
            // starting 55 above, with 140 added to the height.
            GUI.DrawTexture(new Rect(backgroundRect.rect.x - 25, backgroundRect.rect.y - 55, backgroundRect.rect.width + 50, backgroundRect.rect.height + 140), backGround);
            if (GUI.Button(new Rect(backgroundRect.rect.x + 450, backgroundRect.rect.y - 70, 60, 60), "", "popupClose"))
            {
                active = false;
            }
            if (GUI.Button(new Rect(backgroundRect.rect.x - 30, backgroundRect.rect.y - 20, 266, 216), "", "SinglePlayer"))
            {
                methodCallBack = "Singleplayer";
                CallBackPopup(PopType.SelectionModeGame,true);
                active = false;
            }
            Color color = GUI.color;
            GUI.color = Color.cyan;
            GUI.Label(new Rect(backgroundRect.rect.x - 30, backgroundRect.rect.y + 220, 230, 55), "SinglePlayer", "TextLabel");
            GUI.color = color;
            // Unlike Singleplayer, the popup stays open here; the Multiplayer callback either
            // closes it or replaces it with a Connecting loading popup.
            if (GUI.Button(new Rect(backgroundRect.rect.x + 220, backgroundRect.rect.y - 20, 266, 216), "", "MultiPlayer"))
            {
                methodCallBack = "Multiplayer";
                CallBackPopup(PopType.SelectionModeGame,true);
            }
            GUI.color = Color.green;
            GUI.Label(new Rect(backgroundRect.rect.x +250, backgroundRect.rect.y + 220, 230, 55), "Multiplayer", "TextLabel");
            GUI.color = color;
        }

        if (_PopType == PopType.CreateRoom)
        {
            GUI.DrawTexture(new Rect(backgroundRect.rect.x, backgroundRect.rect.y - 100, backgroundRect.rect.width, backgroundRect.rect.height*2), backGround);
            if (GUI.Button(new Rect(backgroundRect.rect.x + 430, backgroundRect.rect.y  - 130, 60, 60), "", "popupClose"))
            {
                isPrivate = false;
                active = false;
            }
            GUI.Label(new Rect(backgroundRect.rect.x +30, backgroundRect.rect.y - 90, 230, 55), "Room Name:", "popupLabel");

            // The room name is drawn through Arabic.Parse. Pressing the field opens the touch
            // keyboard and points Update at roomName.
            if (GUI.Button(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y - 40, 380, 55), Arabic.Parse(roomName), "popupTextbox"))
            {
                keyboard = TouchScreenKeyboard.Open(roomName, TouchScreenKeyboardType.Default);
                isRoomName = true;
                isPassword = false;
                isFriendName = false;
            }
           
            // An invisible button over the whole Public row acts as its radio button. The two
            // textures drawn below show which of the pair is selected.
            if (GUI.Button(new Rect(backgroundRect.rect.x + 20, backgroundRect.rect.y + 30, 330, 55), "", "None"))
            {
                isPrivate = false;
            }
            GUI.Label(new Rect(backgroundRect.rect.x +90, backgroundRect.rect.y + 30, 230, 55), "Public", "popupLabel");

            if (isPrivate)
            {
                GUI.DrawTexture(new Rect(backgroundRect.rect.x + 20, backgroundRect.rect.y + 30, 41, 41), radioDisable);
            }
            else if (!isPrivate)
            {
                GUI.DrawTexture(new Rect(backgroundRect.rect.x + 20, backgroundRect.rect.y + 30, 41, 41), radioEnable);
            }

            if (GUI.Button(new Rect(backgroundRect.rect.x + 20, backgroundRect.rect.y + 75, 330, 55), "", "None"))
            {
                isPrivate = true;
            }
            GUI.Label(new Rect(backgroundRect.rect.x +90, backgroundRect.rect.y + 75, 230, 55), "Private", "popupLabel");
            if (!isPrivate)
            {
                GUI.DrawTexture(new Rect(backgroundRect.rect.x + 20, backgroundRect.rect.y + 75, 41, 41), radioDisable);
            }
            else if (isPrivate)
            {
                GUI.DrawTexture(new Rect(backgroundRect.rect.x + 20, backgroundRect.rect.y + 75, 41, 41), radioEnable);
            }
            

            if (isPrivate)
            {
                GUI.Label(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y + 130, 230, 55), "Password:", "popupLabel");
                if (GUI.Button(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y + 170, 380, 55), password, "popupTextbox"))
                {
                    keyboard = TouchScreenKeyboard.Open(password, TouchScreenKeyboardType.Default);
                    isRoomName = false;
                    isPassword = true;
                    isFriendName = false;
                }
            }
            else
            {
                // Runs on every pass while Public is chosen, so any typed password is discarded
                // and a public room is created with an empty RoomPassword.
                password = string.Empty;
            }
            if (GUI.Button(new Rect(backgroundRect.rect.x + 130, backgroundRect.rect.y + 250, 200, 55), "", "popupCreateRoom"))
            {
                methodCallBack = "CreateRoom";
                CallBackPopup(PopType.CreateRoom, true);
            }
        }

        if (_PopType == PopType.EnterPassword)
        {
            GUI.DrawTexture(new Rect(backgroundRect.rect.x, backgroundRect.rect.y, backgroundRect.rect.width, backgroundRect.rect.height), backGround);

            if (GUI.Button(new Rect(backgroundRect.rect.x + 420, backgroundRect.rect.y - 5, 60, 60), "", "popupClose"))
            {
                active = false;
            }
            GUI.Label(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y + 15, 230, 55), "Password:", "popupLabel");
            // Opens the keyboard with isPassword set, so Update writes into password. The JoinRoom
            // callback later compares that against selectedRoomPassword.
            if (GUI.Button(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y + 60, 380, 55), password, "popupTextbox"))
            {
                keyboard = TouchScreenKeyboard.Open(password, TouchScreenKeyboardType.Default);
                isFriendName = false;
                isRoomName = false;
                isPassword = true;
            }
            if (GUI.Button(new Rect(backgroundRect.rect.x + 130, backgroundRect.rect.y + 160, 200, 75), "", "popupJoin"))
            {
                methodCallBack = "JoinRoom";
                CallBackPopup(PopType.EnterPassword, true);
            }
        }
        if (_PopType == PopType.ADDFriend)
        {
            GUI.DrawTexture(new Rect(backgroundRect.rect.x, backgroundRect.rect.y, backgroundRect.rect.width, backgroundRect.rect.height), backGround);

            if (GUI.Button(new Rect(backgroundRect.rect.x + 420, backgroundRect.rect.y - 5, 60, 60), "", "popupClose"))
            {
                active = false;
            }
            GUI.Label(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y + 15, 230, 55), "Add Friend:", "popupLabel");
            // friendName is what the AddFriend callback sends, together with the stored username.
            if (GUI.Button(new Rect(backgroundRect.rect.x + 30, backgroundRect.rect.y + 60, 380, 55), friendName, "popupTextbox"))
            {
                keyboard = TouchScreenKeyboard.Open(friendName, TouchScreenKeyboardType.Default);
                isFriendName = true;
                isPassword = false;
                isRoomName = false;

            }
            if (GUI.Button(new Rect(backgroundRect.rect.x + 130, backgroundRect.rect.y + 160, 200, 75), "", "popupADD"))
            {
                methodCallBack = "AddFriend";
                CallBackPopup(PopType.ADDFriend, true);
            }
        }
        if (_PopType == PopType.ADS)
        {
            Rect rect;
            if (GUIManager.guiManager._GUIType == GUIType.Landscape)
            {
                rect = new Rect(backgroundRect.rect.x + backgroundRect.rect.x * 0.7f, backgroundRect.rect.y + backgroundRect.rect.y * 0.1f, backgroundRect.rect.width * 0.8f, backgroundRect.rect.height * 0.7f);
            }
            else
            {
                rect = new Rect(backgroundRect.rect.x + backgroundRect.rect.x * 0.7f, backgroundRect.rect.y + backgroundRect.rect.y * 0.1f, backgroundRect.rect.width * 0.8f, backgroundRect.rect.height * 0.7f);
            }
           
            GUI.DrawTexture(rect,adsImage);
            // The advert image itself is a transparent button that opens _AdsLink.
            if (GUI.Button(rect, "", "None"))
            {
                Application.OpenURL(_AdsLink);
            }
            if (GUI.Button(rejectButtonRect.rect, "", "popupReject"))
            {
                ScaleUpButton(rejectButtonRect, rejectButtonOriginal);
                active = false;
            }
        }
    }
    private void ScaleUpBackground()
    {
        // Input popups are not pulsed, so their absolutely placed text boxes and buttons stay put.
        if (_PopType == PopType.CreateRoom 
            || _PopType == PopType.EnterPassword 
            || _PopType == PopType.ADDFriend) return ;

        // Grows the background by 2.5% and moves it up-left by half of that growth, so the centre
        // stays fixed. A 600-wide rect becomes 615 wide and its x drops by 7.5.
        LeanTween.scale(backgroundRect, new Vector2(backgroundRect.rect.width, backgroundRect.rect.height) * 1.025f, 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.move(backgroundRect, new Vector2(backgroundRect.rect.x - backgroundRect.rect.width * 0.0125f, backgroundRect.rect.y - backgroundRect.rect.height * 0.0125f), 0.15f).setEase(LeanTweenType.easeOutQuad);

        // Starts the shrink 0.2 seconds later, after the 0.15-second grow tween has ended.
        Invoke("ScaleDownBackground",0.2f);
    }
    private void ScaleDownBackground()
    {
        // Tweens back to the stored original size and position rather than shrinking by a factor,
        // so repeated pulses cannot drift.
        LeanTween.scale(backgroundRect, new Vector2(backgroundRectOriginal.rect.width, backgroundRectOriginal.rect.height), 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.move(backgroundRect, new Vector2(backgroundRectOriginal.rect.x, backgroundRectOriginal.rect.y), 0.15f).setEase(LeanTweenType.easeOutQuad);
    }
    private void ScaleUpButton(LTRect currentRect, LTRect originalRect)
    {
        // Scales the button by 20% and moves x by 10% of the width, keeping it centred
        // horizontally. The y offset is only 2.5% of the height.
        LeanTween.scale(currentRect, new Vector2(currentRect.rect.width, currentRect.rect.height) * 1.2f, 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.move(currentRect, new Vector2(currentRect.rect.x - currentRect.rect.width * .1f, currentRect.rect.y - currentRect.rect.height * 0.025f), 0.15f).setEase(LeanTweenType.easeOutQuad);

        StartCoroutine(ScaleDownButton(currentRect, originalRect));  
    }
    private IEnumerator ScaleDownButton(LTRect currentRect, LTRect originalRect)
    {
        // Waits until the 0.15-second grow tween has finished before tweening back to the original
        // rectangle.
        yield return new WaitForSeconds(0.2f);

        LeanTween.scale(currentRect, new Vector2(originalRect.rect.width, originalRect.rect.height), 0.15f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.move(currentRect, new Vector2(originalRect.rect.x, originalRect.rect.y), 0.15f).setEase(LeanTweenType.easeOutQuad);
    }
    /// <summary>
    /// Clears the room name and password and leaves methodCallBack unchanged. Setting _PopType
    /// through the property rebuilds the button rectangles for the new kind.
    /// </summary>
    public void ShowPopup(PopType tmpPopType, string message)
    {
        roomName = string.Empty;
        password = string.Empty;
        _PopType = tmpPopType;
        _Message = message;
        active = true;
    }
    public void ShowPopup(PopType tmpPopType, string message, string method)
    {
        roomName = string.Empty;
        password = string.Empty;
        _PopType = tmpPopType;
        _Message = message;
        // Stores the key that CallBackPopup will dispatch on when the popup's button is pressed,
        // or on each pass for a loading popup.
        methodCallBack = method;
        active = true;
    }
    public void ShowPopup(PopType tmpPopType, Texture2D image,string link)
    {
        roomName = string.Empty;
        password = string.Empty;
        _PopType = tmpPopType;
        _AdsLink = link;
        adsImage = image;
        active = true;
    }
    /// <summary>
    /// Behaviour is decided only by methodCallBack. An unknown or empty key matches no case and
    /// does nothing.
    /// </summary>
    private void CallBackPopup(PopType tmpPopType, bool answer)
    {
        switch (methodCallBack)
        {
            case "Logout":
                methodCallBack = string.Empty;
                // Logging out overwrites the stored id, money, score, login flag and username. The
                // Multiplayer case reads login as 0, so the player is sent to registration next
                // time.
                PlayerPrefs.SetString("id", "0");
                PlayerPrefs.SetInt("money", 0);
                PlayerPrefs.SetInt("score", 0);
                PlayerPrefs.SetInt("login", 0);
                PlayerPrefs.SetString("username", string.Empty);           
                break;           
            case "CreateRoom":
                methodCallBack = string.Empty;
                // The duplicate check compares the name as typed, before the placeholder or
                // empty-name substitution below.
                if (CheckRoomName())
                {
                    active = false;
                    Popup.ShowPopup(PopType.Warning, Language.language.GetText("RoomExist"));
                }
                else
                {
                    if (roomName == "Enter Room Name" || roomName.Length <= 0)
                    {
                        // Random.Range with int arguments excludes the upper bound, so generated
                        // names run from "Room 1" to "Room 8999".
                        roomName = "Room " + UnityEngine.Random.Range(1, 9000);
                    }

                    Hashtable tmpCostomRoomProperties = new Hashtable();
                    tmpCostomRoomProperties.Add(RoomKeys.ActorHost.ToString(), NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.ID.ToString());
                    tmpCostomRoomProperties.Add(RoomKeys.LevelName.ToString(), "Level1");//level name
                    tmpCostomRoomProperties.Add(RoomKeys.RoomState.ToString(), "1"); // idle = 1(online) , live = 2(indanger) 
                    tmpCostomRoomProperties.Add(RoomKeys.PlayerTurn.ToString(), "1");
                    tmpCostomRoomProperties.Add(RoomKeys.LevelPic.ToString(), "0"); // level pictuer number
                    tmpCostomRoomProperties.Add(RoomKeys.GameVerision.ToString(), "1.0");
                    tmpCostomRoomProperties.Add(RoomKeys.GameType.ToString(), "Connect");
                    // The password goes in as a custom property: empty for a public room,
                    // otherwise the typed text.
                    tmpCostomRoomProperties.Add(RoomKeys.RoomPassword.ToString(), password);
                    tmpCostomRoomProperties.Add(RoomKeys.RoomLevel.ToString(), NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Point.ToString()].ToString());
                    tmpCostomRoomProperties.Add(RoomKeys.RoomRank.ToString(), NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Point.ToString()].ToString());

                    // The properties listed here are published to the lobby, including RoomRank,
                    // LevelName and RoomPassword.
                    string[] roomPropsInLobby = { RoomKeys.RoomRank.ToString(), RoomKeys.RoomLevel.ToString(), RoomKeys.LevelName.ToString(), RoomKeys.LevelPic.ToString(), RoomKeys.GameType.ToString(), RoomKeys.GameVerision.ToString(), RoomKeys.RoomPassword.ToString() };
                    NetworkForntEnd._NetworkForntEnd.GameInstance.OpCreateRoom(roomName, true, true, 3, tmpCostomRoomProperties, roomPropsInLobby);
                    active = false;
                    // Swaps to a loading popup keyed "JoindRoom". The Loading branch of OnGUI
                    // polls it until the client state becomes Joined.
                    Popup.ShowPopup(PopType.Loading, Language.language.GetText("JoindRoom"), "JoindRoom");
                    GUIManager.guiManager._GUIWindow = GUIWindow.InroomWindow;
                }
                break;          
            case "JoinRoom":
                methodCallBack = string.Empty;
                active = false;

                // For a public room, both sides are empty strings and the join goes ahead. Any
                // difference, including letter case, shows the wrong-password warning.
                if (selectedRoomPassword == password)
                {
                    GUIManager.guiManager._GUIWindow = GUIWindow.InroomWindow;
                    NetworkForntEnd._NetworkForntEnd.GameInstance.OpJoinRoom(roomName);
                    Popup.ShowPopup(PopType.Loading, Language.language.GetText("JoindRoom"), "JoindRoom");
                }
                else
                {
                    Popup.ShowPopup(PopType.Warning, Language.language.GetText("WorngPassword"));
                }

                break;
            case "Connecting":
                // Not cleared, so that the Loading branch can call it again on later passes; the
                // popup closes only once the lobby has been joined.
                if (NetworkForntEnd._NetworkForntEnd.GameInstance.State == ClientState.JoinedLobby)
                {
                    active = false;
                }
                break;
            case "JoindRoom":
                if (NetworkForntEnd._NetworkForntEnd.GameInstance.State == ClientState.Joined)
                {
                    active = false;
                }
                break;
            case "AddFriend":
                active = false;
                // The request runs as a coroutine on the DataStorgeApi instance; this popup closes
                // without waiting for the result.
                DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.FriendRequest(PlayerPrefs.GetString("username"), friendName));
                break;
            case "Multiplayer":
                Config._GameMode = GameMode.Multiplayer;
                // A stored login flag of 0 sends the player to registration; any other value goes
                // to the lobby behind a Connecting loading popup.
                if (PlayerPrefs.GetInt("login") == 0)
                {
                    GUIManager.guiManager._GUIWindow = GUIWindow.RegistrationWindow;
                    active = false;
                }
                else
                {
                    GUIManager.guiManager._GUIWindow = GUIWindow.LobbyWindow;
                    Popup.ShowPopup(PopType.Loading, Language.language.GetText("Connecting"), "Connecting");
                }
                break;
            case "Singleplayer":
                Config._GameMode = GameMode.SinglePlayer;
                GUIManager.guiManager._GUIWindow = GUIWindow.GameWindow;
                // Single-player always starts on turn 1. The popup is closed by the button code in
                // OnGUI, not here.
                Config._GameTrun = 1;
                break;
             

        }
    }
    private bool CheckRoomName()
    {
        // A linear scan over the rooms the client currently knows of, using an exact,
        // case-sensitive name match.
        foreach( RoomInfo tmpRoom in NetworkForntEnd._NetworkForntEnd.GameInstance.RoomInfoList.Values)
        {
            if (tmpRoom.Name == roomName)
            {
                return true;
            }
        }
        return false;
    }
    public string _AdsLink
    {
        set;
        get;
    }
    public string _Message
    {
        get;
        set;
    }
    public PopType _PopType
    {
        get
        {
            return popType;
        }
        set
        {
            popType = value;

            if (value == PopType.YesNo)
            {               
                // Centres the button on the configured fraction of the screen. With
                // accpetButtonPos.x = 0.3, w = 1024 and widthButton = 200, x is 307.2 - 100 =
                // 207.2.
                accpetButtonRect = new LTRect((accpetButtonPos.x * w) - widthButton * 0.5f, (accpetButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);
                accpetButtonOriginal = new LTRect((accpetButtonPos.x * w) - widthButton * 0.5f, (accpetButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);

                rejectButtonRect = new LTRect((rejectButtonPos.x * w) - widthButton * 0.5f, (rejectButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);
                rejectButtonOriginal = new LTRect((rejectButtonPos.x * w) - widthButton * 0.5f, (rejectButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);
            }
            else if (value == PopType.Warning || value == PopType.ADS)
            {
                // Single-button popups ignore the configured x fraction and centre the button
                // horizontally at 0.5 * w; only the y fractions are used.
                accpetButtonRect = new LTRect((0.5f * w) - widthButton * 0.5f, (accpetButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);
                accpetButtonOriginal = new LTRect((0.5f * w) - widthButton * 0.5f, (accpetButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);

                rejectButtonRect = new LTRect((0.5f * w) - widthButton * 0.5f, (rejectButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);
                rejectButtonOriginal = new LTRect((0.5f * w) - widthButton * 0.5f, (rejectButtonPos.y * h) - heightButton * 0.5f, widthButton, heightButton);
            }
        }
    }
}
