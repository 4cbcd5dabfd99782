/*
 * Flies the object endlessly between random points along a three-node curved path while it spins.
 * Start adds an iTweenPath and seeds its nodes. TweenTarget then builds a path from the current
 * position through a raised midpoint to a random target and hands it to iTween.MoveTo. The tween's
 * oncomplete callback is AnimationEnd, which calls TweenTarget again, so each flight starts the
 * next one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 飞机长的移动
/// </summary>
public class FanMove : MonoBehaviour
{
	private Vector3 target;
	private Vector3 midlePosition;
	private iTweenPath itweenPath;
	private float timer;
	private float speed = 3f;
	
	[HideInInspector]
	public bool isRotote = true;
	

	private Vector3[] paths = new Vector3[3];
	
	private int midlePointFanwei = 1;
	
    private void Start()
	{						
		
		this.itweenPath = gameObject.AddComponent<iTweenPath>();
		// Two copies of the current position are added here, and TweenTarget writes nodes[0] to
		// nodes[2], so the list must hold three entries by then.
		this.itweenPath.nodeCount = 3;
		//填充为原始点
		for (int i = 1; i < this.itweenPath.nodeCount; i++)
		{
			this.itweenPath.nodes.Add(transform.position);
		}
		
		this.TweenTarget();
	}
	
    private void Update()
	{
		if (this.isRotote)
		{
			transform.Rotate(new Vector3(20f, 30f, 40f) * Time.deltaTime);
		}
	}
	private void TweenTarget()
	{
		iTween.Stop(gameObject);
		// Random.Range with int arguments excludes the upper bound, so x is one of -3..2 and z is
		// one of -3..0, at height 1.
		this.target = new Vector3(UnityEngine.Random.Range(-3, 3), 1f, UnityEngine.Random.Range(-3, 1));
		
		Hashtable args = new Hashtable();
		
		args.Add("easeType", iTween.EaseType.easeInOutSine);
		args.Add("orienttopath", true);
		args.Add("speed", this.speed);
		args.Add("NamedValueColor", "_SpecColor");
		args.Add("delay", 0.1f);
		args.Add("loopType", "none");
		args.Add("onstart", "AnimationStart");
		args.Add("onstartparams", 5f);
		args.Add("onstarttarget", gameObject);
		args.Add("oncomplete", "AnimationEnd");
		args.Add("oncompleteparams", "end");
		args.Add("oncompletetarget", gameObject);
		args.Add("onupdate", "AnimationUpdate");
		args.Add("onupdatetarget", gameObject);
		args.Add("onupdateparams", true);
		
		// Flips between -1 and 1 on each flight, starting at -1, so the midpoint alternates sides:
		// for a position x of 1 and a target x of 2, the first midpoint is (-1.5, 3, -1.5).
		this.midlePointFanwei *= -1;
		
		this.itweenPath.nodes[0] = transform.position;
		
		//中间点
		this.itweenPath.nodes[1] = new Vector3((transform.position.x + this.target.x) / 2 * midlePointFanwei, 3f, (transform.position.x + this.target.x) / 2 * midlePointFanwei);
		//终点
		this.itweenPath.nodes[2] = this.target;
		
		
		this.paths[0] = itweenPath.nodes[0];
		this.paths[1] = itweenPath.nodes[1];
		this.paths[2] = itweenPath.nodes[2];
		
		args.Add("path", paths);
		
		Debug.Log("位移");
        iTween.MoveTo(this.gameObject, args);
	}
	
	
    private void AnimationEnd()
	{
		Debug.Log("daodamudidi");
		this.TweenTarget();
	}
	
}
