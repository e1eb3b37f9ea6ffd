/*
 * Main menu screen built on GUIItemsManager. Start seeds default preferences on a first run,
 * resets the per-match PlayerPrefs keys to zero, asks the external interface for a top banner ad
 * and mutes the camera music when the saved volume is 0. Button selections are handled only while
 * the manager state is Settled; each one either loads another screen through _screenManager or
 * sends external requests. The remove-ads purchase result comes back through Receiver, which
 * stores the RemoveAds flag that a later Start reads to hide the button.
 */
using UnityEngine;

public class MainScreen : GUIItemsManager {
	
	/// <summary>
	/// AudioSource on the "userCamera" object, found in Start; it is only ever set to volume 0
	/// here.
	/// </summary>
	AudioSource _gameMusic;
	
	// Use this for initialization
	void Start () {
		Init();
		// Only an instance named "MainScreen(Clone)", which is the name Unity gives an
		// instantiated copy of a MainScreen prefab, hides its RemoveAds child.
		if(this.name == "MainScreen(Clone)"){
			if(PlayerPrefs.GetInt("RemoveAds")==1){
				transform.FindChild("RemoveAds").gameObject.SetActive(false);
			}
		}
		// GetInt returns 0 for a missing key, so this block runs once per fresh preferences store.
		// It sets Load_Time_Pool so later starts skip it and writes the defaults: guidelines 2,
		// full music and sound volume, and room 1.
		if(PlayerPrefs.GetInt("Load_Time_Pool")==0){
			PlayerPrefs.SetInt("Load_Time_Pool",1);
			PlayerPrefs.SetInt("GuideLines",2);
			PlayerPrefs.SetFloat("MusicVolume",1.0f);
			PlayerPrefs.SetFloat("gameSound",1.0f);
			PlayerPrefs.SetInt("Room_Selected",1);
			
		}
	       ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty);
		// Every menu start sets Network to 0, which MultiPlayerScreen treats as no connection
		// chosen, and zeroes the stick, velocity, turn and score keys.
		PlayerPrefs.SetInt("Network",0);
		PlayerPrefs.SetInt("Player",0);
		PlayerPrefs.SetInt("Player",0);
		PlayerPrefs.SetFloat("stickposx",0);
		PlayerPrefs.SetFloat("stickposx",0);
		PlayerPrefs.SetFloat("stickposy",0);
		PlayerPrefs.SetFloat("stickposz",0);
		PlayerPrefs.SetFloat("stickrotx",0);
		PlayerPrefs.SetFloat("stickroty",0);
		PlayerPrefs.SetFloat("magnitude",0);
		PlayerPrefs.SetFloat("mode",0);
		PlayerPrefs.SetFloat("vlx",0);
		PlayerPrefs.SetFloat("vly",0);
		PlayerPrefs.SetFloat("vlz",0);
		PlayerPrefs.SetFloat("angx",0);
		PlayerPrefs.SetFloat("angx",0);
		PlayerPrefs.SetFloat("angx",0);
		PlayerPrefs.SetInt("chance",0);
		PlayerPrefs.SetInt("myScore",0);
		PlayerPrefs.SetInt("othScore",0);
		PlayerPrefs.SetInt("winner",0);
		// GameObject.Find returns null when no active "userCamera" exists, so the scene must
		// contain that object with an AudioSource.
		_gameMusic = GameObject.Find("userCamera").GetComponent<AudioSource>();
		// Only an exact 0 mutes; any other saved volume leaves the AudioSource at its own setting.
		if(PlayerPrefs.GetFloat("MusicVolume")== 0.0f){
			_gameMusic.volume = 0.0f;
		}
		// A missing float key reads as 0, so 0 is treated as unset and replaced by 1;
		// SelectedTable below follows the same rule.
		if(PlayerPrefs.GetFloat("StickPower") == 0f){
			 PlayerPrefs.SetFloat("StickPower",1.0f);
		}
		if(PlayerPrefs.GetInt("SelectedTable") == 0){
			PlayerPrefs.SetInt("SelectedTable",1);
		}
		
	}
	
	void Awake () {
	    
	}
	
	void Update(){
		// Escape is acted on only while Settled, so a press during a screen transition is ignored.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(meState == eGUI_ITEMS_MANAGER_STATE.Settled){
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit);
				}
			}
		}
			
	}
	
	
	/// <summary>
	/// Dispatch is by exact GameObject name; any name not listed does nothing.
	/// </summary>
	public  override void OnSelectedEvent(GUIItems item)
	{
		//Check whether all the items are in settled state
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "SinglePlayer"){
				{_screenManager.LoadScreen("SinglePlayerScreen");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Exhinition_Pressed");
				}
			}else if(item.name == "MultiPlayer"){
				{_screenManager.LoadScreen("MultiPlayerScreen");
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"MultiPlayer_Pressed");
				}
			}else if(item.name == "Settings"){
				{
						_screenManager.LoadScreen("SettingsScreen");
				}
			}else if(item.name == "GameCenter"){
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement);
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Achievement_Pressed");
				}
			}else if(item.name == "FaceBook"){
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Facebook);
				}
			}else if(item.name =="RemoveAds"){
				{
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"RemoveAds_Pressed");
					// Receiver is the callback for this purchase, and product id "1" is the case
					// in its non-consumable branch that hides ads.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", Receiver);
				}
			}else if(item.name =="SkillShots"){
				{
						_screenManager.LoadScreen("Stage");
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"SkillShots_Pressed");
				}
			}else if(item.name =="Supplies"){
				_screenManager.LoadScreen("Supplies");
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Supplies_Pressed");
			}
		}
	}
	/// <summary>
	/// Any status other than the exact string "true" is dropped before the switch. Consumable ids
	/// only log. Non-consumable "2" and "3" set unlock flags. For "1", every effect sits inside the
	/// null check, so the button hiding, banner hiding and stored flag happen only when an active
	/// RemoveAds object is found.
	/// </summary>
	private void Receiver(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    	{
    		Debug.Log("Data Received");
    		
    		if (receivedStatus != "true")
    			return;
    
    		switch (reqType)
		{
		    case eEXTERNAL_REQ_TYPE.InAppConsumable:
				{
				switch (requestedId) {
					case "1":
					    Debug.Log("InAppConsumable: Request 1 completed");
					    break;
					case "2":
					    Debug.Log("InAppConsumable: Request 2 completed");
					    break;
	  
				}
				break;
				}
		
	 	    case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				{
				switch (requestedId) {
					case "1":
					    if(GameObject.Find("RemoveAds")!=null)
					    {
						    Debug.Log("Remove Ads Purchased");
						    GameObject.Find("RemoveAds").SetActive(false);
						    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads,string.Empty);
						    PlayerPrefs.SetInt("RemoveAds",1);
						    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"RemoveAds_Purchase_Completed");
					    }
					    Debug.Log("InAppNonConsumable: Request 1 completed");
					    break;
					case "2":
					    PlayerPrefs.SetInt("BlueTableUnlock",1);
					    PlayerPrefs.SetInt("RedTableUnlock",1);
					    Debug.Log("InAppNonConsumable: Request 2 completed");
					    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"Rooms_Purchase_Completed");
					    break;
	  				case "3":
					    PlayerPrefs.SetInt("2x_PowerUnlocked",1);
					    PlayerPrefs.SetInt("3x_PowerUnlocked",1);
					    Debug.Log("InAppNonConsumable: Request 3 completed");
					    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"SkillShots_Purchase_Completed");
					    break;
	  
				}
	 		    	break;
				}
	    
		}
	
	}
	
	/// <summary>
	/// Both keys live in PlayerPrefs, so they persist between runs. On the first call
	/// FirstTimenotCall is 0, so no ad is shown and it becomes 1. On the next call it is 1 and
	/// Nocall is 0, so the ad shows and Nocall becomes 1. After that neither branch runs again.
	/// </summary>
	public override void OnEntryAnimationCompleted()
	{
		if(PlayerPrefs.GetInt("FirstTimenotCall")!=0&&PlayerPrefs.GetInt("Nocall")==0)
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty);
			PlayerPrefs.SetInt("Nocall",1);
		}
		if(PlayerPrefs.GetInt("FirstTimenotCall")==0)
		{
			PlayerPrefs.SetInt("FirstTimenotCall",PlayerPrefs.GetInt("FirstTimenotCall")+1);
		}
	}
	
}
