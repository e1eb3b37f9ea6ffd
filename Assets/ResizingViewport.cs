/*
 * Letterboxes the attached camera to keep the reference aspect ratio. Each frame it sets ratio to
 * the smaller of the width and height scale factors and shrinks the camera's normalized rect on
 * the other axis, centering it. ResizingGUIText reads ratio through the static instance, which is
 * only assigned in Start.
 */
using UnityEngine;

public class ResizingViewport : MonoBehaviour {
	
	private Rect tempRect;
	public float ratio;
	private bool isTooWide;
	public static ResizingViewport instance;
	void Start()
	{
		instance = this;
		// Example: at 1470 by 550 the width factor is 2 and the height factor 1, so ratio becomes
		// 1 and the view is flagged too wide.
		ratio = Screen.width / ResizingDefaultSizes.Instance.DefaultResolutionWidth;
		if(ratio>Screen.height/ResizingDefaultSizes.Instance.DefaultResolutionHeight){
			ratio = Screen.height	/ResizingDefaultSizes.Instance.DefaultResolutionHeight;
			isTooWide = true;
		}
	}

	void Awake()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		ratio = Screen.width/ResizingDefaultSizes.Instance.DefaultResolutionWidth;
		if(ratio>Screen.height/ResizingDefaultSizes.Instance.DefaultResolutionHeight)
		{
			ratio = Screen.height/ResizingDefaultSizes.Instance.DefaultResolutionHeight;
			isTooWide = true;
		}else{
			isTooWide = false;
		}
		// The rect is rebuilt only when its stored width or height no longer matches the target
		// for the current screen.
		if(isTooWide && tempRect.width != ResizingDefaultSizes.Instance.DefaultResolutionWidth*ratio/Screen.width){
			// constrained by height, so center horizontally
			ratio = Screen.height/ResizingDefaultSizes.Instance.DefaultResolutionHeight;
			// Continuing the example: 735 * 1 / 1470 gives a width of 0.5, so x = 0.25 centers it.
			tempRect.width  = (ResizingDefaultSizes.Instance.DefaultResolutionWidth*ratio)/Screen.width;
			tempRect.height = 1f ;
			tempRect.x = (1-tempRect.width)/2;
			tempRect.y = 0;
		}else if(!isTooWide && tempRect.height != ResizingDefaultSizes.Instance.DefaultResolutionHeight*(ratio/Screen.height)){
			// constrained by width, so center vertically
			ratio = Screen.width/ResizingDefaultSizes.Instance.DefaultResolutionWidth;
			tempRect.width = 1f;
			tempRect.height = (ResizingDefaultSizes.Instance.DefaultResolutionHeight	*ratio)/Screen.height;
			tempRect.x = 0;
			tempRect.y = (1-tempRect.height)/2;
		}		
		// Assigning only on change leaves the camera untouched on frames where the size is steady.
		if(camera.rect != tempRect)
			camera.rect = tempRect;
		
	}
	
}
