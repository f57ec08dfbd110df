using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Passes a tap on as messages to other objects.
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[System.Serializable]
	public class SendObject
	{
		public GameObject sendObject;

		public string methodName;
	}

	public bool onClickFlag;

	public List<SendObject> sendObjects = new List<SendObject>();

	private void OnClick()
	{
		if (!onClickFlag)
		{
			return;
		}
		foreach (SendObject send in sendObjects)
		{
			send.sendObject.SendMessage(send.methodName);
		}
	}
}
