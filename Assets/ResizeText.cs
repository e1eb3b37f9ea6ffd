using UnityEngine;

public class ResizeText : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Scales from a 480-wide layout. For example, size 20 at width 960 becomes 40. Integer
		// division truncates the result.
		guiText.fontSize = guiText.fontSize*Screen.width/480;
	}
}
