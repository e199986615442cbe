/*
 * Drives a Spine character in Unity: it chooses the character's skeleton data, dresses it from
 * choices saved in PlayerPrefs, and each frame picks a looping animation from the game's result.
 * Start caches the SkeletonAnimation, plays the happy loop and then applies the skin and
 * attachments. Update then calls one of the state methods every frame. It decides from
 * Game.GetWinner, Config._GameMode, the team and, in multiplayer, the room's turn property. The
 * state methods share _AnimationChacacterKey, so the skeleton is only touched when the state
 * changes.
 */
using UnityEngine;

public class AnimationControll : MonoBehaviour {
    public Team team;
    private SkeletonAnimation mainChacacter;
    public SkeletonDataAsset[] chacactersAnimation;
    [HideInInspector]
    public int myChacacter;
    /// <summary>
    /// Last state applied by Sad, Happy, Stand or Run; it starts at the enum's zero value.
    /// </summary>
    AnimationChacacterKey _AnimationChacacterKey;

    // Use this for initialization
    void Start()
    {
        // Must be cached before Happy and SetCustomize, which both dereference mainChacacter.
        mainChacacter = GetComponent<SkeletonAnimation>();
            Happy();

        SetCustomize();
    }

    void Sad()
    {

            // Update calls these methods every frame, so this early return keeps the same
            // animation from being reassigned on each frame.
            if(_AnimationChacacterKey == AnimationChacacterKey.Sad)
            {
                return;
            }

            // Every state plays as a loop at 1.4 times normal speed.
            mainChacacter.timeScale = 1.4f;
            mainChacacter.loop=true;
            mainChacacter.animationName = "sad";


            _AnimationChacacterKey = AnimationChacacterKey.Sad;        


    }
    public void Happy()
    {
            if(_AnimationChacacterKey == AnimationChacacterKey.Happy)
            {
                return;
            }

            mainChacacter.timeScale = 1.4f;
            mainChacacter.loop=true;
            mainChacacter.animationName = "happy 1";

            _AnimationChacacterKey = AnimationChacacterKey.Happy;
    }
    public void Stand()
    {
            if(_AnimationChacacterKey == AnimationChacacterKey.Stand)
            {
                return;
            }


            mainChacacter.timeScale = 1.4f;
            mainChacacter.loop=true;
            mainChacacter.animationName = "stand";

            _AnimationChacacterKey = AnimationChacacterKey.Stand;
    }
    public void Run()
    {
            if(_AnimationChacacterKey == AnimationChacacterKey.Run)
            {
                return;
            }
            
            mainChacacter.timeScale = 1.4f;
            mainChacacter.loop=true;
            mainChacacter.animationName = "run";


            _AnimationChacacterKey = AnimationChacacterKey.Run;
    }
    // Update is called once per frame
    public void Update()
    {
        // Single player: a RIGHT_PLAYER winner or no winner yet gives the happy loop, a
        // LEFT_PLAYER winner the sad loop, and any other value the stand loop.
        if (Config._GameMode == GameMode.SinglePlayer)
        {
            if (Game.GetWinner() == Player.RIGHT_PLAYER)
            {
                Happy();
            }
            else if (Game.GetWinner() == Player.LEFT_PLAYER)
            {
                Sad();
            }
            else if (Game.GetWinner() == Player.NONE)
            {
                Happy();
            }
            else 
            {
                Stand();
            }
        }else
        {
            // The two teams mirror each other: Team1 is happy when RIGHT_PLAYER wins and sad when
            // LEFT_PLAYER wins, and Team2 the reverse. While there is no winner, a team is happy
            // when the room's PlayerTurn property reads its own number ("1" or "2") and stands
            // otherwise. Any other team value leaves the animation unchanged.
            if(team == Team.Team1)
            {
                if(Game.GetWinner() == Player.RIGHT_PLAYER )
                {
                    Happy();
                }
                else if(Game.GetWinner() == Player.LEFT_PLAYER)
                {
                     Sad();
                }
                else if(Game.GetWinner() == Player.NONE && NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.PlayerTurn.ToString()].ToString() == "1")
                {
                    Happy();
                }else
                {
                    Stand();
                }
            }else if(team == Team.Team2)
            {
                if(Game.GetWinner() == Player.RIGHT_PLAYER )
                {
                    Sad();
                }
                else if(Game.GetWinner() == Player.LEFT_PLAYER)
                {
                     Happy();
                }
                else if(Game.GetWinner() == Player.NONE && NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.PlayerTurn.ToString()].ToString() == "2")
                {
                    Happy();
                }else
                {
                    Stand();
                }                
            }
        }
    }
    public void SetCharacter(int index)
    {
        // Fetched again because this may be called before Start has cached the component.
        mainChacacter = GetComponent<SkeletonAnimation>();
        myChacacter = index;
				// index must lie within chacactersAnimation, or the array access throws.
				mainChacacter.skeletonDataAsset = chacactersAnimation[index];
    }

    public void SetCustomize()
    {
        // SetSkin goes first because it resets every slot to the setup pose, which would undo any
        // attachment set before it.
        SetSkin();
        SetShoz();
        SetGlass();
        SetWatsh();
        Larmitems();
    }
    public void SetSkin()
    {
        string skin = PlayerPrefs.GetString("Skin");
        // The literal string "null" marks an unset item, and so does the empty string a missing
        // key reads as.
        if (skin == "null" || skin == string.Empty)
        {
            skin = "def";
        }
        mainChacacter.skeleton.SetSkin(skin);
        // Resets the slots to the new skin's setup pose so its attachments show; this also clears
        // any attachment chosen earlier.
        mainChacacter.skeleton.SetSlotsToSetupPose();
    }

    public void Larmitems()
    {
        string item = PlayerPrefs.GetString("Larmitems");
        
        if (item == "null" || item == string.Empty)
        {
            // With no saved item, character 3 gets the "def item" attachment and every other
            // character an empty slot, since a null attachment name empties the slot.
            if (myChacacter == 3)
            {
                mainChacacter.skeleton.SetAttachment("L arm items", "def item");

            }
            else
            {
                mainChacacter.skeleton.SetAttachment("L arm items", null);
            }
        }
        else
        {
            mainChacacter.skeleton.SetAttachment("L arm items", item);
        }
    }

    public void SetShoz()
    {
        string shoz = PlayerPrefs.GetString("shoz");
        if (shoz == "null" || shoz == string.Empty)
        {
            // With no saved choice, every character except 0 wears "def shoz" on both feet, and
            // character 0 gets both shoe slots emptied.
            if (myChacacter != 0)
            {
                mainChacacter.skeleton.SetAttachment("L shoz", "def shoz");
                mainChacacter.skeleton.SetAttachment("R shoz", "def shoz");
            }
            else
            {
                mainChacacter.skeleton.SetAttachment("L shoz", null);
                mainChacacter.skeleton.SetAttachment("R shoz", null);
            }
        }
        else
        {
            mainChacacter.skeleton.SetAttachment("L shoz", shoz);
            mainChacacter.skeleton.SetAttachment("R shoz", shoz);
        }
    }
    public void SetGlass()
    {
        string glass = PlayerPrefs.GetString("glass");
        // Glasses and the watch have no default: an unset value empties the slot.
        if (glass == "null" || glass == string.Empty)
        {
            mainChacacter.skeleton.SetAttachment("glass", null);
        }
        else
        {
            mainChacacter.skeleton.SetAttachment("glass", glass);
        }
    }
    public void SetWatsh()
    {
        string watsh = PlayerPrefs.GetString("watsh");
        if (watsh == "null" || watsh == string.Empty)
        {
            mainChacacter.skeleton.SetAttachment("watsh", null);
        }
        else
        {
            mainChacacter.skeleton.SetAttachment("watsh", watsh);
        }
    }
}
