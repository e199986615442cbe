/*
 * Shows a rating by giving the first starNumber renderers the enabled sprite and the rest the
 * disabled one.
 */
using UnityEngine;

public class UIStars : MonoBehaviour
{
	public int starNumber;
	
	public SpriteRenderer[] stars;
	public Sprite starEnabled;
	public Sprite starDisabled;

	public int _StarNumber
	{
		get{return starNumber;}
		set{
			starNumber = value; 
			for(int i = 0; i < stars.Length; i++)
			{
				// Example: starNumber 2 enables indices 0 and 1.
				if(i + 1 <= starNumber)
					stars[i].sprite = starEnabled;
				else
					stars[i].sprite = starDisabled;
			}
		}
	}

	// Use this for initialization
	void Start () {
		_StarNumber = starNumber;
	}
}
