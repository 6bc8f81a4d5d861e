/*
 * Simulates a fishing line as a chain of rigidbody child objects joined by hinge joints between
 * StartPosition and EndPosition. LateUpdate draws the chain through a LineRenderer. Awake builds
 * the chain, with index 0 as the start node and the last index as the end node. SetInitPosition
 * resets the chain, and SetPosition moves only its two ends. Both then call DistanceUpdate to
 * respace the joint anchors. LastObjectParge frees the end node to fall. Everything is kept in the
 * XY plane.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 釣り糸
/// </summary>
public class FishingLineController : MonoBehaviour {
	//釣り糸の状態
	private List<FishingLineJointStatus> ObjectList;
	
	//オブジェクトの質量
	public float	ObjectMass			= 20f;
	/// <summary>
	/// The end node's mass; by default it is twice as heavy as an inner node.
	/// </summary>
	public float	LastObjectMass		= 40f;

	//釣り糸分割数
	public int GameObjCount = 80;
	private int gameObjCount;

	//重力フラグ
	bool	gravity = true;
	
	private bool PhysicsFlg = true;

	public Vector3 StartPosition;
	public Vector3 EndPosition;
	public float MargeDistance = 1f;
	
	/// <summary>
	/// Last length applied to the anchors; DistanceUpdate does nothing while AllDistance still
	/// equals it.
	/// </summary>
	private float allDistance;
	[HideInInspector]
	public float AllDistance = 10f;

	/// <summary>
	/// Divisor on the per-joint anchor spacing: a length of 10 with 80 nodes gives 10/79/2.2 ≈
	/// 0.0575.
	/// </summary>
	public float	LineDeflectionwidthSuppress		= 2.2f;

	private LineRenderer LineRender;

	void Awake () {

		if( gameObjCount != GameObjCount ){
			gameObjCount = GameObjCount;
		}

		LineRender = GetComponent<LineRenderer>();
	
		ObjectList = new List<FishingLineJointStatus>();

		GameObject obj;
		Vector3 dirVector = EndPosition - StartPosition;
		dirVector.z = 0;
		// Spacing per node with Z dropped; dividing by count-1 puts the first node on
		// StartPosition and the last on EndPosition.
		Vector3 propability = dirVector / (gameObjCount -1);
		
		gameObjCount = GameObjCount;

		for( int i=0; i<gameObjCount; i++ ){
			// オブジェクト生成
			obj = new GameObject();
			obj.transform.parent = transform;
			obj.transform.localPosition = StartPosition + propability * i;
			
			// RigidBody生成
			Rigidbody body = obj.AddComponent<Rigidbody>();
			body.mass = ObjectMass;
			// The end nodes ignore gravity and cannot rotate, so they stay where they are placed;
			// inner nodes are locked only in Z.
			if( i == 0 || i == GameObjCount-1 ){
				body.useGravity = false;
				body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
				if( i == GameObjCount-1 ){
					body.mass = LastObjectMass;
				}
			}else {
				body.useGravity = gravity;
				body.constraints = RigidbodyConstraints.FreezePositionZ;
			}
			
			// Hingeジョイント接続
			if( i != 0 ){
				HingeJoint joint = obj.AddComponent<HingeJoint>();
				// Each node hangs from the one before it, so node 0 alone has no joint;
				// DistanceUpdate relies on this by starting at index 1.
				joint.connectedBody = ObjectList[i - 1].body.GetComponent<Rigidbody>();
				// Anchors are written only by this class, in SetInitPosition and DistanceUpdate.
				joint.autoConfigureConnectedAnchor = false;
				ObjectList.Add( new FishingLineJointStatus( obj, body, joint ) );
			} else {
				ObjectList.Add( new FishingLineJointStatus( obj, body, null ) );
			}
		}
	}

	void SetInitPosition(){
		Vector3 dirVector = EndPosition - StartPosition;
		dirVector.z = 0;
		Vector3 propability = dirVector / (gameObjCount -1);

		for( int i=0; i<gameObjCount; i++ ){
			// オブジェクトの位置
			ObjectList[i].obj.transform.localPosition = StartPosition + propability * i;
		}

		for( int i=0; i<gameObjCount; i++ ){

			// 物理を戻す
			Rigidbody body = ObjectList[i].body;
			// Clears momentum left over from before the reset.
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;

			// Locks the end node again, undoing LastObjectParge.
			if( i == GameObjCount-1 ){
				ObjectList[i].body.useGravity = false;
				ObjectList[i].body.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			}

			// Hingeジョイント接続
			if( i != 0 ){
				HingeJoint joint = ObjectList[i].joint;
				// The anchor becomes the offset from the previous node; DistanceUpdate replaces it
				// with an X-only spacing if the length changed.
				joint.connectedAnchor = ObjectList[i].obj.transform.localPosition - ObjectList[i - 1].obj.transform.localPosition;
			}
		}
		AllDistance = Vector3.Distance( StartPosition, EndPosition );
		DistanceUpdate();
	}

	/// <summary>
	/// Only the two ends move here; the inner nodes follow through the joints.
	/// </summary>
	public void SetPosition( Vector3 StartPosition, Vector3 EndPosition ){

		this.StartPosition = new Vector3( StartPosition.x, StartPosition.y, 0f);
		this.EndPosition = new Vector3( EndPosition.x, EndPosition.y, 0f);

		//終点オブジェクトの設定
		ObjectList[0].obj.transform.localPosition	= this.StartPosition;
		ObjectList[ ObjectList.Count -1].obj.transform.localPosition	= this.EndPosition;

		AllDistance = Vector3.Distance( this.StartPosition, this.EndPosition );
		DistanceUpdate();
	}

	private void DistanceUpdate(){
		if( allDistance != AllDistance ){
			allDistance = AllDistance;

			float objDistance = allDistance / (ObjectList.Count - 1) / LineDeflectionwidthSuppress;

			for( int i=1; i < ObjectList.Count; i++ ){
				Vector3 v = ObjectList[i].joint.connectedAnchor;
				v.x = objDistance;
				v.y = 0;
				v.z = 0;
				ObjectList[i].joint.connectedAnchor = v;

			}
		}
	}

	public void SetInitPosition( Vector3 StartPosition, Vector3 EndPosition ){
		this.StartPosition = new Vector3( StartPosition.x, StartPosition.y, 0f);
		this.EndPosition = new Vector3( EndPosition.x, EndPosition.y, 0f);

		SetInitPosition();
	}

	public void LastObjectParge(){
		// Gives the end node gravity and free rotation so it hangs from the line until
		// SetInitPosition locks it again.
		ObjectList[GameObjCount-1].body.useGravity = gravity;
		ObjectList[GameObjCount-1].body.constraints = RigidbodyConstraints.FreezePositionZ;

	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void LateUpdate(){
		LineUpdate();
	}

	public void LineUpdate(){
		// Drops inner nodes closer than MargeDistance to the last kept point but always keeps both
		// ends. With nodes 0.3 apart and MargeDistance 1, about every fourth node is drawn.
		if( PhysicsFlg ){
			List<Vector3> dataPoints = new List<Vector3>();
			dataPoints.Add(ObjectList[0].obj.transform.position);
			
			Vector3 prevPosition = ObjectList[0].obj.transform.position;
			for (int i = 1; i < GameObjCount-1; i++)
			{
				float distance = Vector3.Distance(prevPosition, ObjectList[i].obj.transform.position);
				if (distance > MargeDistance)
				{
					dataPoints.Add(ObjectList[i].obj.transform.position);
					prevPosition = ObjectList[i].obj.transform.position;
				}
			}
			dataPoints.Add(ObjectList[GameObjCount-1].obj.transform.position);

			LineRender.SetVertexCount(dataPoints.Count);
			for (int j = 0; j < dataPoints.Count; ++j)
			{
				LineRender.SetPosition(j, dataPoints[j]);
			}
		} else {
			// Without physics the line is drawn as one straight segment between the end nodes.
			LineRender.SetVertexCount(2);
			LineRender.SetPosition (0, ObjectList [0].obj.transform.position);
			LineRender.SetPosition (1, ObjectList [ObjectList.Count - 1].obj.transform.position);
		}
	}
}
/// <summary>
/// 釣り糸のジョイント情報はここに記録されている
/// </summary>
public class FishingLineJointStatus {
	public GameObject	obj;	// オブジェクト
	public Rigidbody	body;	// RigidBody
	public HingeJoint	joint;	// Hingeジョイント

	public FishingLineJointStatus( GameObject obj, Rigidbody body, HingeJoint joint ) {
		this.obj = obj;
		this.body = body;
		this.joint = joint;
	}
}
