/*
 * Runs tower interaction for the randomly generated stages. While the player touches a tower, a
 * right-click on a star that links this tower moves it: push sends it to the star's other tower,
 * pull brings it onto this tower. A static mode shared by all towers picks push or pull, and G
 * switches it. Static counters cap each action; when a cap is hit, an IMGUI warning pauses time
 * until OK is pressed. Every contact step also checks, on the Goal tower, whether all stars are
 * collected and then moves to the result scene.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TowerScript_RandGen : MonoBehaviour
{

    private Ray ray;
    private RaycastHit hit;
    private GameObject player;
    /// <summary>
    /// While either flag is set, OnGUI draws its warning window. Push or Pull sets Time.timeScale
    /// to 0 along with it, and OK clears the flag and sets the time scale back to 1.
    /// </summary>
    private bool showPopUp2, showPopUp3;

    public string stageName;

    /// <summary>
    /// Static, so all towers share one mode. Every tower's Start sets it back to push.
    /// </summary>
    public static string mode;

    /// <summary>
    /// Only true while the Player object is in contact, so Push and Pull do nothing from a
    /// distance.
    /// </summary>
    private bool playerEnter;

    public GameObject completeUI;


    void OnGUI()
    {
        if (showPopUp2)
        {
            // Both windows use window id 0 and the same centred 300 by 250 rectangle.
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI2, "Warning");
        }
        if (showPopUp3)
        {
            GUI.Window(0, new Rect(Screen.width / 2 - 150, Screen.height / 2 - 75, 300, 250), ShowGUI3, "Warning");
        }
    }

    void ShowGUI2(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of using push.\n Try to clear the stage without using push.");

        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp2 = false;
            Time.timeScale = 1f;
        }
    }
    void ShowGUI3(int windowID)
    {
        GUI.Label(new Rect(35, 40, 240, 70), "You have reached the limit of using pull.\n Try to clear the stage without using pull.");

        if (GUI.Button(new Rect(120, 150, 75, 30), "OK"))
        {
            showPopUp3 = false;
            Time.timeScale = 1f;
        }
    }
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        mode = "push";
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G) && playerEnter)
        {
            if (mode == "push")
            {
                mode = "pull";
                Debug.Log(mode);
            }
            else if (mode == "pull")
            {
                mode = "push";
                Debug.Log(mode);
            }
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == player)
        {
            playerEnter = true;
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject == player)
        {
            playerEnter = false;
        }
    }

    /// <summary>
    /// Runs on every physics step for any object in contact. The other object is not checked here;
    /// the playerEnter test inside Push and Pull does that gating.
    /// </summary>
    public void OnCollisionStay(Collision other)
    {
        if (mode == "push")
        {
            // A move is not attempted while the player is walking.
            if (!moveByClick.getMoving())
            {
                Push(this.name);
            }
        }
        else if (mode == "pull")
        {
            if (!moveByClick.getMoving())
            {
                Pull(this.name);
            }
        }

        // A zero delay runs the clear check later in the same frame, not inline.
        Invoke("gameClear", 0f);

    }

    /// <summary>
    /// Only the Goal-tagged tower can finish the stage. It shows completeUI and waits 2 seconds
    /// before loading the results.
    /// </summary>
    public void gameClear()
    {
        // star의 갯수가 몇개인지 확인하고 target이 가진 별의 갯수를 StarCollect에서 받아옴
        bool allStarCollected = GameObject.Find("Player").GetComponent<StarCollect2>().AllStarCollect();
        if (this.gameObject.tag == "Goal")
        {           
            if (allStarCollected)
            {
                completeUI.SetActive(true);
                Invoke("ResultScene", 2f);                
            }
        }
    }

    public void ResultScene()
    {
        SceneManager.LoadScene("Result_RandGen");
    }


    public static string getMode()
    {
        return mode;
    }
    /// <summary>
    /// The right button must be held, the ray must hit a star, the player must touch this tower,
    /// and the star must name this tower as one of its two ends.
    /// </summary>
    public void Push(string tower)
    {
        // Camera.main.ScreenPointToRay(Input.mousePosition) => 마우스 좌표와 화면중앙에서 가상으로 근거리클리핑 평면과 충돌지점까지 선을 그어서 충돌 영역에 대한 광선(Ray)을 반환함
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);


        // Physics.Raycast(ray, out hit)(ray, out hit) => ray가 지나가다가 충돌한 광선이 충돌이 발생할 경우 hit에 충돌된 오브젝트의 정보를 전달함.
        // Input.GetMouseButton(0), (1), (2) => 이 메소드는 마우스 왼쪽/오른쪽/휠(0,1,2) 버튼이 눌려진 상태를 유지할 동안 true를 한다.

        if (Physics.Raycast(ray, out hit) && (Input.GetMouseButton(1)) && hit.collider.gameObject.tag == "star" && playerEnter)
        {
            if (hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == this.gameObject.name || hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == this.gameObject.name)
            {
                // A push needs the counter to allow it and the star must not have been pushed
                // already.
                if (NumberOfPush.pushCompare() && !(hit.collider.gameObject.GetComponent<StarName2>().getPush()))
                {
                    StarName2 star = hit.collider.GetComponent<StarName2>();
                    // Push receives this.name, and the outer check already matched one end, so
                    // tower becomes the opposite end. For example, a star linking A and B, pushed
                    // from A, goes to B.
                    if (tower == star.gettowername1())
                    {
                        tower = star.gettowername2();
                    }
                    else if (tower == star.gettowername2())
                    {
                        tower = star.gettowername1();
                    }
                    else
                    {
                        tower = null;
                    }

                    // The star moves only if it is not already over this tower in x and z. Height
                    // is kept and x and z are set to the target's: a star at (3, y, 5) with B at
                    // (7, _, 1) gets (4, 0, -4) added and ends at (7, y, 1).
                    if (this.transform.position.x != hit.collider.transform.position.x || this.transform.position.z != hit.collider.transform.position.z)
                    {
                        hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                        // Marking the star stops it from being pushed again, and the push counter
                        // is increased.
                        hit.collider.gameObject.GetComponent<StarName2>().pushed();
                        NumberOfPush.updateNumber();
                    }
                }
                else if (!NumberOfPush.pushCompare() && !(hit.collider.gameObject.GetComponent<StarName2>().getPush()))
                {
                    showPopUp2 = true;
                    Time.timeScale = 0f;
                }
            }
        }
    }

    public void Pull(string tower)
    {
        // Camera.main.ScreenPointToRay(Input.mousePosition) => 마우스 좌표와 화면중앙에서 가상으로 근거리클리핑 평면과 충돌지점까지 선을 그어서 충돌 영역에 대한 광선(Ray)을 반환함
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);


        // Physics.Raycast(ray, out hit)(ray, out hit) => ray가 지나가다가 충돌한 광선이 충돌이 발생할 경우 hit에 충돌된 오브젝트의 정보를 전달함.
        // Input.GetMouseButton(0), (1), (2) => 이 메소드는 마우스 왼쪽/오른쪽/휠(0,1,2) 버튼이 눌려진 상태를 유지할 동안 true를 한다.

        if (Physics.Raycast(ray, out hit) && (Input.GetMouseButton(1)) && hit.collider.gameObject.tag == "star" && playerEnter)
        {
            if (hit.collider.gameObject.GetComponent<StarName2>().gettowername1() == this.gameObject.name || hit.collider.gameObject.GetComponent<StarName2>().gettowername2() == this.gameObject.name)
            {
                if (NumberOfPull.pullCompare() && !(hit.collider.gameObject.GetComponent<StarName2>().getPush()))
                {
                    StarName2 star = hit.collider.GetComponent<StarName2>();
                    // Both branches leave tower as this tower's own name, so a pull draws the star
                    // onto the tower the player stands at.
                    if (tower == star.gettowername1())
                    {
                        tower = star.gettowername1();
                    }
                    else if (tower == star.gettowername2())
                    {
                        tower = star.gettowername2();
                    }
                    else
                    {
                        tower = null;
                    }

                    if ((GameObject.Find(this.name).transform.position.x != hit.collider.transform.position.x || GameObject.Find(this.name).transform.position.z != hit.collider.transform.position.z))
                    {
                        hit.collider.transform.position = hit.collider.transform.position + new Vector3(GameObject.Find(tower).transform.position.x - hit.collider.transform.position.x, 0, GameObject.Find(tower).transform.position.z - hit.collider.transform.position.z);
                        // Only the pull counter is increased; the star's pushed state is left
                        // unchanged.
                        NumberOfPull.updateNumber();                        
                    }
                }
                else if (!NumberOfPull.pullCompare())
                {
                    showPopUp3 = true;
                    Time.timeScale = 0f;
                }
            }
        }
    }
}
