/*
 * Condition 2 keeps its arguments but marks no tiles, and its check always returns false.
 */
using UnityEngine;

public class BomInvocation_000002 : BomInvocationConditionBase
{
	public BomInvocation_000002(int[] args) : base(args)
	{
	}

	public override int ID
	{ 
		get { return 2; }
	}

	public override bool BomInvocationCondition( TouchColliderInfo [] colors )
	{
		bool bRet = false;
		return bRet;
	}
}
