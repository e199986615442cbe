/*
 * Runs the two-player lobby of a networked room. Each frame it reads the room's players and their
 * custom properties and fills slot 1 from the master client and slot 2 from the other player,
 * showing character, token, name, ready state and the map. OnEnable builds the local lists of
 * characters and tokens the player may pick. The Change* handlers and ChangeMap step through those
 * lists and publish the new value as a player or room property, and Update redraws it on a later
 * frame. Update also moves the non-master off a clashing token and switches to the game window
 * once both players are in state "2".
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon.LoadBalancing;
using System;
using System.Collections.Generic;

public class InRoom : MonoBehaviour {

    /// <summary>
    /// Each array is indexed directly by an integer property value through SpriteAt, so a value
    /// with no sprite shows nothing. The state array is the exception: it is indexed by the state
    /// value minus 1.
    /// </summary>
    public Sprite[] characters, tokens, maps, mapsBackground, state;

    public UIButton player1Character, player2Character;
    public SpriteRenderer player1State, player2State, background;
    public UIButton player1Token, player2Token;

    public UIButton add1, add2;
    public UIButton map;
    public TextMesh username1, username2;

    /// <summary>
    /// Token indices the local player may select. Only membership is ever tested, so an index added
    /// twice, such as 2 or 3 when its unlock is saved, counts the same as one entry.
    /// </summary>
    List<int> tokensList = new List<int>();
    /// <summary>
    /// Character indices the local player may select. Characters 0 and 1 are always available, and
    /// 2, 3 and 4 unlock at ranks 3, 4 and 5.
    /// </summary>
    List<int> chacactersList = new List<int>();
    /// <summary>
    /// Raw PlayerName values from the last frame, kept before Arabic shaping so the friend-request
    /// handlers send the name as stored.
    /// </summary>
    string name1, name2;
    public UIButton startGame;
    /// <summary>
    /// Entries are appended on every enable and the lists are never cleared. Because the lists are
    /// only used for membership tests, the repeats do not change what can be picked.
    /// </summary>
    void OnEnable()
    {
        chacactersList.Add(0);
        chacactersList.Add(1);
        // At rank 4, for example, the list ends up as {0, 1, 2, 3}.
        if (Config.GetRanks() >= 3)
        {
            chacactersList.Add(2);
        }

        if (Config.GetRanks() >= 4)
        {
            chacactersList.Add(3);
        }

        if (Config.GetRanks() >= 5)
        {
            chacactersList.Add(4);
        }

        tokensList.Add(1);
        tokensList.Add(4);
        tokensList.Add(5);
        tokensList.Add(6);
        tokensList.Add(3);
        tokensList.Add(2);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a token stays out of the list unless
        // 1 was saved for it.
        if (PlayerPrefs.GetInt("Token0") == 1)
        {
            tokensList.Add(0);
        }

        if (PlayerPrefs.GetInt("Token2") == 1)
        {
            tokensList.Add(2);
        }

        if (PlayerPrefs.GetInt("Token3") == 1)
        {
            tokensList.Add(3);
        }
    }
    void Update()
    {
        // Stays 0 when no network front end exists. Otherwise it holds the local Token property,
        // parsed from its string form.
        int localToken = 0;
        if (NetworkForntEnd._NetworkForntEnd != null)
        {
            localToken = Convert.ToInt32(NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Token.ToString()].ToString());
        }

        // If the opponent holds the same token, the player who is not the master client moves on
        // to the next free token, so the two players never keep matching tokens.
        if (!CheckToken(localToken) && !NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
        {
            UpdateNetworkToken();
        }
        // The start button stays hidden until a second player has joined.
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.PlayerCount < 2)
        {
            startGame.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            startGame.GetComponent<SpriteRenderer>().enabled = true;
        }

        if (NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.PlayerCount == 2)
        {
            // Becomes true if any player's state is not "2". The match starts only when both
            // players report "2".
            bool flag = false;
            foreach (ExitGames.Client.Photon.LoadBalancing.Player p in NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.Players.Values)
            {
                if (p.AllProperties[PlayerKeys.PlayerState.ToString()].ToString() != "2")
                {
                    flag = true;
                }
            }
            Debug.Log(flag);
            if (!flag)
            {
                // Checking the current window means the switch and Game._Game.SetToken run only
                // once, and not again on every frame while both players stay ready.
                if (GUIManager.guiManager._GUIWindow == GUIWindow.InroomWindow)
                {
                    GUIManager.guiManager._GUIWindow = GUIWindow.GameWindow;
                    Game._Game.SetToken();
                }
            }
        }

        // Once the local player is already in state "2", the start button is hidden even in a full
        // room.
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.PlayerState.ToString()].ToString() == "2")
        {
            startGame.GetComponent<SpriteRenderer>().enabled = false;
        }
        // Both state icons are turned off first and turned on again only for players found in the
        // loop, so the icon of a player who has left disappears.
        player2State.enabled = false; player1State.enabled = false;
        bool flag2 = false;
        foreach (ExitGames.Client.Photon.LoadBalancing.Player p in NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.Players.Values)
        {
            // The master client always fills slot 1 and any other player fills slot 2. The layout
            // therefore follows the master role, not which player is local.
            if (p.IsMasterClient)
            {
                int character = Convert.ToInt32(p.AllProperties[PlayerKeys.Character.ToString()].ToString());
                int token = Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString());
                // The active, disabled and locked images are all set to the same sprite, so the
                // button looks the same in every state.
                player1Character.buttonActive = SpriteAt(characters, character);
                player1Character.buttonDisable = SpriteAt(characters, character);
                player1Character.buttonLocked = SpriteAt(characters, character);
                player1Character.GetComponent<SpriteRenderer>().sprite = SpriteAt(characters, character);
                player1Token.buttonActive = SpriteAt(tokens, token);
                player1Token.buttonDisable = SpriteAt(tokens, token);
                player1Token.buttonLocked = SpriteAt(tokens, token);
                player1Token.GetComponent<SpriteRenderer>().sprite = SpriteAt(tokens, token);
                name1 = p.AllProperties[PlayerKeys.PlayerName.ToString()].ToString();
                username1.text = Arabic.Parse(name1);
                // The state property starts at 1 for the first sprite. A state of "2", for
                // example, shows state[1], and "0" shows no sprite.
                player1State.sprite = SpriteAt(state, Convert.ToInt32(p.AllProperties[PlayerKeys.PlayerState.ToString()].ToString()) - 1);
                player1State.enabled = true;
                // No add-friend button appears for the local player or for anyone whose name is
                // already in Config._Friends.
                if (p.IsLocal)
                {
                    add1.gameObject.SetActive(false);
                }
                else
                {
                    if (FindFriend(p.AllProperties[PlayerKeys.PlayerName.ToString()].ToString()))
                    {
                        add1.gameObject.SetActive(false);
                    }
                    else
                    {
                        add1.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                flag2 = true;
                int character = Convert.ToInt32(p.AllProperties[PlayerKeys.Character.ToString()].ToString());
                int token = Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString());
                player2Character.buttonActive = SpriteAt(characters, character);
                player2Character.buttonDisable = SpriteAt(characters, character);
                player2Character.buttonLocked = SpriteAt(characters, character);
                player2Character.GetComponent<SpriteRenderer>().sprite = SpriteAt(characters, character);
                player2Token.buttonActive = SpriteAt(tokens, token);
                player2Token.buttonDisable = SpriteAt(tokens, token);
                player2Token.buttonLocked = SpriteAt(tokens, token);
                player2Token.GetComponent<SpriteRenderer>().sprite = SpriteAt(tokens, token);
                name2 = p.AllProperties[PlayerKeys.PlayerName.ToString()].ToString();
                username2.text = Arabic.Parse(name2);
                player2State.sprite = SpriteAt(state, Convert.ToInt32(p.AllProperties[PlayerKeys.PlayerState.ToString()].ToString()) - 1);
                player2State.enabled = true;

                if (p.IsLocal)
                {
                    add2.gameObject.SetActive(false);
                }
                else
                {
                    if (FindFriend(p.AllProperties[PlayerKeys.PlayerName.ToString()].ToString()))
                    {
                        add2.gameObject.SetActive(false);
                    }
                    else
                    {
                        add2.gameObject.SetActive(true);
                    }
                }
            }
        }

        // LevelPic indexes both the map thumbnail and the scene background, so both arrays are
        // expected to follow the same order.
        int levelPic = Convert.ToInt16(NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.LevelPic.ToString()]);
        map.buttonActive = SpriteAt(maps, levelPic);
        map.buttonDisable = SpriteAt(maps, levelPic);
        map.buttonLocked = SpriteAt(maps, levelPic);
        map.GetComponent<SpriteRenderer>().sprite = SpriteAt(maps, levelPic);
        background.sprite = SpriteAt(mapsBackground, levelPic);


        // With no non-master player in the room, the second slot is cleared and shows a waiting
        // label.
        // Each add button is set once a frame: turning it off and on again would stop the
        // button's click animation before its message is sent.
        if (!flag2)
        {
            add2.gameObject.SetActive(false);
            player2Character.GetComponent<SpriteRenderer>().sprite = null;
            player2Token.GetComponent<SpriteRenderer>().sprite = null;
            username2.text = "Waiting ....";
        }
    }

    /// <summary>
    /// The slot-1 handlers act only on the master client and the slot-2 handlers only on the other
    /// player, so each player can change only their own slot.
    /// </summary>
    void ChangeCharacter1()
    {
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsLocal && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
        {
            UpdateNetworkCharacter();
        }
    }

    void ChangeCharacter2()
    {
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsLocal && !NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
        {
            UpdateNetworkCharacter();
        }
    }

    void ChangeToken1()
    {
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsLocal && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
        {
            UpdateNetworkToken();
        }
    }

    void ChangeToken2()
    {
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsLocal && !NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
        {
            UpdateNetworkToken();
        }
    }

    /// <summary>
    /// Steps to the next character in chacactersList, wrapping past characters.Length. It sends the
    /// unchanged token along with it. For example, with the list {0,1}, five character sprites and
    /// a current value of 1, it tries 2, 3 and 4, wraps from 5 to 0 and publishes 0.
    /// </summary>
    void UpdateNetworkCharacter()
    {
        int character = Convert.ToInt32(NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Character.ToString()].ToString());
        int token = Convert.ToInt32(NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Token.ToString()].ToString());
        character++;
        
        while(chacactersList.IndexOf(character) < 0)
        {
            character++;
            if (character >= characters.Length)
            {
                character = 0;
            }
        }
        if (character >= characters.Length)
        {
            character = 0;
        }
        // Character and token are sent together in one property update.
        Hashtable hasTable = new Hashtable();
        hasTable.Add(PlayerKeys.Character.ToString(), character);
        hasTable.Add(PlayerKeys.Token.ToString(), token);
        NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.SetCustomProperties(hasTable);
    }

    /// <summary>
    /// Works like UpdateNetworkCharacter but also skips any token the other player holds, by way of
    /// CheckToken. For example, with the default list, a current token of 1 and an opponent on 2,
    /// it tries 2, rejects it and publishes 3.
    /// </summary>
    void UpdateNetworkToken()
    {
        int character = Convert.ToInt32(NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Character.ToString()].ToString());
        int token = Convert.ToInt32(NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.AllProperties[PlayerKeys.Token.ToString()].ToString());
        token++;
        while (tokensList.IndexOf(token) < 0 || !CheckToken(token))
        {
            token++;
            if (token >= tokens.Length)
            {
                token = 0;
            }
        }
        if (token >= tokens.Length)
        {
            token = 0;
        }
        Debug.Log(token);
        Hashtable hasTable = new Hashtable();
        hasTable.Add(PlayerKeys.Character.ToString(), character);
        hasTable.Add(PlayerKeys.Token.ToString(), token);
        NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.SetCustomProperties(hasTable);
    }
    /// <summary>
    /// Only the master client can cycle the map. LevelName is built from the index plus 1, so with
    /// three maps and a current index of 2 the index wraps to 0 and LevelName becomes "Level1".
    /// </summary>
    void ChangeMap()
    {
        if (NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)
        {
            int levelPic = Convert.ToInt16(NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.LevelPic.ToString()]);
            levelPic++;
            if (levelPic >= maps.Length)
            {
                levelPic = 0;
            }
            Hashtable hasTable = new Hashtable();
            hasTable.Add(RoomKeys.LevelName.ToString(), "Level" + (levelPic + 1));
            hasTable.Add(RoomKeys.LevelPic.ToString(), levelPic);
            hasTable.Add(RoomKeys.GameType.ToString(), "Connect");
            NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.SetCustomProperties(hasTable);
        }
    }

    /// <summary>
    /// A linear exact-match search on Name. It returns false when the friends list is empty.
    /// </summary>
    bool FindFriend(string name)
    {
        for (int i = 0; i < Config._Friends.Count; i++)
        {
            if (Config._Friends[i].Name == name)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The coroutine runs on DataStorgeApi's object, so disabling this lobby does not stop the
    /// request. The name is whatever Update last stored for slot 1.
    /// </summary>
    void AddFriend1()
    {
        Debug.Log("ASdasdasd2");
        // The request goes out with the player's account name, not the shaped text shown.
        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.FriendRequest(PlayerPrefs.GetString("username"), name1));
    }

    void AddFriend2()
    {
        Debug.Log("ASdasdasd1");
        DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.FriendRequest(PlayerPrefs.GetString("username"), name2));
    }

    /// <summary>
    /// Returns null for a null array or an index out of range, so an unexpected property value
    /// leaves the renderer empty and does not throw.
    /// </summary>
    static Sprite SpriteAt(Sprite[] sprites, int index)
    {
        if (sprites == null || index < 0 || index >= sprites.Length)
        {
            return null;
        }
        return sprites[index];
    }

    /// <summary>
    /// Returns true when no non-local player holds the given token, including when the local player
    /// is alone in the room.
    /// </summary>
    bool CheckToken(int token)
    {
        foreach (ExitGames.Client.Photon.LoadBalancing.Player p in NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.Players.Values)
        {
            if (!p.IsLocal)
            {
                if (Convert.ToInt32(p.AllProperties[PlayerKeys.Token.ToString()].ToString()) == token)
                {
                    return false;
                }
            }
        }

        return true;
    }
}
