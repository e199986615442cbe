using UnityEngine;

public class UIScrollingLeaderBoard : UIScrolling {
	public Texture2D headerTexture;
	public Texture2D[] Ranks;
	public Rect rectHeader;

	// Use this for initialization
	void Start () {
		base.Start();
	}

	void OnGUI () {
		base.OnGUI();
		GUI.DrawTexture(rectHeader,headerTexture);
	}
	
	public override void RowContent (Rect rowRect, int index) {
		// Rows beyond the list, or any row when the list is null or empty, draw nothing.
		if(Config._LeaderBoard == null || Config._LeaderBoard.Count == 0 || Config._LeaderBoard.Count <= index){
			return;
		}
		// The rank shown is the list position plus 1.
		GUI.Label(new Rect(rowRect.x + 35,rowRect.y,rowRect.width,rowRect.height),(index+1).ToString(),"scrollingItemActive");
		GUI.Label(new Rect(rowRect.x + 185,rowRect.y,rowRect.width,rowRect.height),Config._LeaderBoard[index].Name,"scrollingItemActive");
		// Each row shows its own player's rank, so Ranks needs a texture for every rank.
		Texture2D rank = Ranks[Config.GetRanks(Config._LeaderBoard[index].Score)];
		GUI.DrawTexture(new Rect(rowRect.x +525,rowRect.y,rank.width,rank.height),rank);
	}
}
