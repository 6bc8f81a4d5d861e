/*
 * Component holding a scenario text asset and its table of numbered graphics.
 */
using UnityEngine;

public class AdventureAssetModel : MonoBehaviour 
{ 
	public AdvObjectManagement      Graphic;
	public TextAsset Scenario;
}
