/*
 * Toolbox panel that the S key opens or closes by changing toolBoxBase's y scale in steps of 0.4,
 * one step per repeated AnimateUp or AnimateDown call. Buttons appear one at a time as the scale
 * passes multiples of CountButton and are hidden in reverse order while it shrinks. The open
 * height is CountButton*3 and the closed height is 1. OnDisable puts everything back in the closed
 * layout at once.
 */
using UnityEngine;

public class UIToolBox : MonoBehaviour {
	public Transform toolBoxHeader;
	public Transform toolBoxBase;
	public GameObject[] Buttons;
	public int CountButton = 3;
	public bool isShow;
	int buttonIndex;
	void Start () {
		buttonIndex = -1;
		for(int i=0;i<Buttons.Length;i++)
			Buttons[i].SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.S)){
			// The box counts as open only when the scale has been clamped to exactly
			// CountButton*3; any smaller scale opens it further.
			if(toolBoxBase.localScale.y < CountButton*3){
				ShowToolBox();
			}else 
				HideToolBox();
		}
	}
	void OnDisable(){
		isShow = false;
		for(int i=0;i<Buttons.Length;i++)
			Buttons[i].SetActive(false);
		buttonIndex = -1;
		toolBoxBase.localScale = new Vector3(toolBoxBase.localScale.x,1,toolBoxBase.localScale.z);
		toolBoxBase.localPosition = new Vector3(toolBoxBase.localPosition.x,-0.6699998f,toolBoxBase.localPosition.z);
		toolBoxHeader.localPosition = new Vector3(toolBoxHeader.localPosition.x,0.0f,toolBoxHeader.localPosition.z);
	}

	public void ShowToolBox(){
		isShow = true;
		// Cancelling the opposite animation first stops both from changing the scale at the same
		// time.
		CancelInvoke("AnimateDown");
		InvokeRepeating("AnimateUp",0,0.0001f);
	}
	public void HideToolBox(){
		isShow = false;
		CancelInvoke("AnimateUp");
		InvokeRepeating("AnimateDown",0,0.0001f);
	}
	public void AnimateUp(){
		// With CountButton 3, buttons 0, 1 and 2 appear on the first call after the scale passes
		// 0, 3 and 6. Only one index advances per call.
		if(toolBoxBase.localScale.y > (buttonIndex+1)*CountButton){
			buttonIndex++;
			if(buttonIndex < Buttons.Length){
				Buttons[buttonIndex].SetActive(true);
				Buttons[buttonIndex].transform.localPosition = new Vector3(6.504589f,-2.89f + (buttonIndex*1.4f),10.67898f);
			}
		}
		if(toolBoxBase.localScale.y > CountButton*3){
			// The scale is clamped and the header is placed at a fixed open localPosition, so
			// drift from the per-step moves does not build up.
			toolBoxBase.localScale = new Vector3(toolBoxBase.localScale.x,CountButton*3,toolBoxBase.localScale.z);
			CancelInvoke("AnimateUp");
			toolBoxHeader.localPosition = new Vector3(0.013f,3.40456f,0);
		}else{
			toolBoxBase.localScale = new Vector3(toolBoxBase.localScale.x,toolBoxBase.localScale.y+0.4f,toolBoxBase.localScale.z);
			
			toolBoxBase.position = new Vector3(toolBoxBase.position.x,toolBoxBase.position.y+0.116f,toolBoxBase.position.z);
			toolBoxHeader.position = new Vector3(toolBoxHeader.position.x,toolBoxHeader.position.y+0.2612f,toolBoxBase.position.z);
		}
	}
	void AnimateDown(){
		// The last button shown is hidden, so buttons 0 to buttonIndex stay the ones shown, as
		// AnimateUp counts them.
		if(toolBoxBase.localScale.y < (buttonIndex+1)*CountButton){
			if(buttonIndex >= 0 && buttonIndex < Buttons.Length)
				Buttons[buttonIndex].SetActive(false);
			buttonIndex--;
		}
		// Closing ends once the scale is below 1; scale, base and header are then set to fixed
		// closed values.
		if(toolBoxBase.localScale.y < 1f){
			toolBoxBase.localScale = new Vector3(toolBoxBase.localScale.x,1,toolBoxBase.localScale.z);
			toolBoxHeader.localPosition = new Vector3(0.013f,0,0);
			toolBoxBase.localPosition = new Vector3(0.01f,-0.67f,0);
			CancelInvoke("AnimateDown");
		}else{
			toolBoxBase.localScale = new Vector3(toolBoxBase.localScale.x,toolBoxBase.localScale.y-0.4f,toolBoxBase.localScale.z);
			toolBoxBase.position = new Vector3(toolBoxBase.position.x,toolBoxBase.position.y-0.116f,toolBoxBase.position.z);
			toolBoxHeader.position = new Vector3(toolBoxHeader.position.x,toolBoxHeader.position.y-0.216f,toolBoxBase.position.z);

		}
	}
}
