/*
 * Makes an object breathe by stretching its x scale and squashing y around a saved base scale,
 * driven by a repeating Invoke. It pauses while _Active is false or while a UIButton on the same
 * object runs its click pulse.
 */
using UnityEngine;

public class UIButtonAnimation : MonoBehaviour {

    public bool _Active
    {
        get;
        set;
    }
    private UIButton uiButton;
	public float animationSpeed = 5;
	private Vector3 originalScale;      
	private bool animationUp;
    public float pX =  0.01f;
    public float py =  0.01f;

	
	private void Start () {
        _Active = true;
		animationUp = true;
		originalScale = transform.localScale;
		InvokeRepeating ("Animate",0,0.001f);
        uiButton = GetComponent<UIButton>();
	}

    /// <summary>
    /// Call after changing the scale elsewhere so the breathing works around the new size.
    /// </summary>
    public void SetScale()
    {
        originalScale =transform.localScale;
    }

	private void Animate()
	{
        if ((uiButton != null && uiButton.inAnimation) || _Active == false)
        {
            return;
        }

		// The upward phase widens x by 2 times speed times dt and narrows y by speed times dt
		// until x passes the base by pX (1% by default); the downward phase reverses this until x
		// drops below the base, then snaps exactly to the base scale so drift does not build up.
		if(animationUp)
		{
            if (transform.localScale.x <= originalScale.x + originalScale.x * pX)
            {
                transform.localScale = new Vector3(transform.localScale.x + transform.localScale.x * Time.deltaTime * animationSpeed * 2, transform.localScale.y - transform.localScale.y * Time.deltaTime * animationSpeed * 1, originalScale.z);
            }
            else
            {
                animationUp = false;
			}
		}else
		{
            if (transform.localScale.x >= originalScale.x)
            {
                transform.localScale = new Vector3(transform.localScale.x - transform.localScale.x * Time.deltaTime * animationSpeed * 2, transform.localScale.y + transform.localScale.y * Time.deltaTime * animationSpeed * 1, originalScale.z);

			}else
			{
				transform.localScale = originalScale;
				animationUp = true;
			}	
		}
	}
}
