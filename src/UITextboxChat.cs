/*
 * Chat input for one team. A tap opens the touch keyboard, and the typed text is mirrored into the
 * box. When the keyboard is done, the message goes to Game._Game.SendChat and the box hides
 * itself. Each box observes and posts "Disable", and its Disable handler clears _Active. Displayed
 * text is cut to length, then masked for passwords or passed through Arabic.Parse and wrapped to
 * lineLength.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITextboxChat : MonoBehaviour {
	
	public string text;
	public int length;
	public int lineLength = 50;
	public bool isPassword;
	public bool isReadOnly;
	public Team team;
	TextMesh textMesh;
	UIButtonAnimation uiButtonAnimation;
	TouchScreenKeyboard keyboard;
	bool _active;
	/// <summary>
	/// If any of these letters appears in text, ResolveTextSize returns its lines in reversed
	/// order.
	/// </summary>
	string[] _gameArabicLetters = {"ا","ب","ت","ث","ج","ح","خ","د","ذ","ر","ز","س","ش","ص","ض","ط",
		"ظ","ع","غ","ف","ق","ك","ل","م","ن","ه","و","ي","ئ","ة","ء"};

	public bool _Active{
		get{return _active;}
		set{_active = value;
			if(uiButtonAnimation != null && value){
				uiButtonAnimation._Active = true;
			}else if(uiButtonAnimation != null){
				uiButtonAnimation._Active = false;
			}
		}
	}
	
	public string _Text{
		get{return text;}
		set{text = value;
			Debug.Log (text);
			if(length < text.Length)
				text = text.Substring(0,length);
			if(isPassword){
				textMesh.text =string.Empty;
				for(int i=0;i<text.Length;i++)
					textMesh.text +="*";
			}else
				textMesh.text = ResolveTextSize(Arabic.Parse(text),lineLength);
		}
	}
	
	public void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, "Disable");
		textMesh = (TextMesh)GetComponentInChildren(typeof(TextMesh));
		uiButtonAnimation = GetComponent(typeof(UIButtonAnimation)) as UIButtonAnimation;
		_Active = false;
	}
	/// <summary>
	/// Overload that takes the starting text. Setting _Text needs textMesh, so the component
	/// lookups come first.
	/// </summary>
	public void Start(string str) {
		NotificationCenter.DefaultCenter.AddObserver(this, "Disable");
		textMesh = (TextMesh)GetComponentInChildren(typeof(TextMesh));
		uiButtonAnimation = GetComponent<UIButtonAnimation>();
		_Active = false;
		_Text = str;
	}
	void Update () {
		if(keyboard != null && keyboard.active && _Active)
			_Text = keyboard.text;
		else if(keyboard != null && keyboard.done){
			_Active = false;
			// After a send, _Text is empty, so later frames where the keyboard is still done send
			// nothing again.
			if(_Text != string.Empty)
			{
				Game._Game.SendChat(team,_Text);
				_Text = string.Empty;
				this.gameObject.SetActive(false);
			}
		}
	}
	public void EnableTextTime(){
		Invoke("EnableText",3);
	}
	void EnableText(){
		this.gameObject.SetActive(true);
	}
	void OnMouseDown(){
		if(isReadOnly)
			return;
		// Only the master client may type in Team1's box, and only non-master clients may type in
		// Team2's.
		if( (team == Team.Team1 && NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient) || 
			(team == Team.Team2 &&!NetworkForntEnd._NetworkForntEnd.GameInstance.LocalPlayer.IsMasterClient)){
			
		}else
			return;
		// Disable is posted before _Active is set, so this box ends up active even if it also
		// receives the notification.
		NotificationCenter.DefaultCenter.PostNotification(this,"Disable");
		_Active = true;
		_Text = string.Empty;
		keyboard = TouchScreenKeyboard.Open(_Text,TouchScreenKeyboardType.Default);
	}
	
	string ResolveTextSize(string input,int lineLength)
	{
		bool isArabic = false;
		for(int i=0;i<_gameArabicLetters.Length;i++){
			// The check reads the text field, not input.
			if(text.IndexOf(_gameArabicLetters[i].ToString())>=0){
				isArabic = true;
			}
		}
	    // Split our string up by word
		List<string>arrStrings = new List<string>() ;
	    string[] words = input.Split(new char[] { ' ' });
	    
	    // Prepare our results
	    string result = string.Empty;
	    string strTemp = string.Empty;
	    string line = string.Empty;
	    
	    // Step through our words
	    foreach(string word in words)
	    {
	        // We add one to the length to count for the space character
	        string temp = line + " " + word;
	        
	        // temp counts a leading space on the first line. Example with lineLength 10 and "ab cd
	        // efghij": " ab cd" is 6 and fits, " ab cd efghij" is 13, so "efghij" starts a new
	        // line and the result is "ab cd\nefghij".
	        if (temp.Length > lineLength) 
	        {
	            // Would make the line too long - so we'll add it to
	            // the output and start a new line.
				arrStrings.Insert(0,line);
	            result = result + line + "\n";
	            line = word;
	        }
	        else
	        {
	            // Still have space - so add it.
	            line = temp;
	        }
	    }
		// Arabic lines were inserted at the front, so strTemp lists them last line first, each
		// ending in a newline, and the first line keeps its leading space. The example above gives
		// "efghij\n ab cd\n".
		arrStrings.Insert(0,line);
		strTemp = string.Empty;
		for(int i=0;i<arrStrings.Count;i++){
			strTemp += arrStrings[i] +"\n";
		}
	    // Add whatever remains to the end.
	     result += line;
		if(isArabic)
	    // Output the final string
			return strTemp;
		else
			return result.Substring(1,result.Length-1);
	}
	void Disable(){
		_Active = false;
	}
}
