using UnityEngine;

/// <summary> StageFactory
/// [en] Generate a map of the battle
/// [ja] 戦闘のマップを生成.
/// </summary>
public class StageFactory : AbstractManager<StageFactory>
{
	public enum ModelType
	{
		Stage = 0,	// Model of the battlefield
	}

	public GameObject StageModel;	// Model of the battlefield(prefab) for Range.
	public GameObject StageModelHex;	// Model of the battlefield(prefab) for HexCore.
	public GameObject StageModelHex_Left;	// Model of the battlefield(prefab) for HexCore.

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Returns null for any type without a case.
	/// </summary>
	public GameObject CreateModel(ModelType type)
	{
		GameObject cloneObject = null;

		switch(type)
		{
			case ModelType.Stage:
				// Generate a model of the battlefield
				if(NewGameManager.GetInstance().HEX)
				{
					cloneObject = Instantiate(StageModelHex_Left) as GameObject;
				}
				else
				{
					cloneObject = Instantiate(this.StageModel) as GameObject;
				}

				break;
		}

		return cloneObject;
	}
}
