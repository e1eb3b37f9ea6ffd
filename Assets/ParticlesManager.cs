/*
 * Spawns the fireworks prefab once, after at least _delay seconds, when LevelManager's star count
 * reaches _starsToCheck. Its own x and y are read as screen fractions and converted to world space
 * through the top camera if it is enabled, otherwise through the user camera.
 */
using UnityEngine;

public class ParticlesManager : MonoBehaviour {
	
	public Camera m_userCamera;
	public Camera m_topCamera;
	bool _isLoaded;
	public float _delay;
	float _loadTime;
	public int _starsToCheck;
	LevelManager _levelManager;
	public GameObject _fireworks;
	
	void Start(){
		m_userCamera = GameObject.Find("userCamera").camera;
		m_topCamera = GameObject.Find("topCamera").camera;
		_levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}
	
	void Update(){
		_loadTime += Time.deltaTime;
		if(_levelManager._getStars >= _starsToCheck && !_isLoaded&&_loadTime>=_delay)
		{
			// For example, x 0.5 on an 800-pixel-wide screen gives 400 pixels.
			Vector3 screenpoint = new Vector3(transform.position.x*Screen.width,transform.position.y*Screen.height,0);
			Vector3 finalWorldPoint;
			if(m_topCamera.enabled){
				finalWorldPoint = m_topCamera.ScreenToWorldPoint(screenpoint);
			}else{
				finalWorldPoint = m_userCamera.ScreenToWorldPoint(screenpoint);
			}
			Instantiate(_fireworks,finalWorldPoint,_fireworks.transform.rotation);
			_isLoaded = true;
		}		
	}
	
	
	
}
