/*
 * Runs the player's cue in an arcade pool game: orbiting the aim camera, pulling the stick back,
 * setting spin on an on-screen pad, switching to a top-down camera, and firing the white ball.
 * Update reads mouse or touch input and, while aiming, sweeps a sphere along the aim to predict
 * where the white ball will touch a ball or cushion and which way each will go; it places the
 * guide lines and the preview ball there. On release it pushes the white ball, sets its spin, and
 * sets controlflag to false. FixedUpdate then uses the predicted contact point and directions
 * stored by Update to set the velocities when the ball gets there. LateUpdate keeps hiddenPoint
 * and the stick pivot behind the ball while controlflag is true.
 */
using System;
using System.Linq;

using UnityEngine;

public class UserControl2 : MonoBehaviour
{

	
	GameObject stickParent;
	GameObject stick;
	GameObject whiteBall;
	GameObject userCamera;
	GameObject topCamera;
	GameObject hiddenPoint;
	/// <summary>
	/// Set by the aim sphere cast in Update and read in FixedUpdate to give the struck ball its
	/// velocity.
	/// </summary>
	public GameObject targetObject;					//collision ball or wall
	public GameObject testBall;
	
	Transform startPoint;
	Transform endPoint;

	public GamePlayArcade control;
	

	/// <summary>
	/// Spin pad layout in GUI pixels, with the origin at the top left; Awake rescales these to the
	/// screen width.
	/// </summary>
	float whiteTxpos = 20;
	float whiteTypos = 650;
	float whiteTwidth = 100;
	float redTwidth = 30;
	
	/// <summary>
	/// Four camera positions and four angles, filled in Awake; cameraposnumber, set on release, is
	/// always in 0..3.
	/// </summary>
	public Vector3[] cameraTargetpos = new Vector3[4];
	public Vector3[] cameraTargetangle = new Vector3[4];
	
	public bool activateTopCamera = false;

	Ray ray;
	Vector3 storedhitPosition;
	/// <summary>
	/// Passed as the layer mask to every raycast and sphere cast here, so only colliders on these
	/// layers are hit.
	/// </summary>
	public LayerMask ignoreLayer;
	public Collider boundryCollider;
	public Texture whiteTexture;
	public Texture redTexture;

	public Texture2D whiteArrow;
	public Texture2D greenArrow;
	
	/// <summary>
	/// Centre of the spin pad and the top-left corner of the red spin dot, both in GUI coordinates
	/// (y grows downward).
	/// </summary>
	Vector2 centerPoint;
	Vector2 redPoint;
	/// <summary>
	/// Angle in radians between the aim and the white ball's predicted path after a ball hit;
	/// FixedUpdate splits the speed with its sine and cosine.
	/// </summary>
	float targetHitangle;
	public Quaternion currentRotation = Quaternion.identity;
	
	
	float xSpeed = 200.0f;
	float ySpeed = 200.0f;
	
	float resetTime = 1.0f;
	bool firstTime = true;
	
	/// <summary>
	/// True while the player may aim; cleared when a shot is fired, and FixedUpdate only acts while
	/// it is false.
	/// </summary>
	public bool controlflag = false;
	/// <summary>
	/// Set each Update while aiming is allowed; it shows the spin pad and corner button in OnGUI
	/// and is cleared once the ball is struck.
	/// </summary>
	bool displaySpinflag = false;
	/// <summary>
	/// True while a press that began on a layer 11 surface is dragging the stick back; false while
	/// orbiting or using the spin pad.
	/// </summary>
	bool stickMoveflag = false;
	bool stickSpinflag = false;
	
	/// <summary>
	/// Only one of ballHitflag and boundryHitflag is set per prediction, and FixedUpdate clears
	/// each once its contact is reached.
	/// </summary>
	public bool ballHitflag = false;
	bool boundryHitflag = false;
	
	Vector3 beforeHitwballpos;			//position where whiteball contacts target ball
	Vector3 beforeHitballpos;			//target ball's position which is before whiteball hits it;
	Vector3 afterHitwballdirection;		//whiteball direction after ball hit
	Vector3 afterHitballdirection;		//targetball direction after ball hit;
	Vector3 boundryHitnormal;			//normal vector of contact edge
	Vector3 wballVelocity;
	
	float beforeHitwballdistance;
	
	float powerFactor;
	/// <summary>
	/// How far the stick is pulled back along its local z, always clamped to 0..0.15; hitPower
	/// follows it.
	/// </summary>
	public float stickShiftdistance;	//stick shiftdistance when mouseDrag
	
	float hitPower;
	public int cameraposnumber;			//cameraposnumber when ballhit;
	public AudioClip stickHit;
	/// <summary>
	/// GUI matrix as it was at Awake, put back by OnGUI whenever the spin pad is hidden.
	/// </summary>
	Matrix4x4 matrixBackup;
	
	float startX;
	float startY;
	float x;
	float y;
	Quaternion rotation;
	float width;
	float height;
	public bool playerFirstShot = false;

	public Transform leftArrow;
	public Transform ArrowRight;
	public Transform ArrowLeft;
	float length;
	int network;

