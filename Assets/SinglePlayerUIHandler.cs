/*
 * Turns the names of pressed panel items into game actions, along a single-player path through
 * gameControl or a networked path through multiControl and Bonjour. Start picks the path once from
 * the "Network" preference, where 0 means single player. Start spawns the opening panels, and the
 * panel scripts then call UIHandler with an item name. OnGUI shows a countdown while a networked
 * game is paused, and Update returns to scene 1 if the connection drops. The width and height
 * fields hold the screen size and become scale factors against a 768 by 576 layout in Start.
 */
using UnityEngine;

[System.Serializable]
// This script handles all the UI callbacks
public class SinglePlayerUIHandler : MonoBehaviour {
	
	public GameObject unpausePanel; //Unpause panel having control buttons only
	public GameObject pausePanel; //Pause panel having backstory and option buttons
	public GameObject ballInHand; // Used to switch between Cue ball and Cue in mobile
	private GameObject loadedPanel;
	public GameObject confirmPanel; // used to confirm the placement of the rect cue ball
	public GameObject oppBreak;
	
	public GameControl gameControl; //Main handler class for single play
	public MultiPlayerControl multiControl;//Main handler class for multiplay
	public bool putBall;
	public Camera cam;
	public Camera mainCam;
	bool isPause;
	int pauseTime;
	int network;
	
	public GUIStyle style;
	Rect timerRect;
	
	private float width;
	private float height;
	
	public AudioClip buttonClick;
	
	/// <summary>
	/// Holds the raw screen size, which Start then divides, so these fields are scale factors only
	/// after Start has run.
	/// </summary>
	public SinglePlayerUIHandler()
	{
		width = Screen.width;
		height = Screen.height;
	}
	
	// Use this for initialization
	void Start () {
	
		width /= 768f;
		height /= 576f;
		
		// The timer is placed in 768x576 layout units; on a 1536-wide screen, for example, x
		// becomes 482 * 2 = 964 pixels.
		timerRect = new Rect(482 * width, 438 * height, 50 * width, 50 * height);
		
		network = PlayerPrefs.GetInt("Network");
		
		// Single PLayer
		if(network == 0)
		{
			// Both prefabs are spawned, and loadedPanel ends up pointing at the confirm panel.
			loadedPanel = (GameObject) Instantiate(ballInHand, Vector3.zero, Quaternion.identity);
			loadedPanel = (GameObject) Instantiate(confirmPanel, Vector3.zero, Quaternion.identity);
		}
		
		// 2 player mode
		else
		{
			// If the user has to start the game
			if(PlayerPrefs.GetInt("Player") == 1)
			{
	    	  loadedPanel = (GameObject) Instantiate(ballInHand, Vector3.zero, Quaternion.identity);
			  loadedPanel = (GameObject) Instantiate(confirmPanel, Vector3.zero, Quaternion.identity);
            }
	
			// Opp has to start the game
			else if(PlayerPrefs.GetInt("Player") == 2)
			{
				// When the opponent breaks, only oppBreak is spawned, with no ball-in-hand or
				// confirm panel.
				Instantiate(oppBreak, Vector3.zero, Quaternion.identity);
			}
		}
	}
	
	// Handle all the UIs
	public void UIHandler(string name)
	{
		// name is the itemName of the pressed item; a name that matches no branch does nothing.
		if(name == "Pause")
		{
			isPause = true;
			
			if(network == 0)
			{
				loadedPanel = (GameObject) Instantiate(pausePanel, pausePanel.transform.position, Quaternion.identity);
			
				gameControl.pause = true;

				gameControl.PuaseGame();

				// Removes any tutorial prompts still on screen, looked up by their clone names.
				gameControl.usercontrol.DestroyTut("TopToDown(Clone)");
				gameControl.usercontrol.DestroyTut("RightToLeftHand(Clone)");
				gameControl.usercontrol.DestroyTut("DragStickMessage(Clone)");
				gameControl.usercontrol.DestroyTut("ReleaseFinger(Clone)");
				gameControl.usercontrol.DestroyTut("SpinMessage(Clone)");
				
			}
			
			else
			{
				multiControl.PauseGame();
				// The pause time is kept in whole seconds, and OnGUI counts ten seconds down from
				// it.
				pauseTime = (int) Time.time;
			}
		}
		
		else if(name == "SwitchCamera")
		{
			// Swaps the enabled flags so that exactly one of the two cameras is on after each
			// call.
			if(cam.enabled == true)
			{
				mainCam.enabled = true;
				cam.enabled = false;
			}
				  
			else
			{
				mainCam.enabled = false;
				cam.enabled = true;
			}
		}
		
		else if(name == "Resume")
		{
			isPause = false;
			
			if(network == 0)
			{
				gameControl.ResumeGame();
			}
			
			else
			{
				multiControl.UnPauseGame();
				multiControl.LoadBallPanel2();
				loadedPanel = (GameObject) Instantiate(unpausePanel, Vector3.zero, Quaternion.identity);
			}
		}
		
		else if(name == "Retry")
		{
			if(network == 0)
			Application.LoadLevel(3);
			
			else if(multiControl.isGameOver && !Bonjour.IsRequestReceived(network))
			{
				// After a networked game ends, Retry sends a rematch request, or starts the
				// rematch if the other side's request has already arrived.
				Bonjour.SendRematchRequest(network);
				multiControl.LoadWaiting();
			}
			
			else if(multiControl.isGameOver && Bonjour.IsRequestReceived(network))
			{
				multiControl.rematchStart();
			}
		}
		
		else if(name == "Home")
		{
			if(network != 0)
				Bonjour.Disconnect(network);
			
			Application.LoadLevel(1);
		}
		
		else if(name == "Confirm")
		{
			if(network == 0)
			{
				gameControl.ConfirmToGamePlayScript();
				gameControl.LoadUnpausePanel();
			
				if(gameControl.groupAsigned)
				gameControl.OnConfirmLoadBallPanel();
			}
		
			else
				multiControl.LoadUnpausePanel();
				
			// putBall is cleared in both modes, and OnFoulLoadPanel sets it again.
			putBall = false;
		}
	}
	
	public void OnGUI()
	{
		if(network != 0 && isPause)
		{
			// Paused at 100 s, at Time.time 103.4 this gives (int)6.6 = 6; once it reaches 0 the
			// game disconnects and loads scene 1.
			int count = (int)(10 - (Time.time - pauseTime));
			
			if(count == 0)
			{
				Bonjour.Disconnect(network);
				multiControl.ResetGameValues();
				Application.LoadLevel(1);
			}
			
			GUI.Label(timerRect, count.ToString(), style);
		}
	}
	
	public void Update()
	{
		// Checked every frame in networked play; a lost connection resets the game values and
		// leaves for scene 1.
		if(network != 0 && !Bonjour.Connected(network))
		{
			multiControl.ResetGameValues();
			Application.LoadLevel(1);
		}
	}
	
	// Event for fouls
	public void OnFoulLoadPanel()
	{
		// After a foul the ball-in-hand and confirm panels come back, so the ball can be placed
		// again.
		loadedPanel = (GameObject) Instantiate(ballInHand, Vector3.zero, Quaternion.identity);
		loadedPanel = (GameObject) Instantiate(confirmPanel, Vector3.zero, Quaternion.identity);
		
		putBall = true;
	}
}
