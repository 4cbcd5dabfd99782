/*
 * Walks this character from its start point to a child marker and reports its arrival to the
 * SishidiXingliController under the same parent. LeftChangjing walks it back and it is deactivated
 * near the start point. ComeTosishidi starts the entry, and Update detects both arrivals by
 * distance.
 */
using UnityEngine;
using System.Collections;

public class dashixiongXingliController : XingliJinChangCharactorController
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

    
   
    void Start()
    {
        // The start position is also the exit point.
        leftPos = transform.position;
        // A child named movetoPosition must exist. Its world position is captured once, here.
        cometosishidiPos = transform.FindChild("movetoPosition").position;
        Debug.Log(cometosishidiPos + "COMETOSISHIDIPOS!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        agent = GetComponent<NavMeshAgent>();
        xingliJinChangCharactorAni = GetComponentInChildren<Animator>();
        agent.enabled = true;
        walk = 1;
        huxiani = 0;
        // SpeakTODSX overwrites this key before calling PlaySpeak.
        audio = "duib - 4";
        // self stays hidden until ComeTosishidi shows it.
        self.SetActive(false);
    }
    void Update()
    {
        // isNearSishidi makes the report happen once per visit. LeftChangjing clears it 2 s after
        // the exit starts.
        if (Vector3.Distance(transform.position, cometosishidiPos) < 0.3f && isNearSishidi == false)
        {
            agent.speed = 0;
            GameManager._Me.getAnimatorManager().SetAnimatorState(xingliJinChangCharactorAni, huxiani);
            sishidiXingliController = transform.parent.gameObject.GetComponentInChildren<SishidiXingliController>();
            sishidiXingliController.JinchangCharactorArrite(this);
            isNearSishidi = true;
        }

        if (isLeftchangjing && Vector3.Distance(transform.position, leftPos) < 0.3f)
        {
            // Deactivating the object also stops Update from running.
            transform.gameObject.SetActive(false);
        }
    }
    public void ComeTosishidi()
    {
        isComeToSishidi = true;
        isLeftchangjing = false;
        self.SetActive(true);
        // Passing true finds the Animator even on an inactive child, which is then activated.
        GetComponentInChildren<Animator>(true).gameObject.SetActive(true);
        GameManager._Me.getAnimatorManager().SetAnimatorState(xingliJinChangCharactorAni, walk);
        agent.SetDestination(cometosishidiPos);
        agent.speed = 0.9f;
    }

    /// <summary>
    /// After 2 s this also clears the greeter's greeting flag and the shared static flag.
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
