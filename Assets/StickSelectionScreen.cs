/*
 * Lets the player choose among 1x, 1.2x and 1.3x power sticks, kept as StickPower in PlayerPrefs.
 * Start highlights the stored choice and clears the lock overlays of unlocked sticks.
 * OnSelectedEvent swaps the selection image from mgtPreviousPower to the clicked button, stores
 * the new power and retextures _userStickMaterial. Clicking a locked stick sends purchase request
 * "3", and Receiver unlocks both sticks on success.
 */
using UnityEngine;

public class StickSelectionScreen : GUIItemsManager {

	public GUITexture _oneXpower;
	public GUITexture _twoXpower;
	public GUITexture _threeXpower;
	public GUITexture _twoX_lockGUI;
	public GUITexture _threeX_lockGUI;
	
	
	/// <summary>
	/// The button that currently shows _selectionImage. Start must assign it before the first
	/// click, because each selection writes _normalImage onto it.
	/// </summary>
	private GUITexture mgtPreviousPower;
	public Texture2D _selectionImage;
	public Texture2D _normalImage;
	public Texture2D _alphaImage;
	
	public Material _userStickMaterial;
	public Texture _normalStickTexture;
	public Texture _twoXpowerStickTexture;
	public Texture _threeXpowerStickTexture;
	
	
	// Use this for initialization
	void Start () 
	{
		Init();
	
		/// Stick powwer selection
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
		
		
		//To show if These power sticks are unlocked
		if(PlayerPrefs.GetInt("2x_PowerUnlocked") == 1)
		{
			_twoX_lockGUI.texture = _alphaImage;
		}
		if(PlayerPrefs.GetInt("3x_PowerUnlocked") == 1)
		{
			_threeX_lockGUI.texture = _alphaImage;
		}
	}
	
	
	public override void OnSelectedEvent(GUIItems item)
	{
		// Clicks count as soon as the manager is Settled. This screen has no entry-animation flag.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			// Clicking the stick already chosen is a no-op. Otherwise the order is: highlight the
			// new button, revert the old one, then reassign the field. Swapping the last two steps
			// would revert the new button instead.
			if(item.name == "1x_PowerStick" && PlayerPrefs.GetFloat("StickPower") != 1)
			{
				Debug.Log("Normal Power Stick Selected");
				_oneXpower.texture = _selectionImage;
				mgtPreviousPower.texture = _normalImage;
				mgtPreviousPower = _oneXpower;
				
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
					
					PlayerPrefs.SetFloat("StickPower", 1.2f);
					_userStickMaterial.mainTexture = _twoXpowerStickTexture;
				}
				else
				{
					// Both locked sticks request id "3". Its success unlocks both, and the user
					// then clicks again to select one.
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
					
					PlayerPrefs.SetFloat("StickPower", 1.3f);
					_userStickMaterial.mainTexture = _threeXpowerStickTexture;
				}
				else
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", Receiver);
				}
			}
		}
	}
	
	#region PURCHASE STATUS
	
	void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		Debug.Log("Data Received");
		// Only "true" acts; "false" or any other status changes nothing.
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
							
							PlayerPrefs.SetInt ("RemoveAds", 1);
							Debug.Log("InAppNonConsumable: Request 1 completed");
							
							////// Flury Event (analytics)
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "RemoveAds_Purchase_Completed");
							
							break;
							
						case "2" :
							
							// Id "2" only writes the table unlock keys, since this screen has no
							// table overlays to clear.
							PlayerPrefs.SetInt("BlueTableUnlock",1);
							PlayerPrefs.SetInt("RedTableUnlock",1);
							
							Debug.Log("InAppNonConsumable: Request 2 completed");
							
							////// Flury Event (analytics)
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "Rooms_Purchase_Completed");
							break;
							
						case "3" :
							
							// Id "3" unlocks both sticks and clears their overlays at once, then
							// reports the purchase to Flurry.
							PlayerPrefs.SetInt("2x_PowerUnlocked",1);
							_twoX_lockGUI.texture = _alphaImage;
							
							PlayerPrefs.SetInt("3x_PowerUnlocked",1);
							_threeX_lockGUI.texture = _alphaImage;
							
							Debug.Log("InAppNonConsumable: Request 3 completed");
							
							////// Flury Event (analytics)
							ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry, "SkillShots_Purchase_Completed");
							
							break;
					}
					break;
			}
		}
	}
	
	#endregion
}
