/*
 * Multiplayer connection screen. Start authenticates, picks a random session number, resets
 * Network to 0 and sizes the spinner rect. A connection button, accepted only while Network is 0,
 * calls Connect with that number and mode 1 or 2, then stores the mode in Network. Update then
 * waits until the connection is up, counts two more frames, sends the number once, and loads level
 * 3 once "Player" is non-zero and 5 seconds have passed since the send.
 */
using UnityEngine;

public class MultiPlayerScreen : GUIItemsManager 
{

	/// <summary>
	/// 0 until the connection is reported, then incremented once per frame; the send fires on the
	/// frame it exceeds 2.
	/// </summary>
	int startTime;
	int sendTime;
	float rotationAngle = 0f;
	bool sended;
	float number;
	public GameObject _waiting;
	GameObject _loadedWaiting;
	public Rect _loopRect;
	public Texture _loopTexture;
	
	// Use this for initialization
	void  Start ()
	{
		Init();
		Bonjour.Authenticate();
		// With int arguments Random.Range returns an integer from 1 to 999, stored here as a
		// float.
		number = Random.Range(1,1000);
		PlayerPrefs.SetInt("Network",0);
		// Scales the rect from a 1024x768 layout; for example, a width of 100 on a 2048-wide
		// screen becomes 200. The next line centres it horizontally, puts its top at mid-height
		// and uses the width as the height, so it is square.
		_loopRect = new Rect(_loopRect.x,_loopRect.y,(_loopRect.width * Screen.width) / 1024,(_loopRect.height  * Screen.height) / 768);
		_loopRect = new Rect(Screen.width / 2-_loopRect.width/2,Screen.height/2,_loopRect.width,_loopRect.width);
	}
	
	public override void OnSelectedEvent(GUIItems item)
	{
		Debug.Log("----- In Derived class event handle : " + item.name);
		
		//Check whether all the items are in settled state
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			Debug.Log("----- In Derived class event handle : " + item.name);
			// Once Network is non-zero, all three buttons are ignored.
			if(item.name == "Home"&&PlayerPrefs.GetInt("Network")==0)
			{
				_screenManager.LoadScreen("MainScreen");
				if(_loadedWaiting!=null)
					Destroy(_loadedWaiting);
			}else if(item.name == "GameCenter"&&PlayerPrefs.GetInt("Network")==0){
				
				Bonjour.Connect(number,1);
				PlayerPrefs.SetInt("Network",1);
				if(_loadedWaiting!=null)
					Destroy(_loadedWaiting);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"GameCenter_Pressed");
			}else if(item.name == "BlueTooth"&&PlayerPrefs.GetInt("Network")==0){
				
				Bonjour.Connect(number,2);
				if(_loadedWaiting!=null)
					Destroy(_loadedWaiting);
				PlayerPrefs.SetInt("Network",2);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Flurry,"BlueTooth_Pressed");
			}
		}
	}
	
	void  Update ()
	{
		if (PlayerPrefs.GetInt("Network") != 0) {
			if (startTime == 0) {
				if (Bonjour.Connected(PlayerPrefs.GetInt("Network"))) {
					startTime = 1;
				}
			} else if (startTime > 0 && !sended) {
				startTime++;
				if (startTime > 2) {
					Bonjour.SendSeconds(number, PlayerPrefs.GetInt("Network"));
					// Time.time is truncated to whole seconds, so the 5-second wait below can run
					// up to a second short.
					sendTime = (int)(Time.time);
					sended = true;
				}
			} else if (sended && PlayerPrefs.GetInt("Player") != 0) {
				if (Time.time - sendTime >= 5) {
					if (PlayerPrefs.GetInt("Room_Selected") == 1) {
						Application.LoadLevel(3);
					} else {
						Application.LoadLevel(3);
					}
					
				}
			}
		}

		// Runs every frame; the null check means the waiting object is instantiated only once
		// after the connection is reported.
		if (!Bonjour.Connected(PlayerPrefs.GetInt("Network")))
			return;
		if(_loadedWaiting == null)
			_loadedWaiting = (GameObject)Instantiate(_waiting,_waiting.transform.position,Quaternion.identity);
			
	}
	
	void OnGUI(){
		if(PlayerPrefs.GetInt("Network")==0)
			return;
		GUIUtility.RotateAroundPivot(rotationAngle, new Vector2(_loopRect.x+_loopRect.width/2,_loopRect.y+_loopRect.height/2));
		// Adds 5 degrees per OnGUI call, and OnGUI can run several times a frame, so spin speed
		// depends on the GUI event count.
		rotationAngle+=5;
		GUI.DrawTexture(_loopRect,_loopTexture);
	}
	
}
