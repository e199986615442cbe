using UnityEngine;

public class LevelManager : MonoBehaviour {

	//level key  -- > Level# (#= levelNumber)
	//level vlue  -->-1 : Locked , 0 :Active , 1: completed
	public static LevelManager levelManager;
	public int levelNumber;
	// Use this for initialization
	void Start () {
		levelManager =this;
		// Keys are zero-based, "Level0" and up. The first level starts active (0) and the rest
		// start locked (-1), and a key that already exists is never overwritten.
		for(int i =0; i < levelNumber; i ++){
			if(!PlayerPrefs.HasKey("Level"+i)){
				if(i == 0){
					PlayerPrefs.SetInt("Level"+i,0);
				}else{
					PlayerPrefs.SetInt("Level"+i,-1);
				}
			}
		}
	}
	/// <summary>
	/// Sets the state of the level. for more inforamtion look above.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="state">State.</param>
	public void SetLevelState(int level, int state){
		// The level argument is one-based: level 1 is stored under "Level0".
		PlayerPrefs.SetInt("Level"+(level-1).ToString(),state);
	}
	/// <summary>
	/// Gets the state of the level. for more in formation look above.
	/// </summary>
	/// <returns>The state of the level.</returns>
	/// <param name="level">Level.</param>
	public int GetLevelState(int level){
		// An unset key reads as PlayerPrefs' default 0, which is the same as Active.
		return PlayerPrefs.GetInt("Level"+(level-1).ToString());
	}
}
