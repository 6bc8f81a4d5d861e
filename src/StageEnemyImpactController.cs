/*
 * Forwards an impact event to the ship damage animation handler when one is assigned.
 */
using UnityEngine;

public class StageEnemyImpactController : MonoBehaviour {
    public Handler StartShipDamageAnimation;

	void Start () {
	}
	
	void Update () {
		
	}

    public void ImpactEvent(){
        if(StartShipDamageAnimation != null){
            StartShipDamageAnimation();
        }
    }
}
