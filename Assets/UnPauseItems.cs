/*
 * Animates and draws a panel of GUI items, each sliding from rect to destRect, and sends the
 * itemName of a pressed item to eventHandler.UIHandler. OnGUI walks the item array on every GUI
 * event, and HandleChild walks child items recursively, placing each child relative to its parent.
 * A press, or Escape on the named panels in Update, sends the items to removeRect through
 * ChangeDestRect, sets toRemove so that no further presses count, and records eventTime. The panel
 * object is then destroyed removeTime seconds later. Positions are layout units scaled by
 * ResulutionHelper, and Start picks the character images by the clone's name.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class UnPauseItems : MonoBehaviour {
	// All the items along with their attributes.
	// It is used on both Pause and Unpause panel
	public SinglePlayerGUIItems[] item;
	
	// Event handler script including the callback functions of Quit, Resume and Other game Logics.
	public SinglePlayerUIHandler eventHandler;
	
	// Resolution adjust factor
	private float widthfactor;
	private float heightfactor;
	
	// a flag to check the animation is complete or not.
	private bool panelMoving;
	
	// to check to what panel it is to be added or removed.
	public bool toRemove;
	
	// Angle of rotation
	float rotationAngle = 5;
	/// <summary>
	/// Seconds between a press and the destruction of the panel object.
	/// </summary>
	public int removeTime = 1;
	
	// to store the current GUI matrix
	Matrix4x4 matrixBackup;
	
	private int network;
	private float rotationAngle2 = 5;
	
	//GUI Call Time to call GUI.DepthUpdate()
	private int guiCallTime;
	
	// to save time when any item is pressed.
	public int eventTime;
	
	/// <summary>
	/// The exact touch count a press needs: 1 on Android and 0 elsewhere, so mouse input counts
	/// only while no finger is down.
	/// </summary>
	private int mytouchCount;
	
	/// <summary>
	/// Start time in whole seconds; presses and Escape are ignored during the first second.
	/// </summary>
	private int loadTime;
    //to control rotation rate
    private float rotationAngleLoop = 5;
	
	private bool isTouchInput;

    /// <summary>
    /// Each flag lets Escape trigger its action only once per panel instance.
    /// </summary>
    public bool Pauseonetimecall, Resumecall, woncall, losecall;
	
	void Start()
	{
		loadTime = (int)Time.time;
	  
        Pauseonetimecall = false;
        Resumecall = false;
        woncall = false;
        losecall = false;
		// On Android touch is the input source; one finger must be down for a press to count.
		if(Application.platform == RuntimePlatform.Android)
		{
			mytouchCount = 1;
			isTouchInput = true;
		}

		else
			mytouchCount = 0;
		
		network = PlayerPrefs.GetInt("Network");
		
		if(PlayerPrefs.GetInt("Network") == 0)
		if(Application.loadedLevel == 3
			|| Application.loadedLevel == 5  )
		{
			// Levels 3 and 5 take the handler from 1AGameControl only in single player, while
			// levels 4 and 8 take it from MultiPlayerUIHandler in either mode.
			eventHandler = (SinglePlayerUIHandler) GameObject.Find("1AGameControl").GetComponent("SinglePlayerUIHandler");
		}
		
		if(Application.loadedLevel == 4 
			|| Application.loadedLevel == 8 )
		{
			eventHandler = (SinglePlayerUIHandler) GameObject.Find("MultiPlayerUIHandler").GetComponent("SinglePlayerUIHandler");

		}
		
		// The unrotated GUI matrix, restored after each draw so that one ring's rotation does not
		// carry over to the next item.
		matrixBackup = GUI.matrix;
		// Set user image and AI image according to their selection
		if(name == "PausePanel(Clone)")
		{
			SetMyImage(4); //Since PausePanel has the Player's Image at the fourth index
		}
		
		else if(name == "PausePanelReceiver(Clone)")
		{
			SetMyImage(2);
		}
		
		else if(name == "M_AIChance(Clone)" || name == "aiChance(Clone)")
		{
			// In network play the image index comes from the local Player number, and SetP2Image
			// maps it to the other player.
			if(network == 0)
			SetP2Image(0, PlayerPrefs.GetInt("aiChar"));
			
			else
			SetP2Image(0, PlayerPrefs.GetInt("Player"));
		}
		
		else if(name == "M_UserChance(Clone)" || name == "UserChance(Clone)")
		{
			if(network == 0)
			SetUserImage(0, PlayerPrefs.GetInt("myChar"));
			
			else
			SetUserImage(0, PlayerPrefs.GetInt("Player"));
		}
		
		else if(name == "YouWon(Clone)")
		{
			SetMyImage(3);
			
			// On screens wider than 1024 pixels the character item's target y becomes 324 layout
			// units.
			if(Screen.width > 1024)
			item[3].destRect.y = 324;
		}
		
		else if(name == "YouLost(Clone)")
		{
			SetAIImage(3);
			if(Screen.width > 1024)
			item[3].destRect.y = 324;
		}
	}
	
	void OnGUI()
	{
		if(Application.loadedLevel == 0)
			GUI.depth = 0;
		
		
		for(int i = 0; i < item.Length; i++)
		{
			 // if image is assigned to the item.
			if(item[i].normalImage != null)
			{
				// Speed is animationSpeed layout units per second, with a default of 10 from the
				// SinglePlayerGUIItems constructor.
				item[i].rect.x = Mathf.MoveTowards(item[i].rect.x, item[i].destRect.x, item[i].animationSpeed * Time.deltaTime);
				item[i].rect.y = Mathf.MoveTowards(item[i].rect.y, item[i].destRect.y, item[i].animationSpeed * Time.deltaTime);
				
				// Circle items are squared to their larger side, so 40x60 becomes 60x60.
				if(item[i].isCircle)
				{
					if(item[i].rect.width > item[i].rect.height)
						item[i].rect.height = item[i].rect.width;
						
					else
						item[i].rect.width = item[i].rect.height;
				}
				
				// if the the movement is complete..
				if(item[i].rect == item[i].destRect)
				{
					// Presses count only after the item has stopped moving.
					item[i].isMoving = false;
				}
				
				Rect rect = ResulutionHelper(item[i].rect);
				
				// if the item is ring or needle, then update the angle of rotation.
				if(item[i].animationType == 1)
				{
					if(Input.touchCount > 0)
						rotationAngle2 = rotationAngle / 2; 

					else
						rotationAngle2 = rotationAngle;
					
                    // Rings other than Loop advance the shared rotationAngle by 5 degrees per
                    // second, and HandleChild uses that angle for child rings.
                    if (item[i].itemName != "Loop")
						rotationAngle += 5 * Time.deltaTime;

                    if (item[i].itemName == "Loop")
                    {
                        // Rotates the GUI around the item's on-screen centre, and the matrix is
                        // reset right after the draw.
                        GUIUtility.RotateAroundPivot(item[i].rotationDirection * rotationAngleLoop, new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2));
                        rotationAngleLoop += 150 * Time.deltaTime;
                    }
				}
				
				// Only type 0 items without children act as buttons here; for parents with
				// children, HandleChild handles presses.
				if(item[i].type == 0 && !item[i].isMoving && !toRemove)
				{
					if(item[i]._arrGUIChildItems.Length == 0)
					{
						if(isInsideButton(rect) && Input.touchCount == mytouchCount)
						{
							item[i].imageToDraw = item[i].onPressImage;
							
							// Fires on mouse button release, never for SwitchCamera, and only once
							// a second has passed since Start.
							if(Input.GetMouseButtonUp(0) && item[i].itemName != "SwitchCamera" && Input.touchCount == mytouchCount && (Time.time - loadTime) >= 1)
							{
								// Retry and Home leave the items where they are, while any other
								// press sends all of them to removeRect.
								if(item[i].itemName != "Retry" && item[i].itemName != "Home")
								ChangeDestRect();
			
								eventHandler.UIHandler(item[i].itemName);
								// toRemove blocks further presses, and eventTime starts the
								// removeTime countdown below.
								toRemove = true;
								eventTime = (int) Time.time;
							}
						}
						
						else
							item[i].imageToDraw = item[i].normalImage;
					}
				}
				
				// A type 2 item slides in along x, waits half a second, and slides off to the
				// left; the panel goes once its x equals minus its width.
				if(item[i].type == 2)
				{
					// One step a frame, on the repaint, however many events OnGUI runs for.
					if(Event.current.type == EventType.Repaint)
						StartCoroutine(MoveMaessage(item[i]));
					if(item[i].rect.x == -item[i].destRect.width)
						Destroy(this.gameObject);
				}
				
				// Pressed at 12 s with a removeTime of 1, for example, the panel is destroyed from
				// 13 s.
				if(eventTime != 0)
				{
					if(Time.time - eventTime >= removeTime)
						Destroy(this.gameObject);
				}
				
				GUI.DrawTexture(rect, item[i].imageToDraw);
                // Undoes any rotation before the next item or its children are drawn.
                GUI.matrix = matrixBackup;
				
				//Start the recursion
				
				if(item[i]._arrGUIChildItems.Length > 0)
					HandleChild(item[i]);
				
			}
		}	
	}
	
	/// <summary>
	/// A call away from destRect moves x by at most one 400-units-per-second step; any call at
	/// destRect waits 0.5 s and then sets destRect.x to minus the width.
	/// </summary>
	public IEnumerator MoveMaessage(SinglePlayerGUIItems myItem)
	{
		if(myItem.rect.x != myItem.destRect.x)
		{
			myItem.rect.x = Mathf.MoveTowards(myItem.rect.x, myItem.destRect.x, 400 * Time.deltaTime);

			yield return new WaitForEndOfFrame();
		}
		
		else if(myItem.rect.x == myItem.destRect.x)
		{
			yield return new WaitForSeconds(0.5f);
			myItem.destRect.x = -myItem.destRect.width;
		}
	}
	
	/// <summary>
	/// The layout is 768 units wide, and 512 or 576 units high depending on whether the screen
	/// width is a multiple of 480; 960x640 gives 1.25 and 1.25, and 1024x768 gives 1.333 and 1.333.
	/// </summary>
	public Rect ResulutionHelper(Rect rect)
	{
		widthfactor = UnityEngine.Screen.width / 768f;
		
		if(UnityEngine.Screen.width % 480 == 0)
			heightfactor = UnityEngine.Screen.height / 512f;
		
		else
			heightfactor = UnityEngine.Screen.height / 576f;
		
		return new Rect(rect.x * widthfactor, rect.y * heightfactor, rect.width * widthfactor, rect.height * heightfactor);
	}
	
	/// <summary>
	/// GUI y grows downward and input y grows upward, so the rect is flipped before testing; on a
	/// 768-high screen, y 100 with height 50 is tested at 618. With touch input and no single
	/// touch, the point stays at (0,0).
	/// </summary>
	public bool isInsideButton(Rect rect)
	{
		Vector2 mousePos = new Vector2();
		
		if(isTouchInput && Input.touchCount == 1)
			mousePos = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y );
		
		else if(!isTouchInput)
			mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y); // Create the mouse pos Vector2 Variable
	
		// If the mouse position is inside the passed rectangle.
		if(new Rect(rect.x, Screen.height - (rect.y + rect.height), rect.width, rect.height).Contains(mousePos))
		{return true;} // Return true. The mouse is within the button.

		return false; // Else, the mouse is not in the button.	
	}
	
	/// <summary>
	/// For a child, removeRect replaces the offset that GetRelativeRect applies, while deeper
	/// children keep their offsets and move with their parent.
	/// </summary>
	public void ChangeDestRect()
	{
		for(int i = 0; i < item.Length; i++)
		{
			item[i].destRect = item[i].removeRect;
			
			if(item[i]._arrGUIChildItems.Length > 0)
			{
				for(int j = 0; j < item[i]._arrGUIChildItems.Length; j++)
				{
					item[i]._arrGUIChildItems[j].destRect = item[i]._arrGUIChildItems[j].removeRect;
				}
			}
		}
	}
	
	/// <summary>
	/// Children have no motion of their own: each call rebuilds a child's rect from the parent's
	/// rect plus the child's destRect offset, then scales it, rotates it if it is a ring, checks
	/// for a press, draws it and recurses depth-first.
	/// </summary>
	public void HandleChild(SinglePlayerGUIItems parentItem)
	{
		for(int i = 0; i < parentItem._arrGUIChildItems.Length; i++)
		{
			//Passes the parent rect and child rect as paramater to create the current rect
			parentItem._arrGUIChildItems[i].rect = GetRelativeRect(parentItem.rect, parentItem._arrGUIChildItems[i].destRect);
			
			if(parentItem._arrGUIChildItems[i].isCircle)
			{
				if(parentItem._arrGUIChildItems[i].rect.width > parentItem._arrGUIChildItems[i].rect.height)
						parentItem._arrGUIChildItems[i].rect.height = parentItem._arrGUIChildItems[i].rect.width;
						
				else
						parentItem._arrGUIChildItems[i].rect.width = parentItem._arrGUIChildItems[i].rect.height;
			}
			
			// Matches the x and y offsets from GetRelativeRect.
			if(parentItem._arrGUIChildItems[i].rect.x == parentItem.rect.x + parentItem._arrGUIChildItems[i].destRect.x
				&& parentItem._arrGUIChildItems[i].rect.y == parentItem.rect.y - Mathf.Abs(parentItem._arrGUIChildItems[i].destRect.y))
			{
				parentItem._arrGUIChildItems[i].isMoving = false;
			}
			
			Rect rect = ResulutionHelper(parentItem._arrGUIChildItems[i].rect);
			
			if(parentItem._arrGUIChildItems[i].animationType == 1)
			{
				// Child rings use the shared rotationAngle; the rotation is undone after the ring is
				// drawn.
				GUIUtility.RotateAroundPivot(parentItem._arrGUIChildItems[i].rotationDirection * rotationAngle,
					new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2));
					
				// Child rings turn at animationSpeed degrees per second, at half that rate while
				// the left button is held and the mouse moves on both axes.
				if(Input.GetMouseButton(0) && (Input.GetAxis("Mouse X") != 0 && Input.GetAxis("Mouse Y") != 0))
					rotationAngle += parentItem._arrGUIChildItems[i].animationSpeed * Time.deltaTime / 2; 

				else
					rotationAngle += parentItem._arrGUIChildItems[i].animationSpeed * Time.deltaTime;
			}
			
			
			// Unlike top-level buttons, child buttons skip the touch-count check and the
			// one-second delay.
			if(parentItem._arrGUIChildItems[i].type == 0 && !parentItem._arrGUIChildItems[i].isMoving && !toRemove)
			{
				if(isInsideButton(rect))
				{
					parentItem._arrGUIChildItems[i].imageToDraw = parentItem._arrGUIChildItems[i].onPressImage;
					// A leaf child copies its pressed or normal state onto its parent, so the
					// parent's image changes with it.
					if(parentItem._arrGUIChildItems[i]._arrGUIChildItems.Length == 0)
					parentItem.imageToDraw = parentItem.onPressImage;
					
					if(Input.GetMouseButtonUp(0))
					{
						{
							if(parentItem._arrGUIChildItems[i].itemName != "Retry"
								&& parentItem._arrGUIChildItems[i].itemName != "Home")
							ChangeDestRect();
						
							eventHandler.UIHandler(parentItem._arrGUIChildItems[i].itemName);
							eventTime = (int) Time.time;
							toRemove = true;
						}
					}
				}
			
				else
				{
					parentItem._arrGUIChildItems[i].imageToDraw = parentItem._arrGUIChildItems[i].normalImage;
					if(parentItem._arrGUIChildItems[i]._arrGUIChildItems.Length == 0)
					parentItem.imageToDraw = parentItem.normalImage;
				}
			}
			
			GUI.DrawTexture(rect, parentItem._arrGUIChildItems[i].imageToDraw);
			// Undoes this child's ring rotation before its own children are drawn.
			GUI.matrix = matrixBackup;
			
			if(parentItem._arrGUIChildItems[i]._arrGUIChildItems.Length > 0)
			HandleChild(parentItem._arrGUIChildItems[i]); // Recursively call the function, if the current child is also parent
		}
	}
	
	// Used to calculate the relative rect of the child depending on the parent' rect.
	public Rect GetRelativeRect(Rect rect, Rect childRect)
	{
		// y subtracts the absolute offset, so a child always sits at or above the parent's y; a
		// parent at (100,200) with an offset of (10,-30) or (10,30) gives (110,170).
		return new Rect(rect.x + childRect.x, rect.y - Mathf.Abs(childRect.y), childRect.width, childRect.height);
	}
	
	/// <summary>
	/// The index into charImage is myChar in single player and Player in network play; one texture
	/// fills all three images, so a press does not change it.
	/// </summary>
	public void SetMyImage(int myIndex)
	{
		if(network == 0)
		{
			item[myIndex].normalImage = item[myIndex].charImage[PlayerPrefs.GetInt("myChar")];
			item[myIndex].onPressImage = item[myIndex].charImage[PlayerPrefs.GetInt("myChar")];
			item[myIndex].imageToDraw = item[myIndex].charImage[PlayerPrefs.GetInt("myChar")];
		}

		else
		{
			item[myIndex].normalImage = item[myIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[myIndex].onPressImage = item[myIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[myIndex].imageToDraw = item[myIndex].charImage[PlayerPrefs.GetInt("Player")];
		}
	}
	
	/// <summary>
	/// Indexes by aiChar in single player and by the local Player number in network play.
	/// </summary>
	public void SetAIImage(int aiIndex)
	{
		if(network == 0)
		{
			item[aiIndex].normalImage = item[aiIndex].charImage[PlayerPrefs.GetInt("aiChar")];
			item[aiIndex].onPressImage = item[aiIndex].charImage[PlayerPrefs.GetInt("aiChar")];
			item[aiIndex].imageToDraw = item[aiIndex].charImage[PlayerPrefs.GetInt("aiChar")];
		}

		else
		{
			item[aiIndex].normalImage = item[aiIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[aiIndex].onPressImage = item[aiIndex].charImage[PlayerPrefs.GetInt("Player")];
			item[aiIndex].imageToDraw = item[aiIndex].charImage[PlayerPrefs.GetInt("Player")];
		}
	}
	
	/// <summary>
	/// Changes the item's first child, not the item itself, using the given character index.
	/// </summary>
	public void SetUserImage(int userIndex, int player)
	{
		item[userIndex]._arrGUIChildItems[0].normalImage = item[userIndex]._arrGUIChildItems[0].charImage[player];
		item[userIndex]._arrGUIChildItems[0].onPressImage = item[userIndex]._arrGUIChildItems[0].charImage[player];
		item[userIndex]._arrGUIChildItems[0].imageToDraw = item[userIndex]._arrGUIChildItems[0].charImage[player];
	}
	
	/// <summary>
	/// In network play, player 2 maps to index 1 and any other value to index 2; in single player
	/// the given value is used as the index.
	/// </summary>
	public void SetP2Image(int m_index, int player)
	{
		int index;
		
		if(network == 0)
			index = player;
		
		else
		{
			if(player == 2)
				index = 1;
			
			else
				index = 2;
		}
		
		item[m_index]._arrGUIChildItems[0].normalImage = item[m_index]._arrGUIChildItems[0].charImage[index];
		item[m_index]._arrGUIChildItems[0].onPressImage = item[m_index]._arrGUIChildItems[0].charImage[index];
		item[m_index]._arrGUIChildItems[0].imageToDraw = item[m_index]._arrGUIChildItems[0].charImage[index];
	}

    /// <summary>
    /// Escape acts only on these four named panels and only from one second after Start. It follows
    /// the same path as a press: items go to removeRect, the action runs, and toRemove and
    /// eventTime are set.
    /// </summary>
    void Update()
    {
        if (name == "UnpausePanel(Clone)" && (Time.time - loadTime) >= 1)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && Pauseonetimecall == false)
            {
                ChangeDestRect();

                eventHandler.UIHandler("Pause");
                toRemove = true;
                eventTime = (int)Time.time;
                Pauseonetimecall = true;

            }
        }
        if (name == "PausePanel(Clone)" && (Time.time - loadTime) >= 1)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && Resumecall == false)
            {

                ChangeDestRect();
                eventHandler.UIHandler("Resume");
                toRemove = true;
                eventTime = (int)Time.time;
                Resumecall = true;
            }
        }
        if (name == "YouWon(Clone)" && (Time.time - loadTime) >= 1)
        {
            if (Input.GetKeyDown(KeyCode.Escape) &&  woncall == false)
            {

                ChangeDestRect();
                eventHandler.UIHandler("Home");
                toRemove = true;
                eventTime = (int)Time.time;
                woncall = true;
            }
        }

        if (name == "YouLost(Clone)" && (Time.time - loadTime) >= 1)
        {
            if (Input.GetKeyDown(KeyCode.Escape)  && losecall == false)
            {
                ChangeDestRect();
                eventHandler.UIHandler("Home");
                toRemove = true;
                eventTime = (int)Time.time;
                losecall = true;
            }
        }

    }
}
