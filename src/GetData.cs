/*
 * Each frame, shows a PlayerPrefs integer on the first child's TextMesh.
 */
using UnityEngine;

public class GetData : MonoBehaviour
{
	public string key;

	void Update ()
	{
		transform.GetChild (0).GetComponent<TextMesh> ().text = PlayerPrefs.GetInt(key).ToString ();
	}
}
