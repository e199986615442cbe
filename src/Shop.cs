using UnityEngine;

/// <summary>
/// Saves what the shop sells: a token unlocks under "Token{i}" (InRoom reads it), an accessory is
/// saved under its key with its own name, which AnimationControll puts on the character.
/// </summary>
public static class Shop
{
	// The order of GUIEvents' accessory buttons.
	static string[] items = { "watsh", "shoz", "glass", "Larmitems", "Skin" };

	public static void AddToken(int index)
	{
		PlayerPrefs.SetInt("Token" + index, 1);
	}

	public static void AddItem(int index)
	{
		PlayerPrefs.SetString(items[index], items[index]);
	}
}
