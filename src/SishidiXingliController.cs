/*
 * Moves one character with a NavMeshAgent: it wanders near a fixed area, greets each arriving
 * character and runs its own timed bow sequence. An arriving character calls
 * JinchangCharactorArrite, which stores that character and turns on greeting mode. Update then
 * walks to the arrival, triggers a bow chosen from the arrival's name and starts one of the three
 * SpeakTO coroutines. Each of those coroutines plays the two lines, sends the arrival out through
 * its LeftChangjing, then resets the wander target so wandering starts again. WalkTOCenter and
 * StartInterduceXingli form a second path: walk to the parent's position, then play a timed series
 * of bow triggers.
 */
using UnityEngine;
using System.Collections;

public class SishidiXingliController : MonoBehaviour
{

    void Awake()
    {


        // Awake assigns these audio keys and replaces any value set in the Inspector. They are in
        // place before any greeting coroutine reads them.
        sishidiSpeakToXSM = "duib-1";
        sishidiSpeakToSSD="duib-5";
        sishidiSpeakToDSX="duib-3";
    }


    //给行礼从门外进场的三人付予走动
    
    public bool isComeToShiXiongMeiPos = false;

    /// <summary>
    /// Start enables the agent and gives it its first destination only after a 0.3 s delay.
    /// </summary>
    public NavMeshAgent agent;

    public bool isShixiongmeiNearly = false;

    /// <summary>
    /// Update sets this when the wander point is reached. On the next frame Update sends the agent
    /// to the new point again and clears the flag.
    /// </summary>
    public bool isSanbudaomudiqi = false;

    //自己身上的animator
    public Animator selfAni;

    //记录角色之前所遇到角色的字符串
    public string lastJinChangCharactorName;

   // 用于作为4师弟的目的地的坐标
   public Vector3 sishidiDestinationPos;

   //师弟行礼时说的声音
   public string sishidiSpeakToXSM;
   public string sishidiSpeakToSSD;
   public string sishidiSpeakToDSX;

   //标志师弟是否行完了礼
   public bool isXinglieachother = false;

