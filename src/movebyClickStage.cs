/*
 * Moves the player by clicking towers. A left click on a collider tagged "tower" sets a target at
 * that tower's x and z, keeping the player's own height. Update then turns and moves toward the
 * target each frame. Movement only advances while detect is set, which happens while touching a
 * tower or bridge. Touching "ground" puts the player back at the last reached tower.
 */
using UnityEngine;

public class movebyClickStage : MonoBehaviour
{
    private float rotSpeed = 5.0f;
    private float speed = 8.0f;
    private Vector3 targetPosition;
    private Vector3 lookAtTarget;
    private Quaternion playerRot;
    bool moving = false;
    bool detect = false;
    int detect1;
    Animator m_animator;
    Collider objectOnClick;
    private Vector3 latestPosition;
    void Start()
    {
        m_animator = GetComponent<Animator>();
        objectOnClick = null;
        latestPosition = this.transform.position;
    }
    void Update()
    {
        Move();
    }

    void Move()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // A click is only taken while time runs at normal speed, nothing else is moving, and the
        // ray hits something within 1000 units.
        if (Input.GetMouseButtonDown(0) && Time.timeScale == 1 && !moving && Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider.tag == "tower")
            {
                targetPosition = new Vector3(hit.collider.transform.position.x, this.transform.position.y, hit.collider.transform.position.z);
                // Clicking the tower last reached is ignored, since only x and z are compared.
                if(latestPosition.x != targetPosition.x || latestPosition.z != targetPosition.z){
                    lookAtTarget = new Vector3(targetPosition.x - this.transform.position.x,0,targetPosition.z - this.transform.position.z);
                    playerRot = Quaternion.LookRotation(lookAtTarget);
                    moving = true;
                    m_animator.SetBool("moving", true);
                }

            }
        }
        Move2();

    }
    void Move2(){
         if (moving)
            {   
                if(detect){
                    transform.rotation = Quaternion.Slerp(transform.rotation, playerRot, rotSpeed * Time.deltaTime);
                    // MoveTowards lands exactly on the target, so the equality check below ends
                    // the move. At speed 8 and 60 frames per second, each step is about 0.13
                    // units.
                    transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
                }
                if (this.transform.position == targetPosition)
                {
                    moving = false;
                    m_animator.SetBool("moving", false);
                    latestPosition = this.transform.position;
                }
                // Losing contact with any surface cancels the move at once, leaving the player
                // where it stopped.
                if(!detect){
                    moving = false;
                    m_animator.SetBool("moving", false);
                }
            }
    }
    void OnCollisionStay(Collision collision){
        if(collision.gameObject.tag ==  "tower" || collision.gameObject.tag == "bridge"){

            detect = true;
        }
    }
    void OnCollisionEnter(Collision collision){
        if (collision.gameObject.tag ==  "tower" || collision.gameObject.tag == "bridge"){
            detect = true;
        }
        if (collision.gameObject.tag == "ground"){
            // Lifts the player 2 units above the saved position, so it drops back onto the tower
            // rather than into it.
            this.transform.position = new Vector3(latestPosition.x,latestPosition.y + 2.0f,latestPosition.z);
        }
    }
    void OnCollisionExit(Collision collision){
        // Cleared on leaving any collider, not just towers or bridges.
        detect = false;
    }
}