	Vector3 startPosition;
	Vector3 linedirection;
	Vector3 afterhitPosition;
	public Transform line;
	public Transform line2;
	public Transform mainLine;
	public GameObject horizontalHand;
	public GameObject TopToDownAn;
	public bool horizontalTute = false;
	float widthFactor;
	float heightFactor;

	public Transform mainStickParent;
	public Transform midPlane;
	
	public Transform leftPlane;
	public Transform rightPlane;

	public ArcadeGameHandler _arcadeHandler;
	public CueBallManager _cueBallManager;
	public Transform aiStick;

	private Rect stickRegionRect;
	public GUIStyle style;
	
	/// <summary>
	/// Caches the scene objects found by name and sets the guide visibility from saved prefs. It
	/// also sizes the spin pad for this screen and fills the camera tables.
	/// </summary>
	void Awake()
	{
		startPoint = gameObject.transform.FindChild("StartPoint");
		endPoint = gameObject.transform.FindChild("EndPoint");
		network = PlayerPrefs.GetInt("Network");
		// Guides are hidden when the GuideLines pref is 1 or 0, and then forced on for any
		// non-zero Network pref.
		if(PlayerPrefs.GetInt("GuideLines") == 1 || PlayerPrefs.GetInt("GuideLines") == 0)
		{
			line.renderer.enabled = false;
			line2.renderer.enabled = false;
			mainLine.renderer.enabled = false;
			testBall.renderer.enabled = false;
		}
		if(network != 0)
		{
			line.renderer.enabled = true;
			line2.renderer.enabled = true;
			mainLine.renderer.enabled = true;
			testBall.renderer.enabled = true;
		}
		width = Screen.width;
		height = Screen.height;

		widthFactor = Screen.width/768f;
		heightFactor = Screen.height/576f;

		stickParent = GameObject.Find("Stick_pivotcenter");
		stick = GameObject.Find("User_stick");
		whiteBall = GameObject.Find("whiteball");
		userCamera = GameObject.Find("userCamera");
		topCamera = GameObject.Find("topCamera");
		hiddenPoint = GameObject.Find("hiddenpoint");
		
		controlflag = true;
		
		whiteTypos = 465*height/566;
		
		// Pad sizes scale from a 754 px reference width: at 754 px wide the pad is 100 px and the
		// red dot 20 px, and the pad sits at the bottom edge because whiteTypos is the screen
		// height minus its size.
		whiteTxpos = 4*width/754;
		whiteTwidth = 100*width/754;
		whiteTypos = Screen.height - whiteTwidth;
		redTwidth = 20*width/754;
		
		centerPoint = new Vector2(whiteTxpos+whiteTwidth/2,whiteTypos+whiteTwidth/2);
		// The red dot starts centred on the pad, offset by half its size because GUI rects are
		// placed by their corner.
		redPoint = new Vector2(centerPoint.x - redTwidth/2,centerPoint.y - redTwidth/2);
						
		cameraTargetpos[0] = new Vector3(-3,27,-35);
		cameraTargetpos[1] = new Vector3(25,27,0);
		cameraTargetpos[2] = new Vector3(-3,27,30);
		cameraTargetpos[3] = new Vector3(-30,27,-3);
	
		cameraTargetangle[0] = new Vector3(45,0,0);
		cameraTargetangle[1] = new Vector3(25,27,0);
		cameraTargetangle[2] = new Vector3(45,180,0);
		cameraTargetangle[3] = new Vector3(45,90,0);
		
		matrixBackup = GUI.matrix;
		line.renderer.enabled = false;
	}
	
