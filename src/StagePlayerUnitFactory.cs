/*
 * Instantiates the assigned player unit activation prefab, attaches sound triggers through
 * SoundManager, and returns it directly rather than through a callback.
 */
using UnityEngine;

public class StagePlayerUnitFactory : AbstractManager<StagePlayerUnitFactory>
{
 
	public GameObject PlayerUnitActivePrefab;

	public StagePlayerUnitFactory () {}

	public GameObject CreatePlayerUnitActiveEffect( Handler Finish){
		GameObject createObj = null;
		createObj = Instantiate(PlayerUnitActivePrefab) as GameObject;
		if(createObj != null) {
			AbstractManager<SoundManager>.GetInstance().StartupSoundTriggers(createObj);			// SE再生用スクリプトを追加
		}
		return createObj;

	}	
}
