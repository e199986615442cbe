/*
 * Keeps one scene-wide manager that switches the UI between window objects: the _GUIWindow setter
 * hides every assigned window, turns the header on, then activates only the chosen one. Start
 * fills in missing saved preferences, sets the reference size and camera aspect for the chosen
 * orientation, and applies the saved sound choice. It then starts the DataStorgeApi Board
 * coroutine, opens the main window and starts NetworkForntEnd. Connect spawns a network object
 * from Resources and picks the main or lobby window based on which window was showing. Other
 * components, such as UIButton, reach the manager through the static guiManager field, which is
 * assigned in Start.
 */
using UnityEngine;

/// <summary>
/// Names each screen the manager can show; the _GUIWindow setter maps every value to the GameObject
/// field of the same name.
/// </summary>
public enum GUIWindow
{
    MainWindow,
    GameWindow,
    MissionsWindow,
    CreditsWindow,
    LevelSelectionWindow,
    StoreWindow,
	WorldWindow,
	StoryWindow,
	RegistrationWindow,
	LeaderboradWindow,
	LobbyWindow,
	FriendsWindow,
	InroomWindow,
	ResultWindow,
	ShopWindow
}


/// <summary>
/// Picks the reference size and camera aspect that Start applies.
/// </summary>
public enum GUIType
{
    Landscape,
    Portrait
}

public class GUIManager : MonoBehaviour
{

    /// <summary>
    /// Static handle to the running manager, assigned at the top of Start; other scripts switch
    /// windows through it, so it is null for anything that runs before that.
    /// </summary>
    public static GUIManager guiManager;
    public GUIType _GUIType = GUIType.Portrait;
    public Vector2 guiWidthNHeight
    {
        get;
        set;
    }
    /// <summary>
    /// Backing value for _GUIWindow; assigning this field directly changes no window objects.
    /// </summary>
    public GUIWindow guiWindow;
    /// <summary>
    /// A new value hides the whole window list and then activates just the chosen window.
    /// </summary>
    public GUIWindow _GUIWindow
    {
        get
        {
            return guiWindow;
        }
        set
        {

            // An unchanged value returns without touching any object, so re-selecting the current
            // window does not reset visibility.
            if (value != guiWindow)
            {
                guiWindow = value;
                // The header is turned on for every switch, and only RegistrationWindow turns it
                // back off below; each window is null-checked in this hide pass, so unassigned
                // slots are allowed here.
                if (GameHeader != null)
                {
                    GameHeader.SetActive(true);
                }

                if (MainWindow != null)
                {
                    MainWindow.SetActive(false);
                }

                if (LevelSelectionWindow != null)
                {
                    LevelSelectionWindow.SetActive(false);
                }

                if (WorldWindow != null)
                {
                    WorldWindow.SetActive(false);
                }
				if (StoreWindow != null)
                {
                    StoreWindow.SetActive(false);
                }

                if (StoryWindow != null)
                {
                    StoryWindow.SetActive(false);
                }
				if (MissionsWindow != null)
                {
                    MissionsWindow.SetActive(false);
                }

                if (RegistrationWindow != null)
                {
                    RegistrationWindow.SetActive(false);
                }
				if (LeaderboradWindow != null)
                {
                    LeaderboradWindow.SetActive(false);
                }

                if (LobbyWindow != null)
                {
                    LobbyWindow.SetActive(false);
                }

                if (FriendsWindow != null)
                {
                    FriendsWindow.SetActive(false);
                }
				if (InroomWindow != null)
                {
                    InroomWindow.SetActive(false);
                }

                if (GameWindow != null)
                {
                    GameWindow.SetActive(false);
                }
				
				if (ResultWindow != null)
                {
                    ResultWindow.SetActive(false);
                }
				if (ShopWindow != null)
                {
                    ShopWindow.SetActive(false);
                }

                if (CreditsWindow != null)
                {
                    CreditsWindow.SetActive(false);
                }
                // Unlike the hide pass, the chosen window is activated without a null check, so
                // the field of any window that gets selected must be assigned in the inspector or
                // this throws NullReferenceException.
                switch (value)
                {
					case GUIWindow.MainWindow:
						MainWindow.SetActive(true);
                        break;
					case GUIWindow.CreditsWindow:
						CreditsWindow.SetActive(true);
						break;
					case GUIWindow.LevelSelectionWindow:
						LevelSelectionWindow.SetActive(true);
                        break;
					case GUIWindow.MissionsWindow:
						MissionsWindow.SetActive(true);
                        break;
					case GUIWindow.StoreWindow:
						StoreWindow.SetActive(true);
                        break;
					case GUIWindow.WorldWindow:
						WorldWindow.SetActive(true);
						break;
					case GUIWindow.StoryWindow:
						StoryWindow.SetActive(true);
						break;

                    // Registration is the one screen shown without the header.
                    case GUIWindow.RegistrationWindow:
                        RegistrationWindow.SetActive(true);
                        if (GameHeader != null)
                        {
                            GameHeader.SetActive(false);
                        }
                        break;
                    case GUIWindow.LeaderboradWindow:
                        LeaderboradWindow.SetActive(true);
                        break;

                    case GUIWindow.LobbyWindow:
                        LobbyWindow.SetActive(true);
                        break;

                    case GUIWindow.FriendsWindow:
                        FriendsWindow.SetActive(true);
                        break;
					case GUIWindow.InroomWindow:
                        InroomWindow.SetActive(true);
                        break;
						
					case GUIWindow.GameWindow:
						GameWindow.SetActive(true);
                        break;
						
					case GUIWindow.ResultWindow:
						ResultWindow.SetActive(true);
                        break;
						
					case GUIWindow.ShopWindow:
						ShopWindow.SetActive(true);
                        break;
                }

            }
        }
    }

