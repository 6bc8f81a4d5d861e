/*
 * Attribute-based damage multipliers for battle, read from fixed 5×5 lookup tables indexed
 * [attacking attribute, other attribute] in Attribute enum order. EnemyAttrTable and
 * EnemyAdvantageTable describe the same matchups, one as 1.5/0.5/1.0 factors and the other as
 * Advantage labels. The character, bomb and small-enemy tables each use their own
 * same/reverse/other value set. Every lookup method casts both enums to int and reads one cell,
 * and ComboMag scales linearly with combo count up to a cap.
 */
using UnityEngine;

using System;



public static class PlayerAttackDefinition {

	/// <summary>
	/// Values 0 to 4 are the row and column indexes of every table below; Count equals 5, the table
	/// size, so passing it to a lookup throws IndexOutOfRangeException.
	/// </summary>
	public enum Attribute : int {
		Fire_ = 0	,
		Water,
		Wood_,
		Light,
		Dark_,
		Count,
	}

	public enum Advantage{
		AttrPremium  = 0,
		AttrDiscount = 1,
		AttrNormal   = 2
	};

	/// <summary>
	/// The tables copy these float values when the type initializes, so assigning new values to
	/// these fields later leaves the tables unchanged.
	/// </summary>
	static float AttrPremium  = 1.5f;																	//（有利）
	static float AttrDiscount = 0.5f;																	//（不利）
	static float AttrNormal   = 1.0f;																	//（通常）

	/// <summary>
	/// Fire beats Wood, Water beats Fire, Wood beats Water, and Light and Dark each beat the other;
	/// every other pair is Normal. Keep this in step with EnemyAttrTable cell by cell.
	/// </summary>
	static Advantage[,] EnemyAdvantageTable = new Advantage[,]{
			/*	Fire,			Water,			Wood,			Light,			Dark*/
		{	Advantage.AttrNormal,Advantage.AttrDiscount,Advantage.AttrPremium,  Advantage.AttrNormal,  Advantage.AttrNormal },					// 攻撃属性炎
		{	Advantage.AttrPremium,Advantage.AttrNormal,	Advantage.AttrDiscount, Advantage.AttrNormal,  Advantage.AttrNormal },					// 攻撃属性水
		{	Advantage.AttrDiscount,Advantage.AttrPremium,Advantage.AttrNormal,	Advantage.AttrNormal,  Advantage.AttrNormal },					// 攻撃属性木
		{	Advantage.AttrNormal,Advantage.AttrNormal,   Advantage.AttrNormal,	Advantage.AttrNormal,  Advantage.AttrPremium },					// 攻撃属性光
		{	Advantage.AttrNormal,Advantage.AttrNormal,   Advantage.AttrNormal,	Advantage.AttrPremium,Advantage.AttrNormal }					// 攻撃属性闇
	};

	static float[,] EnemyAttrTable = new float[,]{
			/*	Fire,			Water,			Wood,			Light,			Dark*/
		{	AttrNormal,		AttrDiscount,	AttrPremium,	AttrNormal,		AttrNormal		},					// 攻撃属性炎
		{	AttrPremium,	AttrNormal,		AttrDiscount,	AttrNormal,		AttrNormal		},					// 攻撃属性水
		{	AttrDiscount,	AttrPremium,	AttrNormal,		AttrNormal,		AttrNormal		},					// 攻撃属性木
		{	AttrNormal,		AttrNormal,		AttrNormal,		AttrNormal,		AttrPremium		},					// 攻撃属性光
		{	AttrNormal,		AttrNormal,		AttrNormal,		AttrPremium,	AttrNormal		}					// 攻撃属性闇
	};



	/**************************/
	//キャラクター係数表

	//設定値群（キャラクター）
	static float CharSame    = 1.0f;																	//（同属性）
	static float CharReverse = 0.0f;																	//（反属性）
	static float CharAnother = 0.25f;																	//（その他）

	/// <summary>
	/// The Reverse cell lies where the attacker has the premium in EnemyAttrTable; for example
	/// UnitAttackMag(Fire, Wood) reads row 0, column 2 and returns 0.0, while (Fire, Water) returns
	/// 0.25.
	/// </summary>
	static float[,] CharAttrTable = new float[,]{						//テーブル
			/*	Fire,			Water,			Wood,			Light,			Dark*/
		{	CharSame,		CharAnother,	CharReverse,	CharAnother,	CharAnother		},					// 攻撃属性炎
		{	CharReverse,	CharSame,		CharAnother,	CharAnother,	CharAnother		},					// 攻撃属性水
		{	CharAnother,	CharReverse,	CharSame,		CharAnother,	CharAnother		},					// 攻撃属性木
		{	CharAnother,	CharAnother,	CharAnother,	CharSame,		CharReverse		},					// 攻撃属性光
		{	CharAnother,	CharAnother,	CharAnother,	CharReverse,	CharSame		}					// 攻撃属性闇
	};

