/*
 * Holds a wheel slice's parts and keeps its item icon upright by zeroing its world rotation every
 * frame.
 */
using UnityEngine;

public class RouletteTarget : MonoBehaviour {
	public GameObject itemObject;
	public UISprite itemSprite;
	public UILabel itemNum;

	public UISprite frameSprite;
	
	Vector3 rot;
	
	void Start()
	{
	
	}
	void Update()
	{
		itemObject.gameObject.transform.eulerAngles = Vector3.zero;
	}
}
