/*
 * Sets the SpriteRenderer's sprite once, at Start, from Language by key.
 */
using UnityEngine;

public class SetSprite : MonoBehaviour {
	public string key;
	// Use this for initialization
	void Start () {
		transform.GetComponent<SpriteRenderer>().sprite= Language.language.GetSprite(key);
	}
	

}
