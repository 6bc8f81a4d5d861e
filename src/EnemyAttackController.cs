/*
 * Drives one enemy attack effect object, which destroys itself when done. Three movement modes are
 * offered. StartMove travels in a straight line per frame after a delay. StartMove2 hands the
 * flight to a DamageTrailer between two temporary anchor objects and starts player damage when it
 * lands. StartMove3 simply waits and then removes the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyAttackController : MonoBehaviour {

	public tk2dSprite sprite;
	public BoxCollider collider1;

	private EnemyFactory.AttackKind m_kind;
	private int m_attr;
	private int m_fromId;
	private int m_toId;

	private Vector3 m_sPos;	//	はじめの位置
	private Vector3 m_dir;	//	方向
	private Vector3 m_dPos;	//	最終の位置 

	private float m_speed;
	private float m_time;

	private float m_startDelay;

	private DamageTrailer dt;

	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Startup(EnemyFactory.AttackKind kind, int attr, int fromId, int toId) {
		m_kind = kind;
		m_attr = attr;
		m_fromId = fromId;
		m_toId = toId;
	}

	public void StartMove(Vector3 sPos, Vector3 dir, float speed, float time, float startDelay) {

		m_sPos = sPos;
		m_dir = dir.normalized;
		m_speed = speed;
		m_time = time;
		m_startDelay = startDelay;

		StartCoroutine(MoveCoroutine());
	}

	IEnumerator MoveCoroutine() {

		yield return new WaitForSeconds(m_startDelay);

		sprite.gameObject.SetActive(true);

		// Counts frames, not seconds, so m_time is a frame count here.
		int crntTime = 0;

		while(true) {

			crntTime++;
			// Position is recomputed from the start each frame, not accumulated. With speed 0.1
			// and time 10, the end point is sPos plus one unit along the normalised direction.
			Vector3 pos = m_sPos + m_dir * m_speed * crntTime;
			transform.localPosition = pos;

			if(crntTime >= m_time) {
				break;
			}
			yield return 0;
		}

		Destroy(gameObject);
	}

	public void StartMove2(Vector3 sPos, Vector3 dPos, float speed, float time, float startDelay) {

		m_sPos = sPos;
		m_dPos = dPos;
		m_speed = speed;
		m_time = time;
		m_startDelay = 0;

		sprite.gameObject.SetActive(true);
		dt = gameObject.AddComponent<DamageTrailer>();
		// Two throwaway GameObjects mark the world-space start and end points. They are destroyed
		// in Move2Finish.
		dt.SourcePosition = new GameObject();
		dt.SourcePosition.transform.position = m_sPos;

		dt.TargetPosition = new GameObject();
		dt.TargetPosition.transform.position = m_dPos;

		dt.TrailObject = gameObject;

		dt.Duration = 0.5f;
		// Landing triggers player damage first, then removes the anchors and this object.
		dt.OnFinishedSimulateEvent = Move2Finish;
		dt.StartSimulate();
	}

	void Move2Finish()
	{
		AbstractManager<StagePlayerManager>.GetInstance().StartPlayerDamage();
		Destroy(dt.SourcePosition);
		Destroy(dt.TargetPosition);

		Destroy(gameObject);
	}

	public void StartMove3(float time, float startDelay, Handler Finish) {
		StartCoroutine(Move3Coroutine(time, startDelay, Finish));
	}

	IEnumerator Move3Coroutine(float time, float startDelay, Handler Finish) {

		// The wait is measured in seconds, after which the object removes itself.
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
