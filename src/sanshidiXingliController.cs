/*
 * Walks this character from its start point to a child marker, reports its arrival to the
 * SishidiXingliController under the same parent, and walks it back out on LeftChangjing.
 * ComeTosishidi starts the entry, and Update detects both arrivals by distance. Walking is started
 * with a "walk" animator trigger instead of the animator manager.
 */
using UnityEngine;
using System.Collections;

public class sanshidiXingliController : XingliJinChangCharactorController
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
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
        // A child named movetoPosition must exist. Its world position is captured once.
        cometosishidiPos = transform.FindChild("movetoPosition").position;
        xingliJinChangCharactorAni = GetComponentInChildren<Animator>();
        walk = 9;
        huxiani = 0;
        // SpeakTOSSD overwrites this key before calling PlaySpeak.
        audio = "duib - 6";
        self.SetActive(false);
    }
    void Update()
    {
        // isNearSishidi keeps this to one report per visit. LeftChangjing clears it after 2 s.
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
            // Deactivating the object also stops Update.
            transform.gameObject.SetActive(false);
        }
    }
    public void ComeTosishidi()
    {
        isComeToSishidi = true;
        isLeftchangjing = false;
        self.SetActive(true);
        xingliJinChangCharactorAni.SetTrigger("walk");
        agent.SetDestination(cometosishidiPos);
        agent.speed = 0.9f;
    }

    /// <summary>
    /// After 2 s this clears the greeter's greeting flag and the shared static flag.
    /// </summary>
    public IEnumerator LeftChangjing()
    {
        isLeftchangjing = true;
        agent.SetDestination(leftPos);
        agent.speed = 0.6f;
        xingliJinChangCharactorAni.SetTrigger("walk");
        yield return new WaitForSeconds(2);
        transform.parent.GetComponentInChildren<SishidiXingliController>().isComeToShiXiongMeiPos = false;
        isComeToSishidi = false;

        isNearSishidi = false;

    }
}
