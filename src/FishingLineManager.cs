/*
 * Draws a line from a 3D model, projected into screen-camera space, to an end point. Awake builds
 * the line object under Anchor, keeps it hidden, and makes two empty marker objects under this
 * manager. SetPosition shows the line, sets its first endpoints and moves the start marker. While
 * the line is visible, FixedUpdate refreshes its endpoints every physics step. Both cameras and
 * the model object must be set before SetPosition, or GetStartPosition has nothing to read.
 */
using UnityEngine;

public class FishingLineManager : AbstractManager <FishingLineManager>{

	private FishingLineController	Controller;
	private GameObject				FishingLineObj;
	public GameObject				Anchor;

	private GameObject				StartPosition;	// 線の始点
	private GameObject				EndPosition;	// 線の終点

	Camera							ModelViewCamera;	// モデル表示のカメラ
	GameObject						ModelObject;
	Camera							ScreenViewCamera;	// 画面表示のカメラ
	
	
	private void Awake(){
		
		FishingLineObj = AbstractManager <FishingLineFactory>.GetInstance().CreateFishing();
		// Anchor is a public field and must already be assigned when Awake runs.
		FishingLineObj.transform.parent = Anchor.transform;
		FishingLineObj.transform.localPosition = Vector3.zero;
		Controller = FishingLineObj.GetComponent<FishingLineController>();
		FishingLineObj.SetActive( false );

		// 終始点の代替オブジェクト
		StartPosition = new GameObject();
		EndPosition = new GameObject();
		StartPosition.transform.parent = gameObject.transform;
		EndPosition.transform.parent = gameObject.transform;

	}
	
	private void Start(){
		
	}
	
	private void FixedUpdate(){

		// ルアー座標変換
		if( FishingLineObj.activeInHierarchy )
		{
			// The end is read from the EndPosition object, not from the End passed to SetPosition,
			// so the line follows wherever that object is moved.
			Controller.SetPosition( GetStartPosition() , EndPosition.transform.position );
		}
	}
	
	private void LateUpdate(){
	}

	public void SetModelViewCamera ( Camera ModelView ){
		ModelViewCamera = ModelView;
	}
	public void SetScreenViewCamera ( Camera ScreenView ){
		ScreenViewCamera = ScreenView;
	}

	public void SetStartObject ( GameObject obj ){
		ModelObject = obj;
	}

	/// <summary>
	/// Takes the model's world position to the model camera's viewport, then back to world space
	/// through the screen camera. The viewport z (the distance from the camera) carries over, and z
	/// is then forced to 0.
	/// </summary>
	Vector3 GetStartPosition( ){

		// 3D空間のルアーの座標を2D座標に変換
		Vector3 viewpos = ScreenViewCamera.ViewportToWorldPoint(ModelViewCamera.WorldToViewportPoint( ModelObject.transform.position ));
		viewpos.z = 0.0f;
		
		return viewpos;
	}

	public void SetPosition( Vector3 End )
	{
		FishingLineObj.SetActive( true );

		// サイズ調整
		Controller.SetInitPosition( GetStartPosition() , End );

		// Only the start marker is moved here; EndPosition keeps its current position.
		StartPosition.transform.position = GetStartPosition();
	}
	
	public void LineOff( )
	{
		// 終始点をアンカーの子に戻す
		StartPosition.transform.parent = Anchor.transform;
		EndPosition.transform.parent = Anchor.transform;
		
		FishingLineObj.SetActive( false );

	}

	public void LastObjParge()
	{
		// 終始点をアンカーの子に戻す
		StartPosition.transform.parent = Anchor.transform;
		EndPosition.transform.parent = Anchor.transform;

        // Both markers are placed under Anchor before the controller's own clean-up runs.
        Controller.LastObjectParge();
	}

	public GameObject GetStartObj(){

		return StartPosition;

	}
	public GameObject GetEndObj(){
		
		return EndPosition;
		
	}
}
