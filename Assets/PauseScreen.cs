using UnityEngine;

public class PauseScreen : GUIItemsManager {
	
	// Use this for initialization
	void Start () {
		Init();
		// A full-screen ad is requested every time the pause screen opens.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty);
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		//Check whether all the items are in settled state
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "Resume")
			{
				_screenManager.LoadScreen("Pause");
				ArcadeGameHandler.instance.OnGameResume();
			}
			else if(item.name == "Restart")
			{
				// Restart reloads the current scene index. Menu loads scene index 1.
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(item.name == "Menu")
			{
				Application.LoadLevel(1);
			}
		}
	}
}
