/*
 * Draws one immediate-mode horizontal slider ranging from 0 to 10, styled by the two GUIStyles,
 * and keeps its value in hSliderValue.
 */
using UnityEngine;

public class SliderTest : MonoBehaviour {
	
	public GUIStyle _style;
	public GUIStyle _style2;
	
	public float hSliderValue = 0.0f;

	// Use this for initialization
	void Start () {
	}
	
	void OnGUI()
	{
		hSliderValue = GUI.HorizontalSlider(new Rect(25, 25, 100, 30), hSliderValue, 0, 10,_style,_style2);
	}
}
