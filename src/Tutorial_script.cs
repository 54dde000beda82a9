/*
 * Shows one tutorial panel at a time, picked by a world or endless selection and a 2D or 3D mode.
 * The handlers wired in Start only set private flags. Update reads those flags every frame and
 * sets the active state of all fourteen panels: it hides every pair but the selected one and shows
 * that pair's 2D or 3D panel. Each handler clears the flags it competes with, so one selection
 * flag and one mode flag stay true at any time. Before any click the screen shows world 1 in 2D.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_script : MonoBehaviour
{
    public Button button3D, button2D;

    public Button buttonWorld1;
    public Button buttonWorld2;
    public Button buttonWorld3;
    public Button buttonWorld4;
    public Button buttonWorld5;
    public Button buttonWorld6;
    public Button buttonEndless;

    public GameObject panel2dWorld1;
    public GameObject panel2dWorld2;
    public GameObject panel2dWorld3;
    public GameObject panel2dWorld4;
    public GameObject panel2dWorld5;
    public GameObject panel2dWorld6;

    public GameObject panel3dWorld1;
    public GameObject panel3dWorld2;
    public GameObject panel3dWorld3;
    public GameObject panel3dWorld4;
    public GameObject panel3dWorld5;
    public GameObject panel3dWorld6;

    public GameObject panel2dEndless;
    public GameObject panel3dEndless;

    /// <summary>
    /// The two mode handlers keep these opposite, and mode2d starts true, so Update always finds
    /// exactly one of them set.
    /// </summary>
    private bool mode2d = true;
    private bool mode3d;

    /// <summary>
    /// Seven selection flags, of which world1 starts true, so the first frame already shows a panel
    /// before any button is pressed.
    /// </summary>
    private bool world1 = true;
    private bool world2;
    private bool world3;
    private bool world4;
    private bool world5;
    private bool world6;

    private bool endless;


    /// <summary>
    /// Only the mode changes and the selection is kept: with world 5 selected, pressing 3D swaps
    /// panel2dWorld5 for panel3dWorld5 on the next frame.
    /// </summary>
    public void button2DOnClick()
    {
        mode2d = true;
        mode3d = false;
    }
    public void button3DOnClick()
    {
        mode2d = false;
        mode3d = true;
    }

    /// <summary>
    /// Each world handler sets its own flag and clears the other six. The panels change on the next
    /// Update, not here.
    /// </summary>
    public void buttonWorld1OnClick()
    {
        world1 = true;
        world2 = false;
        world3 = false;
        world4 = false;
        world5 = false;
        world6 = false;
        endless = false;
    }
    /// <summary>
    /// Same pattern for world 2; clearing world1 matters most, since Update tests world1 first and
    /// would otherwise keep showing it.
    /// </summary>
    public void buttonWorld2OnClick()
    {
        world1 = false;
        world2 = true;
        world3 = false;
        world4 = false;
        world5 = false;
        world6 = false;
        endless = false;
    }
    /// <summary>
    /// Same pattern for world 3; any earlier flag left true would win in Update's branch order.
    /// </summary>
    public void buttonWorld3OnClick()
    {
        world1 = false;
        world2 = false;
        world3 = true;
        world4 = false;
        world5 = false;
        world6 = false;
        endless = false;
    }
    /// <summary>
    /// Same pattern for world 4.
    /// </summary>
    public void buttonWorld4OnClick()
    {
        world1 = false;
        world2 = false;
        world3 = false;
        world4 = true;
        world5 = false;
        world6 = false;
        endless = false;
    }
    /// <summary>
    /// Same pattern for world 5.
    /// </summary>
    public void buttonWorld5OnClick()
    {
        world1 = false;
        world2 = false;
        world3 = false;
        world4 = false;
        world5 = true;
        world6 = false;
        endless = false;
    }
    /// <summary>
    /// Same pattern for world 6.
    /// </summary>
    public void buttonWorld6OnClick()
    {
        world1 = false;
        world2 = false;
        world3 = false;
        world4 = false;
        world5 = false;
        world6 = true;
        endless = false;
    }
    /// <summary>
    /// Clears all six world flags, the only way Update can reach its final endless branch.
    /// </summary>
    public void buttonEndlessOnClick()
    {
        world1 = false;
        world2 = false;
        world3 = false;
        world4 = false;
        world5 = false;
        world6 = false;
        endless = true;
    }




    /// <summary>
    /// Nine listeners, each only changing flags; panel visibility is left entirely to Update.
    /// </summary>
    void Start()
    {
        button2D.onClick.AddListener(button2DOnClick);
        button3D.onClick.AddListener(button3DOnClick);

        buttonWorld1.onClick.AddListener(buttonWorld1OnClick);
        buttonWorld2.onClick.AddListener(buttonWorld2OnClick);
        buttonWorld3.onClick.AddListener(buttonWorld3OnClick);
        buttonWorld4.onClick.AddListener(buttonWorld4OnClick);
        buttonWorld5.onClick.AddListener(buttonWorld5OnClick);
        buttonWorld6.onClick.AddListener(buttonWorld6OnClick);
        buttonEndless.onClick.AddListener(buttonEndlessOnClick);
    }

    /// <summary>
    /// Branches are tested from world1 to endless and the first true flag wins. Since one flag is
    /// kept true, exactly one branch runs. Each branch sets all fourteen panels every frame, so a
    /// panel activated from elsewhere is switched back on the next frame.
    /// </summary>
    void Update()
    {
        if (world1)
        {
            //world 2 ~ endless
            panel2dWorld2.SetActive(false);
            panel2dWorld3.SetActive(false);
            panel2dWorld4.SetActive(false);
            panel2dWorld5.SetActive(false);
            panel2dWorld6.SetActive(false);
            panel3dWorld2.SetActive(false);
            panel3dWorld3.SetActive(false);
            panel3dWorld4.SetActive(false);
            panel3dWorld5.SetActive(false);
            panel3dWorld6.SetActive(false);
            panel2dEndless.SetActive(false);
            panel3dEndless.SetActive(false);


            // The mode decides which panel of the pair is shown: world1 with mode3d true leaves
            // panel2dWorld1 off and panel3dWorld1 on.
            if (mode2d)
            {
                panel2dWorld1.SetActive(true);
                panel3dWorld1.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dWorld1.SetActive(false);
                panel3dWorld1.SetActive(true);
            }
        }
        else if (world2)
        {
            //world 1
            panel2dWorld1.SetActive(false);
            //world 3 ~ endless
            panel2dWorld3.SetActive(false);
            panel2dWorld4.SetActive(false);
            panel2dWorld5.SetActive(false);
            panel2dWorld6.SetActive(false);
            panel3dWorld1.SetActive(false);
            panel3dWorld3.SetActive(false);
            panel3dWorld4.SetActive(false);
            panel3dWorld5.SetActive(false);
            panel3dWorld6.SetActive(false);
            panel2dEndless.SetActive(false);
            panel3dEndless.SetActive(false);

            // The same mode choice, applied to world 2's pair after the other twelve panels are
            // hidden.
            if (mode2d)
            {
                panel2dWorld2.SetActive(true);
                panel3dWorld2.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dWorld2.SetActive(false);
                panel3dWorld2.SetActive(true);
            }

        }
        else if (world3)
        {
            //world 1,2
            panel2dWorld1.SetActive(false);
            panel2dWorld2.SetActive(false);
            //world 4 ~ endless
            panel2dWorld4.SetActive(false);
            panel2dWorld5.SetActive(false);
            panel2dWorld6.SetActive(false);
            panel3dWorld1.SetActive(false);
            panel3dWorld2.SetActive(false);
            panel3dWorld4.SetActive(false);
            panel3dWorld5.SetActive(false);
            panel3dWorld6.SetActive(false);
            panel2dEndless.SetActive(false);
            panel3dEndless.SetActive(false);

            // The same mode choice, applied to world 3's pair.
            if (mode2d)
            {
                panel2dWorld3.SetActive(true);
                panel3dWorld3.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dWorld3.SetActive(false);
                panel3dWorld3.SetActive(true);
            }
        }
        else if (world4)
        {
            //world 1, 2, 3
            panel2dWorld1.SetActive(false);
            // The order of these calls does not matter; only the final state of each panel counts
            // within the frame.
            panel2dWorld3.SetActive(false);
            panel2dWorld2.SetActive(false);
            //world 5 ~ endless
            panel2dWorld5.SetActive(false);
            panel2dWorld6.SetActive(false);
            panel3dWorld1.SetActive(false);
            panel3dWorld3.SetActive(false);
            panel3dWorld2.SetActive(false);
            panel3dWorld5.SetActive(false);
            panel3dWorld6.SetActive(false);
            panel2dEndless.SetActive(false);
            panel3dEndless.SetActive(false);

            // The same mode choice, applied to world 4's pair.
            if (mode2d)
            {
                panel2dWorld4.SetActive(true);
                panel3dWorld4.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dWorld4.SetActive(false);
                panel3dWorld4.SetActive(true);
            }

        }
        else if (world5)
        {
            //world 1, 2, 3, 4
            panel2dWorld1.SetActive(false);
            panel2dWorld3.SetActive(false);
            panel2dWorld4.SetActive(false);
            panel2dWorld2.SetActive(false);
            //world 6 ~ endless
            panel2dWorld6.SetActive(false);
            panel3dWorld1.SetActive(false);
            panel3dWorld3.SetActive(false);
            panel3dWorld4.SetActive(false);
            panel3dWorld2.SetActive(false);
            panel3dWorld6.SetActive(false);
            panel2dEndless.SetActive(false);
            panel3dEndless.SetActive(false);

            // The same mode choice, applied to world 5's pair.
            if (mode2d)
            {
                panel2dWorld5.SetActive(true);
                panel3dWorld5.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dWorld5.SetActive(false);
                panel3dWorld5.SetActive(true);
            }

        }
        else if (world6)
        {
            //world 1 ~ 5
            panel2dWorld1.SetActive(false);
            panel2dWorld3.SetActive(false);
            panel2dWorld4.SetActive(false);
            panel2dWorld5.SetActive(false);
            panel2dWorld2.SetActive(false);
            panel3dWorld1.SetActive(false);
            panel3dWorld3.SetActive(false);
            panel3dWorld4.SetActive(false);
            panel3dWorld5.SetActive(false);
            panel3dWorld2.SetActive(false);
            //endless
            panel2dEndless.SetActive(false);
            panel3dEndless.SetActive(false);

            // The same mode choice, applied to world 6's pair.
            if (mode2d)
            {
                panel2dWorld6.SetActive(true);
                panel3dWorld6.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dWorld6.SetActive(false);
                panel3dWorld6.SetActive(true);
            }

        }
        else if (endless)
        {
            // Endless hides all twelve world panels, then shows one of its own two.
            panel2dWorld1.SetActive(false);
            panel2dWorld2.SetActive(false);
            panel2dWorld3.SetActive(false);
            panel2dWorld4.SetActive(false);
            panel2dWorld5.SetActive(false);
            panel2dWorld6.SetActive(false);
            panel3dWorld1.SetActive(false);
            panel3dWorld2.SetActive(false);
            panel3dWorld3.SetActive(false);
            panel3dWorld4.SetActive(false);
            panel3dWorld5.SetActive(false);
            panel3dWorld6.SetActive(false);

            // With mode2d true the 2D endless panel is shown and the 3D one hidden, and the
            // reverse with mode3d.
            if (mode2d)
            {
                panel2dEndless.SetActive(true);
                panel3dEndless.SetActive(false);
            }
            else if (mode3d)
            {
                panel2dEndless.SetActive(false);
                panel3dEndless.SetActive(true);
            }
        }
    }
}
