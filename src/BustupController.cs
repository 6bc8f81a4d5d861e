/*
 * Animates character bust-ups in three screen slots: 0 left, 1 right, 2 centre. Each slot's
 * current character is tracked in a BustupStatus. Instances are cached in bustupDict under a key
 * built from character and pose, so a repeat appearance reuses the object instead of loading it
 * again. Appear and disappear run as per-frame coroutines started through the AdvScriptManager.
 * They step position and sprite alpha over AnimFrame frames, then call the Finish handler.
 * InitializeBustup must run first, since it creates the slot array and the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BustupController : MonoBehaviour {

	public GameObject[] CharacterObjectRoot;

	public float BustupRightPosition;
	public float BustupLeftPosition;
	public float BustupRightHidePosition;
	public float BustupLeftHidePosition;
	public int	AnimFrame = 24;
	private int baseAnimFrame = -1;
	/// <summary>
	/// One entry per slot, indexed by pos; it is null until InitializeBustup runs.
	/// </summary>
	private BustupStatus[] NowStatus;

	// Use this for initialization
	public void InitializeBustup () {
		NowStatus = new BustupStatus[3];
		for(int i = 0 ;i < 3;++i)
		{
			NowStatus[i] = new BustupStatus();
		}
		if(bustupDict != null)
		{
			// Re-initialising deactivates the slots and destroys every cached instance from the
			// previous run before a fresh cache is built.
			FinalizeFunction();
		}
		bustupDict = new Dictionary<string, GameObject>();
		// Integer division: 24 frames at a multiplier of 2 gives 12; every call divides the first
		// value seen.
		if(baseAnimFrame < 0) baseAnimFrame = AnimFrame;
		AnimFrame = baseAnimFrame / Mathf.Max(1, (int)AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul());
	}

	public void AppearCharacter(int who,int pose,int pos,Handler Finish,bool isFade)
	{
		// Highlights the arriving slot and dims the others before the animation starts.
		ControllBustupAction(pos, true);
		if(!isFade)
		{
			AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine (MoveCharaCoroutine(who,pose,pos,Finish));
		}
		else
		{
			AbstractManager<AdvScriptManager>.GetInstance ().StartAdventureCoroutine (CrossFadeCharaCorotine(who,pose,pos,Finish));
		}
	}

	private IEnumerator MoveCharaCoroutine(int who , int pose,int pos,Handler Finish)
	{
		bool loop = true;
		GameObject go = null;

		string unique_key = who.ToString () + pose.ToString();
		if(!bustupDict.ContainsKey(unique_key))
		{
			GameObject obj = null;
            AbstractManager<BustupFactory>.GetInstance().CacheDownLoadBustup(who, pose, new HandlerObject((GameObject _object) =>
			{
				obj = _object;
				loop = false;	
			}));
			// Yields one frame at a time until the download callback fires, and only then uses the
			// result.
			while(loop)
			{
				yield return 0;
			}
			if(obj != null)
			{
				go = Instantiate(obj) as GameObject;
				Vector3 local_pos = go.transform.localPosition;
				// Setting the parent keeps the world position, so the prefab's own local offset is
				// restored under the slot root.
				go.transform.parent = CharacterObjectRoot[pos].transform;
				go.transform.localPosition = local_pos;
				// Characters numbered 7 or below are mirrored in the right slot. Higher numbers
				// are mirrored in the left slot, so each group faces inward.
				if(who <= 7)
				{
					Vector3 rot = (pos == 1) ? new Vector3(0,180,0) : Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(rot);
				}
				else
				{
					Vector3 rot = (pos == 0) ? new Vector3(0,180,0) : Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(rot);
				}
				go.ChangeLayer(CharacterObjectRoot[pos].layer);
				bustupDict.Add(unique_key, go);
			}
		}
		else
		{
			go = bustupDict[unique_key];
			Vector3 local_pos = go.transform.localPosition;
			go.transform.parent = CharacterObjectRoot[pos].transform;
			go.transform.localPosition = local_pos;
			go.ChangeLayer(CharacterObjectRoot[pos].layer);
			if(who <= 7)
			{
				Vector3 rot = (pos == 1) ? new Vector3(0,180,0) : Vector3.zero;
				go.transform.localRotation = Quaternion.Euler(rot);
			}
			else
			{
				Vector3 rot = (pos == 0) ? new Vector3(0,180,0) : Vector3.zero;
				go.transform.localRotation = Quaternion.Euler(rot);
			}
		}

		if(go != null)
		{
			NowStatus[pos].SetStatus(who, go, pose, pos, true);
			// Characters above 7 get a local z of 0.1, which changes how they stack against the
			// other slots.
			if(who > 7) NowStatus[pos].SetDepth (0.1f);
			Vector3 v = NowStatus[pos].Getposition();
			float alpha = 1.0f / AnimFrame;
			Color color = new Color(1,1,1,0);
			float dist, xVec;
			if(pos == 0)
			{
				// Per-frame step size from the off-screen to the on-screen position. With hide
				// -10, shown -4 and AnimFrame 24, the step is 0.25, and 24 steps cover exactly the
				// 6 units.
				dist = (Mathf.Abs(BustupLeftHidePosition) - Mathf.Abs (BustupLeftPosition)) / AnimFrame;
				v.x = BustupLeftHidePosition;
				xVec = 1;
			}
			else if(pos == 1)
			{
				dist = (Mathf.Abs(BustupRightHidePosition) - Mathf.Abs (BustupRightPosition)) / AnimFrame;
				v.x = BustupRightHidePosition;
				xVec = -1;
			}
			else
			{
				xVec = dist = 0;
				v.x = 0;
			}
			NowStatus[pos].SetPosition(v);
			NowStatus[pos].SetSpritesColor(color);
			for(int i = 0;i < AnimFrame;i++)
			{
				if(pos != 2)
				{
					v.x += dist * xVec;
					if(pos == 0)
					{
						// The clamp expects LeftHide below Left and Right below RightHide. It
						// stops any rounding overshoot past the resting position.
						v.x = Mathf.Clamp(v.x, BustupLeftHidePosition, BustupLeftPosition);
					}
					else
					{
						v.x = Mathf.Clamp(v.x, BustupRightPosition, BustupRightHidePosition);
					}
					NowStatus[pos].SetPosition(v);
				}
				color.a += alpha;
				
				NowStatus[pos].SetSpritesColor(color);
				yield return 0;
			}
		}
		else
		{
			// When loading fails, one frame still passes before Finish so callers get the same
			// asynchronous shape.
			yield return 0;
		}
        if(Finish != null) Finish();
	}

	public IEnumerator CrossFadeCharaCorotine(int who, int pose_type, int pos,Handler Finish)
	{
		Color oc = Color.white;
		Color nc = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		// A cross-fade needs an occupied slot. An empty slot skips straight to Finish without
		// showing anything.
		if(NowStatus[pos].Chara != null)
		{
			// The old state is copied before the slot is overwritten, so the outgoing sprite can
			// keep fading while the slot points at the new one.
			BustupStatus OldStatus = NowStatus[pos].Clone();
			bool loop = true;
			GameObject go = null;
			string unique_key = who.ToString () + pose_type.ToString();
			if(!bustupDict.ContainsKey(unique_key))
			{
				GameObject obj = null;
                AbstractManager<BustupFactory>.GetInstance().CacheDownLoadBustup(who, pose_type, new HandlerObject((GameObject _object) =>
				{
					obj = _object;
					loop = false;	
				}));
				while(loop)
				{
					yield return 0;
				}
				if(obj != null)
				{
					go = Instantiate(obj) as GameObject;
					Vector3 local_pos = OldStatus.Chara.transform.localPosition;
					go.transform.parent = CharacterObjectRoot[pos].transform;
					go.transform.localPosition = local_pos;
				if(who <= 7)
				{
					Vector3 rot = (pos == 1) ? new Vector3(0,180,0) : Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(rot);
				}
				else
				{
					Vector3 rot = (pos == 0) ? new Vector3(0,180,0) : Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(rot);
				}
					go.ChangeLayer(CharacterObjectRoot[pos].layer);
					bustupDict.Add(unique_key, go);
				}
			}
			else
			{
				go = bustupDict[unique_key];
				go.transform.parent = CharacterObjectRoot[pos].transform;
				go.ChangeLayer(CharacterObjectRoot[pos].layer);
				if(who <= 7)
				{
					Vector3 rot = (pos == 1) ? new Vector3(0,180,0) : Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(rot);
				}
				else
				{
					Vector3 rot = (pos == 0) ? new Vector3(0,180,0) : Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(rot);
				}
			}
			
			if(go != null)
			{
				NowStatus[pos].SetStatus(who, go, 0, pos, true);
				// The new character takes the outgoing one's position, so the swap happens in
				// place with no slide.
				NowStatus[pos].SetPosition(OldStatus.Getposition());
				float alpha = 1.0f / AnimFrame;
				for(int i = 0;i < AnimFrame;i++)
				{
					// Alpha moves by 1/AnimFrame per frame in both directions, so the two sprites
					// cross at the halfway frame.
					oc.a -= alpha;
					OldStatus.SetSpritesColor(oc);
					nc.a += alpha;
					NowStatus[pos].SetSpritesColor(nc);
					yield return 0;
				}
				// If the same cached object was chosen again, it is left active, so the new pose
				// stays visible.
				if(OldStatus.Chara != go) OldStatus.Chara.SetActive(false);
				OldStatus.Clear();
			}
		}
		yield return 0;
        if (Finish != null) Finish();
	}

	public void DisappearCharacter(int pos,Handler Finish)
	{
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(DisappearCharaCoroutine(pos,Finish));
	}

	private IEnumerator DisappearCharaCoroutine(int pos,Handler Finish)
	{
		// Finish is called without a null check on both paths of this coroutine, so callers must
		// pass a handler.
		if(NowStatus[pos].Chara == null)
		{
			yield return 0;
			Finish();
			yield break;
		}
		BustupStatus old = NowStatus[pos].Clone();
		// The slot is freed at once, so a new appearance can fill it while the old character is
		// still sliding out.
		NowStatus[pos].Clear();
		Vector3 v = old.Getposition();
		float alpha = 1.0f / AnimFrame;
		Color color = new Color(1,1,1,1);
		float dist,xVec;
		if(pos == 0)
		{
			// The same step size as the slide-in, applied in the opposite direction, from the
			// shown position toward the hide position.
			dist = (Mathf.Abs(BustupLeftHidePosition) - Mathf.Abs (BustupLeftPosition)) / AnimFrame;
			v.x = BustupLeftPosition;
			xVec = -1;
		}
		else if(pos == 1)
		{
			dist = (Mathf.Abs(BustupRightHidePosition) - Mathf.Abs (BustupRightPosition)) / AnimFrame;
			v.x = BustupRightPosition;
			xVec = 1;
		}
		else
		{
			dist = 0;
			v.x = 0;
			xVec = 0;
		}
		old.SetPosition(v);
		old.SetSpritesColor (color);
		for(int i = 0;i < AnimFrame;i++)
		{
			if(pos != 2)
			{
				v.x += dist * xVec;
				if(pos == 0)
				{
					v.x = Mathf.Clamp(v.x, BustupLeftHidePosition, BustupLeftPosition);
				}
				else
				{
					v.x = Mathf.Clamp(v.x, BustupRightPosition, BustupRightHidePosition);
				}
				old.SetPosition(v);
			}
			color.a -= alpha;
			old.SetSpritesColor(color);
			yield return 0;
		}
		// Deactivates the old object only if the slot has not since been refilled with that same
		// cached instance.
		if(NowStatus[pos].Chara != old.Chara) old.Chara.SetActive(false);
		old.Clear();
		Finish();
	}
	
	#region Bustup_Dictionary
	private Dictionary<string,GameObject> bustupDict;
	
	#endregion
	
	/// <summary>
	/// Parks the slot's character at an off-screen x, hides it and empties the slot. The cached
	/// instance itself stays alive.
	/// </summary>
	private void DisableBustup(int pos)
	{
		if(NowStatus[pos].Chara != null)
		{
			Vector3 v = NowStatus[pos].Chara.transform.localPosition;
			switch(pos)
			{
			case 0:
				v.x = BustupLeftHidePosition;
				break;
			case 1:
				v.x = BustupLeftHidePosition;
				break;	
			default:break;
			}
			NowStatus[pos].SetPosition(v);
			NowStatus[pos].Chara.SetActive(false);
			NowStatus[pos].Clear();
		}
	}
	
	public void ControllBustupAction(int target, bool other_dark)
	{
		for(int i = 0 ;i < NowStatus.Length;i++)
		{
			if(NowStatus[i].Chara == null) continue;
			if(other_dark)
			{
				if(i == target)
				{
					NowStatus[i].SetSpritesColor(Color.white);	
				}
				else
				{
					// Non-target characters are tinted to half brightness. The alpha is also
					// forced to 1 here, and this applies to the white tint as well.
					NowStatus[i].SetSpritesColor( new Color(0.5f,0.5f,0.5f));
				}
			}
			else
			{
				NowStatus[i].SetSpritesColor(Color.white);
			}
		}
	}
	
	/// <summary>
	/// Expects InitializeBustup to have created both NowStatus and bustupDict.
	/// </summary>
	public void FinalizeFunction()
	{
		for(int i = 0;i < NowStatus.Length;i++)
		{
			DisableBustup(i);
		}
		foreach(GameObject go in bustupDict.Values)
		{
			Destroy(go);
		}
		bustupDict.Clear();
	}

	public Transform GetCharacterObjectRoot(int pos)
	{
		return CharacterObjectRoot [pos].transform;
	}

	/// <summary>
	/// Per-slot view of one displayed character: its object, the tk2dSprite on the object's first
	/// child and that child's renderer.
	/// </summary>
	private class BustupStatus
	{
		public int Id
		{
			get;
			private set;
		}

		public GameObject Chara
		{
			get;
			private set;
		}

		public tk2dSprite PoseSprite
		{
			get;
			private set;
		}

		MeshRenderer MeshRenderer;
		private float defaultDepth = 0;

		public void SetStatus(int id, GameObject charaObj , int pose , int pos ,bool _active)
		{
			Id = id;
			Chara = charaObj;
			Chara.SetActive (_active);

			SetPoseSprite (Chara);
		}

		public void SetPoseSprite(GameObject go)
		{
			if (go == null) {
				return;
			}
			// Assumes the pose sprite and its renderer sit on the first child of the bust-up
			// object.
			PoseSprite = go.transform.GetChild (0).gameObject.GetComponent<tk2dSprite> ();
			MeshRenderer = go.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ();
			if(MeshRenderer != null )
			{
				MeshRenderer.materials[0].shader = AbstractManager<BustupFactory>.GetInstance().Shader;
			}
		}

		public void SetPose(int pos , int pose)
		{

		}

		public void SetSpritesColor(Color color)
		{
			if(PoseSprite != null)	PoseSprite.color = color;
		}

		public void SetDepth(float depth)
		{
			if(Chara != null)
			{
				Vector3 v = Chara.transform.localPosition;
				v.z = depth;
				Chara.transform.localPosition = v;
			}
		}

		public void SetPosition(Vector3 vec)
		{
			if(Chara != null)
			{
				Chara.transform.localPosition = vec;
			}
		}
		
		public Vector3 Getposition()
		{
			if(Chara != null)
			{
				return Chara.transform.localPosition;
			}
			else
			{
				return Vector3.zero;
			}
		}

		public void Clear()
		{
			Chara = null;
			PoseSprite = null;
		}

		public BustupStatus Clone()
		{
			// Copies the object, sprite and depth but not Id, so a clone is only fit for animating
			// the outgoing sprite.
			return new BustupStatus(){Chara = this.Chara, PoseSprite = this.PoseSprite, defaultDepth = this.defaultDepth};
		}
	}
}
