/*
 * Shows pending friend requests for the user named in PlayerPrefs and sends accept or reject
 * replies. Both the fetch and the replies run as coroutines on the DataStorgeApi instance. Each
 * time this object is enabled, the request list is fetched again into Config._FriendsRequest,
 * which OnGUI and RowContent read.
 */
using UnityEngine;
public class UIScrollingFriendsRequest : UIScrolling {
	public Rect rectHeader;
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	void OnEnable () {
		DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.Getrequests(PlayerPrefs.GetString("username")));
	}

	// Update is called once per frame
	void Update () {
		base.Update();
		
	}
	void OnGUI () {
		// At most six rows are shown. When the array is null or empty, numRows keeps its previous
		// value.
		if(Config._FriendsRequest != null && Config._FriendsRequest.Length > 0){
			if(Config._FriendsRequest.Length <= 6)
				numRows = Config._FriendsRequest.Length;
			else
				numRows = 6;
		}
		base.OnGUI();
		GUI.Label(rectHeader,"Friends Request","scrollingItemActive");
	}
	
	public override void RowContent (Rect rowRect, int index) {
		// This guard is needed because numRows can still hold an older, larger count after the
		// list shrinks or empties.
		if(Config._FriendsRequest == null || Config._FriendsRequest.Length <= index){
			return;
		}
		GUI.Label(new Rect(rowRect.x + 35,rowRect.y,rowRect.width,rowRect.height),Config._FriendsRequest[index],"scrollingItemActive");
		if(GUI.Button(new Rect(rowRect.x + 355,rowRect.y,45,45),string.Empty,"friendYes")){
			DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.FriendRequestReply(Config._FriendsRequest[index],PlayerPrefs.GetString("username"),"accept"));
		}
		if(GUI.Button(new Rect(rowRect.x + 455,rowRect.y,45,45),string.Empty,"friendX")){
			DataStorgeApi._DataStorgeApi.StartCoroutine(DataStorgeApi._DataStorgeApi.FriendRequestReply(Config._FriendsRequest[index],PlayerPrefs.GetString("username"),"reject"));
		}
	}
}
