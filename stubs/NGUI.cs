// Stand-in for NGUI, the engine's UI kit: the widgets and tweens the scripts use, small. Nothing
// is drawn here; widgets keep their size, depth, colour, sprite and text.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;

	public int height = 100;

	public int depth;

	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Sizes the widget to its sprite's pixels; the art is not here, so the size stays.
	public void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;

	public string spriteName;

	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;

	public int maxLineCount;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
}

/// <summary>
/// Runs from "from" to "to" over duration seconds of frames, backwards when played in reverse,
/// then turns itself off and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	public GameObject eventReceiver;

	public string callWhenFinished;

	private float factor;

	private bool forward = true;

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	private void Update()
	{
		factor = Mathf01(factor + (forward ? Time.deltaTime : -Time.deltaTime) / duration);
		Sample(factor);
		if (forward ? factor >= 1f : factor <= 0f)
		{
			enabled = false;
			if (eventReceiver != null)
			{
				eventReceiver.SendMessage(callWhenFinished);
			}
		}
	}

	private static float Mathf01(float value)
	{
		return System.Math.Clamp(value, 0f, 1f);
	}

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;

	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;

	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}
