/*
 * Looks up localized text and sprites by key. Each LanguageText or LanguageSprite holds one list
 * entry per language. Language registers itself in the static field during Awake and returns the
 * entry at _GameLanguage's integer value; a missing key gives the empty string or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LanguageText
{
	public string key;
	public List<string> gameLanguageText = new List<string>();
}

[Serializable]
public class LanguageSprite
{
	public string key;
	public List<Sprite> gameLanguageSprite = new List<Sprite>();
}


public class Language : MonoBehaviour {
	public static Language language;

	public List<LanguageText> text;

	public List<LanguageSprite> sprite;

    public GameLanguage _GameLanguage;

	void Awake () {
		language = this;
	}

	public string GetText(string key){
		for (int i =0; i < text.Count; i++) {
			if(key==text[i].key){
				// Each list needs an entry at every language's enum value, or this indexing
				// throws.
				return text[i].gameLanguageText[(int)_GameLanguage];
			}
		}
		return string.Empty ;
	}

	public Sprite GetSprite(string key){
		for (int i =0; i < sprite.Count; i++) {
			if(key==sprite[i].key){
				return sprite[i].gameLanguageSprite[(int)_GameLanguage];
			}
		}
		return null;
	}


}
