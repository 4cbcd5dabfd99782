/*
 * Walks this character from its start point to a child marker, reports its arrival to the
 * SishidiXingliController under the same parent, then walks it back and deactivates it.
 * ComeTosishidi starts the entry, and Update detects both arrivals by distance. Unlike the other
 * arrivals, this class sets no audio key in Start; SpeakTOXSM assigns one before calling
 * PlaySpeak.
 */
using UnityEngine;
using System.Collections;

public class xiaoshimeiXingliController : XingliJinChangCharactorController
{

    SishidiXingliController sishidiXingliController;

    public Vector3 cometosishidiPos;
    public Vector3 leftPos;
    public Animator xingliJinChangCharactorAni;
    public NavMeshAgent agent;

    public bool isLeftchangjing = false;

    [HideInInspector]
    public int huxiani;
    [HideInInspector]
    public int walk;

    public GameObject self;
	// Use this for initialization
    void Start()
    {
        // The start position is also the exit point.
        leftPos = transform.position;
        // A child named movetoPosition must exist, and its world position is captured once.
        cometosishidiPos = transform.FindChild("movetoPosition").position;
        Debug.Log(cometosishidiPos + "COMETOSISHIDIPOS!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        agent = GetComponent<NavMeshAgent>();
        xingliJinChangCharactorAni = GetComponentInChildren<Animator>();
       
        Debug.Log(xingliJinChangCharactorAni + "___________________");
        agent.enabled = true;
        walk = 1;
        huxiani = 0;
        self.SetActive(false);
    }
    void Update()
    {
        // The 0.3-unit test runs every frame. isNearSishidi limits the report to once per visit.
        if (Vector3.Distance(transform.position, cometosishidiPos) < 0.3f)
        {
            Debug.Log(xingliJinChangCharactorAni + "XINGLIANIMATOR++++++++++++++++++++++++++++");
            if (isNearSishidi == false)
            {

                // Setting the destination to its own position, together with speed 0, holds the
                // agent in place.
                agent.SetDestination(this.transform.position);
                agent.speed = 0;
                GameManager._Me.getAnimatorManager().SetAnimatorState(xingliJinChangCharactorAni, huxiani);
                sishidiXingliController = transform.parent.gameObject.GetComponentInChildren<SishidiXingliController>();
                sishidiXingliController.JinchangCharactorArrite(this);
                isNearSishidi = true;
            }
        }

        if (isLeftchangjing && Vector3.Distance(transform.position, leftPos) < 0.3f)
        {
            // Deactivating the object also stops Update.
            transform.gameObject.SetActive(false);
        }
    }

    public void ComeTosishidi()
    {
        isComeToSishidi = true;
        isLeftchangjing = false;
        self.SetActive(true);
        GameManager._Me.getAnimatorManager().SetAnimatorState(xingliJinChangCharactorAni, walk);
        agent.SetDestination(cometosishidiPos);
		agent.speed = 0.9f;
    }

    /// <summary>
    /// After 2 s this clears the greeter's greeting flag, the shared static flag and isNearSishidi,
    /// so a later ComeTosishidi can report again.
    /// </summary>
    public IEnumerator LeftChangjing()
    {
        isLeftchangjing = true;
        agent.SetDestination(leftPos);
        agent.speed = 0.6f;
        GameManager._Me.getAnimatorManager().SetAnimatorState(xingliJinChangCharactorAni, walk);
        yield return new WaitForSeconds(2);
        transform.parent.GetComponentInChildren<SishidiXingliController>().isComeToShiXiongMeiPos = false;
        isComeToSishidi = false;
        
        isNearSishidi = false;
        
    }
}
