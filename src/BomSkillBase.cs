using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * ボムの発動を管理するクラス、付帯情報を含む
 */
public abstract class BomSkillBase
{
	protected enum BomSkillID
	{
		None			= 0,
		CrossRoughSoule	= 100,	// 十字に乱れる夢心
		CrossWASoule	= 200,	// 十字に交わる心
		EightRoughSoule	= 300,	// 八方に乱れる夢心
		BothSides		= 1,	// 左右
		Radial4			= 6,	// 八方
		Radial6			= 7,	// 乱れる夢心
		Random			= 8,	// 乱れるセカイ
		AllEnemies		= 9,	// 全体攻撃.
		RandomOneEnemy	= 10,	// 乱れるユメ
		RecoverPlayerHP	= 11,	// HP回復
		LeftSide		= 12,	// 左のみ
		RightSide		= 13,	// 右のみ

	}

	/// <summary>
	///	データ部分
	/// </summary>
	protected List<int>		mIntegerArgs;

	public abstract int ID{ get; }

	public List<int> IntegerArgs{ get{ return mIntegerArgs; } }

	protected BomSkillEventClass	Events;

	/// <summary>
	/// Arguments are copied into a new list, and events is kept for use by subclasses.
	/// </summary>
	public BomSkillBase( int[] args, BomSkillEventClass events )
	{
		Events = events;
		mIntegerArgs = new List<int>();
		for( int i = 0 ; i < args.Length ; i++ )
		{
			mIntegerArgs.Add( args[i] );
		}
	}
	
	/// <summary>
	/// 読み込み用
	/// </summary>
	public virtual int Read( byte[] buffer, int offset )
	{
		return 0;
	}
	
	/// <summary>
	/// 計算などのため、読み込み後の演算
	/// </summary>
	public virtual void Initialize()
	{
		int	argPos = 0;
		
		// ボムスキルタイプを確認
		int	skillType = mIntegerArgs[argPos];
		argPos++;
		
		// 一列指定
		int	lineNum = mIntegerArgs[argPos];
		argPos++;
		int[] lineInfos = new int[lineNum];

		for( int i = 0 ; i < lineInfos.Length ; i++ )
		{
			lineInfos[i] = mIntegerArgs[argPos];
			argPos++;
		}
	}
	
	////////////////////////////////////////
	
	#region spec
	/**
	 *  
	 *  ボムの発動によって得られたマスの範囲のデータ
	 * bool[]				bCheckDirs	ボムが活性化したマスから、どの方向にチェックを走らせていくかの、ガイド情報
	 * int					range		ボムマスの範囲
	 * float				bombMul		ボムマスの威力補正。
	 * int					attr		ボムの色
	 */
	#endregion
	public class BombInfo
	{
		/// <summary>
		/// Each skill subclass replaces this seven-slot array with its own direction pattern.
		/// </summary>
		public bool[]			bCheckDirs;
		public int				range;
		public float			bombMul;
		public int				attr;
		
		public BombInfo()
		{
			// The defaults are no directions, zero range and multiplier, and attribute -1.
			bCheckDirs = new bool[7];
			range = 0;
			bombMul = 0;
			attr = -1;
		}
	}
	
	/**
	 * ボムスキルの情報を返す
	 * 以下の情報 ( 生成することになるボムスキルの情報 )
	 * rangeの情報を変えると生成するボムスキルのレベルが変わるので注意
	 * @return ボムスキルの情報クラスインスタンスを取得。
	 */
	public virtual BombInfo GetBombInfo()
	{
		return new BombInfo();
	}
	
	/// <summary>
	/// ボム発動のイベント
	/// </summary>
	/// <param name="execType"> Type of the exec .
	/// 1		: カウントの作業( 主に攻撃の直前に使用 )
	/// 2		: エフェクトの発動
	/// 1+2 外にもランダムにボムを起動させるなど、引数をこの形にしている理由
	/// </param>
	public abstract void InvocationSkill(BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish);
	
	/**
	 * caution : この値が 0 だと発動に起因した、戦闘結果に対して何らかのイベント系の発動処理をしない
	 */
	public enum ExecType
	{
		DamageCalc	=	1,
		Effect		=	2,
		Maker		=	4,
	}
}
