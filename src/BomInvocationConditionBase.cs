/*
 * Base for bomb invocation conditions: the constructor copies the integer argument array into
 * mIntegerArgs, which subclasses read by position, and each subclass reports its own ID and
 * overrides the tile check.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class BomInvocationConditionBase
{
	protected enum BomSkillID
	{
		None 					= 0,
		OneAttributeForNum		= 1,
		TwoAttributesForNum		= 2,
		ThreeAttributesForNum	= 3,
		FourAttributesForNum	= 4,
		FiveAttributesForNum	= 5,
		TwoAttributesForEach	= 6,
		ThreeAttributesForEach	= 7
	}
	private enum OneArgType
	{
		MyColor = 0,
		Fire,
		Water,
		Wood,
		Light,
		Dark,
	}

	protected List<int>		mIntegerArgs;
	
	public abstract int ID{ get; }
	
	public List<int> IntegerArgs{ get{ return mIntegerArgs; } }
	
	public BomInvocationConditionBase( int[] args )
	{
		mIntegerArgs = new List<int>();
		for( int i = 0 ; i < args.Length ; i++ )
		{
			mIntegerArgs.Add( args[i] );
		}
	}
	
	/// <summary>
	/// Default check marks nothing and returns false.
	/// </summary>
	public virtual bool BomInvocationCondition( TouchColliderInfo [] colors )
	{
		bool bRet = false;
		return bRet;
	}
}
