/*
 * Runs the offline cue-ball placement and camera flow for a pool table. While ballplacement is
 * set, Update puts the white ball at its start point and parks the camera behind it. OnGUI then
 * sets setCameraflag once, and Update slides the camera into place, turns the ball's physics on
 * and readies the stick. Once ballhitflag is true, Update calls Check each frame until every ball
 * in allballs has slowed down. It then eases the camera back to the set distance with
 * afterhit_setdirection, re-aims the stick and hands control back to userControl.
 */
using UnityEngine;

public class GamePlayArcade : MonoBehaviour
{
    public GameObject stick;
    public GameObject test;
    public GameObject clone;
    public GameObject maincamera;
    public GameObject whiteball;
    public GameObject[] allballs;
    public Transform[] boundry;
    public GameObject topCamera;
    public Transform table;

    public UserControl2 userControl;
    public float distance;
    public float camFwdspeed;

    /// <summary>
    /// Pitch of 20 degrees used for the camera's starting angle and for the point it settles at
    /// behind the ball.
    /// </summary>
    Vector3 start_Camera_rotation = new Vector3(20, 0, 0);
    Vector3 start_Camera_position = new Vector3(-3, 11, -45);
    public Vector3 start_Ball_startpos;

    float ball_Plusx_limit = 4;
    float ball_Minusx_limit = -10.5f;

    float ball_Plusz_limit = -10.23f;
    float ball_Minusz_limit = -16.8f;

    Vector3 initial_dir = new Vector3();
    Vector3 initial_pos = new Vector3();
    public Vector3 angular_velocity;
    private Vector3 rad_vector = new Vector3();
    private Vector3 contact_point = new Vector3();
    private Vector3 cam_foulpos = new Vector3();

    public bool startflag = false;
    public bool foulflag = false;
    public bool ballplacement = false;
    bool ballinhand = false;
    public bool setCameraflag = false;
    bool moveCameraback = false, moveCamerafwd = false;

    Vector3[] screenpos = new Vector3[6];

    public bool ballhitflag = false, stopped = false;

    public PhysicMaterial ball_Material;

    public bool playerFirstShot = false;
    public bool firstTime = false;


    public int network;

    bool positionfixed;
    bool done = false;

    /// <summary>
    /// firstTime starts false, so this block runs on load: it hides the stick mesh and makes the
    /// white ball kinematic with no gravity so it can be placed without physics acting on it.
    /// </summary>
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a missing "Network" key counts
        // as offline play, the only mode OnGUI acts in.
        network = PlayerPrefs.GetInt("Network");

