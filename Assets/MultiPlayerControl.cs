using UnityEngine;

// Main handler class for network play: pause, rematch and the in-game panels.
public class MultiPlayerControl : MonoBehaviour {
	
	public bool isGameOver;
	
	public UserControl2 _userControl; // aiming and shooting
	
	public GameObject _unpausePanel; // control panel prefab
	public GameObject _ballPanel; // ball group panel prefab
	public GameObject _waitingPanel; // shown while the rematch request is out
	
	// Pausing only takes aim and shot from the player, so the panels keep animating.
	public void PauseGame()
	{
		_userControl.enabled = false;
	}
	
	public void UnPauseGame()
	{
		_userControl.enabled = true;
	}
	
	public void LoadBallPanel2()
	{
		Instantiate(_ballPanel, Vector3.zero, Quaternion.identity);
	}
	
	public void LoadWaiting()
	{
		Instantiate(_waitingPanel, Vector3.zero, Quaternion.identity);
	}
	
	public void rematchStart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	// The match prefs go back to the values the main menu sets.
	public void ResetGameValues()
	{
		PlayerPrefs.SetInt("Network",0);
		PlayerPrefs.SetInt("Player",0);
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
		PlayerPrefs.SetInt("chance",0);
		PlayerPrefs.SetInt("myScore",0);
		PlayerPrefs.SetInt("othScore",0);
		PlayerPrefs.SetInt("winner",0);
	}
	
	public void LoadUnpausePanel()
	{
		Instantiate(_unpausePanel, Vector3.zero, Quaternion.identity);
	}
}