	/**************************/
	//設定値群（ボム）
	static float BombSame    = 5.0f;																	//（同属性）
	static float BombReverse = 0.5f;																	//（反属性）
	static float BombAnother = 1.25f;																	//（その他）

	/// <summary>
	/// BombAttackMag(Light, Light) returns 5.0, (Light, Dark) returns 0.5, and (Light, Fire)
	/// returns 1.25.
	/// </summary>
	static float[,] BombAttrTable = new float[,]{						//テーブル
			/*	Fire,			Water,			Wood,			Light,			Dark*/
		{	BombSame,		BombAnother,	BombReverse,	BombAnother,	BombAnother		},					// 攻撃属性炎
		{	BombReverse,	BombSame,		BombAnother,	BombAnother,	BombAnother		},					// 攻撃属性水
		{	BombAnother,	BombReverse,	BombSame,		BombAnother,	BombAnother		},					// 攻撃属性木
		{	BombAnother,	BombAnother,	BombAnother,	BombSame,		BombReverse		},					// 攻撃属性光
		{	BombAnother,	BombAnother,	BombAnother,	BombReverse,	BombSame		}					// 攻撃属性闇
	};


	/**************************/
	//設定値群（雑魚）
	static float ZakoSame    = 1.0f;																	//（同属性）
	static float ZakoReverse = 0.1f;																	//（反属性）
	static float ZakoAnother = 0.25f;																	//（その他）

	static float[,] ZakoAttrTable = new float[,]{						//テーブル
			/*	Fire,		Water,			Wood,			Light,			Dark*/
		{	ZakoSame,		ZakoAnother,	ZakoReverse,	ZakoAnother,	ZakoAnother		},					// 攻撃属性炎
		{	ZakoReverse,	ZakoSame,		ZakoAnother,	ZakoAnother,	ZakoAnother		},					// 攻撃属性水
		{	ZakoAnother,	ZakoReverse,	ZakoSame,		ZakoAnother,	ZakoAnother		},					// 攻撃属性木
		{	ZakoAnother,	ZakoAnother,	ZakoAnother,	ZakoSame,		ZakoReverse		},					// 攻撃属性光
		{	ZakoAnother,	ZakoAnother,	ZakoAnother,	ZakoReverse,	ZakoSame		}					// 攻撃属性闇
	};

	/**************************/

	public static float UnitAttackMag( Attribute unitAttr ,Attribute stoneAttr ) {
		// The 1.0 start is always overwritten; an out-of-range attribute throws instead of falling
		// back to it.
		float mag = 1.0f;
		mag = CharAttrTable[ (int)unitAttr, (int)stoneAttr ];
		return mag;
	}

	public static float BombAttackMag( Attribute unitAttr ,Attribute stoneAttr ) {
		float mag = 1.0f;
		mag = BombAttrTable[ (int)unitAttr, (int)stoneAttr ];
		return mag;
	}

	public static float ZakoAttackMag( Attribute unitAttr ,Attribute stoneAttr ) {
		float mag = 1.0f;
		mag = ZakoAttrTable[ (int)unitAttr, (int)stoneAttr ];
		return mag;
	}

	/// <summary>
	/// 有利不利で属性の差を計算する
	/// </summary>
	public static float EnemyAttackMag( Attribute atkAttr ,Attribute enemyAttr ) {
		float mag = 1.0f;
		mag = EnemyAttrTable[ (int)atkAttr, (int)enemyAttr ];
		return mag;
	}

	/// <summary>
	/// 有利不利で属性の差を判定する
	/// </summary>
	public static Advantage EnemyAdvantage( Attribute atkAttr ,Attribute enemyAttr ) {
		Advantage advantage = Advantage.AttrNormal;
		advantage = EnemyAdvantageTable[ (int)atkAttr, (int)enemyAttr ];
		return advantage;
	}

	public static float ComboMag( int comboCount ) {
		float mul = 1;
		// Combo 1 gives 1.0, combo 11 gives about 1.345, and combo 30 gives just over 2.0, which
		// is clamped to 2.0; only the upper end is clamped, so combo 0 gives about 0.966.
		mul = 1.0f + 0.03448276f * ( comboCount-1 );
		if( mul > 2.0f ){
			mul = 2.0f;
		}
		return mul;
	}
}