	/// <summary>
	/// Draws the corner button and the spin pad. While the pad is in spin mode, it also moves the
	/// stick sideways or up and down inside its parent, based on where the finger sits on the pad.
	/// </summary>
	void OnGUI()
	{
		whiteTxpos = 0;
		width = Screen.width;
		height = Screen.height;
		widthFactor = Screen.width/768f;
		heightFactor = Screen.height/566f;

		if(displaySpinflag){
			if(controlflag && !activateTopCamera)
			{
				// Draws the bottom-right corner button; Update tests a rect with y from 0, which
				// is the same corner because Input.mousePosition counts y from the bottom.
				GUI.Button(new Rect(Screen.width - 50*widthFactor,Screen.height - 50*heightFactor , 50*widthFactor, 50*heightFactor), string.Empty, style);
			}
			else
			{
				GUI.Button(new Rect(Screen.width - 50*widthFactor,Screen.height - 50*heightFactor , 50*widthFactor, 50*heightFactor), string.Empty, style);
			}
		}
		centerPoint = new Vector2(whiteTxpos+whiteTwidth/2,whiteTypos+whiteTwidth/2);
		
		if(displaySpinflag)
		{
		
			GUI.DrawTexture(new Rect(whiteTxpos, whiteTypos, whiteTwidth, whiteTwidth), whiteTexture);
			
			if(!stickSpinflag)
			{
				GUI.DrawTexture(new Rect(redPoint.x , redPoint.y , redTwidth, redTwidth), redTexture);
			}
			else
			{
				// Mouse y is flipped into GUI space. The dot may only move while the pointer is
				// within whiteTwidth/2 - redTwidth/2 of the centre, so the dot stays inside the
				// pad.
				if(Vector2.Distance(centerPoint, new Vector2(Input.mousePosition.x,height - Input.mousePosition.y)) < whiteTwidth/2-redTwidth/2 && Input.GetMouseButton(0))
				{
					Vector2 vectorFromCenter = new Vector2(Input.mousePosition.x - centerPoint.x,height - Input.mousePosition.y - centerPoint.y);
					// Vector2.Angle has no sign, so the cross product's z picks the sign and gives
					// a full -180..180 direction around the centre.
					float angle = Vector2.Angle(vectorFromCenter,Vector2.right);
					Vector3 crossProduct = Vector3.Cross(new Vector3(vectorFromCenter.x,vectorFromCenter.y,0),Vector3.right);
					if(crossProduct.z < 0) {
						angle = -angle;
					}
					// Below 25 degrees of stick pitch the whole pad works. At higher pitch only
					// points above the centre are taken.
					if(stickParent.transform.eulerAngles.x < 25)
					{
						redPoint = new Vector2(Input.mousePosition.x - redTwidth/2,height - Input.mousePosition.y - redTwidth/2);
						// The stick's local offset is the pad direction scaled by the pixel
						// distance over 15000, so a point 30 px from the centre moves it 0.002
						// units.
						stick.transform.localPosition = new Vector3(Mathf.Cos(Mathf.Deg2Rad*angle),Mathf.Sin(Mathf.Deg2Rad*angle),0).normalized*(vectorFromCenter.magnitude/15000);
					}
					else if(height - Input.mousePosition.y < centerPoint.y - redTwidth/2)
					{
						redPoint = new Vector2(Input.mousePosition.x - redTwidth/2,height - Input.mousePosition.y - redTwidth/2);
						stick.transform.localPosition = new Vector3(Mathf.Cos(Mathf.Deg2Rad*angle),Mathf.Sin(Mathf.Deg2Rad*angle),0).normalized*(vectorFromCenter.magnitude/15000);
					}
				}

				RaycastHit storedhit;
				// If something lies within 18 units behind the stick, the stick tilts up by 3
				// degrees per second until its local pitch reaches 10. The camera also pitches up
				// while it is less than 10 degrees above the stick, then is placed back on its
				// 20-unit orbit around the ball.
				if(Physics.Raycast(stick.transform.position,-stick.transform.forward, out storedhit, 18, ignoreLayer))
				{
					if(stick.transform.localEulerAngles.x < 10)
					{
						stick.transform.RotateAround(stick.transform.position, stick.transform.right, 3*Time.deltaTime);
					}
					if(userCamera.transform.eulerAngles.x - stick.transform.eulerAngles.x < 10)
					{
						userCamera.transform.eulerAngles = new Vector3(userCamera.transform.eulerAngles.x + 3*Time.deltaTime,userCamera.transform.eulerAngles.y,userCamera.transform.eulerAngles.z);
					}
					userCamera.transform.position = Quaternion.Euler(userCamera.transform.eulerAngles.x,userCamera.transform.eulerAngles.y,0)*new Vector3(0,0,-20) + whiteBall.transform.position;
				}
				// Once nothing is behind the stick along the parent's backward axis, the stick's
				// local tilt returns to zero.
				if(!Physics.Raycast(stick.transform.position,-stickParent.transform.forward, out storedhit, 18, ignoreLayer))
				{
					stick.transform.localEulerAngles = new Vector3(0,stick.transform.localEulerAngles.y,stick.transform.localEulerAngles.z);
				}
				
				GUI.DrawTexture(new Rect(redPoint.x , redPoint.y , redTwidth, redTwidth), redTexture);
			}
		}
		else
		{
			// With the pad hidden, the dot is recentred and the stick's local offset cleared, so
			// spin never carries over to the next shot.
			GUI.matrix = matrixBackup;
			redPoint = new Vector2(centerPoint.x - redTwidth/2,centerPoint.y - redTwidth/2);
			stick.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Handles, in order: the camera toggle, the start of a press, dragging, release and firing,
	/// and finally the aim preview. An early return skips everything after it for that frame.
	/// </summary>
	void Update()
	{
		Rect topViewPosition;
		RaycastHit storedhit;
		RaycastHit collisionpoint;
		// The toggle only works while the pad is shown; after switching, the frame ends so the
		// same click is not also read as aiming.
		if(controlflag && displaySpinflag == true)
		{
			boundryCollider.isTrigger = false;
			topViewPosition = new Rect(Screen.width - 50*widthFactor,0 , 50*widthFactor, 50*heightFactor);
			if(!activateTopCamera)
			{
				if (Input.GetMouseButtonDown(0) && topViewPosition.Contains(Input.mousePosition))
				{
					activateTopCamera = true;
					userCamera.camera.enabled = false;
					topCamera.camera.enabled = true;
					// Each camera has its own set of plane x scales, applied here when the view
					// switches.
					midPlane.transform.localScale = new Vector3(0.007f,midPlane.transform.localScale.y,midPlane.transform.localScale.z);
					leftPlane.transform.localScale = new Vector3(0.01f,leftPlane.transform.localScale.y,leftPlane.transform.localScale.z);
					rightPlane.transform.localScale = new Vector3(0.01f,rightPlane.transform.localScale.y,rightPlane.transform.localScale.z);
					_arcadeHandler.SetTopCamera();
					return ;
				}
			}
			else
			{
				if (Input.GetMouseButtonDown(0) && topViewPosition.Contains(Input.mousePosition))
				{
					activateTopCamera = false;
					userCamera.camera.enabled = true;
					topCamera.camera.enabled = false;
					midPlane.transform.localScale = new Vector3(0.002f,midPlane.transform.localScale.y,midPlane.transform.localScale.z);
					leftPlane.transform.localScale = new Vector3(0.014f,leftPlane.transform.localScale.y,leftPlane.transform.localScale.z);
					rightPlane.transform.localScale = new Vector3(0.014f,rightPlane.transform.localScale.y,rightPlane.transform.localScale.z);
					_arcadeHandler.SetUserCamera();
					return ;
				}
			}
		}
		
		if(controlflag)
		{
			if(userCamera.camera.enabled || topCamera.camera.enabled)
			{
				if(!activateTopCamera)
				{
					ray = userCamera.camera.ScreenPointToRay(Input.mousePosition);
				}
				else
				{
					ray = topCamera.camera.ScreenPointToRay(Input.mousePosition);
					
				}


				displaySpinflag = true;
				bool pressHandled = false;
				if(Input.GetMouseButtonDown(0))	//mouse down
				{
					if(Application.platform != RuntimePlatform.Android || Input.touchCount == 1)
					{
						// On Android a press counts only with exactly one touch. A press on a
						// layer 11 surface other than a SidePlane starts the pull-back and stores
						// where it landed.
						if(Physics.Raycast(ray,out storedhit, float.PositiveInfinity, ignoreLayer) && storedhit.collider.gameObject.layer == 11 && storedhit.collider.tag != "SidePlane")
						{
							stickMoveflag = true;
							storedhitPosition = storedhit.point;
							//Destroy Left to right arrow here
							if(PlayerPrefs.GetInt("TopToDownAn") == 0 && PlayerPrefs.GetInt("Network") == 0)
							{
								DestroyTut("RightToLeftHand(Clone)");
								Instantiate(TopToDownAn, Vector3.zero, Quaternion.identity);
								PlayerPrefs.SetInt("TopToDownAn" , 1);
							}
						}
						else
						{

							// A press missing the table starts spin mode if it lands within the
							// pad radius scaled by width/1024. Otherwise it resets both modes and
							// clears any spin offset.
							if(Vector2.Distance(new Vector2(Input.mousePosition.x,height-Input.mousePosition.y), centerPoint) < whiteTwidth/2*width/1024)
							{
								stickSpinflag = true;
							}
							else
							{
								stickMoveflag = false;
								stickSpinflag = false;
								redPoint = new Vector2(centerPoint.x - redTwidth/2,centerPoint.y - redTwidth/2);
								stick.transform.localPosition = Vector3.zero;
							}
						}
						// Marks the press as handled, so the drag code does not also run on the
						// frame the button went down.
						pressHandled = true;
					}
				}
				if(!pressHandled && Input.GetMouseButton(0))	{	//mouse drag
					if(Application.platform != RuntimePlatform.Android || (Input.GetTouch(0).phase == TouchPhase.Moved && Input.touchCount == 1))
					{
						float v;
						// On screens wider than 1024 px the axes are halved, so a drag turns the
						// view at a similar rate.
						if(width <= 1024) {
							v = Input.GetAxis("Mouse Y");
						} else {
							v = Input.GetAxis("Mouse Y")/2;
						}
						float h;
						if(width <= 1024) {
							h = Input.GetAxis("Mouse X");
						} else {
							h = Input.GetAxis("Mouse X")/2;
						}
						
						if(stickMoveflag)
						{
							Physics.Raycast(ray, out storedhit, float.PositiveInfinity, ignoreLayer);
							
							if(!activateTopCamera)
							{
								// In the player view, dragging down pulls the stick back by 0.01
								// per unit of the raw axis, and dragging up pushes it forward five
								// times as fast. For example, Mouse Y -2 adds 0.02.
								if(v < 0)
								{
									stickShiftdistance += Mathf.Abs(0.01f*Input.GetAxis("Mouse Y"));
									stickShiftdistance = Mathf.Clamp(stickShiftdistance,0,0.15f);
									stick.transform.localPosition = new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
									hitPower=stickShiftdistance;
								}
								else if(v > 0)
								{
									stickShiftdistance -= 0.05f*Input.GetAxis("Mouse Y");
									stickShiftdistance = Mathf.Clamp(stickShiftdistance,0,0.15f);
									stick.transform.localPosition = new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
									hitPower=stickShiftdistance;
								}
								else if(v == 0)
								{
									// With no vertical movement, hitPower eases down by 0.01 per
									// second but never below the current pull-back.
									hitPower -= 0.01f*Time.deltaTime;
									hitPower = Mathf.Clamp(hitPower,stickShiftdistance,0.15f);
								}
							}
							else
							{
								if((storedhit.collider == null || (storedhit.collider.tag != "SidePlane")))
								{
									// In the top view the pull-back comes from how far the pointer
									// moved on the table since the press. It only counts when that
									// movement is within 60 degrees of the stick's forward axis or
									// more than 120 degrees from it.
									Vector3 vecCurrMousePos = -(storedhit.point-storedhitPosition);
									float distanceMove = vecCurrMousePos.magnitude;
									if(Vector3.Angle(vecCurrMousePos,stick.transform.forward) < 60)
									{
										stickShiftdistance = 0.03f*distanceMove;
										stickShiftdistance = Mathf.Clamp(stickShiftdistance,0,0.15f);
										stick.transform.localPosition = new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
										hitPower=stickShiftdistance;
									}
									else if(Vector3.Angle(vecCurrMousePos,stick.transform.forward) > 120)
									{
										stickShiftdistance = -0.03f*distanceMove;
										stickShiftdistance = Mathf.Clamp(stickShiftdistance,0,0.15f);
										stick.transform.localPosition = new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,-stickShiftdistance);
										hitPower=stickShiftdistance;
									}
								}
								else
								{
									// Dragging onto a SidePlane in the top view cancels the
									// pull-back and zeroes the power.
									stickMoveflag = false;
									stick.transform.localEulerAngles = new Vector3(0,stick.transform.localEulerAngles.y,stick.transform.localEulerAngles.z);
									stick.transform.localPosition = new Vector3(stick.transform.localPosition.x,stick.transform.localPosition.y,0);
									stickShiftdistance = 0;
									hitPower = 0;
								}
							}
						}
						else if(!stickSpinflag)
						{
							Vector3 angles = userCamera.transform.eulerAngles;
							x = angles.y;
							y = angles.x;

							if(!activateTopCamera)
							{
								// Orbit: each axis unit turns the yaw by 4 degrees (200 × 0.02).
								// Pitch is held within 0..85 and kept at least 5 degrees above the
								// stick pivot's pitch.
								x += h * xSpeed* 0.02f;
								y = Mathf.Clamp(y - v * ySpeed * 0.02f, 0, 85);

								if(y < stickParent.transform.eulerAngles.x +5)
								{
									y = stickParent.transform.eulerAngles.x + 5;
								}
							}
							else
							{
								// In the top view the yaw comes from the screen angle of the
								// pointer around hiddenPoint, once it is more than 30 px away. A
								// pointer straight to the right gives 180, and one straight above
								// gives 90.
								Vector3 whitBallPos = topCamera.camera.WorldToScreenPoint(hiddenPoint.transform.position);
								Vector3 difVector = Input.mousePosition - whitBallPos;
								if(difVector.magnitude > 30f) {
									if(difVector.y > 0) {
										x = 180-Vector2.Angle(new Vector2(difVector.x,difVector.y),Vector2.right);
									} else {
										x = 180+Vector2.Angle(new Vector2(difVector.x,difVector.y),Vector2.right);
									}
								}
							}
							Reorient();
						}
					}
				}
				if(Input.GetMouseButtonUp(0) && stickMoveflag)
				{
					if(stick.transform.localPosition.z != 0)
					{
						// A release only fires if the stick is pulled back more than 0.01. Smaller
						// pulls reset the stick and end the frame.
						if(stick.transform.localPosition.z < -0.01f)
						{
							boundryCollider.isTrigger = true;
							controlflag = false;
							Vector3 cameraweightvecter = userCamera.transform.forward;
							cameraweightvecter.y = 0;
							// Signed yaw of the flattened camera forward from world +Z picks the
							// camera slot. For example, 30 degrees gives 0, -90 gives 1, 170 gives
							// 2 and 90 gives 3.
							float angleweight = Vector3.Angle(cameraweightvecter, Vector3.forward);
							Vector3 crossProductweight = Vector3.Cross(Vector3.forward,cameraweightvecter);
							if(crossProductweight.y < 0) {
								angleweight = -angleweight;
							}
							if(angleweight > -45 && angleweight <= 45)
							{
								cameraposnumber = 0;
							}
							else if(angleweight > -135 && angleweight <=-45)
							{
								cameraposnumber = 1;
							}
							else if(angleweight < -135 || angleweight >=135)
							{
								cameraposnumber = 2;
							}
							else if(angleweight > 45 && angleweight <=135)
							{
								cameraposnumber = 3;
							}
							
							currentRotation.eulerAngles = userCamera.transform.eulerAngles;
							
							whiteBall.rigidbody.useGravity = true;
							whiteBall.rigidbody.isKinematic = false;
							// A zero or negative power is raised to 0.05, so a release always
							// moves the ball.
							if(hitPower <= 0)
							{
								hitPower = 0.05f;
							}
							
							DestroyTut("TopToDown(Clone)");
							DestroyTut("DragStickMessage(Clone)");
							DestroyTut("ReleaseFinger(Clone)");
							float whiteSpeed;
							// The first branch uses a 600 multiplier instead of 1500, and 10
							// instead of 7 when offline. For hitPower 0.1 offline that gives a
							// force of 600 here against 1050 in the other branch.
							if(beforeHitwballdistance <1 && boundryHitflag)
							{
								int ballVelMulti;
								if(network == 0){
									ballVelMulti = 10;
								}else{
									ballVelMulti = 6;
								}
								
								whiteBall.rigidbody.AddForce(ballVelMulti*hitPower*600*hiddenPoint.transform.forward);
								displaySpinflag = false;
								_arcadeHandler.OnBallHit();
								// The stick pivot is moved far off the table until LateUpdate
								// places it behind the ball again.
								mainStickParent.position = new Vector3( -100f , -100f , -100f );
								whiteSpeed = ballVelMulti*hitPower*600;
								control.enabled = false;
								
								AudioSource.PlayClipAtPoint(stickHit, userCamera.transform.position, PlayerPrefs.GetFloat("gameSound"));
							}
							else
							{
								int ballVelMulti;
								if(network == 0){
									ballVelMulti = 7;
								}else{
									ballVelMulti = 6;
								}
								whiteBall.rigidbody.AddForce(ballVelMulti*hitPower*1500*hiddenPoint.transform.forward);
								displaySpinflag = false;
								_arcadeHandler.OnBallHit();
								mainStickParent.position = new Vector3( -100f , -100f , -100f );
								whiteSpeed = ballVelMulti*hitPower*1500;
								control.enabled = false;
								
								AudioSource.PlayClipAtPoint(stickHit, userCamera.transform.position, PlayerPrefs.GetFloat("gameSound"));
							}
							
							// Guides and the preview ball are hidden by parking them at
							// (100,100,100).
							testBall.transform.position = new Vector3(100,100,100);
							line.position = new Vector3(100,100,100);
							line2.position = new Vector3(100,100,100);
							
							mainLine.position = new Vector3(100,100,100);
							mainLine.localScale = new Vector3(mainLine.localScale.x,mainLine.localScale.y,1);
							mainLine.eulerAngles = new Vector3(0,0,0);
							
							// The spin is the cross product of the stick's hit point, taken from
							// the ball centre, and the stick's forward axis scaled by 100. An
							// off-centre stick from the spin pad therefore gives side or top spin,
							// and a centred one gives little.
							Physics.Raycast(stick.transform.position, stick.transform.forward, out storedhit);
							Vector3 vectfromballcentertocollision = storedhit.point - whiteBall.transform.position;
							Vector3 spin = Vector3.Cross(vectfromballcentertocollision,100* stick.transform.TransformDirection(Vector3.forward));
							whiteBall.rigidbody.angularVelocity = spin;
							
							float[] dataarray = new float[7];//camera's direction , angV ,velocity;
							dataarray[0] = hiddenPoint.transform.forward.x;
							dataarray[1] = hiddenPoint.transform.forward.y;
							dataarray[2] = hiddenPoint.transform.forward.z;
							
							dataarray[3] = spin.x;
							dataarray[4] = spin.y;
							dataarray[5] = spin.z;
							
							dataarray[6] = whiteSpeed;
							
							
							GameObject.Find("/Stick_pivotcenter/User_stick/stick").renderer.enabled = false;
							control.ballhitflag = true;
							stickSpinflag = false;
							stickMoveflag = false;
							if(!playerFirstShot) {
								playerFirstShot = true;
							}
						}
						else
						{
							stick.transform.localEulerAngles = new Vector3(0,stick.transform.localEulerAngles.y,stick.transform.localEulerAngles.z);
							stick.transform.localPosition = new Vector3(0,stick.transform.localPosition.y,stick.transform.localPosition.z);
							stickShiftdistance = 0;
							hitPower = 0;
							return;
						}
					}
				}
		
				// Aim preview, run each frame while aiming: it finds what the white ball will
				// touch first along hiddenPoint's forward axis.
				if(controlflag == true)
				{
					if(Physics.Raycast(whiteBall.transform.position,hiddenPoint.transform.forward,out collisionpoint, float.PositiveInfinity, ignoreLayer))
					{
						if(collisionpoint.collider.tag == "board")
						{
							// When the aim points at a board, a second ray from the ball toward
							// that board's surface checks the gap. Within 0.7 units the guides are
							// hidden and the preview ball sits on the white ball.
							if(Physics.Raycast(whiteBall.transform.position,-collisionpoint.normal,out collisionpoint, float.PositiveInfinity, ignoreLayer))
							{
								if(collisionpoint.distance <= 0.7)
								{
									line2.position = new Vector3(100,100,100);
									line.position = new Vector3(100,100,100);
									mainLine.position = new Vector3(100,100,100);
									testBall.transform.position = whiteBall.transform.position;
									return;
								}
							}
						}
					}
					// The sphere cast radius of 0.498 is just under the 0.5 half-gap this code
					// uses between ball centres, so it sweeps the ball's own width.
					if(Physics.SphereCast(whiteBall.transform.position,0.498f,hiddenPoint.transform.forward, out collisionpoint, float.PositiveInfinity, ignoreLayer))
					{
						targetObject = collisionpoint.collider.gameObject;	//target object shere or wall
						if(collisionpoint.collider.tag == "ball" || collisionpoint.collider.tag == "AIBall" || collisionpoint.collider.tag == "8Ball")
						{
							ballHitflag = true;
							boundryHitflag = false;
							Vector3 aimDirection = hiddenPoint.transform.forward;
							Vector3 vectorToTarget = collisionpoint.transform.position - whiteBall.transform.position;  
							float angle = Mathf.Deg2Rad*Vector3.Angle(vectorToTarget,aimDirection);
							// Contact point along the aim where the two centres are 1 apart:
							// d·cosθ minus √(1 − (d·sinθ)²). For a target 3 units straight ahead
							// this is 3 − 1 = 2.
							beforeHitwballpos = whiteBall.transform.position + (vectorToTarget.magnitude*Mathf.Cos(angle)-Mathf.Sqrt(1-(vectorToTarget.magnitude*Mathf.Sin(angle))*(vectorToTarget.magnitude*Mathf.Sin(angle))))*hiddenPoint.transform.forward;
							
							// The struck ball leaves along the line of centres at contact. The
							// white ball's path is perpendicular to it, flipped if needed to lie
							// within 90 degrees of the aim.
							afterHitballdirection = (collisionpoint.transform.position-beforeHitwballpos).normalized;
							
							
							afterHitwballdirection = Vector3.Cross(collisionpoint.transform.position-beforeHitwballpos,Vector3.up);
							targetHitangle = Vector3.Angle(hiddenPoint.transform.forward,afterHitwballdirection);
							if(targetHitangle < 90)
							{
								afterHitwballdirection = Vector3.Cross(collisionpoint.transform.position-beforeHitwballpos,Vector3.up);
							}
							else if(targetHitangle > 90)
							{
								afterHitwballdirection = -Vector3.Cross(collisionpoint.transform.position-beforeHitwballpos,Vector3.up);
							}
							else
							{
								afterHitwballdirection = -hiddenPoint.transform.forward;
							}
							targetHitangle = Vector3.Angle(hiddenPoint.transform.forward,afterHitwballdirection);
							targetHitangle = Mathf.Deg2Rad*targetHitangle;
							testBall.transform.position = beforeHitwballpos;
							
							startPosition = beforeHitwballpos;
							linedirection = afterHitwballdirection;
							
							line.position = testBall.transform.position;
							line.LookAt(line.position + afterHitwballdirection*2);
							
							line2.position = targetObject.transform.position;
							line2.LookAt(line2.position + afterHitballdirection*4);
							
							mainLine.position = whiteBall.transform.position;
							// mainLine runs from the white ball to the contact point, with its z
							// scale set to twice that distance.
							float mainlinedistance = (testBall.transform.position - whiteBall.transform.position).magnitude*2;
							mainLine.localScale = new Vector3(mainLine.localScale.x,mainLine.localScale.y,mainlinedistance);
							mainLine.LookAt(testBall.transform.position);
							
							
							
						}
						else
						{
							boundryHitflag = true;
							ballHitflag = false;
							float angle = Vector3.Angle(-collisionpoint.normal,hiddenPoint.transform.forward);
							// For a cushion, the contact centre sits half a unit off the hit point
							// along the normal, and the path after it is the aim reflected about
							// that normal.
							beforeHitwballpos = collisionpoint.point + 0.5f*collisionpoint.normal;
							afterHitwballdirection = Vector3.Reflect(hiddenPoint.transform.forward,collisionpoint.normal).normalized;
							boundryHitnormal = -collisionpoint.normal.normalized;
							
							testBall.transform.position =beforeHitwballpos;
							
							line.position = testBall.transform.position;
							line.LookAt(line.position + afterHitwballdirection*2);
							
							startPosition = beforeHitwballpos;
							linedirection = afterHitwballdirection;
							
							line2.position = new Vector3(100,100,100);

							mainLine.position = whiteBall.transform.position;
							float mainlinedistance = (testBall.transform.position - whiteBall.transform.position).magnitude*2;
							mainLine.localScale = new Vector3(mainLine.localScale.x,mainLine.localScale.y,mainlinedistance);
							mainLine.LookAt(testBall.transform.position);
							
						}
						
					}
					
				}
				
			}else{
				
				displaySpinflag = false;
				
			}
			
		}
		else
		{
			displaySpinflag = false;
		}

	}
	
	
	/// <summary>
	/// After a shot, replaces the physics response with the predicted one once the white ball
	/// reaches the contact point stored by Update.
	/// </summary>
	void FixedUpdate()
	{
		if(controlflag == false)
		{
			float hitDistance;
			if(boundryHitflag == true)
			{
				hitDistance = Vector3.Distance(whiteBall.transform.position,beforeHitwballpos);
				// The distance is made negative once the ball has passed the point, meaning the
				// point lies more than 90 degrees from the aim. This way a ball that overshoots in
				// one step still triggers.
				if(Vector3.Angle(hiddenPoint.transform.forward,beforeHitwballpos - whiteBall.transform.position) > 90)
				{
					hitDistance = -hitDistance;
				}
				if(hitDistance < 0.05)
				{
					boundryHitflag = false;
					wballVelocity = whiteBall.rigidbody.velocity;
					// At a cushion the ball keeps its speed, turns onto the reflected path, and
					// loses its spin.
					whiteBall.rigidbody.velocity = wballVelocity.magnitude*afterHitwballdirection;
					whiteBall.rigidbody.angularVelocity = Vector3.zero;
				}
			}
			
			if(ballHitflag == true)
			{
				Debug.DrawRay(targetObject.transform.position,afterHitballdirection, Color.red);
				Debug.DrawRay(beforeHitwballpos,afterHitwballdirection, Color.yellow);
				Debug.DrawLine(beforeHitwballpos,targetObject.transform.position, Color.red);
				Debug.DrawLine(beforeHitwballpos,whiteBall.transform.position, Color.red);
				
				hitDistance = Vector3.Distance(whiteBall.transform.position,beforeHitwballpos);
				if(Vector3.Angle(hiddenPoint.transform.forward,beforeHitwballpos - whiteBall.transform.position) > 90)
				{
					hitDistance = -hitDistance;
				}

				if(hitDistance <= 0)
				{
					ballHitflag = false;
					wballVelocity = whiteBall.rigidbody.velocity;
					// The speed is split by the predicted angle. At 60 degrees the target gets
					// 0.866 of the white ball's speed and the white ball keeps 0.5 along its own
					// path.
					targetObject.rigidbody.velocity = wballVelocity.magnitude*Mathf.Sin(targetHitangle)*afterHitballdirection;
					if(targetObject.tag == "ball")
					{
						// A normal ball adds to the cue ball manager's collision count, and an
						// AIBall ends the game through the arcade handler.
						_cueBallManager.m_collsionCount++;
					}
					else if(targetObject.tag == "AIBall")
					{
						_arcadeHandler.OnGameOver();
					}
					
					whiteBall.rigidbody.velocity = wballVelocity.magnitude*Mathf.Cos(targetHitangle)*afterHitwballdirection;
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// While aiming, moves hiddenPoint to 0.6 units behind the ball with the stick's yaw. Without a
	/// pull-back in progress, it also places and pitches the stick pivot to clear whatever is
	/// behind the ball.
	/// </summary>
	void LateUpdate()
	{
		if(controlflag == true)
		{
			hiddenPoint.transform.eulerAngles = new Vector3(hiddenPoint.transform.eulerAngles.x,stickParent.transform.eulerAngles.y,hiddenPoint.transform.eulerAngles.z);
	
			hiddenPoint.transform.position = whiteBall.transform.position - 0.6f*hiddenPoint.transform.forward;
	
			if(!stickMoveflag)
			{
				stickParent.transform.position = whiteBall.transform.position - 0.6f*stickParent.transform.forward;
				RaycastHit storedhit;
				float angle = 0;
				if(Physics.Raycast(whiteBall.transform.position,-hiddenPoint.transform.forward,out storedhit, 25,ignoreLayer))
				{
					if(storedhit.collider.tag == "board" ||storedhit.collider.tag == "Hole" )
					{
						// Stick pitch is atan(0.25/distance) for a board or hole and
						// atan(0.6/distance) for a ball; a board 2.5 units behind gives about 5.7
						// degrees. LerpAngle clamps its t of 2 to 1, so the pitch is set straight
						// to that angle.
						angle = Mathf.Rad2Deg*Mathf.Atan(0.25f/(storedhit.point-whiteBall.transform.position).magnitude);
					}
					else if(storedhit.collider.tag == "ball" || storedhit.collider.tag == "AIBall" || storedhit.collider.tag == "8Ball")
					{
						angle = Mathf.Rad2Deg*Mathf.Atan(0.6f/(storedhit.transform.position-whiteBall.transform.position).magnitude);
					}
					float tempAngle = Mathf.LerpAngle(stickParent.transform.eulerAngles.x,angle, 2);
					stickParent.transform.eulerAngles = new Vector3(tempAngle,stickParent.transform.eulerAngles.y,stickParent.transform.eulerAngles.z);
				}else{
					stickParent.transform.eulerAngles = new Vector3(0,stickParent.transform.eulerAngles.y,stickParent.transform.eulerAngles.z);
				}
	
			}
			GameObject.Find("/Stick_pivotcenter/User_stick/stick").renderer.enabled = true;
		}
		// The horizontal tutorial hand is spawned once, offline only, and the pref stops it from
		// coming back.
		if(PlayerPrefs.GetInt("HrtuteShow") == 0 && PlayerPrefs.GetInt("Network") == 0)
		{
			PlayerPrefs.SetInt("HrtuteShow" , 1);
			Instantiate(horizontalHand, Vector3.zero, Quaternion.identity);
		}
	}
	
	
	/// <summary>
	/// Applies the yaw x and pitch y: the camera orbits 20 units from the white ball, the stick's
	/// local tilt is cleared, and the pivot takes the same yaw at 0.6 units behind the ball.
	/// </summary>
	void Reorient()
	{
		rotation = Quaternion.Euler(y, x, 0);
				
		userCamera.transform.rotation = rotation;
		userCamera.transform.position = rotation * new Vector3(0, 0, -20) + whiteBall.transform.position;
		
		stick.transform.localEulerAngles = new Vector3(0,0,stick.transform.localEulerAngles.z);
		
		stickParent.transform.rotation = Quaternion.Euler(stickParent.transform.eulerAngles.x,x,0);
		stickParent.transform.position = whiteBall.transform.position - 0.6f*stickParent.transform.forward;
	}
	
	/// <summary>
	/// In the editor, draws the predicted white ball path from the last contact point.
	/// </summary>
	void OnDrawGizmos()
	{
	    Gizmos.color = Color.white;
	    Gizmos.DrawRay(startPosition,linedirection);
	}
	
	/// <summary>
	/// Destroys the first object with this exact name, if one exists; it does nothing when none is
	/// found.
	/// </summary>
	public void DestroyTut(string objectName)
	{
		GameObject destroyObject = GameObject.Find(objectName);
		if(destroyObject != null)
		{
			Destroy(destroyObject);
		}
	}
}
