/*
 * Lists the particle objects that are assigned to this component.
 */
using UnityEngine;

public class FishParticleModel : MonoBehaviour
{
	public GameObject[] ParticleModels;			/** パーティクルオブジェクト */
}