        if (!firstTime)
        {
            firstTime = false;
            ballplacement = true;
            startflag = true;
            Application.targetFrameRate = 30;
            GameObject.Find("Stick_pivotcenter/User_stick/stick").renderer.enabled = false;
            whiteball.rigidbody.useGravity = false;
            whiteball.rigidbody.isKinematic = true;
            whiteball.transform.rotation = Quaternion.identity;
        }
    }

    void Update()
    {
        // wait ball in hand to reposition to place
        if (ballplacement)
        {
            // Time to start ball setting or game is restarted.
            if (startflag)
            {
                // The ball is reset to start_Ball_startpos only in offline play; otherwise its
                // current position is kept.
                if (PlayerPrefs.GetInt("Network") == 0)
                {
                    whiteball.transform.position = start_Ball_startpos;
                }

                // Rotating (0, 0, -12) by the 20 degree pitch gives an offset of about (0, 4.1,
                // -11.3), so the camera sits 12 units behind and above the ball, looking down at
                // it.
                maincamera.transform.position = Quaternion.Euler(start_Camera_rotation.x, start_Camera_rotation.y, 0) *
                                          new Vector3(0, 0, -12) + whiteball.transform.position;

                maincamera.transform.eulerAngles = start_Camera_rotation;

                // Clearing startflag means the reset runs once per placement and not every frame.
                startflag = false;
            }

            else if (foulflag)
            {
            }

            
            if (Input.GetMouseButtonDown(0))
            {
            }

            else if (Input.GetMouseButton(0) && ballinhand && !setCameraflag)
            {
            }


            // The camera moves at most 0.5 units per frame toward a point distance units behind
            // the ball at the starting angle.
            if (setCameraflag)
            {
                Vector3 setPoint = Quaternion.Euler(start_Camera_rotation.x, start_Camera_rotation.y, 0) *
                                          new Vector3(0, 0, -distance) + whiteball.transform.position;

                maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position, setPoint, 0.5f);

                // The exact comparison works because Vector3.MoveTowards returns the target itself
                // once it is within the step size.
                if (maincamera.transform.position == setPoint)
                {
                    setCameraflag = false;
                    ballinhand = false;

                    // Ball physics come back only after the camera arrives, so the ball stays
                    // fixed while the view is still moving.
                    whiteball.rigidbody.isKinematic = false;
                    whiteball.rigidbody.useGravity = true;

                    stickpos();
                    ballplacement = false;

                    whiteball.collider.sharedMaterial = ball_Material;

                }
            }
        }

        // Shot phase: it lasts until the balls stop and the camera has settled.
        if (ballhitflag)
        {
            if (!stopped)
            {
                // Check writes the stopped field directly, so the else-if below sees the new value
                // on the next frame.
                Check();

                // More than 20 units from the ball sets the forward flag; 20 or less sets the back
                // flag. Either way afterhit_setdirection then pulls the camera to distance units
                // from the ball.
                if ((maincamera.transform.position - whiteball.transform.position).magnitude > 20)
                {
                    moveCamerafwd = true;
                    moveCameraback = false;
                }

                else if ((maincamera.transform.position - whiteball.transform.position).magnitude <= 20)
                {
                    moveCamerafwd = false;
                    moveCameraback = true;
                }
                else
                {
                    moveCamerafwd = false;
                    moveCameraback = false;
                }
            }

            else if (stopped)
            {
                // The camera keeps easing each frame until afterhit_setdirection clears both
                // flags, and the stick reset below runs on a later frame.
                if (moveCamerafwd || moveCameraback)
                {
                    afterhit_setdirection();
                }

                else
                {
                    ballhitflag = false;
                    stopped = false;

                    // Zeroing y flattens the camera's heading, so the stick sits 0.6 units behind
                    // the ball on the table plane and not along the camera's downward tilt.
                    Vector3 forward = maincamera.transform.TransformDirection(Vector3.forward);
                    forward.y = 0;

                    stick.transform.rotation = Quaternion.Euler(0f, maincamera.transform.eulerAngles.y, 0f);
                    stick.transform.position = new Vector3(whiteball.transform.position.x, whiteball.transform.position.y,
                                                                whiteball.transform.position.z) - 0.6f * forward.normalized;

                    userControl.controlflag = true;
                    userControl.stickShiftdistance = 0;

                    // Keeps the camera pitched at least 5 degrees above the stick. When it is
                    // lower, the camera is moved to 0.6 units behind the ball along the stick's
                    // forward direction.
                    if (maincamera.transform.eulerAngles.x < stick.transform.eulerAngles.x + 5)
                    {
                        maincamera.transform.rotation = Quaternion.Euler(stick.transform.eulerAngles.x + 5, maincamera.transform.eulerAngles.y, 0f);
                        maincamera.transform.position = whiteball.transform.position - 0.6f * stick.transform.forward;

                    }


                }
            }
        }
    }

    /// <summary>
    /// nextView lies on the line from the ball through the camera, exactly distance units from the
    /// ball. For example, with the ball at the origin, the camera at (0, 0, -30) and distance 12,
    /// nextView is (0, 0, -12), and the camera closes in by camFwdspeed each frame.
    /// </summary>
    void afterhit_setdirection()
    {
        Vector3 nextView = whiteball.transform.position - (distance * (whiteball.transform.position - maincamera.transform.position).normalized);
        Vector3 tomoveForward = (whiteball.transform.position - maincamera.transform.position).normalized;

        if (moveCamerafwd)
        {
            // The view direction turns by at most 0.01 per frame toward the ball. The flag clears
            // only when both position and direction match exactly.
            maincamera.transform.forward = Vector3.MoveTowards(maincamera.transform.forward, tomoveForward, 0.01f);
            maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position, nextView, camFwdspeed);

            if (maincamera.transform.position == nextView && maincamera.transform.forward == tomoveForward)
            {
                moveCamerafwd = false;
            }
        }

        else if (moveCameraback)
        {
            maincamera.transform.forward = Vector3.MoveTowards(maincamera.transform.forward, (whiteball.transform.position - maincamera.transform.position).normalized, 0.01f);
            maincamera.transform.position = Vector3.MoveTowards(maincamera.transform.position, nextView, camFwdspeed);

            if (maincamera.transform.position == nextView && maincamera.transform.forward == tomoveForward)
            {
                moveCameraback = false;
            }
        }

    }
   

    /// <summary>
    /// Places the stick 0.6 units behind the ball along the stick's own forward direction, then
    /// enables the UserControl2 on User_stick so the player can aim.
    /// </summary>
    void stickpos()
    {
        stick.transform.position = whiteball.transform.position - 0.6f * stick.transform.forward;
        GameObject.Find("/Stick_pivotcenter/User_stick").GetComponent<UserControl2>().enabled = true;
        stick.active = true;
    }

    bool moveCamera()
    {
        return false;
    }

    /// <summary>
    /// stopped ends up true only if no ball moves faster than 0.1. The first faster ball sets it
    /// false and ends the scan. With an empty array, stopped keeps its previous value.
    /// </summary>
    bool Check()
    {
        foreach (GameObject g in allballs)
        {
            if (g.rigidbody.velocity.magnitude > 0.1)
            {
                stopped = false;
                break;
            }

            else
            {
                stopped = true;
                continue;
            }
        }

        return stopped;
    }

    void BallInHand()
    {
        // change to topcamera
        if (topCamera.camera.enabled == false)
        {
            topCamera.camera.enabled = true;
            maincamera.camera.enabled = false;
        }

        whiteball.rigidbody.isKinematic = true;

        float x_move;
        float y_move;

        // For balance of the speed between EDITOR and Android, set option
        float multiple;

        float Xplus_limit = 5.145918f; float Xminus_limit = -10.98077f; float Zplus_limit = -10.58064f;
        float Zminus_limit = -16.70947f; 

        int check;
        // On phones the drag needs exactly one touch. Elsewhere touchCount must be 0, so a plain
        // mouse drag qualifies.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) { check = 1; }
        else { check = 0; }

        if (Input.GetMouseButton(0) && Input.touchCount == check)
        {
            // If play on Android, do below component
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                x_move = Input.GetTouch(0).deltaPosition.x;
                y_move = Input.GetTouch(0).deltaPosition.y;

                // Touch deltas are in pixels, so they are scaled by 0.06, while the mouse axis is
                // used at scale 1.
                multiple = 0.06f;
            }

            // If play on Editor
            else
            {
                x_move = Input.GetAxis("Mouse X");
                y_move = Input.GetAxis("Mouse Y");

                multiple = 1;
            }

            // Move function for player user
            if (x_move < 0 && y_move < 0)
            {
                whiteball.transform.Translate(-multiple * Mathf.Abs(y_move), 0, multiple * Mathf.Abs(x_move), Space.World);
                
            }
            else if (x_move > 0 && y_move > 0)
            {
                whiteball.transform.Translate(multiple * Mathf.Abs(y_move), 0, -multiple * Mathf.Abs(x_move), Space.World);

            }
            else if (x_move > 0 && y_move < 0)
            {
                whiteball.transform.Translate(-multiple * Mathf.Abs(y_move), 0, -multiple * Mathf.Abs(x_move), Space.World);

            }
            else if (x_move < 0 && y_move > 0)
            {
                whiteball.transform.Translate(multiple * Mathf.Abs(y_move), 0, multiple * Mathf.Abs(x_move), Space.World);

            }
        }

        // set limitation of the region to place ball, if out of place, just make the ball position again
        if (whiteball.transform.position.x <= Xminus_limit)
        {
            whiteball.transform.position = new Vector3(Xminus_limit, whiteball.transform.position.y, whiteball.transform.position.z);
        }
        if (whiteball.transform.position.x >= Xplus_limit)
        {
            whiteball.transform.position = new Vector3(Xplus_limit, whiteball.transform.position.y, whiteball.transform.position.z);
        }
        if (whiteball.transform.position.z <= Zminus_limit)
        {
            whiteball.transform.position = new Vector3(whiteball.transform.position.x, whiteball.transform.position.y, Zminus_limit);
        }
        if (whiteball.transform.position.z >= Zplus_limit)
        {
            whiteball.transform.position = new Vector3(whiteball.transform.position.x, whiteball.transform.position.y, Zplus_limit);
        }
    }

    bool Confirm()
    {
        return positionfixed;
    }

    void OnGUI()
    {
        // Only offline play is handled here.
        if (network == 0)
        {
            // done latches the block, so it fires once while done stays true: it returns to the
            // main camera and starts the camera slide that Update finishes.
            if (ballplacement && !done)
            {
                setCameraflag = true;
                topCamera.camera.enabled = false;
                maincamera.camera.enabled = true;


                whiteball.rigidbody.isKinematic = false;

                done = true;

            }

        }
    }

}