    /// <summary>
    /// Start runs as a coroutine. It records the parent's position as the center that WalkTOCenter
    /// uses, waits 0.3 s, then picks the first wander point and starts walking.
    /// </summary>
    IEnumerator Start()
   {
       // The parent's world position is captured once here, so later moves of the parent are not
       // seen.
       center = gameObject.transform.parent.position;
       // Because the field starts empty, any arrival with a non-empty name passes the name check
       // in Update.
       lastJinChangCharactorName = string.Empty;
       selfAni = GetComponentInChildren<Animator>();

       agent = GetComponent<NavMeshAgent>();
       Debug.Log(agent.enabled + "&**************************");
       yield return new WaitForSeconds(0.3f);
       // The integer Random.Range excludes its max, so x is 97 to 101 and z is 2 or 3. For
       // example, draws of -1 and 3 give (99, 0, 3).
       sanbuRandomPos = new Vector3(100 + Random.Range(-3, 2), 0, Random.Range(2, 4));
       Debug.Log(sanbuRandomPos + "______________________________");

       // The agent must be enabled before SetDestination is called on it.
       agent.enabled = true;
       agent.speed = 0.6f;
       agent.SetDestination(sanbuRandomPos);
       // State 1 is the value this class uses whenever it sets the agent walking, and 0 whenever
       // it stops.
       GameManager._Me.getAnimatorManager().SetAnimatorState(selfAni, 1);
   }
    //标示进场师弟们是否到达行礼的位置，完成了行礼
    public bool isComeToCenter = false;
    /// <summary>
    /// Each frame either handles a pending greeting or keeps wandering, and separately checks for
    /// arrival at the center.
    /// </summary>
    void Update()
    {
        if (isComeToShiXiongMeiPos)
        {

            // The 2-unit test fires while the agent is still walking toward the arrival. The name
            // check keeps the greeting from repeating every frame, and it also skips an arrival
            // whose name matches the last one greeted.
            if (xingliJinChangCharactorController != null && Vector3.Distance(transform.position, xingliJinChangCharactorController.transform.position) < 2 && lastJinChangCharactorName != xingliJinChangCharactorController.name)
            {

                Debug.Log("KAOJINSHIXIONGMEI++++++++++++________________________");



                GameManager._Me.getAnimatorManager().SetAnimatorState(selfAni, 0);

                // Speed 0 together with a destination at its own position holds the agent where it
                // stands.
                agent.speed = 0;
                agent.SetDestination(transform.position);

                transform.LookAt(xingliJinChangCharactorController.transform.position);//SISHIDI LOOK AT 
                xingliJinChangCharactorController.transform.LookAt(transform.position);//JINGCHANG CHARACTOR LOOK AT SISHIDI
                // The three name substrings are tested in this order. A name that contains none of
                // them gets no bow or dialogue, but it is still recorded below.
                if (xingliJinChangCharactorController.gameObject.name.Contains("xiaoshimei"))
                {
                    selfAni.SetTrigger("xiaoxingli");
                    
                    StartCoroutine(SpeakTOXSM());

                }
                else if (xingliJinChangCharactorController.gameObject.name.Contains("sanshidi"))
                {
                    selfAni.SetTrigger("daxingli");

                    StartCoroutine(SpeakTOSSD());
                }
                else if (xingliJinChangCharactorController.gameObject.name.Contains("dashixiong"))
                {
                    Debug.Log("YUDAODASHIXIONG");

                    selfAni.SetTrigger("xiaoxingli");

                    StartCoroutine(SpeakTODSX());
                }
                lastJinChangCharactorName = xingliJinChangCharactorController.name;
            }
           
        }
        else
        {

            #region 散步

            // This re-sends the destination picked on the previous frame, then clears the flag.
            if (isSanbudaomudiqi)
            {
                agent.SetDestination(sanbuRandomPos);

                isSanbudaomudiqi = false;
            }

            // Once the agent is within 0.2 units, a new point is drawn from the same ranges used
            // in Start.
            if (Vector3.Distance(transform.position, sanbuRandomPos) < 0.2f)
            {
                isSanbudaomudiqi = true;
                Debug.Log("*******************&&&&&&&&&&&&&&&&&&&&&&&");

                sanbuRandomPos = new Vector3(100 + Random.Range(-3, 2), 0, Random.Range(2, 4));
                GameManager._Me.getAnimatorManager().SetAnimatorState(selfAni, 1);

                agent.SetDestination(sanbuRandomPos);
                agent.speed = 0.6f;


            }
            #endregion
        }



        //师弟们走到角柱
        if (isComeToCenter)
        {
            // The 0.3-unit threshold is tested here, and the flag is cleared right away so the bow
            // sequence starts only once.
            if (Vector3.Distance(transform.position, center) < 0.3f)
            {


                StartCoroutine(StartInterduceXingli());
                
                isComeToCenter = false;
            }
            
        }
    }
    //新近到的角色赶到
    public void JinchangCharactorArrite(XingliJinChangCharactorController controller)
    {
        // This turns on greeting mode. The agent heads to the arrival's position until Update
        // finds the two within 2 units.
        isComeToShiXiongMeiPos = true;
        agent.SetDestination(controller.transform.position);

        GameManager._Me.getAnimatorManager().SetAnimatorState(selfAni, 1);
        xingliJinChangCharactorController = controller;
        Debug.Log(xingliJinChangCharactorController + "@@@@@@@@@@@@@@@@@@@@@@@@@@@@@######################");
        Debug.Log(xingliJinChangCharactorController.transform.localPosition + "pos@@@@@@@@@@@@@@@@@@@@@@@@@@@@@######################");



    }
    /// <summary>
    /// Timeline: own line, 3 s, the arrival's line, 2.2 s, the arrival leaves, 2.7 s, wandering
    /// resumes. That is 7.9 s in all.
    /// </summary>
    public IEnumerator SpeakTOXSM()
    {
        
        // The arrival's audio key is set here, before its PlaySpeak reads it 3 s later.
        xingliJinChangCharactorController.audio = "duib-2";
        //给师弟赋值音频
        xingliJinChangCharactorController.GetComponentInChildren<Animator>().SetTrigger("xingli");
        GameManager._Me.getAudioManager().PlaySpeak(sishidiSpeakToXSM, false);

        yield return new WaitForSeconds(3);
        xingliJinChangCharactorController.PlaySpeak();

        //启动师弟向左边走，设置位置然后离开
        xiaoshimeiXingliController xiaoshimeiContro = transform.parent.gameObject.GetComponentInChildren<xiaoshimeiXingliController>();
        Debug.Log("++++++++++++++++++++++++++++-______________________________");

        yield return new WaitForSeconds(2.2f);
        StartCoroutine(xiaoshimeiContro.LeftChangjing());

        yield return new WaitForSeconds(2.7f);
        Debug.Log("111111111111++++++++++++++++++++++++++++-______________________________");

        // Setting the wander target to the current position makes the 0.2-unit check in Update
        // pass on the next frame. A fresh point is then picked and walking resumes.
        sanbuRandomPos = this.transform.position;
        isComeToShiXiongMeiPos = false;
    }
    /// <summary>
    /// Timeline: 4 s, 3.7 s and 4.6 s, which is 12.3 s until greeting mode ends.
    /// </summary>
    public IEnumerator SpeakTOSSD()
    {

        xingliJinChangCharactorController.audio = "duib-6";
        //给师弟赋值音频
        xingliJinChangCharactorController.GetComponentInChildren<Animator>().SetTrigger("speak");
        GameManager._Me.getAudioManager().PlaySpeak(sishidiSpeakToSSD, false);

        yield return new WaitForSeconds(4);
        xingliJinChangCharactorController.PlaySpeak();

        //启动师弟向左边走，设置位置然后离开
        sanshidiXingliController sanshidiContro = transform.parent.gameObject.GetComponentInChildren<sanshidiXingliController>();

        yield return new WaitForSeconds(3.7f);
        StartCoroutine(sanshidiContro.LeftChangjing());

        yield return new WaitForSeconds(4.6f);
        sanbuRandomPos = this.transform.position;
        isComeToShiXiongMeiPos = false;
    }
    /// <summary>
    /// Timeline: 6 s, 2.2 s and 2.7 s, which is 10.9 s until greeting mode ends.
    /// </summary>
    public IEnumerator SpeakTODSX()
    {
        xingliJinChangCharactorController.audio = "duib-4";
        //给师弟赋值音频
        xingliJinChangCharactorController.GetComponentInChildren<Animator>().SetTrigger("xingli");
        GameManager._Me.getAudioManager().PlaySpeak(sishidiSpeakToDSX, false);

        yield return new WaitForSeconds(6);
        xingliJinChangCharactorController.PlaySpeak();

        //启动师弟向左边走，设置位置然后离开
        dashixiongXingliController dashixiongContro = transform.parent.gameObject.GetComponentInChildren<dashixiongXingliController>();

        yield return new WaitForSeconds(2.2f);
        StartCoroutine(dashixiongContro.LeftChangjing());

        yield return new WaitForSeconds(2.7f);
        sanbuRandomPos = this.transform.position;
        isComeToShiXiongMeiPos = false;
    }


