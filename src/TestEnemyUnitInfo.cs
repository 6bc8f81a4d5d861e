/*
 * Holds enemy unit records keyed by ID. AddTestEnemy builds a TestEnemyUnitStatus from the given
 * values, and GetTestEnemyList returns every stored record as an array.
 */
using UnityEngine;
using System.Collections.Generic;

//TestEnemyUnit情報
public class TestEnemyUnitInfo
{
	/// <summary>
	/// Because this field is public, callers can add entries directly and skip the duplicate check
	/// in AddTestEnemy.
	/// </summary>
	public Dictionary<int,TestEnemyUnitStatus> TestEnemyDict;

	public TestEnemyUnitInfo(){
		TestEnemyDict = new Dictionary<int, TestEnemyUnitStatus>();
	}

	public void AddTestEnemy(int ID,
	                         string name,
	                         int Attribute,
	                         int GraphicID,
	                         int MinTurn,
	                         int MaxTurn,
	                         int MovePattern,
	                         int MaxWeakPointNum,
	                         int MinHP,
	                         int MaxHP,
	                         int MinATK,
	                         int MaxATK,
	                         int MinDEF,
	                         int MaxDEF,
	                         int[] AIPattern)
	{
		// A repeated ID is ignored, so the first record added for an ID is kept and later ones are
		// dropped without notice.
		if(!TestEnemyDict.ContainsKey(ID))
		{
			TestEnemyDict.Add(ID,new TestEnemyUnitStatus(ID,name,Attribute,GraphicID,MinTurn,MaxTurn,MovePattern,MaxWeakPointNum,MinHP,MaxHP,
			                                             MinATK,MaxATK,MinDEF,MaxDEF,AIPattern));
		}
	}

	/// <summary>
	/// The order of the result is the dictionary's enumeration order, which is not guaranteed to be
	/// sorted by ID.
	/// </summary>
	public TestEnemyUnitStatus[] GetTestEnemyList()
	{
		var list = new List<TestEnemyUnitStatus>();
		var keys = TestEnemyDict.Keys;

		foreach(int key in keys){
			list.Add(TestEnemyDict[key]);
		}

		return list.ToArray();
	}


}

//TestEnemyUnit情報詳細
public class TestEnemyUnitStatus
{
	public int ID;	//登的
	public string name;	//吩靭
	public int Attribute;	//属伏
	public int GraphicID;	//Graphic ID
	public int MinTurn;	//船販0オ粁侭
	/// <summary>
	/// Holds the MaxTurn constructor argument even though the casing differs.
	/// </summary>
	public int Maxturn;	//船販0オ屖侭
	public int MovePattern;	//helmetAPパターン
	public int MaxWeakPointNum;	//最湛嵶弊辞方方
	public int MinHP;	//船販HP継方
	public int MaxHP;	//船販HP屖方
	public int MinATK;	//船販ATK継方
	public int MaxATK;	//船販ATK屖方
	public int MinDEF;	//船販DEF継方
	public int MaxDEF;	//船販DEF屖方
	public int[] AIPattern;	//AI潤酔 0 - 19

	/// <summary>
	/// Copies each argument into its matching field. AIPattern keeps a reference to the caller's
	/// array rather than a copy.
	/// </summary>
	public TestEnemyUnitStatus(int ID, string name, int Attribute, int GraphicID, int MinTurn, int MaxTurn, int MovePattern,
	                          int MaxWeakPointNum, int MinHP, int MaxHP, int MinATK, int MaxATK, int MinDEF, int MaxDEF, int[] AIPattern)
	{
		this.ID = ID;
		this.name = name;
		this.Attribute = Attribute;
		this.GraphicID = GraphicID;
		this.MinTurn = MinTurn;
		Maxturn = MaxTurn;
		this.MovePattern = MovePattern;
		this.MaxWeakPointNum = MaxWeakPointNum;
		this.MinHP = MinHP;
		this.MaxHP = MaxHP;
		this.MinATK = MinATK;
		this.MaxATK = MaxATK;
		this.MinDEF = MinDEF;
		this.MaxDEF = MaxDEF;
		this.AIPattern = AIPattern;
	}

}
