/*
 * Moves a collectible on the link between node1 and node2 in response to the character's push and
 * pull actions. The character must stand on one end of the link and face along it within
 * angleLimit degrees. Pushing slides the item toward the far node, then launches it once on a
 * ballistic arc onto that node's first child. Pulling drifts it toward the character's attraction
 * point. The item registers with mapManager when created and unregisters when destroyed. Touching
 * the Player adds one to the score and destroys the item, unless item modes are on and the
 * character's current mode differs from the item's.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class item : MonoBehaviour
{
    public Transform node1;
    public Transform node2;
    public Transform currentNode;
    public float nodeRadius;
    public Transform character;
    public Transform collector;
    public general.Mode mode;
    public bool allowItemMode;
    public Material blueMat;
    public Material redMat;
    public general.Mode curItemMode;

    /// <summary>
    /// angleLimit is in degrees; height is the arc's apex above the launch point; gravity must be
    /// negative for the square roots in moveParabola to be real.
    /// </summary>
    public float angleLimit = 30;
    public float height = 2;
    public float gravity = -18;
    public float speed = 5;
    /// <summary>
    /// Ensures the arc launch happens only once; it is never reset.
    /// </summary>
    bool setVelocity = false;
    /// <summary>
    /// Holds the last measured facing angle, serialized so it can be seen in the inspector.
    /// </summary>
    [SerializeField] float angle;

    void Awake()
    {
        // Requires an object named "Game Manager" with a mapManager component when the item is
        // created.
        GameObject.Find("Game Manager").GetComponent<mapManager>().addComponent(transform);
    }

    void OnDestroy()
    {
        // When no Game Manager object is found, for example because it was already destroyed,
        // unregistering is skipped.
        if (GameObject.Find("Game Manager") != null)
            GameObject.Find("Game Manager").GetComponent<mapManager>().deleteComponent(transform);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start reads from character, so character must be assigned before the first frame;
        // generationManager assigns it right after Instantiate.
        nodeRadius = character.GetComponent<general>().nodeRadius;
        allowItemMode = character.GetComponent<general>().allowItemMode;
    }

    // Update is called once per frame
    void Update()
    {
        // The material is reassigned every frame so that the colour follows any change to mode.
        if (allowItemMode)
        {
            if (mode == general.Mode.Red)
            {
                this.GetComponent<Renderer>().material = redMat;
            }
            else
            {
                this.GetComponent<Renderer>().material = blueMat;
            }
        }

        currentNode = character.GetComponent<general>().currentNode;

        if (character != null)
        {
            collector = character.Find("actionPosition").Find("attraction");
        }

        if (character.GetComponent<push>().isPushing)
        {
            if (!allowItemMode || (allowItemMode && character.GetComponent<general>().curItemMode == mode))
            {
                if (currentNode != null)
                {
                    // 100 exceeds the default 30-degree limit, so nothing moves when the character
                    // is on neither end of the link.
                    float angle = 100;
                    if (currentNode == node1)
                    {
                        Vector3 diff = node2.position - currentNode.position;
                        Vector3 heading = diff.normalized;
                        // Angle between the character's facing and the link direction, from 0 to
                        // 180 degrees. The dot product is clamped so that float rounding can't
                        // push Acos outside its domain. For example, facing 20 degrees off the
                        // link triggers a push, while 45 degrees does not.
                        angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(character.forward, heading), -1f, 1f)) * 180 / Mathf.PI;
                    }
                    if (currentNode == node2)
                    {
                        Vector3 diff = node1.position - currentNode.position;
                        Vector3 heading = diff.normalized;
                        angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(character.forward, heading), -1f, 1f)) * 180 / Mathf.PI;
                    }

                    this.angle = angle;
                    if (angle < angleLimit)
                    {
                        if (currentNode == node1)
                        {
                            pushItem(node2);

                            if (character.GetComponent<push>().item1 != null)
                            {
                                character.GetComponent<push>().item1 = this.gameObject;
                            }
                        }
                        if (currentNode == node2)
                        {
                            pushItem(node1);

                            if (character.GetComponent<push>().item2 != null)
                            {
                                character.GetComponent<push>().item2 = this.gameObject;
                            }
                        }
                    }
                }
            }
        }

        if (character.GetComponent<pull>().isPulling)
        {
            if (!allowItemMode || (allowItemMode && character.GetComponent<general>().curItemMode == mode))
            {
                if (currentNode != null)
                {
                    float angle = 100;
                    if (currentNode == node1)
                    {
                        Vector3 diff = node2.position - currentNode.position;
                        Vector3 heading = diff.normalized;
                        angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(character.forward, heading), -1f, 1f)) * 180 / Mathf.PI;
                    }
                    if (currentNode == node2)
                    {
                        Vector3 diff = node1.position - currentNode.position;
                        Vector3 heading = diff.normalized;
                        angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(character.forward, heading), -1f, 1f)) * 180 / Mathf.PI;
                    }
                    this.angle = angle;
                    if (angle < angleLimit)
                    {
                        // A pull works from either end; the item then moves toward the collector,
                        // not along the link.
                        if (currentNode == node1 || currentNode == node2)
                        {
                            pullItem();
                        }
                    }
                }
            }
        }
    }

    public void setNode(Transform node1, Transform node2)
    {
        this.node1 = node1;
        this.node2 = node2;
    }

    public void pushItem(Transform targetNode)
    {
        // Only the horizontal (x, z) distance to the target is measured, so height differences do
        // not delay the launch.
        float distance = Mathf.Sqrt(Mathf.Pow(targetNode.position.x - this.transform.position.x, 2) + Mathf.Pow(targetNode.position.z - this.transform.position.z, 2));

        // The direction runs from the character's node to the target, not from the item. The slide
        // therefore stays parallel to the link at speed units per second.
        Vector3 diff = targetNode.position - currentNode.position;
        Vector3 heading = diff.normalized;

        if (distance > nodeRadius)
        {
            this.transform.position += speed * Time.deltaTime * heading;
        }
        else
        {
            if (!setVelocity)
            {
                moveParabola(targetNode.GetChild(0).position);
                setVelocity = true;
            }
        }
    }

    /// <summary>
    /// Drifts at half the push speed straight toward the collector, which Update looks up under the
    /// character each frame.
    /// </summary>
    public void pullItem()
    {
        Vector3 diff = collector.position - this.transform.position;
        Vector3 heading = diff.normalized;

        this.transform.position += speed / 2 * Time.deltaTime * heading;
    }

    void moveParabola(Vector3 target)
    {
        // This sets the scene-wide Physics.gravity, so every rigidbody using gravity is affected,
        // not only this item.
        Physics.gravity = Vector3.up * gravity;
        Rigidbody body = GetComponent<Rigidbody>();
        body.useGravity = true;
        body.isKinematic = false;

        float displacementY = target.y - transform.position.y;
        Vector3 displacementXZ = new Vector3(target.x - transform.position.x, 0, target.z - transform.position.z);

        // The rise speed sqrt(-2gh) peaks exactly at height h. The flight time is the rise time
        // sqrt(-2h/g) plus the fall time sqrt(2(dy-h)/g), and the horizontal speed is the XZ
        // displacement divided by that total. With g=-18, h=2 and a level target 3 away, vy is
        // about 8.49, each half takes about 0.47 s, and vxz is about 3.18. A target more than h
        // above the item gives NaN.
        Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * height);
        Vector3 velocityXZ = displacementXZ / (Mathf.Sqrt(-2 * height / gravity) + Mathf.Sqrt(2 * (displacementY - height) / gravity));

        body.velocity = velocityY + velocityXZ;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The check uses the character's mode settings rather than the item's own copy of
            // allowItemMode.
            if (character.GetComponent<general>().allowItemMode && character.GetComponent<general>().curItemMode != mode)
            {
                return;
            }

            other.GetComponent<general>().updateScore(1);
            Destroy(this.gameObject);
        }
    }
}
