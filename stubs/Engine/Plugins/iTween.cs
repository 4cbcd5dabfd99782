// Stand-in for iTween, the tweening plug-in: MoveTo along a path at a speed, with a delay and an
// oncomplete message, and Stop; iTweenPath holds a path's nodes.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	public enum EaseType { linear, easeInOutSine }

	internal sealed class Tween
	{
		public GameObject target, completeTarget;
		public Vector3[] path;
		public int next = 1;
		public float speed, delay;
		public string oncomplete;
		public object completeParams;
	}

	internal static readonly List<Tween> tweens = new List<Tween>();

	/// <summary>Moves the object along args["path"] at args["speed"] after args["delay"], then sends args["oncomplete"].</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		var path = (Vector3[])((Vector3[])args["path"]).Clone();
		tweens.Add(new Tween
		{
			target = target,
			path = path,
			speed = args.ContainsKey("speed") ? System.Convert.ToSingle(args["speed"]) : 1f,
			delay = args.ContainsKey("delay") ? System.Convert.ToSingle(args["delay"]) : 0f,
			oncomplete = args["oncomplete"] as string,
			completeParams = args["oncompleteparams"],
			completeTarget = args["oncompletetarget"] as GameObject ?? target,
		});
	}

	public static void Stop(GameObject target) => tweens.RemoveAll(t => t.target == (object)target);

	internal static void Step(float dt)
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!t.target) { tweens.Remove(t); continue; }
			if (!t.target.activeInHierarchy) continue;
			if (t.delay > 0)
			{
				t.delay -= dt;
				if (t.delay > 0) continue;
				t.target.transform.position = t.path[0];
			}
			float step = t.speed * dt;
			Transform tr = t.target.transform;
			while (step > 0 && t.next < t.path.Length)
			{
				float d = Vector3.Distance(tr.position, t.path[t.next]);
				tr.position = Vector3.MoveTowards(tr.position, t.path[t.next], step);
				step -= d;
				if (step >= 0) t.next++;
			}
			if (t.next >= t.path.Length)
			{
				tweens.Remove(t);
				if (t.oncomplete != null) t.completeTarget.SendMessage(t.oncomplete, t.completeParams);
			}
		}
	}
}

public class iTweenPath : MonoBehaviour
{
	public int nodeCount;
	/// <summary>A new path starts with one node.</summary>
	public List<Vector3> nodes = new List<Vector3> { Vector3.zero };
}
