using UnityEngine;

public class BulletController : MonoBehaviour {

	/// <summary>
	/// Both objects must have an Animation component, or Awake leaves a null and PlayAnime throws.
	/// </summary>
	public GameObject BulletObject;
	public GameObject BulletObject2;
	[HideInInspector]
	public Animation animation;
	private Animation animation2;

	// Use this for initialization
	void Awake () {
		animation =  BulletObject.GetComponent<Animation>();
		animation2 =  BulletObject2.GetComponent<Animation>();
	}

	// Update is called once per frame
	void Update () {
	
	}
	void Start () {
	}

	/// <summary>
	/// Plays the same clip name on both objects, so both must contain a clip with that name.
	/// </summary>
	public void PlayAnime(string Name){
		animation.Play(Name);
		animation2.Play(Name);
	}
}
