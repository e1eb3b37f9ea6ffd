/*
 * Pre-level briefing: it splits the stored stage_level key into stage and shot numbers, looks up
 * the matching StarsAndShotsInfo entry to print a shot target per star, and on "Let's Play"
 * records which scene to load based on Room_Selected before loading scene 1.
 */
using UnityEngine;

public class InitialScreen : GUIItemsManager {
	
	public GUIText _star_1_text;
	public GUIText _star_2_text;
	public GUIText _star_3_text;
	
	public GUIText _stage_text;
	public GUIText _level_text;
	
	public StarsAndShotsInfo[] _stage_levels;
	
	void Start () 
	{
		Init();
		
		string str			= PlayerPrefs.GetString("Selected_Stage_Level");
		// The key is written as "stage_level", for example "2_5"; it needs at least one underscore
		// for strSplit[1] to exist.
		string[] strSplit	= str.Split('_');
		
		_stage_text.text = "Stage " + strSplit[0];
		_level_text.text = "Skill Shot  #" + strSplit[1];
		
		for(int i = 0 ; i < _stage_levels.Length ; i++)
		{
			if(PlayerPrefs.GetString("Selected_Stage_Level") == _stage_levels[i].stage_level)
			{
				_star_1_text.text	= "Clear In " + _stage_levels[i]._shotsFor1Star.ToString() + " Shots";
				// The star-2 target is one shot below the star-1 target, so _shotsFor1Star 6
				// prints "Clear In 5 Shots"; the star-3 line uses _shotsFor2Star minus one.
				_star_2_text.text	= "Clear In " + (_stage_levels[i]._shotsFor1Star - 1).ToString() + " Shots";
				
				// The singular "Shot" is chosen only when _shotsFor3Star is 1 or less.
				if(_stage_levels[i]._shotsFor3Star > 1)
					_star_3_text.text = "Clear In " + (_stage_levels[i]._shotsFor2Star - 1).ToString() + " Shots";
				else
					_star_3_text.text = "Clear In " + (_stage_levels[i]._shotsFor2Star - 1).ToString() + " Shot";
			}
		}
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		if(meState==eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name=="Let's Play")
			{
				// Room_Selected 1 stores 4 in LevelToLoad; any other value, including the 0 an
				// unset key returns, stores 6.
				int _levelToLoad = 4;
				if(PlayerPrefs.GetInt("Room_Selected") == 1){
					_levelToLoad = 4;
				}else{
					_levelToLoad = 6;
				}
				PlayerPrefs.SetInt("LevelToLoad",_levelToLoad);
				Application.LoadLevel(1);
			}
		}
	}
}
