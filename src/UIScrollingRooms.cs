using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon.LoadBalancing;

/// <summary>
/// The lobby's room list: a row for each room, whose button asks for that room's password.
/// </summary>
public class UIScrollingRooms : UIScrolling
{
	public Rect rectHeader;

	void OnGUI()
	{
		numRows = NetworkForntEnd._NetworkForntEnd.GameInstance.RoomInfoList.Count;
		base.OnGUI();
		GUI.Label(rectHeader, "Rooms", "scrollingItemActive");
	}

	public override void RowContent(Rect rowRect, int index)
	{
		List<RoomInfo> rooms = new List<RoomInfo>(NetworkForntEnd._NetworkForntEnd.GameInstance.RoomInfoList.Values);
		if (rooms.Count <= index)
			return;
		if (GUI.Button(new Rect(rowRect.x + 35, rowRect.y, rowRect.width, rowRect.height), rooms[index].Name, "scrollingRoomJoin"))
		{
			// ShowPopup clears roomName, so the room is named after it.
			UIPopup.Popup.ShowPopup(PopType.EnterPassword, string.Empty);
			UIPopup.Popup.roomName = rooms[index].Name;
			UIPopup.Popup.selectedRoomPassword = rooms[index].CustomProperties[RoomKeys.RoomPassword.ToString()].ToString();
		}
	}
}
