/*
 * Turns sound requests into calls on PlaySoundDirectEvent: PlaySoundDirectId forwards an ID
 * unchanged, and PlaySoundRandom picks one of a group's SoundIDs. Awake builds the group table
 * from the inspector array, so it must run before any random play. Both methods do nothing while
 * SoundOff is true.
 */
using UnityEngine;

using System.Collections.Generic;

public class AnimationSoundTrigger : MonoBehaviour
{

	// 直接再生イベント用ハンドラ
	public HandlerINT PlaySoundDirectEvent;

	// RANDOM再生下位機能用情報格納
	public RandomSoundInfo[]	RandomSoundInfos;

    //2014/02/25 Unity4.3で音の止め忘れが発生するので、強制消音スイッチ
    public bool SoundOff = true;

	//------------------------------------------------------
	[System.Serializable]
		public struct	RandomSoundInfo
	{
		public int		RandomID;
		public int[]	SoundIDs;
	}
	// これはランダムで再生するためのランダムの参照テーブル
	private Dictionary<int,RandomSoundInfo>		RandomInfoDict;

	//------------------------------------------------------
	void Awake()
	{
		RandomInfoDict = new Dictionary<int,RandomSoundInfo>();

		if( RandomSoundInfos != null )
		{
			for( int i = 0; i < RandomSoundInfos.Length; i++ )
			{
				// A repeated RandomID keeps its first entry, and later entries with that ID are
				// skipped instead of making Add throw.
				if( RandomInfoDict.ContainsKey(RandomSoundInfos[i].RandomID) == false )
				{
					RandomInfoDict.Add( RandomSoundInfos[i].RandomID, RandomSoundInfos[i] );
				}
			}
		}
	}

	//------------------------------------------------------
	//------------------------------------------------------
	public void	PlaySoundDirectId( int soundId )
	{
        if (SoundOff)
        {
            return;
        }

		if( PlaySoundDirectEvent != null )
		{
			PlaySoundDirectEvent( soundId );
		}
	}

	//------------------------------------------------------
	public void	PlaySoundRandom( int randID )
	{
        if (SoundOff)
        {
            return;
        }

		if( RandomInfoDict.ContainsKey( randID ) == true )
		{
			// Range with int bounds excludes the maximum, so for three SoundIDs rid is 0, 1 or 2.
			int rid = UnityEngine.Random.Range( 0, RandomInfoDict[ randID ].SoundIDs.Length );

			if( PlaySoundDirectEvent != null )	
			{
				PlaySoundDirectEvent( RandomInfoDict[ randID ].SoundIDs[ rid ] );
			}
		}
	}
}
