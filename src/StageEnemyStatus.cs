/*
 * Wraps one enemy on the stage: its body object and sprite, the frame prefab that carries its HP
 * bar, counters, buttons and needle, and its grid cell and HP. The constructor sizes the sprite
 * and the frame offset from the enemy's size class. FrameLoad then builds the frame and needle in
 * the background, and SetAnchor must follow to parent everything and fix draw depths before the
 * positioning, flash and animation calls use FrameObject and FrameStatus. Slash and element
 * effects draw from one pool of 50 IDs that also tracks which effect coroutines are still running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageEnemyStatus
{
	public GameObject EnemyObj;

	public tk2dSprite EnemyGraphic;

	/// <summary>
	/// Scale the flash animation returns the body to; SetAnchor sets it to one when it reparents
	/// the body.
	/// </summary>
	private Vector3 EnemyGraphicInitScale;

	public Material EnemyMaterial;

	public GameObject FrameObject;

	public GameObject NeedleObj;

	/// <summary>
	/// Offsets from a cell's position to the frame's position, scaled from the drop stone size by
	/// the size-class ratio; SetPosition adds Height to x and Width to y.
	/// </summary>
	private float FramePositionWidth;

	private float FramePositionHeight;

	private Animator FrameAnima;

	/// <summary>
	/// True while a flash coroutine runs, so that a new flash can stop the old one first.
	/// </summary>
	private bool FlashFlg;

	private Coroutine FlashCoroutine;

	/// <summary>
	/// Receives the EnemyID and the button Tag whenever one of the frame's buttons is pressed.
	/// </summary>
	public HandlerINTINT ButtonDownHandler;

	private Camera ViewCamera;

	/// <summary>
	/// Free effect IDs. An ID leaves this list while its coroutine sits in EffectCoroutineDict and
	/// comes back when that coroutine finishes.
	/// </summary>
	private List<int> EffectIDList;

	private Dictionary<int, Coroutine> EffectCoroutineDict;

	/// <summary>
	/// Object whose layer the frame switches to when SetPosition is called with ZAdaptation.
	/// </summary>
	private GameObject m_JumpLayerObj;

	[HideInInspector]
	public int EnemyID
	{
		get;
		private set;
	}

	public EnemyInfo Info
	{
		get;
		set;
	}

	public df_EnemyStatus Status
	{
		get;
		set;
	}

	public int NowHP
	{
		get;
		private set;
	}

	public FrameModel FrameStatus
	{
		get;
		set;
	}

	public int NowLine
	{
		get;
		private set;
	}

	public int NowLane
	{
		get;
		private set;
	}

	public Vector3 Position
	{
		get;
		private set;
	}

	/// <summary>
	/// Scale of the frame root; it needs FrameObject, so it only works after FrameLoad.
	/// </summary>
	public Vector3 AllScale
	{
		get
		{
			return this.FrameObject.transform.localScale;
		}
	}

	/// <summary>
	/// Takes the first material of the body's MeshRenderer, so colour changes reach that material
	/// only. Fills the effect ID pool with 0 to 49. Size indexes the MonsterSizeDefine ratio tables
	/// for both the sprite scale and the frame offset.
	/// </summary>
	public StageEnemyStatus(GameObject Body, EnemyInfo e_status, int ID)
	{
		this.EnemyID = ID;
		this.EnemyObj = Body;
		this.EnemyMaterial = Body.GetComponent<MeshRenderer>().materials[0];
		this.EnemyGraphic = this.EnemyObj.GetComponent<tk2dSprite>();
		df_EnemyStatus status = e_status.status;
		this.EffectIDList = new List<int>();
		for (int i = 0; i < 50; i++)
		{
			this.EffectIDList.Add(i);
		}
		this.EffectCoroutineDict = new Dictionary<int, Coroutine>();
		this.EnemyGraphic.scale = new Vector3(MonsterSizeDefine.EnemySizeRatio[(int)e_status.Size], MonsterSizeDefine.EnemySizeRatio[(int)e_status.Size], 1f);
		this.FramePositionWidth = AbstractManager<DropFactory>.GetInstance().GetStoneWidth() * MonsterSizeDefine.FramePositionWidthRatio[(int)e_status.Size];
		this.FramePositionHeight = AbstractManager<DropFactory>.GetInstance().GetStoneHeight() * MonsterSizeDefine.FramePositionHeightRatio[(int)e_status.Size];
		this.Status = status;
		this.Info = e_status;
	}

	/// <summary>
	/// True while any slash or element effect coroutine is still running.
	/// </summary>
	public bool PlaySlashCheck()
	{
		return this.EffectCoroutineDict.Count != 0;
	}

	public void SetHP(int HP)
	{
		this.NowHP = HP;
	}

	/// <summary>
	/// Takes the first free ID in the pool, plays the attack effect under it and calls Finish once
	/// the effect ends. If all 50 IDs are in use, Finish is called at once and no effect plays.
	/// </summary>
	public void PlaySlashEffect(StageDamegeEffectManager.AttackEffectType type, float deg, int attribute, int Line, int Lane, int ComboCount, Handler Finish)
	{
		if (this.EffectIDList.Count <= 0)
		{
			Finish();
			return;
		}
		int num = this.EffectIDList[0];
		this.EffectIDList.RemoveAt(0);
		this.EffectCoroutineDict.Add(num, AbstractManager<CoroutineManager>.GetInstance().StartCoroutineEX(this.SlashCoroutine(type, deg, attribute, Line, Lane, ComboCount, delegate(int a)
		{
			this.EffectIDList.Add(a);
			this.EffectCoroutineDict.Remove(a);
			Finish();
		}, num)));
	}

	/// <summary>
	/// Waits until the effect manager reports the effect done, then one more frame, before Finish
	/// hands the ID back.
	/// </summary>
	private IEnumerator SlashCoroutine(StageDamegeEffectManager.AttackEffectType type, float deg, int attribute, int Line, int Lane, int ComboCount, HandlerINT Finish, int ID)
	{
		bool loop = true;
		AbstractManager<StageDamegeEffectManager>.GetInstance().CreateAttackEffect(type, deg, attribute, Line, Lane, ComboCount, delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		yield return 0;
		Finish(ID);
		yield break;
	}

	/// <summary>
	/// Works like PlaySlashEffect but has no caller callback; when the pool is empty the request is
	/// dropped.
	/// </summary>
	public void PlayElementEffect(int Line, int Lane, int Attribute, int Rare, int SubAttribute, int Kind)
	{
		if (this.EffectIDList.Count <= 0)
		{
			return;
		}
		int num = this.EffectIDList[0];
		this.EffectIDList.RemoveAt(0);
		this.EffectCoroutineDict.Add(num, AbstractManager<CoroutineManager>.GetInstance().StartCoroutineEX(this.ElementCoroutine(Line, Lane, Attribute, Rare, SubAttribute, Kind, num, delegate(int a)
		{
			this.EffectIDList.Add(a);
			this.EffectCoroutineDict.Remove(a);
		})));
	}

	private IEnumerator ElementCoroutine(int Line, int Lane, int Attribute, int Rare, int SubAttribute, int Kind, int ID, HandlerINT Finish)
	{
		bool loop = true;
		AbstractManager<StageDamegeEffectManager>.GetInstance().CreateElementEffect(Line, Lane, Attribute, Rare, SubAttribute, Kind, delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		yield return 0;
		Finish(ID);
		yield break;
	}

	public Vector2 GetPosition(int point)
	{
		Vector2 result = new Vector2(this.NowLane, this.NowLine);
		int num = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(this.NowLine);
		if (AbstractManager<NewGameManager>.GetInstance().HEX)
		{
			if (num == 0)
			{
				switch (point)
				{
				case 0:
					break;
				case 1:
					result.x -= 1f;
					result.y -= 1f;
					break;
				case 2:
					result.y -= 1f;
					break;
				case 3:
					result.x -= 1f;
					break;
				case 4:
					result.x += 1f;
					break;
				case 5:
					result.x -= 1f;
					result.y += 1f;
					break;
				case 6:
					result.y += 1f;
					break;
				}
			}
			else
			{
				switch (point)
				{
				case 0:
					break;
				case 1:
					result.y -= 1f;
					break;
				case 2:
					result.x += 1f;
					result.y -= 1f;
					break;
				case 3:
					result.x -= 1f;
					break;
				case 4:
					result.x += 1f;
					break;
				case 5:
					result.y += 1f;
					break;
				case 6:
					result.x += 1f;
					result.y += 1f;
					break;
				}
			}
		}
		else
		{
			switch (point)
			{
			case 0:
				break;
			case 1:
				result.x += 1f;
				break;
			case 2:
				result.x += 1f;
				result.y += 1f;
				break;
			case 3:
				result.y += 1f;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Stores the camera the frame buttons will use, then loads in the background; Finish runs once
	/// both the frame and the needle exist.
	/// </summary>
	public void FrameLoad(Camera viewCamera, Handler Finish)
	{
		this.ViewCamera = viewCamera;
		AbstractManager<CoroutineManager>.GetInstance().StartCoroutineEX(this.FrameLoadCoroutine(Finish));
	}

	private IEnumerator FrameLoadCoroutine(Handler Finish)
	{
		bool loop = true;
		bool loop2 = true;
		// A reload replaces any earlier frame, and FrameStatus is cleared along with it.
		if (this.FrameObject != null)
		{
			this.FrameStatus = null;
			UnityEngine.Object.Destroy(this.FrameObject);
			this.FrameObject = null;
		}
		AbstractManager<MonsterFactory>.GetInstance().CreateEnemyFrame(this.Info.Size, delegate(GameObject a)
		{
			this.FrameObject = a;
			this.FrameAnima = this.FrameObject.GetComponent<Animator>();
			this.FrameStatus = this.FrameObject.GetComponent<FrameModel>();
			// Each button gets the camera and routes presses to ButtonDownEvent, which forwards
			// them to ButtonDownHandler.
			for (int i = 0; i < this.FrameStatus.button.Length; i++)
			{
				this.FrameStatus.button[i].viewCamera = this.ViewCamera;
				this.FrameStatus.button[i].ButtonDownEvent += this.ButtonDownEvent;
			}
			this.FrameStatus.HPBarRoot.ChangeLayer(AbstractManager<CameraManager>.GetInstance().GetLayer(CameraManager.CameraSceneType.StageMain3));
			loop = false;
		}, delegate
		{
			// On failure the wait also ends, and needle loading still goes ahead.
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		// The needle is requested only after the frame exists, because it is parented to
		// FrameObject.
		AbstractManager<RodFactory>.GetInstance().CreateNeedle(AbstractManager<StagePlayerManager>.GetInstance().GetMyFishingRodNeedleID(), delegate(GameObject a)
		{
			this.NeedleObj = a;
			this.NeedleObj.transform.parent = this.FrameObject.transform;
			loop2 = false;
		}, delegate
		{
		});
		while (loop2)
		{
			yield return 0;
		}
		Finish();
		yield break;
	}

	/// <summary>
	/// Destroys only the body; the frame object is left in place.
	/// </summary>
	public void Destroy()
	{
		UnityEngine.Object.Destroy(this.EnemyObj);
		this.EnemyObj = null;
	}

	private void ButtonDownEvent(tk2dDropButton button)
	{
		this.ButtonDownHandler(this.EnemyID, button.Tag);
	}

	/// <summary>
	/// Reparents the frame under Anchor and pins each part to its draw depth from DepthManager:
	/// panel, HP bar, counter, element icon and needle. It does nothing until FrameLoad has
	/// produced a frame, though JumpLayerObj is stored either way.
	/// </summary>
	public void SetAnchor(GameObject Anchor, GameObject JumpLayerObj)
	{
		this.m_JumpLayerObj = JumpLayerObj;
		if (this.FrameObject != null)
		{
			this.FrameObject.transform.parent = Anchor.transform;
			this.FrameObject.ChangeLayer(Anchor.layer);
			this.FrameObject.transform.position = new Vector3(0f, 0f, AbstractManager<DepthManager>.GetInstance().Enemy_PanelDepth);
			Vector3 position = this.FrameStatus.HPBarRoot.transform.position;
			position.z = AbstractManager<DepthManager>.GetInstance().Enemy_HP_SkillDepth;
			this.FrameStatus.HPBarRoot.transform.position = position;
			this.FrameStatus.HPBarRoot.ChangeLayer(AbstractManager<CameraManager>.GetInstance().GetLayer(CameraManager.CameraSceneType.StageMain3));
			position = this.FrameStatus.CountRoot.transform.position;
			position.z = AbstractManager<DepthManager>.GetInstance().Enemy_HP_SkillDepth;
			this.FrameStatus.CountRoot.transform.position = position;
			position = this.FrameStatus.UnitElementObject.transform.position;
			position.z = AbstractManager<DepthManager>.GetInstance().Enemy_AttriDepth;
			this.FrameStatus.UnitElementObject.transform.position = position;
			int i = 0;
			while (i < this.FrameStatus.MyCollider.Length)
			{
				position = this.FrameStatus.MyCollider[i].center;
				// Collider centres are local to the frame, which sits at Enemy_PanelDepth, so
				// subtracting that depth puts the hit area at the drop depth.
				position.z = AbstractManager<DepthManager>.GetInstance().MITAMADropDepth - AbstractManager<DepthManager>.GetInstance().Enemy_PanelDepth;
				this.FrameStatus.MyCollider[i].center = position;
				i++;
			}
			int j = 0;
			while (j < this.FrameStatus.FrameObject.Length)
			{
				position = this.FrameStatus.FrameObject[j].transform.position;
				position.z = AbstractManager<DepthManager>.GetInstance().Enemy_PanelDepth;
				this.FrameStatus.FrameObject[j].transform.position = position;
				j++;
			}
			// The body goes under UnitAnchor when the frame has one, otherwise under the frame
			// root. It takes that parent's layer and is reset to the origin at unit scale.
			if (this.EnemyObj != null)
			{
				if (this.FrameStatus.UnitAnchor == null)
				{
					this.EnemyObj.transform.parent = this.FrameStatus.transform;
				}
				else
				{
					this.EnemyObj.transform.parent = this.FrameStatus.UnitAnchor.transform;
				}
				this.EnemyObj.ChangeLayer(this.EnemyObj.transform.parent.gameObject.layer);
				this.EnemyObj.transform.transform.localPosition = Vector3.zero;
				this.EnemyObj.transform.localScale = Vector3.one;
				this.EnemyGraphicInitScale = this.EnemyObj.transform.localScale;
			}
			if (this.NeedleObj != null)
			{
				this.NeedleObj.transform.parent = this.FrameObject.transform;
				this.NeedleObj.transform.position = new Vector3(0f, 0f, AbstractManager<DepthManager>.GetInstance().Enemy_NeedleDepth);
				// The needle stays hidden until SetNeedleOn.
				this.NeedleObj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Turns the needle to deg degrees about z, keeps its other angles, and shows it.
	/// </summary>
	public void SetNeedleOn(float deg)
	{
		if (this.NeedleObj != null)
		{
			Vector3 eulerAngles = this.NeedleObj.transform.localRotation.eulerAngles;
			eulerAngles.z = deg;
			this.NeedleObj.transform.localRotation = Quaternion.Euler(eulerAngles);
			this.NeedleObj.SetActive(true);
		}
	}

	public void SetNeedleOff()
	{
		if (this.NeedleObj != null)
		{
			this.NeedleObj.SetActive(false);
		}
	}

	public void SetInitPosition()
	{
		this.SetLineLanePosition(this.Info.Line, this.Info.Lane);
	}

	/// <summary>
	/// Records the cell and moves the frame to DropFactory's position for that cell, keeping the
	/// frame's current z.
	/// </summary>
	public void SetLineLanePosition(int Line, int Lane)
	{
		Vector3 position = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
		this.NowLine = Line;
		this.NowLane = Lane;
		this.SetPosition(position, false);
	}

	/// <summary>
	/// Moves the frame to pos plus the size offset, using only pos.x and pos.y. With ZAdaptation it
	/// also takes pos.z and switches the frame to the jump layer. The frame moves only when
	/// DOWNANGLERIGHT or DOWNANGLLEFT is set, while Position records pos in every case.
	/// </summary>
	public void SetPosition(Vector3 pos, bool ZAdaptation = false)
	{
		float z = this.FrameObject.transform.localPosition.z;
		if (ZAdaptation)
		{
			z = pos.z;
			this.FrameObject.ChangeLayer(this.m_JumpLayerObj.layer);
		}
		if (AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT)
		{
			this.FrameObject.transform.localPosition = new Vector3(pos.x + this.FramePositionHeight, pos.y + this.FramePositionWidth, z);
		}
		else if (AbstractManager<NewGameManager>.GetInstance().DOWNANGLLEFT)
		{
			this.FrameObject.transform.localPosition = new Vector3(pos.x + this.FramePositionHeight, pos.y + this.FramePositionWidth, z);
		}
		this.Position = pos;
	}

	public void SetAllScale(Vector3 Scale)
	{
		this.FrameObject.transform.localScale = Scale;
	}

	public void SetActive(bool active)
	{
		this.FrameObject.SetActive(active);
	}

	/// <summary>
	/// Adds half grey to the body shader's _addColor, which brightens it; SetDisableAddColor sets
	/// it back to zero.
	/// </summary>
	public void SetEnableAddColor()
	{
		this.EnemyMaterial.SetColor("_addColor", new Color(0.5f, 0.5f, 0.5f, 0f));
	}

	public void SetDisableAddColor()
	{
		this.EnemyMaterial.SetColor("_addColor", new Color(0f, 0f, 0f, 0f));
	}

	/// <summary>
	/// Hides the HP bar, counter, frame pieces and element icon, and leaves the body visible.
	/// </summary>
	public void UIPurge()
	{
		this.FrameStatus.HPBarRoot.SetActive(false);
		this.FrameStatus.CountRoot.SetActive(false);
		int i = 0;
		while (i < this.FrameStatus.FrameObject.Length)
		{
			this.FrameStatus.FrameObject[i].SetActive(false);
			i++;
		}
		this.FrameStatus.UnitElementObject.SetActive(false);
	}

	/// <summary>
	/// Restarts the hit flash, first stopping any flash in progress. The coroutine runs on
	/// FrameStatus, so it stops if that object is disabled or destroyed.
	/// </summary>
	public void EnemyGraphicFlash(bool Revers = true)
	{
		if (this.FlashFlg && this.FlashCoroutine != null)
		{
			this.FrameStatus.StopCoroutine(this.FlashCoroutine);
		}
		this.FlashFlg = true;
		this.FlashCoroutine = this.FrameStatus.StartCoroutine(this.EnemyGraphicFlashCoroutine(Revers, delegate
		{
			this.FlashFlg = false;
		}));
	}

	/// <summary>
	/// Durations are counted in frames scaled by DesignationFrameMul, and each step advances by the
	/// world frame-rate scale. Over scaletime the body grows by 0.5 while _addColor rises to white;
	/// the colour then snaps to white and the body shrinks back over time. With Revers the colour
	/// also fades to black, otherwise it stays white. Example with multiplier 1 and rate scale 1:
	/// two steps of +0.25 scale and +0.5 colour, then four steps of -0.125 scale and -0.25 colour.
	/// </summary>
	private IEnumerator EnemyGraphicFlashCoroutine(bool Revers, Handler Finish)
	{
		NewGameManager gameManager = AbstractManager<NewGameManager>.GetInstance();
		float scaletime = 2f * gameManager.DesignationFrameMul();
		float time = 4f * gameManager.DesignationFrameMul();
		float plusa = 1f / scaletime;
		float pluss = 0.5f / scaletime;
		float minusa = 1f / time;
		float minuss = 0.5f / time;
		Vector3 scale = this.EnemyGraphic.transform.localScale;
		scale.x = this.EnemyGraphicInitScale.x;
		scale.y = this.EnemyGraphicInitScale.y;
		this.EnemyGraphic.transform.localScale = scale;
		Color color = new Color(0f, 0f, 0f, 0f);
		for (float i = 0f; i < scaletime; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
		{
			float w_scale = AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			scale.x += pluss * w_scale;
			scale.y += pluss * w_scale;
			this.EnemyGraphic.transform.localScale = scale;
			color.r += plusa * w_scale;
			color.b += plusa * w_scale;
			color.g += plusa * w_scale;
			this.EnemyMaterial.SetColor("_addColor", color);
			yield return 0;
		}
		this.EnemyMaterial.SetColor("_addColor", new Color(1f, 1f, 1f, 0f));
		for (float i = 0f; i < time; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
		{
			float w_scale = AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			scale.x -= minuss * w_scale;
			scale.y -= minuss * w_scale;
			this.EnemyGraphic.transform.localScale = scale;
			if (Revers)
			{
				color.r -= minusa * w_scale;
				color.b -= minusa * w_scale;
				color.g -= minusa * w_scale;
				this.EnemyMaterial.SetColor("_addColor", color);
			}
			yield return 0;
		}
		if (Revers)
		{
			this.EnemyMaterial.SetColor("_addColor", new Color(0f, 0f, 0f, 0f));
		}
		// Scale snaps back to the initial values, so the stepped changes leave no drift.
		scale.x = this.EnemyGraphicInitScale.x;
		scale.y = this.EnemyGraphicInitScale.y;
		this.EnemyGraphic.transform.localScale = scale;
		this.FlashCoroutine = null;
		Finish();
		yield break;
	}

	/// <summary>
	/// Fires the frame animator trigger that FrameStatus picks by TouchActionTriggerNum; does
	/// nothing before a frame with an Animator is loaded.
	/// </summary>
	public void ToucAction()
	{
		if (this.FrameAnima != null)
		{
			this.FrameAnima.SetTrigger(this.FrameStatus.FrameAnimationTrigerName[this.FrameStatus.TouchActionTriggerNum]);
		}
	}

	/// <summary>
	/// Freezes the frame animation by setting its speed to 0; AnimationStopClear resumes it at
	/// normal speed.
	/// </summary>
	public void AnimationStop()
	{
		this.FrameAnima.speed = 0f;
	}

	public void AnimationStopClear()
	{
		this.FrameAnima.speed = 1f;
	}
}
