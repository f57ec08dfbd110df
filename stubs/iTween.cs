// Stand-in for iTween, the tween library: each call puts a tween on the target that runs on the
// frame loop, ends at its values after delay + time and then sends oncomplete to
// oncompletetarget (the target by default). Values move linearly; the ease types are kept only
// as names.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInCubic,
		easeInOutCubic,
		easeInCirc,
		easeInBack,
		easeOutBack,
		easeOutBounce
	}

	private string kind;

	private Hashtable args;

	private float elapsed;

	private bool begun;

	private Vector3 from;

	private Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args);
	}

	// As in iTween, a new tween takes over from a running one of the same kind on that object.
	private static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween running;
		while ((running = Find(target, kind)) != null)
		{
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	private static iTween Find(GameObject target, string kind)
	{
		foreach (Component component in target.components)
		{
			if (component is iTween tween && tween.kind == kind)
			{
				return tween;
			}
		}
		return null;
	}

	private float Get(string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	private bool local
	{
		get { return args.ContainsKey("islocal") && (bool)args["islocal"]; }
	}

	private Vector3 value
	{
		get
		{
			switch (kind)
			{
			case "move":
				return local ? transform.localPosition : transform.position;
			case "scale":
				return transform.localScale;
			default:
				return local ? transform.localEulerAngles : transform.eulerAngles;
			}
		}
		set
		{
			switch (kind)
			{
			case "move":
				if (local)
				{
					transform.localPosition = value;
				}
				else
				{
					transform.position = value;
				}
				break;
			case "scale":
				transform.localScale = value;
				break;
			default:
				if (local)
				{
					transform.localEulerAngles = value;
				}
				else
				{
					transform.eulerAngles = value;
				}
				break;
			}
		}
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Get("delay", 0f);
		if (elapsed < delay)
		{
			return;
		}
		if (!begun)
		{
			begun = true;
			from = value;
			to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		}
		float time = Get("time", 1f);
		float t = time <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / time);
		value = Vector3.Lerp(from, to, t);
		if (t < 1f)
		{
			return;
		}
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"]);
		}
	}
}
