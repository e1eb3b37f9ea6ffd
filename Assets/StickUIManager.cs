/*
 * On start, finds the object named "ScreenManager" and asks its ScreenManager component to load
 * the screen named in _screenToLoad.
 */
using UnityEngine;

public class StickUIManager : MonoBehaviour {
	
	public string _screenToLoad;
	// Use this for initialization
	void Start () {
		GameObject mgtScreenManager = GameObject.Find("ScreenManager");
		ScreenManager mgtScreenManagerScript = mgtScreenManager.GetComponent<ScreenManager>();
		mgtScreenManagerScript.LoadScreen(_screenToLoad);
	}
	
}
