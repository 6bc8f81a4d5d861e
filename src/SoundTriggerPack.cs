/*
 * Groups several AnimationSoundTrigger components into one inspector-set array.
 */
using UnityEngine;

public class SoundTriggerPack : MonoBehaviour {
    public AnimationSoundTrigger[] Triggers;
}
