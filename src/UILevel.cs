/*
 * Drives a level-select button: it shows the level number, and shows the star count only while the
 * button is in its Normal state.
 */
using UnityEngine;

public class UILevel : UIButton {
	public UIStars uiStars;
	public UINumbers uiNumbers;
	public int Level;
	public int Star;
	// Use this for initialization
	void Start () {
		base.Start();
		SetLevel();
	}
	
	public void SetLevel () {
		uiNumbers._Number = Level;
		if(_ButtonState == ButtonState.Normal){
			uiStars.gameObject.SetActive(true);
			uiStars._StarNumber =Star;
		}else
			uiStars.gameObject.SetActive(false);
	}
	/// <summary>
	/// A negative starTmp disables the button, which hides the stars. LevelTmp and starTmp are
	/// displayed but not stored in Level or Star.
	/// </summary>
	public void SetLevel (int LevelTmp,int starTmp) {
		uiNumbers._Number = LevelTmp;
		uiStars._StarNumber =Star;
		if(starTmp < 0)
			_ButtonState = ButtonState.Disable;
		if(_ButtonState == ButtonState.Normal){
			uiStars.gameObject.SetActive(true);
			uiStars._StarNumber =starTmp;
		}else
			uiStars.gameObject.SetActive(false);
	}
}