    //新进来的师弟走到中心的位置函数
    public IEnumerator WalkTOCenter()
    {
        yield return new WaitForSeconds(0.5f);
        // This leaves greeting mode and arms the center check in Update, which starts
        // StartInterduceXingli within 0.3 units of center.
        isComeToShiXiongMeiPos = false;
        isComeToCenter = true;
        agent.SetDestination(center);
        GameManager._Me.getAudioManager().PlayBackMusic("bz-7", false);
    }

    private Vector3 center;
    //四师弟的行礼过程
    IEnumerator StartInterduceXingli()
    {
        // The character faces a fixed world point before bowing.
        transform.LookAt(new Vector3(100, 0, -1));
        agent.SetDestination(transform.position);
        GameManager._Me.getAnimatorManager().SetAnimatorState(selfAni, 0);
        // Timeline: 0.3 s, then speech and first trigger, 2 s, second trigger, 3 s, third trigger,
        // then a 10 s hold. That is 15.3 s in all.
        yield return new WaitForSeconds(0.3f);
        GameManager._Me.getAudioManager().PlaySpeak("tz-8xl", false);
        selfAni.SetTrigger("baoquanli");
        yield return new WaitForSeconds(2);
        selfAni.SetTrigger("xiaoxingli");
        yield return new WaitForSeconds(3);
        selfAni.SetTrigger("daxingli");
        yield return new WaitForSeconds(10);
        // This uses the same reset as the greetings, so wandering restarts after the hold.
        sanbuRandomPos = this.transform.position;
        GameManager._Me.getAudioManager().PlayBackMusic("bz-6", true);

    }


    /// <summary>
    /// This holds the last character passed to JinchangCharactorArrite. Update and all three
    /// SpeakTO coroutines read the field at each step rather than keeping their own copy.
    /// </summary>
    private XingliJinChangCharactorController xingliJinChangCharactorController = null;
    #region 散步目的地

    /// <summary>
    /// This is the current wander target. The greeting and bow coroutines also write it to restart
    /// wandering.
    /// </summary>
    private Vector3 sanbuRandomPos;

    #endregion   
    
}
