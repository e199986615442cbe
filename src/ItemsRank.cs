/*
 * Sets a rank-gated shop item's lock overlay and button state from the player's rank and saved
 * money. When the required rank is above the player's rank, the overlay on the first child is
 * shown and the button is disabled. Otherwise the overlay is hidden and the button is active only
 * if money is strictly greater than price. Awake caches the components and OnEnable applies the
 * same rules again.
 */
using UnityEngine;

public class ItemsRank : MonoBehaviour {

    public int rank;
    public int price;
    SpriteRenderer _spriteRenderer;

    UIButton button;
    void Awake()
    {
        button = GetComponent<UIButton>();
        // The lock overlay is the SpriteRenderer on the first child, so that child must exist and
        // carry one.
        _spriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        if (rank > Config.GetRanks())
        {
            _spriteRenderer.enabled = true;
            button._ButtonState = ButtonState.Disable;
        }
        else if (PlayerPrefs.GetInt("money") <= price)
        {
            _spriteRenderer.enabled = false;
            button._ButtonState = ButtonState.Disable;
        }
        else
        {
            _spriteRenderer.enabled = false;
            button._ButtonState = ButtonState.Active;
        }
    }
	
	/// <summary>
	/// This repeats the Awake check so rank or money changes show when the item is re-enabled.
	/// </summary>
	void OnEnable() {

        if (rank > Config.GetRanks())
        {
            _spriteRenderer.enabled = true;
            button._ButtonState = ButtonState.Disable;
        }
        else if (PlayerPrefs.GetInt("money") <= price)
        {
            _spriteRenderer.enabled = false;
            button._ButtonState = ButtonState.Disable;
        }
        else
        {
            _spriteRenderer.enabled = false;
            button._ButtonState = ButtonState.Active;
        }
	}

    void Update()
    {
        
    }
}
