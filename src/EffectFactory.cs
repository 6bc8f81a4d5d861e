/*
 * Instantiates line and bullet effect prefabs and places each new instance at the local origin of
 * an anchor object.
 */
using UnityEngine;

public class EffectFactory : AbstractManager<EffectFactory>
{
	public GameObject AttackAnchor;

	public GameObject LinePrefab;

	public GameObject EffectAnchor;

	public GameObject EffectBullet_Blue;

	public GameObject EffectBullet_Red;

	public GameObject EffectBullet_Green;

	public GameObject EffectBullet_White;

	public GameObject EffectBullet_Black;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public GameObject CreateLine()
	{
		GameObject gameObject = Object.Instantiate(LinePrefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
		// Parenting keeps the world position, so localPosition is reset afterwards to put the line
		// on AttackAnchor's origin.
		gameObject.transform.parent = AttackAnchor.transform;
		gameObject.transform.localPosition = Vector3.zero;
		return gameObject;
	}

	public GameObject CreateBulletEffect(Color cr)
	{
		// White is the default, so any color other than blue, red, green or black, such as yellow,
		// gets the white bullet.
		GameObject original = EffectBullet_White;
		if (cr == Color.blue)
		{
			original = EffectBullet_Blue;
		}
		else if (cr == Color.red)
		{
			original = EffectBullet_Red;
		}
		else if (cr == Color.green)
		{
			original = EffectBullet_Green;
		}
		else if (cr == Color.black)
		{
			original = EffectBullet_Black;
		}
		GameObject gameObject = Object.Instantiate(original, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
		gameObject.transform.parent = EffectAnchor.transform;
		gameObject.transform.localPosition = Vector3.zero;
		return gameObject;
	}
}
