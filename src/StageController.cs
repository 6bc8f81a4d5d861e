/*
 * Builds the stage view model through StageFactory in Awake and hands its parts to the drop
 * factory, fishing line, camera, player and effect managers. It also sets depth values and
 * attaches tk2dButtons to the fish basket and menu button. Both buttons share ButtonDown, which
 * uses TagID to pick which public handler to raise. Start registers shadow filter toggles with the
 * animation speed manager, and OnDestroy removes the six cameras that Awake registered.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
	/// <summary>
	/// Raised when the fish basket is pressed; while null, presses are ignored.
	/// </summary>
	public Handler BikuButtonEvent = null;
	public Handler MenuButtonEvent = null;

	[HideInInspector]
	public StageModel Model
	{
		get;
		private set;
	}
	
    /// <summary>
    /// Counts the lane anchors of Model, so it is valid only after Awake has assigned Model.
    /// </summary>
    public int GetLane { get { return Model.DropLaneAnchor.Length; } }
    public int GetLine { get { return Model.HeightCount; } }
    public Camera GetViewCamera { get { return Model.ViewCamera; } }

    void Awake()
    {
		// Created first because every later step in Awake reads parts of this model.
		Model = AbstractManager<StageFactory>.GetInstance().CreateModel(StageFactory.ModelType.Stage).GetComponent<StageModel>();

		// Gives the drop factory the same lane anchors that GetLane counts, together with the row
		// count that GetLine reports.
		AbstractManager<DropFactory>.GetInstance().SetLineGameObject(Model.DropAnchor, Model.DropLaneAnchor, Model.HeightCount);


		tk2dButton button = Model.FishBasket.AddComponent<tk2dButton>();
		button.viewCamera = Model.ViewCamera;
		// TagID is the only way ButtonDown tells this button from the menu button, since both
		// subscribe the same handler.
		button.TagID = (int)buttonType.Biku;
		button.ButtonDownEvent += ButtonDown;



		button = Model.MenuButton.AddComponent<tk2dButton>();
		button.viewCamera = Model.ViewCamera;
		button.TagID = (int)buttonType.Menu;
		button.ButtonDownEvent += ButtonDown;
		// Unlike the basket button, the menu button gets empty sprite names, a 0.9 target scale
		// and zero scale and wait times.
		button.buttonDownSprite = string.Empty;
		button.buttonUpSprite = string.Empty;
		button.buttonPressedSprite = string.Empty;
		button.targetScale = 0.9f;
		button.scaleTime = 0f;
		button.pressedWaitTime = 0f;

		// Only z is replaced, so each object keeps its placed x and y while DepthManager supplies
		// its depth.
		Vector3 vec = Model.WallPanel.transform.position;
		vec.z = AbstractManager<DepthManager>.GetInstance().StageModel_WallPanelDepth;
		Model.WallPanel.transform.position = vec;

		vec = Model.BGHEXBoard.transform.position;
		vec.z = AbstractManager<DepthManager>.GetInstance().StageModel_BGHEXBoard;
		Model.BGHEXBoard.transform.position = vec;

		vec = Model.FishBasket.transform.position;
		vec.z = AbstractManager<DepthManager>.GetInstance().StageModel_FishBoxDepth;
		Model.FishBasket.transform.position = vec;

		Model.ResultRoot.SetActive(false);

		AbstractManager<FishingLineManager>.GetInstance().SetScreenViewCamera(Model.ViewCamera);
		AbstractManager<FishingLineManager>.GetInstance().SetModelViewCamera(Model.Model3DCamera);

		// Each camera is registered under its own scene type; OnDestroy deletes these same six
		// types, so a camera added here needs a matching delete there.
		AbstractManager<CameraManager>.GetInstance().AddCamera(CameraManager.CameraSceneType.StageMain, Model.ViewCamera, true);
		AbstractManager<CameraManager>.GetInstance().AddCamera(CameraManager.CameraSceneType.StageMain2, Model.ViewCamera2, false);
		AbstractManager<CameraManager>.GetInstance().AddCamera(CameraManager.CameraSceneType.StageMain3, Model.ViewCamera3, true);

		AbstractManager<CameraManager>.GetInstance().AddCamera(CameraManager.CameraSceneType.Stage3DMain, Model.Model3DCamera, false);

		AbstractManager<CameraManager>.GetInstance().AddCamera(CameraManager.CameraSceneType.StageDropEnd, Model.DropFishCamera, false);

		AbstractManager<CameraManager>.GetInstance().AddCamera(CameraManager.CameraSceneType.Stage3DBG, Model.ModelBGCamera, true);

		AbstractManager<StagePlayerManager>.GetInstance().SetPlayerController(Model.Plycon);

		AbstractManager<BufferDirectionEffectManager>.GetInstance().SetStockModel(Model.StockModel);
		AbstractManager<BufferDirectionEffectManager>.GetInstance().SetStockCountModel(Model.StockCountModel);

	}

	void OnDestroy()
	{
		// Guarded because GetInstance can return null during teardown, and then there is nothing
		// to delete.
		if (AbstractManager<CameraManager>.GetInstance() != null)
		{
			AbstractManager<CameraManager>.GetInstance().DeleteCamera(CameraManager.CameraSceneType.StageMain);
			AbstractManager<CameraManager>.GetInstance().DeleteCamera(CameraManager.CameraSceneType.StageMain2);
			AbstractManager<CameraManager>.GetInstance().DeleteCamera(CameraManager.CameraSceneType.StageMain3);
			AbstractManager<CameraManager>.GetInstance().DeleteCamera(CameraManager.CameraSceneType.Stage3DMain);
			AbstractManager<CameraManager>.GetInstance().DeleteCamera(CameraManager.CameraSceneType.StageDropEnd);
			AbstractManager<CameraManager>.GetInstance().DeleteCamera(CameraManager.CameraSceneType.Stage3DBG);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Registered here so the manager can hide and show Model.ShadowFilter through
		// ShadowFilterOff and ShadowFilterOn.
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddShadowOffMethod(ShadowFilterOff);
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddShadowOnMethod(ShadowFilterOn);
	}

	private void ShadowFilterOn()
	{
		Model.ShadowFilter.SetActive(true);
	}

	private void ShadowFilterOff()
	{
		Model.ShadowFilter.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
      
    }

	void ButtonDown(tk2dButton button)
	{
		// A TagID that matches neither enum value does nothing.
		switch (button.TagID)
		{
			case (int)buttonType.Biku:
			{
				if (BikuButtonEvent != null)
				{
					BikuButtonEvent();
				}
			}
			break;
			case (int)buttonType.Menu:
			{
				if (MenuButtonEvent != null)
				{
					MenuButtonEvent();
				}
			}
			break;
		}
	}
	/// <summary>
	/// The values are stored in tk2dButton.TagID by Awake and compared in ButtonDown.
	/// </summary>
	enum buttonType
	{
		Biku,
		Menu,
	}
}
