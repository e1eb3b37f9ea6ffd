using UnityEngine;

public class PauseButton : GUIItemsManager {
	public string[] turMsg;
	GameObject msgObj;
	// Use this for initialization
	void Start () {
		Init();
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		//Check whether all the items are in settled state
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "PauseButton")
			{
				Debug.Log("Pause Game");
				_screenManager.LoadScreen("PauseScreen");
				ArcadeGameHandler.instance.OnGamePause();
				// Destroys open message clones listed in turMsg, found as "name(Clone)". Names
				// with no clone are skipped.
				for(int i=0;i<turMsg.Length;i++){
					msgObj = GameObject.Find(turMsg[i]+"(Clone)");
					if(msgObj !=null){
						Destroy(msgObj);
					}
				}
			}
		}
	}
}
