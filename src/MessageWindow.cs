using UnityEngine;

/// <summary>
/// A window with a title and a message; it is open while its object is active.
/// </summary>
public class MessageWindow : MonoBehaviour
{
	public UILabel titleLabel;

	public UILabel messageLabel;

	public string text
	{
		get
		{
			return messageLabel.text;
		}
		set
		{
			messageLabel.text = value;
		}
	}

	public bool openFlag
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			gameObject.SetActive(value);
		}
	}

	public void Open()
	{
		openFlag = true;
	}

	public void Close()
	{
		openFlag = false;
	}
}
