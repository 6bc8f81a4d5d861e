/*
 * Condition 1 marks every num-th touched tile of one attribute through the bomb skill manager, and
 * it always returns false.
 */
using UnityEngine;

public class BomInvocation_000001 : BomInvocationConditionBase
{
	public BomInvocation_000001(int[] args) : base(args)
	{
	}

	public override int ID
	{ 
		get { return 1; }
	}

	public override bool BomInvocationCondition( TouchColliderInfo [] colors )
	{
		bool bRet = false;
		
		// Argument 0 is one-based. With num 3 and seven matching tiles, the third and sixth
		// matching tiles get markers.
		DropFactory.DropColor attr = StagePlayerManager.GetInstance().ConvertAttributeToDropColor( mIntegerArgs[0] - 1);
		int	num = mIntegerArgs[1];
		int	count = 0;

		//マーカーの個数が指定の数になったら宝石をマーキングする
		for(int i = 0; i < colors.Length; i++)
		{
			if( colors[i].Color == attr )
			{
				count++;
				if( count == num )
				{
					BomSkillManager.GetInstance().AddMarker( colors[i], i );
					count = 0;
				}
			}
		}

		return bRet;
	}
}
