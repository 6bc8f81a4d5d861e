/*
 * Sends an analytics session-start call on Awake and again whenever the application resumes from
 * pause.
 */
using UnityEngine;

public class FoxAnalyticsSession : MonoBehaviour
{
	void Awake()
	{	
		FoxPlugin.sendStartSession();	
    }
	
	void OnApplicationPause (bool pause) 
	{		
		if (pause == false) {						
			FoxPlugin.sendStartSession();		
		}		
      }
}
