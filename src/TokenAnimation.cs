/*
 * Plays animations on a token's Spine skeleton. setToken picks the skeleton data, and Happy plays
 * the happy loop and schedules Blink three seconds later. Blink starts a repeat that switches to a
 * randomly picked animation every three seconds. Crying sets the crying loop directly.
 */
using UnityEngine;

public class TokenAnimation : MonoBehaviour {
    public SkeletonDataAsset[] tokensAnimation;
    /// <summary>
    /// Set in Start and again in setToken; Happy, Blink and Crying need it set first.
    /// </summary>
    SkeletonAnimation token;

	// Use this for initialization
	void Start () {
        token = GetComponent<SkeletonAnimation>();
	}
	public void setToken(int index)
    {
        // Fetched here too, since this may run before Start.
        token = GetComponent<SkeletonAnimation>();
				token.skeletonDataAsset = tokensAnimation[index];
    }
    public void Happy()
    {
        token.timeScale = 1;
        token.loop = true;
        token.animationName = "Happy";
        // Invoke runs Blink once after 3 seconds. Blink restarts the 3-second repeat, so calling
        // Happy again leaves one repeat running.
        Invoke("Blink", 3f);
    }

    public void Blink()
    {
        token.timeScale = 1;
        token.loop = true;
        token.animationName = "Blink";
        CancelInvoke("PlayAnimation");
        InvokeRepeating("PlayAnimation", 3f,3f);
    }

    void PlayAnimation()
    {
        token.timeScale = 1;
        token.loop = true;
        // Integer Random.Range excludes its upper bound, so index runs from 0 through 6.
        int index = UnityEngine.Random.Range(0, 7);
        switch (index)
        {
            case 0:
                token.animationName = "Blink";
                break;
            case 1:
                token.animationName = "Happy";
                break;
            case 2:
                token.animationName = "Sad";
                break;
            case 3:
                token.animationName = "angree";
                break;
            case 4:
                token.animationName = "crying";
                break;
            case 5:
                token.animationName = "slepping";
                break;
            case 6:
                token.animationName = "angree";
                break;
            case 7:
                token.animationName = "slepping";
                break;
        }
    }
    public void Crying()
    {
        token.timeScale = 1;
        token.loop = true;
        token.animationName = "crying";
    }
}
