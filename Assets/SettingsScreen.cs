/*
 * Runs the settings menu: sound, music, tutorial and guideline toggles, stick power choice and
 * table choice, all kept in PlayerPrefs. Start rebuilds the screen from the stored keys.
 * OnSelectedEvent then dispatches on the clicked item's name, but only once the manager is Settled
 * and OnEntryAnimationCompleted has set activebutton. For power sticks and tables,
 * mgtPreviousPower and mgtPreviousTableSelection track which button currently shows the selection
 * image, so the next pick can revert it. Clicking a locked item sends an in-app purchase request,
 * and Receiver handles the reply by writing unlock keys and hiding the lock overlays.
 */
using UnityEngine;

public class SettingsScreen : GUIItemsManager {

	//Texture for top-down guidelines 
	public GUITexture _guidlinesOn_Off;
	//Texture for ON/Off gui [both for Music and Sound]
	public Texture _onImage;
	public Texture _offImage;
	
	//To get game music
	private AudioSource _gameMusic;
	
	//Used to change Game volume
	public GameObject _soundToggle; //this is to adjust GUI item's name and texture
	public GameObject _musicToggle; //this is to adjust GUI item's name and texture
	
	//variables for elements on Screen
	public GUITexture _oneXpower;
	public GUITexture _twoXpower;
	public GUITexture _threeXpower;
	public GUITexture _twoX_lockGUI;
	public GUITexture _threeX_lockGUI;

	/// <summary>
	/// The power button that currently shows _selectionImage. Start must set it before any click,
	/// because each power selection writes _normalImage onto it and then replaces it.
	/// </summary>
	private GUITexture mgtPreviousPower;
	public Texture2D _selectionImage;
	public Texture2D _normalImage;
	public Texture2D _alphaImage;
	
	public Material _userStickMaterial;
	public Texture _normalStickTexture;
	public Texture _twoXpowerStickTexture;
	public Texture _threeXpowerStickTexture;

	public GUITexture _defaultTable;
	public GUITexture _blueTable;
	public GUITexture _redTable;
	
	public GUITexture _blueTableLock;
	public GUITexture _redTableLock;
	
	/// <summary>
	/// The table button that currently shows _tableSelectionImage. It follows the same swap pattern
	/// as mgtPreviousPower, using _tableUnSelectedImage to revert.
	/// </summary>
	public GUITexture mgtPreviousTableSelection;
	public Texture2D _tableSelectionImage;
	public Texture2D _tableUnSelectedImage;
	

	/// <summary>
	/// Stays false until OnEntryAnimationCompleted runs, so clicks made while the entry animation
	/// plays are ignored even when meState is already Settled.
	/// </summary>
	bool activebutton = false;
	
	public GUIToggleButton _sound;
	public GUIToggleButton _music;
	public GUIToggleButton _tutorial;

