/*
 * Loads the player's album list from the server in a coroutine and caches one entry per album
 * number, pairing the local monster definition with the server's discovery type. Failed requests
 * go through the dialog manager's error check, which decides whether to retry, give up, or return
 * to the title. After a successful load, the entries with a discovery type above 1 are counted and
 * collection achievements are reported. Lookups return the cached entry or a shared placeholder.
 * The dictionary and placeholder are created inside the load coroutine, so lookups depend on it
 * having run.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 図鑑情報管理クラス
/// </summary>
public class PictureBookManager : AbstractManager<PictureBookManager> {
	public enum PictureBookOpenType{
		Off = 0,
		Gray = 1,
		Open = 2,
	};

	Dictionary<int, AlbumMonsterStatusInfo> MonsterData;
	int AlbumMaxCount;
	int AlbumGetCount;
	/// <summary>
	/// Placeholder with "???" as its name, returned for album numbers that have no cached entry.
	/// </summary>
	AlbumMonsterStatusInfo Dummy;

	public void PictureBookInfoLoadConnect( Handler Finish, Handler Error ){
		StartCoroutine( PictureBookInfoLoadCoroutine( Finish, Error ) );
	}

	IEnumerator PictureBookInfoLoadCoroutine( Handler Finish, Handler Error ){
		// Built only on the first load and reused on later reloads.
		if( Dummy == null ){
			df_AlbumMonsterStatus d_Info = new df_AlbumMonsterStatus();
			d_Info.AlbumNo = 999999;
			d_Info.Name = "???";
			d_Info.Attribute = 5;
			d_Info.GraphicID = 999999;
			d_Info.Rare = 0;
			Dummy = new AlbumMonsterStatusInfo();
			Dummy.MonsterDefine = d_Info;
			Dummy.DiscoveryType = 0;
		}

		// Cleared so that no entries from an earlier load survive a reload.
		if( MonsterData != null ){
			MonsterData.Clear();
		}else {
			MonsterData = new Dictionary<int, AlbumMonsterStatusInfo>();
		}

		AlbumGetListPost post = new AlbumGetListPost();
		AlbumGetListReceived listReceive = null;

		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		// Each pass sends one request and waits for either the success or the error callback.
		while( true ){
			bool loop = true;
			int error = 0;
			
			AbstractManager<APIManager>.GetInstance().AlbumGetList(
				(AlbumGetListReceived receive) => { loop = false; listReceive = receive; },
				(int e) => { loop = false; error = e; },
				post
				);
			
			// Yields once per frame until one of the callbacks clears the flag.
			while( loop ) { yield return 0; }
			
			if( error != 0 ){
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				
				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( error, ( ErrorExecute x ) =>{
					retry = x;
					e_loop = false;
				});
				
				while( e_loop ){ yield return 0; }
				
				// BackToTitle leaves without calling Finish. None stops retrying with no list, so
				// parsing is skipped but Finish still runs. Any other result shows the connecting
				// message again and retries.
				if( retry == ErrorExecute.BackToTitle ){
					yield break;
				}else if( retry == ErrorExecute.None ){
					break;
				}else{
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
			}else{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		int monsterGetCount = 0;
		if( listReceive != null ){
			CAlbumNoInfo[] info = listReceive.AlbumNoInfo;
			for( int i=0, io=info.Length; i<io; ++i ){
				df_AlbumMonsterStatus data = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo(info[i].AlbumNo);
				// If an album number repeats, the first occurrence is kept and later ones are
				// neither stored nor counted.
				if( MonsterData.ContainsKey(info[i].AlbumNo) == false ){
					AlbumMonsterStatusInfo Info = new AlbumMonsterStatusInfo();
					Info.MonsterDefine = data;
					Info.DiscoveryType = info[i].DiscoveryType;
					
					MonsterData.Add(info[i].AlbumNo , Info );
					
					// The count is made locally and differs from the server's TotalGetCount.
					if( info[i].DiscoveryType > 1 )monsterGetCount++;
				}
			}
			AlbumGetCount = listReceive.TotalGetCount;
			AlbumMaxCount = listReceive.TotalCount;

			// The thresholds are separate checks, so every lower tier is reported too. For
			// example, 120 entries report the 30, 50 and 100 achievements on every load.
			if( monsterGetCount >= 30 ){
				AbstractManager<SocialAPIManager>.GetInstance().Report( 
					(bool result) => {}, 
					AchievementIds.GetAchievementId( AchievementIds.AchievementType.Accomplish_PictureBook_30 ) );
			}
			if( monsterGetCount >= 50 ){
				AbstractManager<SocialAPIManager>.GetInstance().Report( 
					(bool result) => {}, 
					AchievementIds.GetAchievementId( AchievementIds.AchievementType.Accomplish_PictureBook_50 ) );
			}
			if( monsterGetCount >= 100 ){
				AbstractManager<SocialAPIManager>.GetInstance().Report( 
					(bool result) => {}, 
					AchievementIds.GetAchievementId( AchievementIds.AchievementType.Accomplish_PictureBook_100 ) );
			}
			if( monsterGetCount >= 150 ){
				AbstractManager<SocialAPIManager>.GetInstance().Report( 
					(bool result) => {}, 
					AchievementIds.GetAchievementId( AchievementIds.AchievementType.Accomplish_PictureBook_150 ) );
			}
			if( monsterGetCount >= 200 ){
				AbstractManager<SocialAPIManager>.GetInstance().Report( 
					(bool result) => {}, 
					AchievementIds.GetAchievementId( AchievementIds.AchievementType.Accomplish_PictureBook_200 ) );
			}
		 }

		Finish();
	}

	/// <summary>
	/// Removes the entries but keeps the counts and the placeholder.
	/// </summary>
	public void PictureBookInfoDelete(){
		if( MonsterData != null ){
			MonsterData.Clear();
		}
	}

	/// <summary>
	/// 対象モンスターが図鑑に登録されているかを確認
	/// </summary>
	/// <returns><c>true</c>, if book open check was pictureed, <c>false</c> otherwise.</returns>
	public bool PictureBookOpenCheck( int AlbumNum ){
		return (MonsterData.ContainsKey( AlbumNum ));
	}

	/// <summary>
	/// 図鑑の最大数取得
	/// </summary>
	/// <returns>マックス図鑑数</returns>
	public int GetPictureBookMaxCount(){
		return AlbumMaxCount;
	}

	/// <summary>
	/// Unknown numbers get the placeholder rather than null.
	/// </summary>
	public AlbumMonsterStatusInfo GetAlbumInfo( int AlbumNum ){
		if( MonsterData.ContainsKey( AlbumNum ) ){
			return MonsterData[AlbumNum];
		}
		return GetAlbumInfoDummy();
	}

	public AlbumMonsterStatusInfo GetAlbumInfoDummy(){
		return Dummy;
	}
}

/// <summary>
/// Holds one cached album entry: the monster definition together with the discovery type from the
/// server.
/// </summary>
public class AlbumMonsterStatusInfo{
	public df_AlbumMonsterStatus MonsterDefine;

	public int DiscoveryType;
}
