/*
 * Turns a sprite into a clickable button that shows one of three sprites by state, plays a click
 * sound, and runs a short pulse before acting. Only an Active button reacts: mouse down starts the
 * pulse, and when it ends the button toggles a UIToolBox, sends a message to a target, switches
 * the GUIManager window, or else posts OnMouseDownButton. Mouse up and hover post their own
 * notifications through NotificationCenter, each carrying id under key 1.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class UIButton : MonoBehaviour
{

    public bool inAnimation
    {
        get;
        set;
    }

    public ButtonState buttonState;
    public Sprite buttonActive;
    public Sprite buttonDisable;
    public Sprite buttonLocked;
    public float animationSpeed = 1.1f;
    public string id;
    public AudioClip mouseDownClip;
    public AudioClip mouseUpClip;

    public bool isWindowButton;
    public GUIWindow guiWindow;

    public bool isToolBox;
    public UIToolBox uiToolBox;

    public bool isSendMessage;
    public GameObject targetObject;
    public string functionName;

    /// <summary>
    /// Re-assigning the property runs its setter so the sprite matches the state chosen in the
    /// inspector; mouseDownClip is then replaced by the "button" clip from Resources, which leaves
    /// it null if that resource is missing.
    /// </summary>
    public void Start()
    {
        _ButtonState = _ButtonState;
        eventData.Add((byte)1, id);
        mouseDownClip = Resources.Load("button") as AudioClip;
    }

    /// <summary>
    /// Setting the state also swaps the sprite, so a SpriteRenderer must be on this object.
    /// </summary>
    public ButtonState _ButtonState
    {
        get
        {
            return buttonState;
        }
        set
        {
            buttonState = value;
            switch (value)
            {
                case ButtonState.Active:
                    transform.GetComponent<SpriteRenderer>().sprite = buttonActive;
                    break;
                case ButtonState.Disable:
                    transform.GetComponent<SpriteRenderer>().sprite = buttonDisable;
                    break;
                case ButtonState.Locked:
                    transform.GetComponent<SpriteRenderer>().sprite = buttonLocked;
                    break;
            }
        }
    }

    void OnMouseDown()
    {
        if (_ButtonState != ButtonState.Active)
        {
            return;
        }

        // Clicks are ignored while a popup is open, so buttons behind it cannot fire.
        if (UIPopup.Popup.active)
        {
            return;
        }
        if (mouseDownClip != null)
        {
            GetComponent<AudioSource>().clip = mouseDownClip;
            GetComponent<AudioSource>().Play();
        }
        // A click during a running pulse plays the sound but neither restarts the pulse nor
        // triggers a second action.
        if (!inAnimation)
        {
            StartCoroutine(Animate());
        }
    }

    Hashtable eventData = new Hashtable();

    void OnMouseUp()
    {
        if (_ButtonState != ButtonState.Active)
        {
            return;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "OnMouseUpButton", eventData);
    }

    void OnMouseOver()
    {
        if (_ButtonState != ButtonState.Active)
        {
            return;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "OnMouseOverButton", eventData);
    }

    /// <summary>
    /// t grows by 5 per second, so the default animationSpeed of 1.1 lasts about 0.22 s. Scale is
    /// the original times 1 + 0.1 sin(d), with d = 180 t taken from the previous frame: about 1.1
    /// at t = 0.5, back to 1 at t = 1, and slightly below 1 until the loop ends.
    /// </summary>
    IEnumerator Animate()
    {
        inAnimation = true;

        Vector3 originalScale = transform.localScale;
        float time = 0.2f;
        float rate = 1.0f / time;
        float t = 0.0f;
        float d = 0.0f;
        while (t < animationSpeed)
        {
            t += Time.deltaTime * rate;
            transform.localScale = originalScale + originalScale * (0.1f * Mathf.Sin(d * Mathf.Deg2Rad));
            d = 180 * t;
            yield return new WaitForEndOfFrame();
        }
        transform.localScale = originalScale;
        inAnimation = false;

        // Exactly one action runs, in this order: toolbox toggle, SendMessage, window switch, and
        // the OnMouseDownButton notification only when none of the flags is set.
        if (isToolBox && !uiToolBox.isShow) 
        {
            uiToolBox.ShowToolBox();
            yield break;
        }
        else if(isToolBox && uiToolBox.isShow)
        {
            uiToolBox.HideToolBox();
            yield break;
        }

        else if (isSendMessage)
        {
            targetObject.SendMessage(functionName);
            yield break;
        }

        else if (isWindowButton)
        {
            GUIManager.guiManager._GUIWindow = guiWindow;
            yield break;
        }

        NotificationCenter.DefaultCenter.PostNotification(this, "OnMouseDownButton", eventData);
    }
}
