/*
 * Manager with a private Screen field and an empty Awake.
 */
using UnityEngine;

public class LoadingManager : AbstractManager<LoadingManager> 
{
    GameObject Screen;


	void Awake()
    {
	
	}
}
