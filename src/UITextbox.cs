using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Text box that opens the touch keyboard on tap and shows the typed text shaped by Arabic.Parse
/// and wrapped to lineLength.
/// </summary>
public class UITextbox : MonoBehaviour {
	
	public string text;
	public int length;
	public bool isPassword;
	public int lineLength = 50;
	TextMesh textMesh;
	UIButtonAnimation uiButtonAnimation;
	TouchScreenKeyboard keyboard;
	bool _active;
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
		// Text longer than length is cut to length characters, so a length of 0 always stores an
		// empty string.
		set{text = value;
			if(length < text.Length)
				text = text.Substring(0,length);
			// Password boxes show one asterisk per stored character and skip shaping and wrapping.
			if(isPassword){
				textMesh.text =string.Empty;
				for(int i=0;i<text.Length;i++)
					textMesh.text +="*";
			}else
				textMesh.text = ResolveTextSize(Arabic.Parse(text),lineLength);
		}
	}
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, "Disable");
		textMesh = (TextMesh)GetComponentInChildren(typeof(TextMesh));
		uiButtonAnimation = GetComponent<UIButtonAnimation>();
		_Active = false;
		Debug.Log(Arabic.Parse( CheckText(text)));
	}

	// Update is called once per frame
	void Update () {
	// While the keyboard is open and this box is active, the keyboard text is copied in every
	// frame.
	if(keyboard != null && keyboard.active && _Active)
			_Text = keyboard.text;
		else if(keyboard != null && keyboard.done)
			_Active = false;
	}

	void OnMouseDown(){
		// This box also observes Disable, so the broadcast goes out before it marks itself active.
		NotificationCenter.DefaultCenter.PostNotification(this,"Disable");
		_Active = true;
		_Text = string.Empty;
		keyboard = TouchScreenKeyboard.Open(_Text,TouchScreenKeyboardType.Default);
	}
	/// <summary>
	/// Greedy word wrap. Every word is added as " " + word, so the first line starts with a space
	/// that the final Substring strips.
	/// </summary>
	string ResolveTextSize(string input,int lineLength)
	{
	    // Split our string up by word
	    string[] words = input.Split(new char[] { ' ' });
	    
	    // Prepare our results
	    string result = string.Empty;
	    string line = string.Empty;
	    
	    // Step through our words
	    foreach(string word in words)
	    {
	        // We add one to the length to count for the space character
	        string temp = line + " " + word;
	        
	        if (temp.Length > lineLength) 
	        {
	            // Would make the line too long - so we'll add it to
	            // the output and start a new line.
	            result = result + line + "\n";
	            line = word;
	        }
	        else
	        {
	            // Still have space - so add it.
	            line = temp;
	        }
	    }
	    // Add whatever remains to the end.
	     result += line;

	    // Output the final string
	    return result.Substring(1,result.Length-1);
	}
	void Disable(){
		_Active = false;
	}
	 public  string[] badWords;
	 /// <summary>
	 /// Replaces each listed word, with an optional trailing "s", with "***". Matches are whole
	 /// words only and ignore case.
	 /// </summary>
	 string CheckText(string input)
    {
        var expressions = badWords.Select(x => 
                        new Regex(string.Format(@"\b({0})(s?)\b", x), RegexOptions.IgnoreCase));
        string result = expressions.Aggregate(input, (current, matcher) => matcher.Replace(current,"***"));

        return result;
    }
}
