using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	// Stars won in this level, set by ArcadeGameHandler when the level is cleared.
	public int _getStars;
	
	// The level lives in the Selected_Stage_Level pref ("stage_level", one-based), so it
	// survives the scene reload and InitialScreen reads the same level.
	public int GetLevel () 
	{
		string[] strSplit = PlayerPrefs.GetString("Selected_Stage_Level").Split('_');
		return int.Parse(strSplit[1]) - 1;
	}
	
	public void SetSameLevel (int level) 
	{
		SetLevel(level);
	}
	
	public void SetNextLevel (int level) 
	{
		SetLevel(level);
	}
	
	// Writes the zero-based level back one-based, keeping the stage.
	void SetLevel (int level) 
	{
		string[] strSplit = PlayerPrefs.GetString("Selected_Stage_Level").Split('_');
		PlayerPrefs.SetString("Selected_Stage_Level", strSplit[0] + "_" + (level + 1).ToString());
	}
}
