/*
 * Shows an integer with digit sprites, using each digit's value as an index into numbers. Values
 * above 9 use two renderers side by side, and smaller values use one renderer at a centred
 * position.
 */
using UnityEngine;

public class UINumbers : MonoBehaviour {
	public Sprite[] numbers;
	public int number;
	public SpriteRenderer number1;
	public SpriteRenderer number2;
	public int _Number{
		get{return number;}
		set{number = value;
			// Example: 47 puts numbers[4] on number1 and numbers[7] on number2.
			if(value > 9){
				number1.transform.localPosition = new Vector3(-4.66f,1.095282f,0);
				number2.transform.localPosition = new Vector3(-4.11f,1.095282f,0);
				number1.sprite = numbers[number/10];
				number2.sprite = numbers[number%10];
				number1.transform.gameObject.SetActive(true);
				number2.transform.gameObject.SetActive(true);
			}else
			{
				// This branch moves number1 and changes its sprite but does not set it active.
				number1.transform.localPosition = new Vector3(-4.46f,1.095282f,0);
				number1.sprite = numbers[number];
				number2.transform.gameObject.SetActive(false);
			}
		}
	}
	// Use this for initialization
	void Start () {
		_Number = number;
	}
}
