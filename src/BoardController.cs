using UnityEngine;

public class BoardController : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Registers this board's BoxCollider once at start; with no BoxCollider, null is passed.
		BoxCollider boox = this.gameObject.GetComponent<BoxCollider>();
		AbstractManager<ColliderJudgeManager>.GetInstance().AddBoardCollider(boox);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
