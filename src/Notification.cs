/*
 * Holds who posted a notification, its name and an optional Hashtable payload; the two-argument
 * constructor leaves the payload null.
 */
using UnityEngine;
using System.Collections;

public class Notification {
	public Component sender;
	public string name;
	public Hashtable data;
	public Notification(Component aSender, string aName){
		sender = aSender;
		name = aName;
		data = null;
	}
	public Notification(Component aSender, string aName, Hashtable aData){
		sender = aSender;
		name = aName;
		data = aData;
	}
}