	// Use this for initialization
	void Start () {
		Init();
		
		//To get game music
		_gameMusic = GameObject.Find("userCamera").GetComponent<AudioSource>();
		
		
		// A stored 0 starts the toggle in its off state. Both its name and its texture change,
		// because OnSelectedEvent dispatches on the item's name.
		if(PlayerPrefs.GetFloat("MusicVolume") == 0)
		{
			_musicToggle.name = "Music_Off";
			_musicToggle.guiTexture.texture = _offImage;
		}
		
		if(PlayerPrefs.GetFloat("gameSound") == 0)
		{
			_soundToggle.name = "Sound_Off";
			_soundToggle.guiTexture.texture = _offImage;
		}
		
		
		//Stick powwer selection
		if(PlayerPrefs.GetFloat("StickPower") == 1)
		{
			mgtPreviousPower = _oneXpower;
		}
		
		else if(PlayerPrefs.GetFloat("StickPower") == 1.2f)
		{
			mgtPreviousPower = _twoXpower;
		}
		
		else if(PlayerPrefs.GetFloat("StickPower") == 1.3f)
		{
			mgtPreviousPower = _threeXpower;
		}
		
		mgtPreviousPower.texture = _selectionImage;
		// Only the alpha changes to 0.8 on the selected button. The RGB channels are copied from
		// its current color.
		mgtPreviousPower.color = new Color(mgtPreviousPower.color.r, mgtPreviousPower.color.g, mgtPreviousPower.color.b, 0.8f);

		//To show if These power sticks are unlocked
		if(PlayerPrefs.GetInt("2x_PowerUnlocked") == 1)
		{
			_twoX_lockGUI.texture = _alphaImage;
		}
		if(PlayerPrefs.GetInt("3x_PowerUnlocked") == 1)
		{
			_threeX_lockGUI.texture = _alphaImage;
		}


       ////// Stick table selection
        if (PlayerPrefs.GetInt("SelectedTable") == 1)
        {
            mgtPreviousTableSelection = _defaultTable;
        }
        else if (PlayerPrefs.GetInt("SelectedTable") == 2)
        {
            mgtPreviousTableSelection = _blueTable;
        }
        else if (PlayerPrefs.GetInt("SelectedTable") == 3)
        {
            mgtPreviousTableSelection = _redTable;
        }

        mgtPreviousTableSelection.texture = _tableSelectionImage;

        if (PlayerPrefs.GetInt("BlueTableUnlock") == 1)
		{
			_blueTableLock.texture = _alphaImage;
		}
		if(PlayerPrefs.GetInt("RedTableUnlock") == 1)
		{
			_redTableLock.texture = _alphaImage;
		}
		
		
		
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		Debug.Log(item.name);
		// Both conditions must hold: the manager has settled, and the entry animation has
		// completed.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && activebutton)
		{
			//MainScreen
			if(item.name == "Home")
			{
				_screenManager.LoadScreen("MainScreen");
			}
			else if(item.name == "Tutorial_On" || item.name == "Tutorial_Off")
			{
				// Tutorial_On writes 0 to both tutorial keys, and Tutorial_Off writes 1.
				if(item.name == "Tutorial_On")
				{
					PlayerPrefs.SetInt("TopToDownAn", 0);
					PlayerPrefs.SetInt("HrtuteShow", 0);
				}
				else if(item.name == "Tutorial_Off")
				{
					PlayerPrefs.SetInt("TopToDownAn", 1);
					PlayerPrefs.SetInt("HrtuteShow", 1);
				}
			}
			else if(item.name == "Music_On")
			{
				// Music writes the preference and also sets the live volume at once. The Sound
				// items below only write their preference.
				PlayerPrefs.SetFloat("MusicVolume", 1);
				_gameMusic.volume = 1;
			}
			else if(item.name == "Music_Off")
			{
				PlayerPrefs.SetFloat("MusicVolume", 0);
				_gameMusic.volume = 0;
			}
			else if(item.name == "Sound_On")
			{
				PlayerPrefs.SetFloat("gameSound", 1);
			}
			else if(item.name == "Sound_Off")
			{
				PlayerPrefs.SetFloat("gameSound", 0);
			}
			else if(item.name == "Guide_On")
			{
				// Guide_On stores 2 and Guide_Off stores 1 under GuideLines.
				PlayerPrefs.SetInt("GuideLines", 2);
			}
			else if(item.name == "Guide_Off")
			{
				PlayerPrefs.SetInt("GuideLines", 1);
			}
			
			//Stick power selection
			else if(item.name == "1x_PowerStick" && PlayerPrefs.GetFloat("StickPower") != 1)
			{
				Debug.Log("Normal Power Stick Selected");
				
				_oneXpower.texture = _selectionImage;
				mgtPreviousPower.texture = _normalImage;
				mgtPreviousPower = _oneXpower;
				
				mgtPreviousPower.color = new Color(mgtPreviousPower.color.r, mgtPreviousPower.color.g, mgtPreviousPower.color.b, 0.8f);
				
				PlayerPrefs.SetFloat("StickPower", 1f);
				_userStickMaterial.mainTexture = _normalStickTexture;
			}
			else if(item.name == "2x_PowerStick" && PlayerPrefs.GetFloat("StickPower") != 1.2f)
			{
				if(PlayerPrefs.GetInt("2x_PowerUnlocked") == 1)
				{
					Debug.Log("Double Power Stick Selected");
					
					_twoXpower.texture = _selectionImage;
					mgtPreviousPower.texture = _normalImage;
					mgtPreviousPower = _twoXpower;
					
					mgtPreviousPower.color = new Color(mgtPreviousPower.color.r, mgtPreviousPower.color.g, mgtPreviousPower.color.b, 0.8f);
					
					PlayerPrefs.SetFloat("StickPower", 1.2f);
					_userStickMaterial.mainTexture = _twoXpowerStickTexture;
				}
				else
				{
					// Either locked stick requests non-consumable id "3". When that succeeds,
					// Receiver unlocks both 2x and 3x. The stick is not selected automatically;
					// the user has to click it again.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", Receiver);
				}
			}
			else if(item.name == "3x_PowerStick" && PlayerPrefs.GetFloat("StickPower") != 1.3f)
			{
				if(PlayerPrefs.GetInt("3x_PowerUnlocked") == 1)
				{
					Debug.Log("Triple Power Stick Selected");
					
					_threeXpower.texture = _selectionImage;
					mgtPreviousPower.texture = _normalImage;
					mgtPreviousPower = _threeXpower;
					
					mgtPreviousPower.color = new Color(mgtPreviousPower.color.r, mgtPreviousPower.color.g, mgtPreviousPower.color.b, 0.8f);
					
					PlayerPrefs.SetFloat("StickPower", 1.3f);
					_userStickMaterial.mainTexture = _threeXpowerStickTexture;
				}
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", Receiver);
				}
			}
			
			//Stick Table Selection
			else if(item.name == "DefaultTable" && PlayerPrefs.GetInt("SelectedTable") != 1)
			{
				_defaultTable.texture = _tableSelectionImage;
				mgtPreviousTableSelection.texture = _tableUnSelectedImage;
				mgtPreviousTableSelection = _defaultTable;
				
				PlayerPrefs.SetInt("SelectedTable",1);
			}
			
			else if(item.name == "BlueTable" && PlayerPrefs.GetInt("SelectedTable") != 2)
			{
				if(PlayerPrefs.GetInt("BlueTableUnlock") == 1)
				{
					_blueTable.texture = _tableSelectionImage;
					mgtPreviousTableSelection.texture = _tableUnSelectedImage;
					mgtPreviousTableSelection = _blueTable;
					
					PlayerPrefs.SetInt("SelectedTable",2);
				}
				else
				{
					
					// Blue and red tables both request id "2", whose success unlocks both tables.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", Receiver);
					
				}
			}

			else if(item.name == "RedTable" &&  PlayerPrefs.GetInt("SelectedTable") != 3)
			{
				if(PlayerPrefs.GetInt("RedTableUnlock") == 1)
				{
					_redTable.texture = _tableSelectionImage;
					mgtPreviousTableSelection.texture = _tableUnSelectedImage;
					mgtPreviousTableSelection = _redTable;
					
					PlayerPrefs.SetInt("SelectedTable",3);
				}
				else
				{	
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", Receiver);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Escape returns to MainScreen whenever the manager is Settled, without the activebutton check
	/// that clicks need.
	/// </summary>
	void Update()
	{
		//********  shortcut for Back operation *********
		if(Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			//Press Home
			this._screenManager.LoadScreen("MainScreen");
		}
	}

	/// <summary>
	/// Called at the end of the entry animation. It unlocks click handling and enables the three
	/// toggle buttons.
	/// </summary>
	public override void OnEntryAnimationCompleted()
	{
		activebutton = true;
		_sound.enabled = true;
		_music.enabled = true;
		_tutorial.enabled = true;
	}
	
	#region PURCHASE STATUS
	
	/// <summary>
	/// Callback for purchase requests. Only the status "true" has any effect; "false" or any other
	/// string leaves prefs and GUI unchanged. On success it dispatches first by request type and
	/// then by id.
	/// </summary>
	void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log("Data Received");
		if(receivedStatus == "false")
		{
			
		}
		else if(receivedStatus == "true")
		{
			switch(reqType)
			{
				case   eEXTERNAL_REQ_TYPE.InAppConsumable :
					switch(requestedId)
					{
						case "1" :
							
							Debug.Log("InAppConsumable: Request 1 completed");
							
							break;
							
						case "2" :
							
							Debug.Log("InAppConsumable: Request 2 completed");
							
							break;
							
						case "3" :
							
							
							break;
					}
					break;
					
				case   eEXTERNAL_REQ_TYPE.InAppNonConsumable :
					switch(requestedId)
					{
						case "1" :
							
							// Id "1" stores RemoveAds and reports the purchase as a Flurry
							// analytics event.
							PlayerPrefs.SetInt ("RemoveAds", 1);
							Debug.Log("InAppNonConsumable: Request 1 completed");
							
							////// Flury Event (analytics)
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RemoveAds_Purchase_Completed");

							break;
							
						case "2" :
							
							// Id "2" unlocks both tables and clears both overlays straight away,
							// so the screen updates without a reload.
							PlayerPrefs.SetInt("BlueTableUnlock",1);
							_blueTableLock.texture = _alphaImage;
							
							PlayerPrefs.SetInt("RedTableUnlock",1);
							_redTableLock.texture = _alphaImage;
							
							Debug.Log("InAppNonConsumable: Request 2 completed");
							
							////// Flury Event (analytics)
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Rooms_Purchase_Completed");
							break;
							
						case "3" :
							
							// Id "3" unlocks both power sticks and clears their overlays.
							PlayerPrefs.SetInt("2x_PowerUnlocked",1);
							_twoX_lockGUI.texture = _alphaImage;
							
							PlayerPrefs.SetInt("3x_PowerUnlocked",1);
							_threeX_lockGUI.texture = _alphaImage;
							
							Debug.Log("InAppNonConsumable: Request 3 completed");
							
							////// Flury Event (analytics)
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "SkillShots_Purchase_Completed");
							
							break;
							
						case "4" :
							
							
							break;
							
							
						case "5" :
							
							
							break;
					}
					break;
			}
		}
	}
	
	#endregion
}
