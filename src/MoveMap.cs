/*
 * Provides a map-jump panel. Create clones one button per map, each MoveMapButton calls back
 * ClickButton, and Update then slides the background camera to that map's height. Update also
 * keeps a scale tween playing forward while the camera moves or the panel is shown, and reverses
 * it one second after both stop. DispChange opens or closes the panel with a position tween and a
 * filter sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveMap : MonoBehaviour
{
	private void Start()
	{
		// Places both tweened objects at their from values before any tween plays.
		this.tweenPosition.gameObject.transform.localPosition = this.tweenPosition.from;
		this.tweenScale.gameObject.transform.localScale = this.tweenScale.from;
	}

	public void Create(int limitStageNo, int stageNum, int stageTotal)
	{
		// Set on the template first so every clone made from it carries the same back reference.
		this.moveMapButton.moveMap = this;
		MoveMapButton button = null;
		List<int> stageStars = WorldManager.GetStageStars();
		for (int i = 0; i < limitStageNo; i++)
		{
			button = UnityEngine.Object.Instantiate<MoveMapButton>(this.moveMapButton);
			button.transform.parent = this.moveMapButton.transform.parent;
			button.transform.localScale = this.moveMapButton.transform.localScale;
			button.transform.localEulerAngles = this.moveMapButton.transform.localEulerAngles;
			// Buttons stack upward: button i sits (limitStageNo - 1 - i) * 90 below the template,
			// so the last map is on the template and the first is lowest.
			button.transform.localPosition = this.moveMapButton.transform.localPosition + Vector3.down * (limitStageNo - 1 - i) * DiffY;
			int threeStarNum = 0;
			int stageCount = 0;
			for (int j = 0; j < stageNum; j++)
			{
				// Map i covers stage indices stageNum * i to stageNum * i + stageNum - 1; with
				// stageNum 20, i 1 and stageTotal 30, stageCount is 10.
				int stageIndex = stageNum * i + j;
				if (stageStars.Count > stageIndex && stageStars[stageIndex] == 3)
				{
					threeStarNum++;
				}
				if (stageTotal >= stageIndex + 1)
				{
					stageCount++;
				}
			}
			button.Create(i + 1, stageCount, threeStarNum);
		}
		this.moveMapButton.gameObject.SetActive(false);
	}

	private void Update()
	{
		if (this.move)
		{
			// Moves toward goalPosY at moveSpeed units per second and stops once it reaches or
			// passes the goal; MoveEnd then snaps it onto the goal.
			if (this.bgCamera.transform.localPosition.y > this.goalPosY)
			{
				this.bgCamera.transform.localPosition -= Vector3.up * this.moveSpeed * Time.deltaTime;
				if (this.bgCamera.transform.localPosition.y <= this.goalPosY)
				{
					this.MoveEnd();
				}
			}
			else if (this.bgCamera.transform.localPosition.y < this.goalPosY)
			{
				this.bgCamera.transform.localPosition += Vector3.up * this.moveSpeed * Time.deltaTime;
				if (this.bgCamera.transform.localPosition.y >= this.goalPosY)
				{
					this.MoveEnd();
				}
			}
			else
			{
				this.MoveEnd();
			}
		}
		if (this.init)
		{
			// init skips the first frame, before bgCameraPrevPos is recorded; after that, any
			// camera motion or an open panel restarts the one-second timer.
			if (this.bgCameraPrevPos.y != this.bgCamera.transform.localPosition.y || this.disp)
			{
				this.touchDisp = true;
				this.touchDispTimer = TouchDispTime;
			}
			if (this.touchDispTimer > 0f)
			{
				this.touchDispTimer -= Time.deltaTime;
				if (this.touchDispTimer <= 0f)
				{
					this.TouchDispEnd();
				}
			}
		}
		if (this.touchDisp)
		{
			this.tweenScale.enabled = true;
			// Play(true) is repeated every frame while touchDisp is set.
			this.tweenScale.Play(true);
		}
		this.bgCameraPrevPos = this.bgCamera.transform.localPosition;
		this.init = true;
	}

	private void TouchDispEnd()
	{
		this.touchDispTimer = 0f;
		this.touchDisp = false;
		this.tweenScale.Play(false);
	}

	private void MoveEnd()
	{
		this.move = false;
		// Snaps the camera exactly onto the goal; x and z become zero as well.
		this.bgCamera.transform.localPosition = Vector3.up * this.goalPosY;
		this.filter.gameObject.SetActive(false);
	}

	public void ClickButton(int mapNum)
	{
		this.move = true;
		// Each map is 800 units tall, so map 3 gives a goal of 1600.
		this.goalPosY = (mapNum - 1) * 800f;
		this.DispChange(false);
	}

	public void Disp()
	{
		this.DispChange(!this.disp);
	}

	public void DispChange(bool disp)
	{
		this.disp = disp;
		this.tweenPosition.enabled = true;
		this.tweenPosition.Play(disp);
		if (disp)
		{
			this.filter.gameObject.SetActive(true);
		}
	}

	public void DispFinish()
	{
		// The filter is hidden only when the panel is closed and no move is running; MoveEnd hides
		// it when a move ends.
		if (!this.disp && !this.move)
		{
			this.filter.gameObject.SetActive(false);
		}
	}

	[HideInInspector]
	public GameObject bgCamera;

	[SerializeField]
	private MoveMapButton moveMapButton;

	[SerializeField]
	private TweenPosition tweenPosition;

	[SerializeField]
	private TweenScale tweenScale;

	[SerializeField]
	private UISprite filter;

	private float moveSpeed = 4000f;

	private const float DiffY = 90f;

	private bool move;

	private float goalPosY;

	private bool init;

	private bool disp;

	private bool touchDisp;

	private float touchDispTimer;

	private const float TouchDispTime = 1f;

	private Vector3 bgCameraPrevPos;
}
