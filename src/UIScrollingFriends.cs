/*
 * Lists friends from Config._Friends who can be joined, and keeps their online and room state
 * current through the Photon load-balancing client. Every 20 seconds Update sends all friend names
 * to OpFindFriends. One second later, UpdateFriends copies the returned room and online flag into
 * the matching Config entries. OnGUI sets the row count from Config._Friends before the base class
 * draws the rows. RowContent draws a join button only for friends who are in a listed room that
 * has space.
 */
using UnityEngine;
using ExitGames.Client;
using ExitGames.Client.Photon.LoadBalancing;
using ExitGames.Client.Photon;
using System.Collections.Generic;

public class UIScrollingFriends : UIScrolling {
	public Rect rectHeader;
	float timeGetFriends;
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		// timeGetFriends starts at 0, so the first frame polls at once.
		if(timeGetFriends < Time.time){
			GetFriends();
			timeGetFriends = Time.time + 20;
		}
	}
		
	void OnGUI () {
		numRows = Config._Friends.Count;
		base.OnGUI();
		GUI.Label(rectHeader,"Friends","scrollingItemActive");
	}
	
	public override void RowContent (Rect rowRect, int index) {
		// A row stays blank unless the friend is online and in a listed room that holds fewer than
		// two players.
		if(Config._Friends[index].isOnline && FindRoom(Config._Friends[index].RoomName) != null && FindRoom(Config._Friends[index].RoomName).PlayerCount < 2){
			GUI.Label(new Rect(rowRect.x + 35,rowRect.y,rowRect.width,rowRect.height),Config._Friends[index].Name,"scrollingItemActive");
			if(GUI.Button(new Rect(rowRect.x + 225,rowRect.y,80,30),string.Empty,"scorllFriendsJoin")){
				GUIManager.guiManager._GUIWindow = GUIWindow.InroomWindow;
				NetworkForntEnd._NetworkForntEnd.GameInstance.OpJoinRoom(Config._Friends[index].RoomName);
				UIPopup.Popup.ShowPopup(PopType.Loading,Language.language.GetText("JoindRoom"),"JoindRoom");
			}
		}
	}
	void GetFriends(){
		List<string> slist = new List<string>();
		for(int  i=0;i<Config._Friends.Count;i++){
			slist.Add(Config._Friends[i].Name);
		}
		NetworkForntEnd._NetworkForntEnd.GameInstance.OpFindFriends(slist.ToArray());
		// FriendList is read after a fixed one-second delay, not when the server's answer arrives.
		Invoke("UpdateFriends",1f);
	}
	void UpdateFriends(){
		Debug.Log(NetworkForntEnd._NetworkForntEnd.GameInstance.FriendList.Count);
		foreach(FriendInfo friendInfo in NetworkForntEnd._NetworkForntEnd.GameInstance.FriendList){
			int index;
			index = GetIndexFriend(friendInfo.Name);
			// Returned names that are not in Config._Friends are skipped.
			if(index >=0){
				Debug.Log(friendInfo.Name +"/" + friendInfo.Room);
				Config._Friends[index].RoomName = friendInfo.Room;
				Config._Friends[index].isOnline = friendInfo.IsOnline;
			}
		}
	}
	int GetIndexFriend(string name){
		for(int i=0;i<Config._Friends.Count;i++){
			if(Config._Friends[i].Name == name)
				return i;
		}
		return -1;
	}
	
	RoomInfo FindRoom(string name){
		foreach(RoomInfo roomInfo in NetworkForntEnd._NetworkForntEnd.GameInstance.RoomInfoList.Values)
		{
			if(roomInfo.Name == name){
				return roomInfo;
			}
		}
		return null;
	}
}
