/*
 * Runs a three-page help view. Start leaves only help_1 visible, and Update handles presses and
 * releases from a touch or the mouse. A press raycasts from the UI camera to catch the
 * "exit"-tagged collider or ShiBaoSprite. A release compares horizontal positions to turn the
 * page. count holds the current page, clamped to 0 through 2.
 */
using UnityEngine;

public class HelpPageController : MonoBehaviour
{
    public GameObject help_1;
    public GameObject help_2;
    public GameObject help_3;
    public GameObject Animal_Help;
    GameObject[] help;

    float startPosition;
    float endPosition;
    int count;
	void Start () {
        // The array order gives each page its index. The loop starts at 1, so page 0 keeps the
        // visibility set in the scene.
        help = new GameObject[3]{help_1,help_2,help_3};
        for (int i = 1; i < help.Length; i++)
        {
            Debug.Log(help.Length);
            help[i].SetActive(false);
            Debug.Log("IIII");
        }
	}
	
	void Update () {
        if (Input.touchCount > 0 || Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyUp(KeyCode.Mouse0))
        {
            // When a touch exists, the first touch's phase decides; otherwise a mouse-button press
            // does.
            if (Input.touchCount > 0 ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetKeyDown(KeyCode.Mouse0))
            {
                startPosition = Input.mousePosition.x;
                Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    Debug.Log(";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;");
                    Debug.Log(hit.collider.name);
                    if (hit.collider.tag == "exit")
                    {
                        Debug.Log("GUANBIHELP");
                        ToolsScript.BackType = 1;
                        // Hides the whole Animal_Help object, not just the current page.
                        Animal_Help.SetActive(false);
                    }

                    if (hit.collider.name == "ShiBaoSprite")
                    {
                        GameUIManager._Me.OpenShiBao();
                    }
                }
            }

            if (Input.touchCount > 0 ? Input.GetTouch(0).phase == TouchPhase.Ended : Input.GetKeyUp(KeyCode.Mouse0))
            {
                Debug.Log("STATRPOS" + startPosition);
                Debug.Log("ENDPOSI" + endPosition);
                endPosition = Input.mousePosition.x;
                // The swipe threshold is 200 pixels. For example, a press at x=600 released at 350
                // gives -250 and moves to the next page; a release at 500 gives -100 and keeps the
                // page. ChangePage runs on every release, swipe or not.
                if (endPosition - startPosition < -200)
                {
                    Debug.Log("CESHI");
                    count++;
                    if (count > 2)
                    {
                        count = 2;
                    }
                }
                else if (endPosition - startPosition > 200 )
                {
                    Debug.Log("CESHI");
                    count--;
                    if (count < 0)
                    {
                        count = 0;
                    }
                }
                ChangePage(count);
            }

        }


    }
    void ChangePage(int count)
    {
        if (count < 0)
        {
            count = 0;
        }
        if (count > 2)
        {
            count = 2;
        }
        
        // Activates the page at count and deactivates every other page.
        for (int i = 0; i < help.Length; i++)
        {
            if (count == i)
            {
                help[count].SetActive(true);
            }
            else
                help[i].SetActive(false);
        }


    }
}
