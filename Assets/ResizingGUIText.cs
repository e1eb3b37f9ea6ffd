using UnityEngine;

public class ResizingGUIText : MonoBehaviour {
	
	private GUIText myText;
	
	public float pi_X;
	public float pi_Y;
	public float pi_Width ;//only used for referance. does not update!
	public float pi_Height;//only used for referance. does not update!
	
	private Vector2 tempRect= new Vector2();
	
	void Start()
	{
		
		myText = gameObject.guiText;
		
		// get values from the inspector
		pi_X = myText.pixelOffset.x;	
		pi_Y = myText.pixelOffset.y;	
		
	}
	
	// Update is called once per frame
	void Update () {	
		tempRect.x = pi_X * ResizingViewport.instance.ratio ;
		tempRect.y = pi_Y * ResizingViewport.instance.ratio;
	
		if (myText.pixelOffset != tempRect)
			myText.pixelOffset = tempRect;
	}
	
}
