/*
 * Level-failed screen: on start it finds the level and game managers, reads the current level and
 * sends a Flurry event naming it, then on a settled selection either reloads the same scene at
 * that level or loads scene 0.
 */
using UnityEngine;

public class Arcade_Level_Failed : GUIItemsManager {
	
	private LevelManager _levelManager;
	private ArcadeGameHandler _arcadeHandler;
	private int m_currentLevel;
	
	void Start () 
	{
		Init();
		_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		_arcadeHandler = GameObject.Find("GameManager").GetComponent<ArcadeGameHandler>();
		m_currentLevel = _levelManager.GetLevel();
		// The stored level is zero-based, so level 0 is reported as "Level 1 Failed".
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Level " + (m_currentLevel + 1).ToString() +" Failed",null);
		
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		if(meState==eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name=="Restart")
			{	_levelManager.SetSameLevel(m_currentLevel);
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(item.name=="Menu")
				Application.LoadLevel(0);
			
		}
	}
	
}
