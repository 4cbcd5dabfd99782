/*
 * Walks a character to the first marker, waits, then jumps it among three marker transforms once a
 * second until SetQiaoMenState is called. Update detects arrival and starts WaitForOpenDoor a
 * single time, guarded by isStartWaitCoroutine. SetQiaoMenState sets isDoorOpening, which ends
 * that loop, puts the character back at the first marker and plays two lines a set delay apart.
 */
using UnityEngine;
using System.Collections;

public class XiaoshimeiJinMenLiController : MonoBehaviour
{

	// Use this for initialization
	void Start () {

        XSMAni = GetComponent<Animator>();

        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(movePos1Transform.position);

        GameManager._Me.getAnimatorManager().SetAnimatorState(XSMAni, 1);
        agent.speed = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {

        // Arrival means within 0.3 units. isStartWaitCoroutine makes this branch run once.
        if (Vector3.Distance(transform.position, movePos1Transform.position) < 0.3f && isStartWaitCoroutine==false)
        {
            GameManager._Me.getAnimatorManager().SetAnimatorState(XSMAni, 0);
            StartCoroutine(WaitForOpenDoor());
            isArrIateDoor = true;
            isStartWaitCoroutine = true;
        }

	}

    public NavMeshAgent agent;//自己身上得agent 

    public Animator XSMAni;

   

  

    public bool isDoorOpening = false;

    public bool isArrIateDoor;//标志是否到开门位置

    #region  Angle
    public int xiaoshimeiLastPosRandomValue;
        #endregion

    public bool isStartWaitCoroutine = false;

    /// <summary>
    /// After 3 s this disables the agent, which lets the loop write transform.position directly.
    /// Each pass moves to a marker and waits 1 s, and isDoorOpening is tested once per pass.
    /// </summary>
    public IEnumerator WaitForOpenDoor()
    {
        yield return new WaitForSeconds(3);

        while (!isDoorOpening)
        {
            agent.enabled = false;
            Debug.Log("@@@@@@@@@@@@@@#####################");
            // Range(1, 4) yields 1 to 3. The inner loop redraws until the value differs from the
            // last one. For example, last 2 and a draw of 2 means drawing again until 1 or 3. With
            // the field at its default 0, the first draw is accepted.
            int currentPosRandomValue = Random.Range(1, 4);
            while (currentPosRandomValue == xiaoshimeiLastPosRandomValue)
            {
                currentPosRandomValue = Random.Range(1, 4);
                Debug.Log(currentPosRandomValue + "__________________________________________________");
            }

            #region
            if (currentPosRandomValue == 1)
            {
                transform.position = movePos1Transform.position;
            }
            if (currentPosRandomValue == 2)
            {
                transform.position = movePos2Transform.position;
            }
            if (currentPosRandomValue == 3)
            {
                transform.position = movePos3Transform.position;
            }
            #endregion

            xiaoshimeiLastPosRandomValue = currentPosRandomValue;
            
            yield return new WaitForSeconds(1);
        }
    }

    public void SetState1()
    {
        agent.SetDestination(movePos1Transform.position);
        agent.speed = 0.7f;
    }
    /// <summary>
    /// Parameters are two audio keys, an animator and its state, and the delay in seconds between
    /// the two lines. Setting isDoorOpening first ends the WaitForOpenDoor loop at its next check.
    /// </summary>
    public IEnumerator SetQiaoMenState(string xiaoshimeiAudio, string dashixiongAudio, Animator xsmAni, int aniState,float xiaoshimeiAudioTime)
    {
        isDoorOpening = true;
        
        yield return new WaitForSeconds(0.2f);

         transform.position = movePos1Transform.position;
     
         GameManager._Me.getAnimatorManager().SetAnimatorState(xsmAni, aniState);


        transform.LookAt(new Vector3(0, 0, 10));
        GameManager._Me.getAudioManager().PlaySpeak(xiaoshimeiAudio, false);

        GameManager._Me.getAudioManager().Playqiaomen("yx-qm",true);

       


        

        // The second line starts xiaoshimeiAudioTime seconds after the first.
        yield return new WaitForSeconds(xiaoshimeiAudioTime);
        GameManager._Me.getAudioManager().PlaySpeak(dashixiongAudio, false);
    }



    public Transform movePos1Transform;
    public Transform movePos2Transform;
    public Transform movePos3Transform;
    
}
