/*
 * Drives an Animator's integer "state" parameter through coroutines run on this component, so
 * callers can pass any Animator. Each switch writes 0, waits 0.02 seconds and then writes the
 * target, so a transition keyed on that value can fire again.
 */
using UnityEngine;
using System.Collections;

public class AnimatorManager : MonoBehaviour {

	void Awake () {

	}
	void Start()
	{

	}
	void Update () {
	
	}

    /// <summary>
    /// 运行动画状态
    /// </summary>
    /// <param name="state">动画名称</param>
    public void SetAnimatorState(Animator animator,int state)
    {
        // Skips the call when the parameter already holds the target, so repeating the same state
        // does not reset it through 0.
        if (animator.GetInteger("state") != state)
        {
            StartCoroutine(SetState(animator,state));
        }
    }

    /// <summary>
    /// 在一定时间后切换动画
    /// </summary>
    /// <param name="state">要运行动画</param>
    /// <param name="endstate">最后回归状态</param>
    /// <param name="time">时间</param>
    public void SetAnimatorState(Animator animator,int state, int endstate, float time)
    {
        // No equality check here, so the reset through 0 always happens, even for the current
        // state.
        StartCoroutine(SetState(animator,state, endstate, time));
    }

    /// <summary>
    /// 状态切换执行方式一
    /// </summary>
    /// <param name="state">进行动画</param>
    /// <param name="endstate">最后回归状态</param>
    /// <param name="time">时间</param>
    IEnumerator SetState(Animator animator,int state, int endstate, float time)
    {
        animator.SetInteger("state", 0);

        yield return new WaitForSeconds(0.02f);

        animator.SetInteger("state", state);

        // The return value is written about 0.02 + time seconds after the call; for example, time
        // 1.5 restores endstate after roughly 1.52 s.
        yield return new WaitForSeconds(time);

        animator.SetInteger("state", endstate);
    }

    /// <summary>
    /// 状态切换执行方式二
    /// </summary>
    /// <param name="state">进行动画</param>
    /// <returns></returns>
    IEnumerator SetState(Animator animator, int state)
    {
        animator.SetInteger("state", 0);

        yield return new WaitForSeconds(0.02f);

        animator.SetInteger("state", state);
    }
}
