/*
 * Logs the screen width and height, comma-separated, every frame.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	
 	
	void Start()
	{
	
	}
	
	void Update() {
		
		print(Screen.width.ToString() + "," + Screen.height.ToString());
	}
}
