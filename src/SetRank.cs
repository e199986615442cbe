using UnityEngine;

public class SetRank : MonoBehaviour {

    public Sprite[] Ranks;
    SpriteRenderer _spriteRenderer;
    // Use this for initialization
    void Start() {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
        // Ranks must hold an entry for every rank value GetRanks can return, because it is indexed
        // without a bounds check.
        _spriteRenderer.sprite = Ranks[Config.GetRanks()];
	}
}
