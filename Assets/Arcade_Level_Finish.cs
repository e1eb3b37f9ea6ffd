/*
 * Level-complete screen: on start it sends a Flurry finish event with the one-based level number
 * and swaps in the enabled star texture for each star earned; settled selections then advance to
 * the next level, replay the current one or load scene 0.
 */
using UnityEngine;

public class Arcade_Level_Finish : GUIItemsManager {
	
	private LevelManager _levelManager;
	private ArcadeGameHandler _arcadeHandler;
	private int m_currentLevel;
	public Texture _enableStar;
	public Texture _disableStar_alpha;
	
	public GUITexture[] _starGUITexture;
	
	void Start () 
	{
		Init();
		_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		_arcadeHandler = GameObject.Find("GameManager").GetComponent<ArcadeGameHandler>();
		m_currentLevel = _levelManager.GetLevel();
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Level " + (m_currentLevel + 1).ToString() +" Finish",null);
		// _getStars must not exceed _starGUITexture.Length; with 2 stars, slots 0 and 1 get
		// _enableStar and the rest keep whatever texture they already had.
		for(int i = 0 ; i < _levelManager._getStars ; i++){
			_starGUITexture[i].texture = _enableStar;
		}
	}

	void Awake () 
	{
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		if(meState==eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name=="Next")
			{
				// Next stores the following level and goes to InitialScreen rather than reloading
				// the scene itself.
				_levelManager.SetNextLevel(m_currentLevel + 1);
				_screenManager.LoadScreen("InitialScreen");
			}
			else if(item.name=="Restart"){
				_levelManager.SetSameLevel(m_currentLevel);
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(item.name=="Menu")
				Application.LoadLevel(0);
			
		}
	}
	
}