    public GameObject MainWindow;
    public GameObject LevelSelectionWindow;
    public GameObject WorldWindow;
    public GameObject StoreWindow;
    public GameObject StoryWindow;
    public GameObject MissionsWindow;
    public GameObject CreditsWindow;
    public GameObject RegistrationWindow;
    public GameObject LeaderboradWindow;
    public GameObject GameHeader;
    public GameObject LobbyWindow;
    public GameObject FriendsWindow;
    public GameObject InroomWindow;
    public GameObject GameWindow;
    public GameObject ResultWindow;
    public GameObject ShopWindow;
	public GameObject sound;

    public void Start()
    {
        guiManager = this;

        // Defaults are written only for missing keys, so values saved in earlier sessions survive;
        // the item keys start as the string "null" and Skin as "def".
        if (!PlayerPrefs.HasKey("Skin"))
        {
            PlayerPrefs.SetString("Skin", "def");
        }

        if (!PlayerPrefs.HasKey("Larmitems"))
        {
            PlayerPrefs.SetString("Larmitems","null");
        }

        if (!PlayerPrefs.HasKey("shoz"))
        {
            PlayerPrefs.SetString("shoz", "null");
        }

        if (!PlayerPrefs.HasKey("glass"))
        {
            PlayerPrefs.SetString("glass", "null");
        }

        if (!PlayerPrefs.HasKey("watsh"))
        {
            PlayerPrefs.SetString("watsh", "null");
        }

        // Tokens 
        if (!PlayerPrefs.HasKey("Token1"))
        {
            PlayerPrefs.SetInt("Token1", 0);
        }


        if (!PlayerPrefs.HasKey("Token2"))
        {
            PlayerPrefs.SetInt("Token2", 0);
        }

        if (!PlayerPrefs.HasKey("Token3"))
        {
            PlayerPrefs.SetInt("Token3", 0);
        }

        if (!PlayerPrefs.HasKey("Token4"))
        {
            PlayerPrefs.SetInt("Token4", 0);
        }

        if (!PlayerPrefs.HasKey("Token5"))
        {
            PlayerPrefs.SetInt("Token5", 0);
        }



        // Sound

        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }

		// Only these two orientations exist, so any value other than Landscape takes the portrait
		// branch.
		if (_GUIType == GUIType.Landscape)
        {
            guiWidthNHeight = new Vector2(1024, 768);
            Camera.main.aspect = 1.4f;
        }
        else
        {
            guiWidthNHeight = new Vector2(768, 1024);
            Camera.main.aspect = 0.74f;
        }

        if (!PlayerPrefs.HasKey("login"))
        {
            PlayerPrefs.SetInt("login", 0);
        }

        // A stored Sound of 0 means muted: the sound object is shown and global volume is zeroed
        // and paused; any other value, including the default 1, hides the object and restores full
        // volume.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            sound.SetActive(true);
            AudioListener.volume = 0;
            AudioListener.pause = true;
        }
        else
        {
            sound.SetActive(false);
            AudioListener.volume = 1;
            AudioListener.pause = false;
        }

        // The coroutine is started on the DataStorgeApi instance rather than here, so its lifetime
        // follows that object.
        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.Board());

        // The setter ignores a value equal to the current one, and guiWindow may already be
        // MainWindow (the enum default or an inspector value), so ShopWindow is set first to force
        // the full hide-then-show pass for MainWindow.
        _GUIWindow = GUIWindow.ShopWindow;
        _GUIWindow = GUIWindow.MainWindow;
        // Network setup runs after the main window is showing; Connect below repeats the same
        // InitStart-then-Connect pair.
        NetworkForntEnd._NetworkForntEnd.InitStart();
        NetworkForntEnd._NetworkForntEnd.Connect();
    }

    /// <summary>
    /// Creates the NetworkManager prefab from Resources, then, from the main, shop or leaderboard
    /// window, restarts NetworkForntEnd and returns to the main window; from any other window
    /// except registration it restarts and goes to the lobby. On the registration window only the
    /// prefab is created.
    /// </summary>
    private void Connect()
    {
        GameObject obj = Instantiate(Resources.Load("NetworkManager")) as GameObject;
        // Instantiate gives the copy a "(Clone)" suffix; this restores the prefab's plain name.
        obj.name = "NetworkManager";

        if (guiManager._GUIWindow == GUIWindow.MainWindow || guiManager._GUIWindow == GUIWindow.ShopWindow || guiManager._GUIWindow == GUIWindow.LeaderboradWindow)
        {
            NetworkForntEnd._NetworkForntEnd.InitStart();
            NetworkForntEnd._NetworkForntEnd.Connect();
            if (guiManager != null)
            {
                guiManager._GUIWindow = GUIWindow.MainWindow;
            }
            // Clears isPaused one second later through Paused.
            Invoke("Paused", 1);
        }

        //outside registration go to lobby
        else if (guiManager._GUIWindow != GUIWindow.RegistrationWindow)
        {
            NetworkForntEnd._NetworkForntEnd.InitStart();
            NetworkForntEnd._NetworkForntEnd.Connect();
            if (guiManager != null)
            {
                guiManager._GUIWindow = GUIWindow.LobbyWindow;
            }
            Invoke("Paused", 1);
        }
    }

    /// <summary>
    /// Set back to false by Paused, which Connect schedules one second after reconnecting.
    /// </summary>
    private bool isPaused;

    void Paused()
    {
        isPaused = false;
    }


    void OnApplicationPause(bool focusStatus)
    {
    }

}
