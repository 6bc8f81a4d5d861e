/*
 * Relays the direct sound events of each listed AnimationSoundTrigger to this component's
 * PlaySoundEvent, subscribing in Awake.
 */
using UnityEngine;

public class StageEffectSoundTriggerModel : MonoBehaviour {

	public AnimationSoundTrigger[]  SoundTriggers;
	public HandlerINT				PlaySoundEvent;

	void Awake()
	{
		int i;
		
		for( i = 0; i < SoundTriggers.Length; i++ )
		{
			SoundTriggers[ i ].PlaySoundDirectEvent += PlaySound;
		}
	}
	
	void OnDestroy()
	{
		int i;

		for( i = 0; i < SoundTriggers.Length; i++ )
		{
			// Unsubscribing here stops the triggers from calling into this destroyed component.
			SoundTriggers[ i ].PlaySoundDirectEvent -= PlaySound;
		}
	}

	void Start()
	{
	}
	
	void Update() 
	{
	}
	

	void PlaySound( int sid )
	{
		PlaySoundEvent( sid );
	}

}
