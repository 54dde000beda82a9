/*
 * Drives the player's walking on a CharacterController and lets test keys switch item and bridge
 * modes on the general component. Each physics step checks ground contact with a sphere at
 * groundchk and moves along the local right/forward axes from input. It then sets the walk
 * animation on the "character" child and eases that model toward the move direction. Accumulated
 * gravity is applied in a second Move call. teleport drops the player above general's current
 * node.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{   
    // Adjustable variables
    public float speed = 12f;
    public float gravity = -9.81f;
    public float jumpHeight = 5f;
    public float groundDist = 0.4f;
    public float teleportThreshold = 70f;
    float rotateSpeed = 0.2f;

    public CharacterController controller;
    public Vector3 velocity;

    // Variables that need reference
    public Transform groundchk;
    public LayerMask groundMask;
    public bool isGrounded;
    public GameObject sliderBar;
    public Canvas canvas;

    [SerializeField] Transform model;
    void Start()
    {
        model = this.transform.Find("character");
    }

    // Update is called once per frame
    void Update()
    {
    // The mode only changes when general's allow flag for it is set; the R branch below works the
    // same way for bridge mode.
    if (Input.GetKeyDown(KeyCode.Q))  //For testing item mode
    {
      if (this.transform.GetComponent<general>().allowItemMode)
      {
        this.transform.GetComponent<general>().changeItemMode();
      }
    }

    if (Input.GetKeyDown(KeyCode.R))  //For testing bridge mode
    {
      if (this.transform.GetComponent<general>().allowBridgeMode)
      {
        this.transform.GetComponent<general>().changeBridgeMode();
      }
    }
    }


    void FixedUpdate()
    {
      isGrounded = Physics.CheckSphere(groundchk.position, groundDist, groundMask);

      if (isGrounded && velocity.y < 0) {
        // Holding a small negative value while grounded keeps the controller pressed to the ground
        // instead of letting the fall speed keep growing.
        velocity.y = -2f;
      }

      float x = Input.GetAxis("Horizontal");
      float z = Input.GetAxis("Vertical");

      Vector3 move = transform.right * x + transform.forward * z;

      // Sync the transforms as there is a bug in Unity where previously set transforms are not applied during the same frame
      Physics.SyncTransforms();

      // Update character animation
      if (move.magnitude > 0)
      {
        Transform character = transform.Find("character");

        if (character)
        {
          character.GetComponent<Animator>().SetBool("isWalking", true);
        }
      } else {
        Transform character = transform.Find("character");

        if (character)
        {
          character.GetComponent<Animator>().SetBool("isWalking", false);
        }
      }

      updateModelDirection(move);

      controller.Move(move * speed * Time.deltaTime);
      // Gravity is doubled here, so the default -9.81 adds -19.62 to fall speed per second.
      velocity.y += gravity * 2f * Time.deltaTime;
      controller.Move(velocity * Time.deltaTime);
    }

    public void teleport() {
      Transform node = this.GetComponent<general>().currentNode;
      // Places the player 36 units above the node, so general.currentNode must be set before this
      // is called.
      this.transform.position =  node.position + new Vector3(0,36,0);

    }

    public void updateModelDirection(Vector3 moveDir) {
      if (model) {
        if (moveDir.magnitude == 0) {
          // Each call covers 20% of the remaining angle. When idle the model eases back to the
          // body's forward; otherwise it turns toward the move direction.
          model.localRotation = Quaternion.Slerp(model.localRotation, Quaternion.Euler(0, 0, 0), rotateSpeed);
        }
        else {
          model.forward = Vector3.Slerp(model.forward, moveDir.normalized, rotateSpeed);
        }
      }
    }
}
