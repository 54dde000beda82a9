/*
 * Moves the player between towers by left click and lets it switch bridges between solid and
 * passable within a build limit. Collision callbacks keep detect true while the player touches a
 * tower, bridge or goal, and only then can it walk or toggle bridges. Each Update mirrors the
 * moving flag for tower scripts, handles a click, then advances any walk. Touching the ground puts
 * the player back above the last tower reached.
 */
using UnityEngine;


public class moveByClick : MonoBehaviour {

    float rotSpeed = 5.0f;
    float speed = 8.0f;

    private Vector3 targetPosition;
    private Vector3 lookAtTarget;
    private Quaternion playerRot;
    private bool moving = false;
    private bool detect = false;
    /// <summary>
    /// Copied from moving at the start of each Update and read through getMoving, so other scripts
    /// see the flag as it was before this frame's click.
    /// </summary>
    public static bool tempVarForMoving = false;
    private Animator m_animator;
    private Collider objectOnClick;
    /// <summary>
    /// Position of the last tower reached. It is used to skip clicks on the current tower and as
    /// the respawn point after a fall.
    /// </summary>
    private Vector3 latestPosition;

    private bool showPopUp = false;  // variable to check is true or not
    void OnGUI()  // function for displaying user message
    {  // Check is variable true
        if (showPopUp)
        {   // Display Window
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI, "Warning");
        }
    }

    void ShowGUI(int windowID)
    {
        // Set Label
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of building bridge.\n Try to clear the stage without building more bridge.");
        //Set OK button
        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {   // set variable false. to close the component.
            showPopUp = false;
            Time.timeScale = 1;
        }
    }



    void Start()
    {
        m_animator = GetComponent<Animator>();
        objectOnClick = null;
        latestPosition = transform.position;

    }
	
	void Update () {

        tempVarForMoving = moving;
        Move();
	}

    private void Move()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The time scale must be exactly 1, so clicks are ignored while any menu or popup has
        // paused time.
        if (Input.GetMouseButtonDown(0) && Time.timeScale==1.0f)
        {
            if ((!moving) && (Physics.Raycast(ray, out hit, 1000)))
            {
                if ((hit.collider.tag == "tower")||(hit.collider.tag=="Goal"))
                {
                    targetPosition = new Vector3(hit.collider.transform.position.x, transform.position.y, hit.collider.transform.position.z);

                    // latestPosition holds the current tower's x and z, so clicking that same
                    // tower starts no walk.
                    if ((latestPosition.x != targetPosition.x) || (latestPosition.z != targetPosition.z))
                    {
                        lookAtTarget = new Vector3(targetPosition.x - transform.position.x, 0, targetPosition.z - transform.position.z);
                        playerRot = Quaternion.LookRotation(lookAtTarget);


                        moving = true;
                        m_animator.SetBool("moving", true);
                    }

                }
                else if ((hit.collider.tag == "bridge") && detect)
                {
                    objectOnClick = hit.collider;

                    // A trigger bridge lets colliders pass through. Clicking it makes it solid and
                    // opaque when bridgeCompare allows; otherwise the warning opens and time
                    // stops.
                    if (hit.collider.isTrigger == true)
                    {
                        if (NumberOfBridgeBuilt.bridgeCompare())
                        {
                            //Make object solid
                            Color color = objectOnClick.GetComponent<MeshRenderer>().material.color;
                            Color newColor = new Color(color.r, color.g, color.b, 1);
                            objectOnClick.GetComponent<MeshRenderer>().material.SetColor("_Color", newColor);


                            objectOnClick.isTrigger = false;
                            NumberOfBridgeBuilt.updateNumber();
                        }
                        else
                        {
                            showPopUp = true;
                            Time.timeScale = 0.0f;

                        }

                    }
                    else if (hit.collider.isTrigger == false)
                    {   //Make object transparent
                        Color color = objectOnClick.GetComponent<MeshRenderer>().material.color;
                        Color newColor = new Color(color.r, color.g, color.b, 0.5f);
                        objectOnClick.GetComponent<MeshRenderer>().material.SetColor("_Color", newColor);


                        // Turning a solid bridge back into a half-transparent trigger lowers the
                        // count, with no limit check.
                        objectOnClick.isTrigger = true;
                        NumberOfBridgeBuilt.updateNumberReverse();
                    }
                }
            }



        }
        Move2();
       }

    private void Move2()
    {
        if (moving)
        {
            if (detect)
            {
                // Slerp turns rotSpeed × deltaTime of the remaining angle each frame, about 0.08
                // at 60 fps. MoveTowards covers at most 8 × deltaTime, about 0.13 units per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, playerRot, rotSpeed * Time.deltaTime);
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
            }

            // MoveTowards lands exactly on the target, so exact equality ends the walk and records
            // the arrival point.
            if (transform.position == targetPosition)
            {
                moving = false;
                m_animator.SetBool("moving", false);
                latestPosition = transform.position;

            }
            
            // Losing contact stops the walk wherever the player is, without updating
            // latestPosition.
            if (detect == false)
            {
                moving = false;
                m_animator.SetBool("moving", false);
            }

        }

        
    }
    
    void OnCollisionStay(Collision collision)
    {
        if(collision.gameObject.tag=="tower" || collision.gameObject.tag=="bridge" || collision.collider.tag=="Goal")
        {

            detect = true;

        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "tower" || collision.gameObject.tag == "bridge" || collision.collider.tag == "Goal")
        {

            detect = true;

            if (collision.gameObject.tag == "tower" || collision.collider.tag=="Goal")
            {
                // Stores the tower's own position, including its height, which the ground respawn
                // then raises by 2.
                latestPosition = collision.gameObject.transform.position;

            }
        }

        if (collision.gameObject.tag =="ground")
        {
            // For example, after landing last on a tower at (5, 0, 2), touching the ground moves
            // the player to (5, 2, 2).
            transform.position = new Vector3(latestPosition.x, latestPosition.y+2, latestPosition.z);

        }
    }

    void OnCollisionExit(Collision collision)
    {

        
        // Any exit clears detect even if another tower or bridge is still touching.
        // OnCollisionStay sets it again on the next physics step.
        detect = false;
    }

    public static bool getMoving()
    {
        return tempVarForMoving;

    }



}
