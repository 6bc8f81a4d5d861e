/*
 * Moves TrailObject from SourcePosition to TargetPosition over Duration seconds along a straight
 * line bent by random sine-shaped x and y offsets, then snaps it to the target and raises
 * OnFinishedSimulateEvent. Enabling the component starts a run. isRun blocks a second run while
 * one is going, and disabling the component or calling Stop ends it.
 */
using System;
using System.Collections;
using UnityEngine;

public class DamageTrailer : MonoBehaviour
{
	public float Duration = 1f;

	public float ShakePowerMax = 1.5f;

	public float OffsetPowerMax = 2f;

	[SerializeField]
	private float verticalMinRate = -1f;

	[SerializeField]
	private float verticalMaxRate = 1f;

	[SerializeField]
	private float horizontalMinRate = -1f;

	[SerializeField]
	private float horizontalMaxRate = 1f;

	public GameObject SourcePosition;

	public GameObject TargetPosition;

	public GameObject TrailObject;

	[SerializeField]
	private bool isReverb;

	[SerializeField]
	private float reverbDuration = 0.5f;

	[SerializeField]
	private float reverbGamma = 1f;

	[SerializeField]
	private float reverbPower = 5f;

	[SerializeField]
	private bool debugMode;

	public Action OnFinishedSimulateEvent;

	private float shakePower;

	private float offsetPower;

	private bool isRun;

	public bool IsReverb
	{
		get
		{
			return isReverb;
		}
		set
		{
			isReverb = value;
		}
	}

	public void OnEnable()
	{
		StartSimulate();
	}

	private void Update()
	{
	}

	private void OnDisable()
	{
		StopAllCoroutines();
		isRun = false;
	}

	public void StartSimulate()
	{
		if (!base.gameObject.activeInHierarchy || !base.enabled)
		{
			return;
		}
		if (isRun)
		{
			return;
		}
		isRun = true;
		StartCoroutine(SimulateTrailer());
	}

	private IEnumerator SimulateTrailer()
	{
		float elpasedTime = 0f;
		// With the default fields shakePower falls in [-1.5, 1.5] and offsetPower in [-2, 2];
		// shake uses the horizontal rates and is added to x.
		shakePower = UnityEngine.Random.Range(ShakePowerMax * horizontalMinRate, ShakePowerMax * horizontalMaxRate);
		offsetPower = UnityEngine.Random.Range(OffsetPowerMax * verticalMinRate, OffsetPowerMax * verticalMaxRate);
		if (!(SourcePosition == null) && !(TargetPosition == null))
		{
			// Endpoints are read once, so moving them mid-run does not change the path.
			Vector3 source = SourcePosition.transform.position;
			Vector3 target = TargetPosition.transform.position;
			Vector3 vec = target - source;
			while (elpasedTime < Duration)
			{
				if (SourcePosition == null)
				{
					base.gameObject.SetActive(value: false);
					break;
				}
				// At a time scale of 0.1 or below the timer pauses and the object stays put.
				if (0.1f < Time.timeScale)
				{
					elpasedTime += Time.deltaTime;
					float rate = elpasedTime / Duration;
					// sin(rate·π) is 0 at both ends and 1 at rate 0.5, so the offsets peak halfway
					// and vanish on arrival.
					float shake = Mathf.Sin(rate * 180f * ((float)Math.PI / 180f)) * shakePower;
					float offset = Mathf.Sin(rate * 180f * ((float)Math.PI / 180f)) * offsetPower;
					Vector3 position = Vector3.Lerp(source, target, rate);
					position.x += shake;
					position.y += offset;
					// When the path heads down or left, the offset may not carry the object past
					// the target on that axis.
					if (vec.y < 0f && position.y < target.y)
					{
						position.y = target.y;
					}
					if (vec.x < 0f && position.x < target.x)
					{
						position.x = target.x;
					}
					TrailObject.transform.position = position;
				}
				yield return 0;
			}
			if (isReverb)
			{
				elpasedTime = 0f;
				// Reverb keeps stepping along vec by the last frame's deltaTime, scaled by
				// reverbPower minus a term that rises to reverbPower, so the push fades before the
				// final snap.
				Vector3 addPosi = vec * Time.deltaTime;
				while (elpasedTime < reverbDuration)
				{
					float attenuationFactor = elpasedTime / reverbDuration;
					float gamma = Mathf.Pow(attenuationFactor, reverbGamma) * reverbPower;
					elpasedTime += Time.deltaTime;
					TrailObject.transform.position += addPosi * (reverbPower - gamma);
					yield return 0;
				}
			}
			TrailObject.transform.position = target;
		}
		if (OnFinishedSimulateEvent != null)
		{
			OnFinishedSimulateEvent();
		}
		isRun = false;
	}

	public void Stop()
	{
		isRun = false;
		StopAllCoroutines();
	}
}
