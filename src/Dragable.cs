/*
 * Lets the player drag a token piece onto a board target and place it there. Pressing, dragging
 * and releasing are each allowed only when the piece's team belongs to the local player and it is
 * that team's turn. While held, the piece's sprite is shown, the piece is scaled up and it follows
 * the mouse. On release the piece returns to where it started, and the trigger collider it was
 * last over, if any, gets a Token created on it. SetToken chooses which sprite this piece and its
 * slide children show.
 */
using UnityEngine;

public class Dragable : MonoBehaviour
{

    /// <summary>
    /// Both arrays are read at the same indexToken, so they need matching order and length.
    /// </summary>
    public Sprite[] spriteTokens;
    public Sprite[] spriteSlideTokens;
    SpriteRenderer _spriteRenderer;
    Vector3 screenPoint;
    Vector3 offset;
    /// <summary>
    /// Scale and position are captured once in Awake and restored on every release, so a drag that
    /// enlarges the piece by 1.2 (1 → 1.2) ends back at 1 instead of growing with each drag.
    /// </summary>
    Vector3 scale;



    int indexToken;
    Vector3 position;
    /// <summary>
    /// The trigger collider currently under the piece, written by the trigger callbacks and read
    /// when the mouse is released.
    /// </summary>
    Collider2D selectedObject;
    public Team _Team = Team.Team1;
    // Use this for initialization
    void Awake()
    {
        scale = transform.localScale;
        position = transform.position;
        _spriteRenderer = GetComponent<SpriteRenderer>();
        // Hidden until a valid press shows it.
        _spriteRenderer.enabled = false;


    }


    public void OnMouseDown()
    {

        switch (Config._GameMode)
        {
            case GameMode.Multiplayer:
                {
                    // The master client controls Team1 and the other client controls Team2, so
                    // each side can only pick up its own pieces.
                    if ((_Team == Team.Team1 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient) || (_Team == Team.Team2 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient == false))
                    {
                        // The room's PlayerTurn property is compared as a string with the team's
                        // integer value.
                        if (NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.PlayerTurn.ToString()].ToString() == ((int)_Team).ToString())
                        {
                            UIPopup.Popup.ShowPopup(PopType.Loading, Language.language.GetText("JoindRoom"), "JoindRoom");

                            _spriteRenderer.enabled = true;
                            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                            // Keeps the grab point under the cursor: if the piece is at x=2 and
                            // the mouse maps to x=1.5, offset is 0.5, and moving the mouse to x=3
                            // puts the piece at 3.5.
                            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                            Invoke("ScaleUp", 0.0f);
                        }
                    }
                    break;
                }
            default:
                {
                    // Outside multiplayer only Team1 is playable, and only while the turn counter
                    // is 1.
                    if (_Team == Team.Team1 && Config._GameTrun == 1)
                    {
                        _spriteRenderer.enabled = true;
                        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                        Invoke("ScaleUp", 0.0f);
                    }
                    break;
                }
        }

    }

    public void OnMouseDrag()
    {

        switch (Config._GameMode)
        {
            case GameMode.Multiplayer:
                {
                    if ((_Team == Team.Team1 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient) || (_Team == Team.Team2 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient == false))
                    {
                        if (NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.PlayerTurn.ToString()].ToString() == ((int)_Team).ToString())
                        {
                            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

                            // screenPoint.z keeps the piece at its original depth from the camera
                            // while it moves.
                            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

                            transform.position = curPosition;
                        }
                    }
                    break;
                }
            default:
                {
                    if (_Team == Team.Team1 && Config._GameTrun == 1)
                    {
                        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

                        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

                        transform.position = curPosition;
                    }
                    break;
                }
        }

    }

    /// <summary>
    /// Applies the same ownership and turn checks as pressing, so a release without a valid press
    /// changes nothing.
    /// </summary>
    public void OnMouseUp()
    {
        switch (Config._GameMode)
        {
            case GameMode.Multiplayer:
                {
                    if ((_Team == Team.Team1 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient) || (_Team == Team.Team2 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient == false))
                    {
                        if (NetworkForntEnd._NetworkForntEnd.GameInstance.CurrentRoom.CustomProperties[RoomKeys.PlayerTurn.ToString()].ToString() == ((int)_Team).ToString())
                        {
                            _spriteRenderer.enabled = false;
                            transform.localScale = scale;
                            transform.position = position;
                            // Without a target under the piece, it just snaps back and no token is
                            // placed.
                            if (selectedObject != null)
                            {
                                selectedObject.gameObject.GetComponent<Token>().CreateToken(_Team, indexToken);
                                selectedObject = null;
                            }
                        }
                    }
                    break;
                }
            default:
                {
                    if (_Team == Team.Team1 && Config._GameTrun == 1)
                    {
                        _spriteRenderer.enabled = false;
                        transform.localScale = scale;
                        transform.position = position;
                        if (selectedObject != null)
                        {
                            // The turn passes to 2 only when a token is actually placed.
                            Config._GameTrun = 2;
                            selectedObject.gameObject.GetComponent<Token>().CreateToken(_Team, indexToken);
                            selectedObject = null;
                        }
                    }
                    break;
                }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only trigger colliders count as drop targets.
        if (other.isTrigger)
            selectedObject = other;

    }
    void OnTriggerStay2D(Collider2D other)
    {

        if (other.isTrigger)
            selectedObject = other;

    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Clears the target on any exit, even if a different collider is still overlapping.
        selectedObject = null;
    }

    void ScaleUp()
    {
        transform.localScale *= 1.2f;
    }

    /// <summary>
    /// The index must be valid for both sprite arrays. Every SpriteRenderer under the parent's
    /// "Childs" object gets the slide sprite for that index.
    /// </summary>
    public void SetToken(int index)
    {

        indexToken = index;
        _spriteRenderer.sprite = spriteTokens[indexToken];
        SpriteRenderer[] childSpriteRenderer = transform.parent.FindChild("Childs").GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < childSpriteRenderer.Length; i++)
        {
            childSpriteRenderer[i].sprite = spriteSlideTokens[indexToken];
        }
    }
}
