using UnityEngine;

//this script contains the structure of each items present in the UnPause panel
// and also the critical information of each item
[System.Serializable]
public class SinglePlayerGUIItems {
	
	public Texture normalImage;
	public Texture onPressImage;
	public Texture imageToDraw; // Final image which is to draw this value would change depending
	// whether item is pressed or not
	
	public Rect rect;
	public Rect destRect;
	public Rect removeRect;
	public bool isCircle; // if the item has height & width is equal
	
	public string itemName;
	
	
	/// <summary>
	/// type 2 means a sliding message removed after it exits (see UnPauseItems).
	/// </summary>
	public int type; //type 0 = Button/ Circle
						// type 1 = fixed image

	public int animationType;
	// type 1 = Ring Animation
	
	public bool toBeRemove; // internal check for item to be remove
	public bool isMoving; // to check whether the item is moving to its destination.
	
	public int animationSpeed;
	
	public int rotationDirection;
	
	// a child item which moves along with the parent item.
	// only used to give richness to the panel
	public SinglePlayerGUIItems[] _arrGUIChildItems;
	
	public Texture[] charImage;
	
	/// <summary>
	/// Items start as moving, so no press is accepted until they reach destRect.
	/// </summary>
	public SinglePlayerGUIItems()
	{
		isMoving = true;
		// The default speed is 10 layout units per second.
		animationSpeed = 10;
	}
}
