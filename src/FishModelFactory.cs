/*
 * Instantiates fish models and particle effects chosen by FishModelType, handing each to the
 * Finish callback one frame later.
 */
using System.Collections;
using UnityEngine;

public class FishModelFactory : AbstractManager<FishModelFactory>
{
	public enum FishModelType
	{
		Bronze,
		Silver,
		Gold,
		Rainbow
	}

	public GameObject[] FishModels;

	public FishParticleModel Particle;

	public void CreateFishModel(FishModelType type, HandlerObject Finish)
	{
		StartCoroutine(CreateFishModelCoroutine(type, Finish));
	}

	private IEnumerator CreateFishModelCoroutine(FishModelType type, HandlerObject Finish)
	{
		GameObject obj = null;
		// The enum value indexes FishModels directly, so the array must be ordered Bronze, Silver,
		// Gold, Rainbow and hold all four.
		obj = Object.Instantiate(FishModels[(int)type]);
		yield return 0;
		Finish(obj);
	}

	public void CreateFishParticle(FishModelType type, HandlerObject Finish)
	{
		StartCoroutine(CreateParticleCoroutine(type, Finish));
	}

	private IEnumerator CreateParticleCoroutine(FishModelType type, HandlerObject Finish)
	{
		GameObject obj = null;
		// A missing particle entry is not an error; Finish then receives null.
		if (Particle.ParticleModels[(int)type] != null)
		{
			obj = Object.Instantiate(Particle.ParticleModels[(int)type]);
		}
		yield return 0;
		Finish(obj);
	}
}
