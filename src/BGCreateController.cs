using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolls up to four background textures by moving their UV offset each frame.
/// </summary>
public class BGCreateController : MonoBehaviour {
	public StageBGModel model1;
	public StageBGModel model2;
	public StageBGModel model3;
	public StageBGModel model4;
	public StageBGRootModel Root;
	
	private List<StageBGStatus> Status;
	private float WorldFrameRate;
	bool sppedAccele = false;
	// Use this for initialization
	void Start () {
		Status = new List<StageBGStatus>();
		for(int i =0 ;i< Root.BGGameObject.Length;++i)
		{
			Status.Add(new StageBGStatus(Root.BGGameObject[i]));
		}
		// SetBGObject reads Status[0] to Status[3], so Root must provide at least as many BG
		// objects as there are models assigned.
		SetBGObject();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateWorldFrameRate();
		// The S key toggles between normal and accelerated scroll speed.
		if( Input.GetKeyDown( KeyCode.S ) )
		{
			sppedAccele = !sppedAccele;
		}
		for(int i =0 ;i< Status.Count;++i)
		{
			if( Status[i].SetTexture )
			{
				float x = Status[i].offset.x;
				if(!sppedAccele)
				{
					x += (GetWorldFrameRateScale() * Status[i].model.Speed);
				}else
				{
					x += (GetWorldFrameRateScale() * Status[i].model.AcceleratorSpeed);
				}
				// Wrapping the offset into the range 0 to 1 keeps it from growing without limit.
				// Example: 1.02 becomes 0.02.
				x = Mathf.Repeat(x, 1);
				Vector2 v = new Vector2(x ,0);
				Status[i].offset = v;
				// This writes to sharedMaterial, so every renderer using the same material scrolls
				// with it.
				Status[i].renderer.sharedMaterial.SetTextureOffset ("_MainTex", v);
			}
		}
	}
	
	public void SetBGObject()
	{
		
		if(model1 != null){
			Status[0].SetBG(model1);
		}
		if(model2 != null){
			Status[1].SetBG(model2);
		}
		if(model3 != null){
			Status[2].SetBG(model3);
		}
		if(model4 != null){
			Status[3].SetBG(model4);
		}
	}

	private void UpdateWorldFrameRate() {
		// This is the ratio of the frame time to the target frame time. Example: a target of 30
		// and deltaTime 1/60 give 0.5. When no target is set, the fixed step rate is used instead.
		float targetRate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 1f / Time.fixedDeltaTime;
		WorldFrameRate = Time.unscaledDeltaTime * targetRate;
	}

	public float GetWorldFrameRateScale() {
		return WorldFrameRate * Time.timeScale;
	}
}
