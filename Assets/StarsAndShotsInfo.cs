// One skill-shot level's shot counts, filled in the inspector. stage_level is "stage_level"
// as the Selected_Stage_Level pref holds it, e.g. "1_3".
[System.Serializable]
public class StarsAndShotsInfo {
	
	public string stage_level;
	public int _shotsFor1Star;
	public int _shotsFor2Star;
	public int _shotsFor3Star;
}
