/*
 * Waits _finishDelay seconds after the screen starts, then asks the screen manager to load
 * LevelFailedScreen; the flag keeps later frames from loading it again.
 */
using UnityEngine;

public class ArcadeFoulScreen : GUIItemsManager {
	
	private float _loadTime = 0.0f;
	public float _finishDelay = 1.0f;
	public bool _isFailedScreenCalled = false;
	
	void Start () 
	{
		Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		_loadTime += Time.deltaTime;
		if(_loadTime >= _finishDelay && !_isFailedScreenCalled){
			_isFailedScreenCalled = true;
			_screenManager.LoadScreen("LevelFailedScreen");
		}

	}
	
}
