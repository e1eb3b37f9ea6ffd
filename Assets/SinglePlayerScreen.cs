/*
 * Shows the single-player menu, where the player picks a character face and a difficulty. Each
 * difficulty button stores Difficult (1 to 3) and LevelToLoad, then loads build scene index 2.
 * Face buttons only store the player and AI character indices, so a face should be picked before a
 * difficulty. Escape or Home returns to MainScreen once the manager is Settled.
 */
using UnityEngine;

public class SinglePlayerScreen : GUIItemsManager {
	
	// Use this for initialization
	void Start () {
		
		Init();
	}
	
	// Update is called once per frame
	void Update () {
	
		//********  shortcut for Back operation *********
		if(Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			//Press Home
			this._screenManager.LoadScreen("MainScreen");
		}

	}


	#region GUI events handler for this screen

	//All input handle points
	public override void OnSelectedEvent(GUIItems item)
	{
		// Clicks are handled only after the screen has settled. Unlike the settings screen, no
		// entry-animation flag is checked here.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);
			
			//MainScreen
			if(item.name == "Home")
			{
				_screenManager.LoadScreen("MainScreen");
			}
			else if(item.name == "EasyMode")
			{
				////// Flury Event (analytics)
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "EasyMode_Pressed");
				
				// Each mode sends its Flurry event, stores its Difficult value (Easy 1, Medium 2,
				// Hard 3), and then switches scenes.
				PlayerPrefs.SetInt("Difficult", 1);
				
				int LevelToLoad  = 3;
				
				// Both branches assign 3, so LevelToLoad is stored as 3 whichever room is
				// selected.
				if(PlayerPrefs.GetInt("Room_Selected") == 1)
				{
					LevelToLoad  = 3;
				}
				else
				{
					LevelToLoad  = 3;
				}
				Debug.Log("Load Easy Mode");
				PlayerPrefs.SetInt("LevelToLoad", LevelToLoad);
				// Loads the scene at build index 2. The stored LevelToLoad is left in PlayerPrefs
				// for that scene to read.
				Application.LoadLevel(2);
			}
			else if(item.name == "MediumMode")
			{
				////// Flury Event (analytics)
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "MediumMode_Pressed");
				
				PlayerPrefs.SetInt("Difficult",2);
				
				int LevelToLoad  = 3;
				
				if(PlayerPrefs.GetInt("Room_Selected") == 1)
				{
					LevelToLoad  = 3;
				}
				else
				{
					LevelToLoad  = 3;
				}
				
				PlayerPrefs.SetInt("LevelToLoad", LevelToLoad);
				Application.LoadLevel(2);
			}
			else if(item.name == "HardMode")
			{
				////// Flury Event (analytics)
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "HardMode_Pressed");
				
				PlayerPrefs.SetInt("Difficult",3);
				
				int LevelToLoad  = 3;
				
				if(PlayerPrefs.GetInt("Room_Selected") == 1)
				{
					LevelToLoad  = 3;
				}
				else
				{
					LevelToLoad  = 3;
				}
				
				PlayerPrefs.SetInt("LevelToLoad", LevelToLoad);
				Application.LoadLevel(2);
			}
			else if(item.name == "Face_1")
			{
				// Each face stores the player's character index and a fixed opponent index. For
				// example, Face_1 gives myChar 0 and aiChar 1, while Face_4 gives myChar 3 and
				// aiChar 2.
				PlayerPrefs.SetInt("myChar", 0);
				PlayerPrefs.SetInt("aiChar", 1);
			}
			else if(item.name == "Face_2")
			{
				PlayerPrefs.SetInt("myChar", 1);
				PlayerPrefs.SetInt("aiChar", 2);
			}
			else if(item.name == "Face_3")
			{
				PlayerPrefs.SetInt("myChar", 2);
				PlayerPrefs.SetInt("aiChar", 3);
			}
			else if(item.name == "Face_4")
			{
				PlayerPrefs.SetInt("myChar", 3);
				PlayerPrefs.SetInt("aiChar", 2);
			}
		}
	}

	#endregion
}
