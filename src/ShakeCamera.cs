/*
 * Shakes this transform around the local position recorded in Awake, using random x and y offsets
 * scaled by Power[pow]. The shake fades out over the last quarter of frame seconds, then the
 * position is restored and Finish is called.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
	Transform	myTransform;
	Vector3	initPosition;
	public float[] Power;

	void Awake () {
		myTransform = transform;
		initPosition = transform.localPosition;
	}

	// type = 0 : all , type = 1 : y only , type = 2 : x only
	public void Shake( int type, int pow, float frame, Handler Finish )
	{
		StartCoroutine( ShakeCoroutine( type, pow, frame, delegate { Finish(); } ) );
	}
	
	IEnumerator ShakeCoroutine( int type, int pow, float frame, Handler Finish ) {
		float elapsed = 0.0f;
		while( true ) {
			if( elapsed > frame) {	break;	}
			elapsed += Time.deltaTime;
			float percentComplete = elapsed / frame;
			// At 50% complete the damper is 1, at 87.5% it is 0.5, and from 100% on it is 0.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			float x = UnityEngine.Random.value * 2.0f - 1.0f;
			float y = UnityEngine.Random.value * 2.0f - 1.0f;
			x *= Power[pow] * damper;
			y *= Power[pow] * damper;
			
			switch(type)
			{	
			 // Type 1 keeps only y, and type 2 keeps only x.
			 case 1:
				x = 0;
				break;
			 case 2:
				y = 0;
				break;
			}
			
			myTransform.localPosition = new Vector3(initPosition.x + x, initPosition.y + y, initPosition.z);
			
			yield return 0;
		}
		myTransform.localPosition = initPosition;
		Finish();
	}
}
