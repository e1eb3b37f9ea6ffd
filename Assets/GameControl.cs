using UnityEngine;

// Main handler class for single play: pause, cue ball placement and the in-game panels.
public class GameControl : MonoBehaviour {
	
	public bool pause;
	public bool groupAsigned; // the player has been given a ball group
	
	public UserControl2 usercontrol; // aiming and shooting
	public GamePlayArcade _gamePlay; // gameplay script that waits for the cue ball placement
	
	public GameObject _unpausePanel; // control panel prefab
	public GameObject _ballPanel; // ball group panel prefab
	
	// Pausing only takes aim and shot from the player, so the panels keep animating.
	public void PuaseGame()
	{
		pause = true;
		usercontrol.enabled = false;
	}
	
	public void ResumeGame()
	{
		pause = false;
		usercontrol.enabled = true;
		LoadUnpausePanel();
	}
	
	// The camera moves behind the placed ball, then the gameplay script gives the stick back.
	public void ConfirmToGamePlayScript()
	{
		_gamePlay.setCameraflag = true;
	}
	
	public void LoadUnpausePanel()
	{
		Instantiate(_unpausePanel, Vector3.zero, Quaternion.identity);
	}
	
	public void OnConfirmLoadBallPanel()
	{
		Instantiate(_ballPanel, Vector3.zero, Quaternion.identity);
	}
}
