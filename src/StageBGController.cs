/*
 * Scrolls a stage background made of textured layer objects. SetBGModel(model) wraps each layer in
 * a StageBGStatus and enables Update. SetBGObject then fills or hides each layer with the
 * BGMaterialFactory model for the boss flag and layer index, and Update shifts each filled layer's
 * texture offset sideways every frame. The stop callbacks registered in Start freeze and resume
 * scrolling through BGSpeedRate.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageBGController : MonoBehaviour {

	private StageBGRootModel BGGameObject;

	private List<StageBGStatus> Status;

	private bool sppedAccele;
	private bool UpdateFlg;

	private float BGSpeedRate;

	// Use this for initialization
	void Awake () {
		sppedAccele = false;
		BGSpeedRate = 1.0f;
	}

	void Start(){

		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopMethod(StageObjectAnimationSpeedManager.StageObjectType.BackGround, AnimationStop);
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopClearMethod(StageObjectAnimationSpeedManager.StageObjectType.BackGround, AnimationStopClear);

	}
	
	public void SetAcceleSpeed(bool Accele){

		sppedAccele = Accele;

	}

	public void SetBGModel(StageBGRootModel model){

		Status = new List<StageBGStatus> ();

		BGGameObject = model;
		UpdateFlg = true;

		for(int i = 0 ; i < BGGameObject.BGGameObject.Length ; i++){
			Status.Add(new StageBGStatus(BGGameObject.BGGameObject[i]));
		}

	}
	public void LoadBGModel(int GraphicID,Handler Finish){
		AbstractManager<BGMaterialFactory>.GetInstance().BGDownLoad(GraphicID,Finish,Finish);
	}
	public void SetBGModel(bool Boss){
		SetBGObject(Boss);
	}


	// Update is called once per frame
	void Update () {

		if(!UpdateFlg){
			return;
		}

		for(int i = 0 ; i < Status.Count ; i++){

			if(Status[i].SetTexture){

				// The step is the frame-rate scale times the layer speed times BGSpeedRate, using
				// AcceleratorSpeed after SetAcceleSpeed(true). Mathf.Repeat wraps the result to
				// [0, 1), so 0.95 + 0.1 gives 0.05.
				float WorkOffset = Status[i].offset.x;

				if(!sppedAccele)WorkOffset += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale() * Status[i].model.Speed * BGSpeedRate;
				else			WorkOffset += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale() * Status[i].model.AcceleratorSpeed * BGSpeedRate;

				WorkOffset = Mathf.Repeat(WorkOffset,1.0f);

				Vector2 WorkVec = new Vector2(WorkOffset,0);

				Status[i].offset = WorkVec;
				Status[i].renderer.sharedMaterial.SetTextureOffset ("_MainTex", WorkVec);

			}

		}
	}

	private void AnimationStop(){
		BGSpeedRate = 0;
	}

	private void AnimationStopClear(){
		BGSpeedRate = 1.0f;
	}

	public void SetBGObject(bool Boss){


		// Status must already exist from SetBGModel(model). A layer with no model for this flag
		// and index is hidden and cleared.
		for(int i = 0 ; i < Status.Count ; i++){

			StageBGModel model;

			model = AbstractManager<BGMaterialFactory>.GetInstance().GetStageBGModel(Boss,i);

			if(model != null){
				Status[i].SetBG(model);
			}else{
				Status[i].BGReset();
			}

		}


	}

}


public class StageBGStatus{

	public GameObject BGObject;
	public MeshRenderer renderer;

	public StageBGModel model;

	public bool SetTexture;

	public Vector2 offset;

	public StageBGStatus(GameObject BGObject){

		this.BGObject = BGObject;
		renderer = BGObject.GetComponent<MeshRenderer>();

		SetTexture = false;

		// Layers start hidden and are not scrolled until SetBG gives them a model.
		BGObject.SetActive(false);

		this.offset = new Vector2();

	}

	public void SetBG(StageBGModel model){

		BGObject.SetActive(true);

		this.model = model;
		renderer.material = model.BGMaterial;
		// The offset is reset on the material just assigned, so the scroll restarts at zero.
		renderer.sharedMaterial.SetTextureOffset("_MainTex",Vector2.zero);

		SetTexture = true;
	
	}


	public void BGReset(){

		BGObject.SetActive(false);
		model = null;
		renderer.material = null;
		SetTexture = false;

	}


}
