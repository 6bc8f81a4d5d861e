/*
 * Wraps the native SdLibAPI sound library: Awake starts it and hands it the Android asset manager,
 * then creates a table of play entries keyed by counter-issued ids. Each entry ties a resource id
 * to its loaded bank data, the bank id from the library, the latest sound handle and a remembered
 * volume. PlaySound finds or creates the entry, loads its bank through SoundFileFactory in a
 * coroutine when needed, and starts a sound. The stop, pause, volume, pitch and fade calls act on
 * that handle, and the ZSID calls first map an int id to a resource id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンド再生処理システムクラス実装部
/// </summary>
public class SoundManager : AbstractManager<SoundManager>
{
    /// <summary>
    /// Same value the lookups in this class return when no play entry matches.
    /// </summary>
    public const int SoundPlayIdNone = -1;
    /// <summary>
    /// Sound IDs of SoundFileFactory's table, and transition times, that callers pass as int.
    /// </summary>
    public static class ZSID
    {
        public const int BGM_HOME = 702;
        public const int BGM_GACHA = 704;
    }
    public static class SEID
    {
        public const int SE_OK = 2;
    }
    public static class LinkageId
    {
        public const int _SE_ID_121_NE = 121;
    }
    public static class SOUNDFLAG
    {
        public const int IN_BATTLE = 0;
    }
    public static class PlayerNo
    {
        public const int PLAYER_BACKGROUND = 0;
    }
    /// <summary>
    /// Guards InitializePlugin and FinalizePlugin so the library is created once and released once.
    /// </summary>
    private bool m_isInitialized = false;
    private int SoundIndex = 0;
    private int m_soundID = 0;

    /// <summary>
    /// bankName is the resource id searched by FindSoundPlayInfoByResourceID; akbBin and bankID are
    /// set once the bank loads; soundID is the latest play's handle, -1 before any play; vol/volSet
    /// hold a volume to reapply. bPlaying starts true at construction.
    /// </summary>
    private class SoundBankPlayInfo
    {
        public string bankName;
        public IntPtr akbBin;
        public int bankID;
        public int soundID;
        public bool volSet;
        public float vol;
        public bool bPlaying;
        public SoundBankPlayInfo(string bName)
        {
            bankName = bName;
            akbBin = IntPtr.Zero;
            bankID = -1;
            soundID = -1;
            volSet = false;
            vol = 0.0f;
            bPlaying = true;
        }
        public void RegistBankInfo(IntPtr aBin,int bankId)
        {
            akbBin = aBin;
            bankID = bankId;
        }
        public void RegistSoundID(int soundId)
        {
            soundID = soundId;
        }
    }
    /// <summary>
    /// Keyed by ids from GetSoundPlayUniqueId; calls naming the same resource share one entry.
    /// </summary>
    private Dictionary<int, SoundBankPlayInfo> m_soundPlayList;
    private int m_soundPlayUniqueId = 0;

    public bool SoundEnabled
    {
        get;
        private set;
    }

    public void SetSoundEnable(int flag)
    {
        // Convert.ToBoolean maps 0 to false and any other int to true, so 0 mutes and 1 or -1
        // unmute.
        bool cur = Convert.ToBoolean(flag);
        if (cur != false)
        {
            SoundMuteOff();
        }
        else
        {
            SoundMuteOn();
        }
    }

    /// <summary>
    /// プラグイン初期化と破棄
    /// </summary>
    /// <returns></returns>
    private bool InitializePlugin()
    {
        // Once initialized, later calls return true without touching the library; a negative
        // Create result returns false and leaves m_isInitialized false, so a later call tries
        // again.
        if ( m_isInitialized == true ) {return true;}

        int retval = SdLibAPI.SdSoundSystem_Create("");

        if ( retval < 0 ) {return false;}
        /* プラットフォーム固有の情報を設定 */

        /* ダミーアクティビティの取得 */
        AndroidJavaClass		activityClass	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Reads the current activity from Unity's UnityPlayer class and passes its AssetManager to
        // the library as a raw JNI reference; AndroidJavaClass only works in the Android player.
        AndroidJavaObject		activityObject	= activityClass.GetStatic<AndroidJavaObject>("currentActivity");
        /* Assetマネージャを取得 */
        AndroidJavaObject		assetObj		= activityObject.Call<AndroidJavaObject>("getAssets");
        /* 設定 */
        SdLibAPI.SdSoundSystem_SetAssetManagerFromJava(assetObj.GetRawObject());

        m_isInitialized = true;
        return true;
    }
    private void FinalizePlugin()
    {
        // Does nothing unless InitializePlugin succeeded, so when both OnApplicationQuit and
        // OnDestroy call it, only the first releases the library.
        if ( m_isInitialized == false ) {return;}

        SdLibAPI.SdSoundSystem_Release();

        m_isInitialized = false;
    }

    private int _RegisterBank(System.IntPtr akbBin)
    {
        int retVal = -1;

        // akbバイナリデータからサウンド管理番号を取得:
        retVal = SdLibAPI.SdSoundSystem_AddData( akbBin );

        return retVal;
    }
    private int _PlaySound(int bankID, int soundIndex = 0, int transTimeMSec = 0)
    {
        int retVal = SdLibAPI.SdSoundSystem_CreateSound( bankID, soundIndex );
        // A handle of 0 is returned without starting anything and is stored as the entry's
        // soundID.
        if ( retVal == 0 ) {return 0;}

        // サウンドを再生
        SdLibAPI.SdSoundSystem_SoundCtrl_Start(retVal, transTimeMSec);

        return retVal;
    }
    /// <summary>
    /// サウンドシステムのアップデート部： 毎フレーム行う処理を書く
    /// </summary>
    /// 
    private void UpdateSoundSystem()
    {
        // 再生中のサンプルBGMが再生終了したかのチェック
        if ( SdLibAPI.SdSoundSystem_SoundCtrl_IsExist(m_soundID) == 0 )
        {
        }

    }

    // サンプルBGMの停止
    private void StopSampleBGM()
    {
        SdLibAPI.SdSoundSystem_SoundCtrl_Stop(m_soundID,0);
    }

    private void Awake()
    {
        /* プラグインの初期化 */
        this.InitializePlugin();

        // The table must exist before any public call, since every lookup reads m_soundPlayList
        // directly.
        InitializeSoundPlayInfo();

        SoundEnabled = true;
    }

    void Start()
    {
    }

    void Update () 
    {
        /* サウンドシステムのループ処理 */
        this.UpdateSoundSystem();
    }

    /// <param name="pause"></param>
    public void OnApplicationPause(bool pause)
    {
        // Unity passes true when the app goes to the background and false when it returns; the
        // library is suspended or resumed to match.
        if(pause == true)
        {
            SdLibAPI.SdSoundSystem_Suspend();
        }
        else
        {
            SdLibAPI.SdSoundSystem_Resume();
        }
    }

    public void OnApplicationQuit()
    {
        // ReleaseSoundBanks empties the table, so OnDestroy's later pass has nothing left to
        // unregister.
        ReleaseSoundBanks();
        FinalizePlugin();
    }

    public void OnDestroy()
    {
        FinalizeSoundPlayInfo();

        /*　プラグインの終了処理 */
        this.FinalizePlugin();
    }

    /// <summary>
    /// 詳細サウンド処理を初期化
    /// </summary>
    private void InitializeSoundPlayInfo()
    {
        m_soundPlayList = new Dictionary<int, SoundBankPlayInfo>();
        m_soundPlayUniqueId = 0;
    }
    private void FinalizeSoundPlayInfo()
    {
        ReleaseSoundBanks();
        // After this the table is null, so a later lookup on this object throws.
        m_soundPlayList = null;
    }

    private int GetSoundPlayUniqueId()
    {
        // Ids run 0, 1, 2 and are never reused; 0 is a valid id, which is why -1 stands for none.
        int getUniqueId = m_soundPlayUniqueId;
        m_soundPlayUniqueId++;
        return getUniqueId;
    }

    private SoundBankPlayInfo GetSoundPlayInfo( int sndPlayId )
    {
        // Unknown ids, including -1, give null; most callers below read fields of the result
        // unchecked, so they need an id still in the table.
        if ( m_soundPlayList.ContainsKey( sndPlayId ) == false ) { return null; }
        return m_soundPlayList[sndPlayId];
    }
    private int FindSoundPlayInfoByResourceID( string resourceID )
    {
        int findId = -1;
        // Linear scan returning the first entry whose bankName matches; string.Compare is
        // case-sensitive and culture-aware here.
        foreach( int sndPlayId in m_soundPlayList.Keys )
        {
            SoundBankPlayInfo sndInfo = m_soundPlayList[sndPlayId];

            if ( string.Compare(sndInfo.bankName,resourceID) == 0 )
            {
                findId = sndPlayId;
                break;
            }
        }

        return findId;
    }
    private void RemoveSoundPlayInfo( int sndPlayId )
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        UnregisterBank(playInfo);

        m_soundPlayList.Remove( sndPlayId );
    }
    private int RegistFiast( string resourceID )
    {
        // The new entry carries only the resource name; bankID stays -1 until a load registers it,
        // which is what LoadSound checks.
        int sndPlayId = GetSoundPlayUniqueId();

        SoundBankPlayInfo newSndInfo = new SoundBankPlayInfo( resourceID );

        m_soundPlayList.Add( sndPlayId, newSndInfo );

        return sndPlayId;
    }


    private void RegisterBank( int sndPlayId, HandlerINT finish)
    {
        StartCoroutine(_RegisterBankCotoutine(sndPlayId, finish));
    }
    private IEnumerator _RegisterBankCotoutine(int sndPlayId, HandlerINT finish)
    {
        int bankId = -1;

        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        // A null bankName skips loading and reports -1.
        string resourceId = playInfo.bankName;
        if (resourceId != null)
        {
            IntPtr akbBin = IntPtr.Zero;

            bool wait = true;
            AbstractManager<SoundFileFactory>.GetInstance().LoadBankFile(resourceId, new HandlerIntPtr((IntPtr bin) =>
                {
                    akbBin = bin;
                    wait = false;
                })
            );
            // Yields a frame at a time until SoundFileFactory's callback hands back the bank data.
            while ( wait == true )
            {
                yield return 0;
            }

            // A zero pointer means nothing was loaded: the entry keeps bankID -1 and finish gets
            // -1, so a later LoadSound for this resource loads again.
            if (akbBin != IntPtr.Zero)
            {
                // akbバイナリデータからサウンド管理番号を取得:
                bankId = this._RegisterBank(akbBin);

                playInfo.RegistBankInfo(akbBin, bankId);
            }
        }

        finish(bankId);
    }

    private void UnregisterBank(SoundBankPlayInfo playInfo)
    {
        IntPtr akbBin = playInfo.akbBin;
        int bankId = playInfo.bankID;
        // The library data and the file memory are released separately, the library's first.
        if ( bankId != 0 )
        {
            SdLibAPI.SdSoundSystem_RemoveData( bankId );
        }
        if ( akbBin != IntPtr.Zero )
        {
            AbstractManager<SoundFileFactory>.GetInstance().ReleaseBankFileFromMemory( akbBin );
        }
    }

    /// <summary>
    /// Load the sound.
    /// </summary>
    /// <param name="resourceId">Resource identifier.</param>
    /// <param name="bWait">ロード待ちをするかどうか</param>
    public void LoadSound( string resourceId, HandlerINT finish , bool bWait = true)
    {
        bool bLoad = true;

        int sndPlayId = -1;
        // An entry counts as loaded once its bankID is no longer -1; then finish gets its id at
        // once and nothing is loaded.
        sndPlayId = FindSoundPlayInfoByResourceID(resourceId);
        if ( sndPlayId != -1 )
        {
            SoundBankPlayInfo bankInfo = GetSoundPlayInfo( sndPlayId );
            if( bankInfo.bankID != -1 )
            {
                // 存在しています 何もしない
                bLoad = false;
            }
        }

        if ( bLoad == false )
        {
            finish(sndPlayId);
            return;
        }

        // An entry that exists with bankID -1 is reused, and a new load starts for it.
        if ( sndPlayId == -1 ) {sndPlayId = RegistFiast(resourceId);}
        // 同期読込と、非同期の読込
        if ( bWait == true )
        {
            // With bWait true, finish runs after the bank is registered, a frame later at least;
            // otherwise finish gets the id now while loading continues, so an immediate play may
            // still see bankID -1.
            StartCoroutine(_LoadSoundCoroutine(sndPlayId,finish));
        }
        else // 呼びだしのまま、すすめる
        {
            StartCoroutine( _LoadSoundCoroutine(sndPlayId,null) );
            finish(sndPlayId);
        }
    }
    private IEnumerator _LoadSoundCoroutine(int sndPlayId,HandlerINT finish)
    {
        int bankId = -1;
        bool wait = true;
        this.RegisterBank(sndPlayId, new HandlerINT((int id) =>
            {
                bankId = id;
                wait = false;
            })
        );
        while ( wait == true )
        {
            yield return 0;
        }

        // finish is null when LoadSound did not wait, since the caller already has the id.
        if (finish != null)
        {
            finish(sndPlayId);
        }
    }

    /// <summary>
    /// Plaies the sound.
    /// </summary>
    /// <returns>The sound.</returns>
    /// <param name="resourceId">Resource identifier.</param>
    public int PlaySound( string resourceId , int transTimeMSec = 0)
    {
        int sndPlayId = -1;
        // An existing entry is stopped and restarted at once with its current bankID, with no
        // load; a new resource gets an entry now and is played by the coroutine once loaded, so
        // the returned id exists before any sound does.
        sndPlayId = FindSoundPlayInfoByResourceID(resourceId);
        if ( sndPlayId != -1 )
        {
            StopSound( sndPlayId, 0 );
            PlaySoundByPlayId( sndPlayId, transTimeMSec );
        }
        else
        {
            sndPlayId = RegistFiast(resourceId);

            // LoadSound inside the coroutine finds the entry registered on the line above, with
            // bankID -1, and loads into it instead of creating a second one.
            StartCoroutine( _PlaySoundCoroutine( resourceId, transTimeMSec ) );
        }

        return sndPlayId;
    }

    /// <summary>
    /// Plaies the sound coroutine.
    /// </summary>
    /// <returns>The sound coroutine.</returns>
    /// <param name="resourceId">Resource identifier.</param>
    private IEnumerator _PlaySoundCoroutine(string resourceId, int transTimeMSec)
    {
        int sndPlayId = -1;

        bool wait = true;
        LoadSound(resourceId, new HandlerINT((int id) =>
            {
                sndPlayId = id;
                wait = false;
            }), true
        );
        while ( wait == true )
        {
            yield return 0;
        }
        if ( sndPlayId != -1 )
        {
            PlaySoundByPlayId( sndPlayId, transTimeMSec );
        }
    }

    private void PlaySoundByPlayId( int sndPlayId, int transTimeMSec )
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        // soundID is replaced by the new handle, so later stop, volume and pause calls reach only
        // this latest play.
        playInfo.bPlaying = true;

        int bankID = playInfo.bankID;

        int soundID = this._PlaySound( bankID, 0, transTimeMSec );

        playInfo.RegistSoundID(soundID);

        // Muted: the new sound starts silent, and an entry without a stored volume gets vol 1.0 so
        // SoundMuteOff restores full volume. Not muted: a volume set earlier, even before the
        // first play, is applied to the new handle.
        if ( SoundEnabled == false )
        {
            if ( playInfo.volSet == false )
            {
                playInfo.vol = 1.0f;
            }
            SdLibAPI.SdSoundSystem_SoundCtrl_SetVolume(playInfo.soundID,0,0);
        }
        else if ( playInfo.volSet == true )
        {
            SetVolume( sndPlayId, playInfo.vol );
        }
    }

    public void ReleaseSoundBanks()
    {
        // Counter is not reset, so ids handed out before the clear are never issued again.
        foreach( int sndPlayId in m_soundPlayList.Keys )
        {
            SoundBankPlayInfo playInfo = m_soundPlayList[sndPlayId];
            this.UnregisterBank(playInfo);
        }
        m_soundPlayList.Clear();
    }
    /// <summary>
    /// Stops the sound.
    /// </summary>
    /// <param name="sndPlayId">Snd identifier.</param>
    public void StopSound( int sndPlayId, int transTimeMSec = 0)
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        int soundID = playInfo.soundID;
        // bPlaying is cleared even when nothing was started, so GetPlayingZSID reports false
        // afterwards.
        playInfo.bPlaying = false;
        if ( soundID == -1 ) {return;}

        SdLibAPI.SdSoundSystem_SoundCtrl_Stop(soundID,transTimeMSec);
    }
    /// <summary>
    /// Pauses the on.
    /// </summary>
    /// <param name="sndPlayId">Snd identifier.</param>
    public void PauseOn( int sndPlayId)
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        int soundID = playInfo.soundID;
        // -1 means the entry was never played; the request is then dropped, not remembered.
        if ( soundID == -1 ) {return;}

        SdLibAPI.SdSoundSystem_SoundCtrl_SetPause(soundID, 1, 0);
    }

    /// <summary>
    /// Pauses the off.
    /// </summary>
    /// <param name="sndPlayId">Snd identifier.</param>
    public void PauseOff( int sndPlayId)
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        int soundID = playInfo.soundID;
        if ( soundID == -1 ) {return;}

        SdLibAPI.SdSoundSystem_SoundCtrl_SetPause(soundID, 0, 0);
    }

    /// <summary>
    /// Sets the vol.
    /// </summary>
    /// <param name="sndPlayId">Snd identifier.</param>
    /// <param name="volume">Volume.</param>
    public void SetVolume( int sndPlayId, float volume)
    {
        // The volume is always remembered; the library is told only when a sound exists and sound
        // is enabled, otherwise PlaySoundByPlayId or SoundMuteOff applies it later.
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        int soundID = playInfo.soundID;
        if ( soundID == -1 )
        {
            playInfo.vol = volume;
            playInfo.volSet = true;
        }
        else if ( SoundEnabled == false )
        {
            playInfo.vol = volume;
            playInfo.volSet = true;
        }
        else
        {
            SdLibAPI.SdSoundSystem_SoundCtrl_SetVolume(soundID, volume, 0);
            playInfo.vol = volume;
            playInfo.volSet = true;
        }
    }
    /// <summary>
    /// Sets the pitch.
    /// </summary>
    /// <param name="sndPlayId">Snd identifier.</param>
    /// <param name="pitch">Pitch.</param>
    public void SetPitch( int sndPlayId, float pitch)
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        int soundID = playInfo.soundID;
        // Pitch is not stored, so it does not carry over to the next play of the entry.
        if ( soundID == -1 ) {return;}

        SdLibAPI.SdSoundSystem_SoundCtrl_SetPitch(soundID, pitch, 0);
    }
    /// <summary>
    /// Starts the sound vol fade.
    /// </summary>
    /// <param name="sndPlayId">Snd identifier.</param>
    public void StartVolumeFade( int sndPlayId , float dstVol, float timeFrame)
    {
        // Frames to milliseconds: 1000 * timeFrame * DesignationFrameMul() / targetFrameRate,
        // truncated. Example: 30 frames, multiplier 1, target 60 fps gives 500 ms.
        int transTimeMSec = (int)((1000.0f * timeFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul())/Application.targetFrameRate);
        StartVolumeFade(sndPlayId,dstVol,transTimeMSec);
    }
    public void StartVolumeFade( int sndPlayId , float dstVol, int transTimeMSec)
    {
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        // An unknown id or a never-played entry is ignored here.
        if ( playInfo == null ) {return;}

        int soundID = playInfo.soundID;
        if ( soundID == -1 ) {return;}

        // Muted: only vol is updated, volSet unchanged, so SoundMuteOff jumps to dstVol with no
        // fade.
        if ( SoundEnabled == false )
        {
            playInfo.vol = dstVol;
            return;
        }

        float sndVol = SdLibAPI.SdSoundSystem_SoundCtrl_GetVolume( soundID );
        // Exact float comparison; when the library already reports the target, no fade is started.
        if ( sndVol == dstVol ) {return;}
        sndVol = dstVol;
        SdLibAPI.SdSoundSystem_SoundCtrl_SetVolume(soundID, sndVol, transTimeMSec);
    }

    /// <summary>
    /// グループ名から音声素材のプレロードを行う.
    /// </summary>
    /// <param name="groupName">Group name.</param>
    public bool PreDownloadSoundGroupByGroupName(string groupName, Handler finish)
    {
        // The bool result and when finish runs come from SoundFileFactory's DownloadGroupFile.
        return AbstractManager<SoundFileFactory>.GetInstance().DownloadGroupFile(groupName, finish);
    }

    /// <summary>
    /// ResourceId からグループ名を検索  音声素材のプレロードを行う.
    /// </summary>
    /// <param name="resourceId">Resource identifier.</param>
    public bool PreDownloadSoundGroup(string resourceId, Handler finish)
    {
        string groupName = AbstractManager<SoundFileFactory>.GetInstance().GetGroupName(resourceId);
        return PreDownloadSoundGroupByGroupName(groupName, finish);
    }

    /// <summary>
    /// サウンドIDから音声素材のプレロードを行う.
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    public bool PreDownloadSoundGroup(int SndId, Handler finish)
    {
        // Resolves the int id to a resource id, then to a group name, then downloads that group.
        string resourceId = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(SndId);
        return PreDownloadSoundGroup(resourceId, finish);
    }

    /// <summary>
    /// ResourceId から再生.
    /// </summary>
    /// <returns>SndPlayId</returns>
    /// <param name="SndId">Snd identifier.</param>
    public int PlaySound(int SndId, int transTimeMSec = 0)
    {
        // Int ids become resource ids before the string PlaySound, so they share entries with
        // callers passing the resource id.
        return PlaySoundZSID(SndId,transTimeMSec);
    }
    public int PlaySoundZSID(int SndId, int transTimeMSec = 0)
    {
        string resourceId = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(SndId);
        int sndPlayId = PlaySound(resourceId,transTimeMSec);

        return sndPlayId;
    }
    private int FindSoundPlayInfoBySoundId(int SndId)
    {
        int sndPlayId = -1;
        // Returns -1 when that resource has no entry yet.
        string resourceId = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(SndId);
        sndPlayId = FindSoundPlayInfoByResourceID(resourceId);
        return sndPlayId;
    }

    /// <summary>
    /// ResourceId から停止.
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    public void StopSoundZSID(int SndId , int transTimeMSec = 0)
    {
        // The ZSID calls below do nothing for a sound id without an entry.
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        if ( sndPlayId != -1 )
        {
            StopSound( sndPlayId,transTimeMSec );
        }
    }

    /// <summary>
    /// ResourceId から再生一時停止.
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    public void PauseOnZSID(int SndId)
    {
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        if ( sndPlayId != -1 )
        {
            PauseOn(sndPlayId);
        }
    }
    /// <summary>
    /// ResourceId から再生一時停止 解除.
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    public void PauseOffZSID(int SndId)
    {
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        if ( sndPlayId != -1 )
        {
            PauseOff(sndPlayId);
        }
    }
    /// <summary>
    /// ResourceId から再生ボリューム設定
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    /// <param name="volume">Volume.</param>
    public void SetVolumeZSID(int SndId, float volume)
    {
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        if ( sndPlayId != -1 )
        {
            SetVolume(sndPlayId, volume);
        }
    }
    /// <summary>
    /// ResourceId から再生ピッチ設定
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    /// <param name="pitch">Pitch.</param>
    public void SetPitchZSID(int SndId, float pitch)
    {
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        if ( sndPlayId != -1 )
        {
            SetPitch(sndPlayId, pitch);
        }
    }
    /// <summary>
    /// ResourceId から フェードアウトの設定
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    public void StartVolumeFadeZSID(int SndId, float dstVol, float timeFrame)
    {
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        if ( sndPlayId != -1 )
        {
            StartVolumeFade( sndPlayId, dstVol, timeFrame );
        }
    }

    /// <summary>
    /// 再生しているか
    /// </summary>
    /// <returns>The playing z SI.</returns>
    /// <param name="SndId">Snd identifier.</param>
    public bool GetPlayingZSID( int SndId)
    {
        int sndPlayId = FindSoundPlayInfoBySoundId(SndId);
        SoundBankPlayInfo playInfo = GetSoundPlayInfo(sndPlayId);
        // -1 gives a null entry and false; an entry created by PlaySound reports true from
        // registration on, even while its bank is loading.
        return playInfo != null ? playInfo.bPlaying : false;
    }

    /// <summary>
    /// Soundオフ
    /// </summary>
    public void SoundMuteOn()
    {
        // Acts only on the change from enabled to muted, so repeat calls do nothing.
        if (SoundEnabled)
        {
            SoundEnabled = false;
            foreach (int sndPlayId in m_soundPlayList.Keys)
            {
                SoundBankPlayInfo playInfo = m_soundPlayList[sndPlayId];
                // Never-played entries are skipped; stopped entries keep their library volume.
                if ( playInfo.soundID == -1 ) {continue;}
                if ( playInfo.bPlaying )
                {
                    // A stored 0 becomes 1.0 so unmuting is audible; an entry at 0.5 keeps 0.5 and
                    // SoundMuteOff restores 0.5.
                    if ( playInfo.vol == 0.0f)
                    {
                        playInfo.vol = 1.0f;
                    }
                    SdLibAPI.SdSoundSystem_SoundCtrl_SetVolume(playInfo.soundID, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Soundオン
    /// </summary>
    public void SoundMuteOff()
    {
        if (SoundEnabled == false)
        {
            SoundEnabled = true;
            foreach (int sndPlayId in m_soundPlayList.Keys)
            {
                SoundBankPlayInfo playInfo = m_soundPlayList[sndPlayId];
                if ( playInfo.soundID == -1 ) {continue;}
                if ( playInfo.bPlaying )
                {
                    // Entries never given a volume get the 1.0 written by SoundMuteOn or
                    // PlaySoundByPlayId.
                    SdLibAPI.SdSoundSystem_SoundCtrl_SetVolume(playInfo.soundID, playInfo.vol, 0);
                }
            }
        }
    }

    /// <summary>
    /// SE再生イベント
    /// </summary>
    /// <param name="SndId">Snd identifier.</param>
    public void PlaySoundZSIDEvent(int SndId)
    {
        // Matches the PlaySoundDirectEvent handler and always plays with no transition time.
        PlaySoundZSID(SndId, 0);
    }

    /// <summary>
    /// SEアタッチ EventSystem
    /// </summary>
    public void StartupSoundTriggers(GameObject obj)
    {
        // Subscribes the object's own trigger and every trigger in its SoundTriggerPack; C# events
        // add the handler again on each call, so two calls play each sound twice until removed as
        // often.
        AnimationSoundTrigger ast = obj.GetComponent<AnimationSoundTrigger>();
        if (ast != null)
        {
            ast.PlaySoundDirectEvent += this.PlaySoundZSIDEvent;
        }

        SoundTriggerPack stp = obj.GetComponent<SoundTriggerPack>();
        if (stp != null)
        {
            foreach (AnimationSoundTrigger st in stp.Triggers)
            {
                st.PlaySoundDirectEvent += this.PlaySoundZSIDEvent;
            }
        }
    }

    /// <summary>
    /// SE解除 EventSystem
    /// </summary>
    public void ShutdownSoundTriggers(GameObject obj)
    {
        // Removes the same subscriptions; removing a handler that was never added has no effect.
        AnimationSoundTrigger ast = obj.GetComponent<AnimationSoundTrigger>();
        if (ast != null)
        {
            ast.PlaySoundDirectEvent -= this.PlaySoundZSIDEvent;
        }

        SoundTriggerPack stp = obj.GetComponent<SoundTriggerPack>();
        if (stp != null)
        {
            foreach (AnimationSoundTrigger st in stp.Triggers)
            {
                st.PlaySoundDirectEvent -= this.PlaySoundZSIDEvent;
            }
        }
    }

}
