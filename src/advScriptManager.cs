/*
 * Drives adventure scenario playback through a controller prefab loaded from Resources, and
 * CreateController must run before StartAdventure or LoadAsset, which call into it. Sounds and
 * bustup pairs are queued beforehand and downloaded in batches. Sleeps, flashes and downloads run
 * as coroutines on this object, so StopAdventureAllCoroutines cancels them together. Initialize
 * and Finalize lower and restore the background music volume around a scene, and DestroyEvent
 * releases the controller and scenario text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// スクリプトファイル
/// </summary>
public class AdvScriptManager : AbstractManager<AdvScriptManager>
{
	public const int MainCharaIdMax = 7;

	/// <summary>
	///  タイプ
	/// </summary>
	public enum GameType {
		InGame,
		OutGame,
	}

	/// <summary>
	/// 文字列のタイプ
	/// </summary>
	public enum TextType {
		Normal,
		Under,
		Full
	}

	/// <summary>
	/// どこに立っているか
	/// </summary>
	public enum Position {
		Left = 0,
		Right,
		Center
	}

	private List<int>	PreDownloadCharaList;
	private List<int>	PreDownloadPoseList;

	private GameObject ControllerObject;
	public string AdvCtrlName;

	private AdventureController AdvController;
	public int NowSoundId{ get; private set; }
	/// <summary>
	/// Set by StartAdventure; as an int field it is 0 until then, so only an explicit -1 skips the
	/// volume fades.
	/// </summary>
	private int NowBGMId;

	/// <summary>
	/// Indexed by GetFadeColor: 0 black, 1 white, 2 red; any other index throws.
	/// </summary>
	private Color[] FadeColor = new Color[] { Color.black, Color.white, Color.red };

	TextAsset mTxt;
	public TextAsset SceneText {
		get { return mTxt;}
	}

	ScriptCommandEvents mEvents;
	public ScriptCommandEvents Events
	{
		get {return mEvents;}
	}

	/// <summary>
	/// テキストを下に表示させるかどうかの設定
	/// このフラグがtrueの間は下にしか書かれなくなります
	/// 紅白用
	/// </summary>
	public bool IsSetUnderText{ get; set;}

	/// <summary>
	/// エラーチェック用
	/// </summary>
	public int Error{ get; private set; }
	public void SetError(int value)
	{
		Error = value;
	}

	private List<int> SoundList;

	public bool SkipButtonVisible{ get; set;}			//	イベント中にスキップボタンをセットするかどうか

	void Awake()
	{
		mEvents = new ScriptCommandEvents();
	}

	void OnDestroy()
	{
		if (mEvents != null){
			mEvents = null;
		}
		if (PreDownloadCharaList != null){
			PreDownloadCharaList.Clear();
			PreDownloadCharaList = null;
		}
		if (PreDownloadPoseList != null){
	       	PreDownloadPoseList.Clear();
	       	PreDownloadPoseList = null;
		}
	}

	public void Initialize()
	{
		NowSoundId = -1;
		// Lowers the stored BGM to 0.15 before the scene; Finalize raises it to 0.5 with the same
		// second argument.
		if(NowBGMId != -1)
		{
			AbstractManager<SoundManager>.GetInstance().StartVolumeFade(NowBGMId, 0.15f, 24f);
		}
	}

	public void Finalize()
	{
		if(NowBGMId != -1)
		{
			AbstractManager<SoundManager>.GetInstance().StartVolumeFade(NowBGMId, 0.5f, 24f);
		}
	}

	public void CreateController()
	{
		ControllerObject = Instantiate(Resources.Load("Screen/" + AdvCtrlName)) as GameObject;
		AdvController = ControllerObject.GetComponent<AdventureController>();
	}

	public void StartAdventure(int eventId, int NowBGMId, Handler Finish,bool _Debug = false)
	{
		this.NowBGMId = NowBGMId;
		AdvController.AdventureStart(eventId, Finish);
	}

	public void LoadAsset(int type, int cp, int area, int stage, Handler Finish)
	{
		AdvController.LoadAdventureAsset(type, cp, area, stage, Finish);
	}

	public Coroutine StartAdventureCoroutine(IEnumerator function)
	{
		return StartCoroutine(function);
	}

	public void StopAdventureAllCoroutines()
	{
		this.StopAllCoroutines();
	}

	public void Sleep(int SleepTime, Handler Finish)
	{
		StartAdventureCoroutine(SleepCoroutine(SleepTime, Finish));
	}

	private IEnumerator SleepCoroutine(int SleepTime, Handler Finish)
	{
		// SleepTime is treated as sixtieths of a second, so 90 waits 1.5 seconds.
		float count = SleepTime/60f;
		yield return new WaitForSeconds(count);
		Finish();
		yield break;
	}

	public void LoadSceneText()
	{
		mTxt = AbstractManager<AdventureFactory>.GetInstance().GetScenarioFile();
		if (mTxt != null)
		{
		
		}
	}


	public void Flash(int num, Handler Finish)
	{
		StartAdventureCoroutine(FlashCoroutine(num, ()=>{
			Finish();
		}));
	}

	/// <summary>
	/// Runs num white fade-ins one after another, each starting only after the previous one reports
	/// done; num 2 gives two fades and num 0 finishes without waiting.
	/// </summary>
	private IEnumerator FlashCoroutine(int num, Handler Finish)
	{
		bool fin = true;

		int count = 0;
		while(count != num)
		{
			if(fin)
			{
				fin = false;
				AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.white, FadeManager.FadeSpeed.Fast, ()=>{
						fin = true;
						count += 1;
					});
			}
			yield return 0;
		}
		Finish();
		yield break;
	}

	private void SetSoundId(int num)
	{
		NowSoundId = num;
	}

	public Color GetFadeColor(int num)
	{
		return FadeColor[num];
	}

	public void DestroyEvent()
	{
		if(mTxt != null)
		{
			mTxt = null;
		}

		if(AbstractManager<BustupFactory>.GetInstance() != null)
		{
			AbstractManager<BustupFactory>.GetInstance().Clear();
		}

		if(AdvController != null)
		{
			AdvController.Clear();
			AdvController = null;
		}

		if(ControllerObject != null)
		{
			Destroy(ControllerObject);
			ControllerObject = null;
		}
	}

	public void AddUseSoundList(int soundId)
	{
		// The list is created even for -1, which is then ignored; duplicate IDs are kept and
		// downloaded again.
		if(SoundList == null)
		{
			SoundList = new List<int>();
		}

		//-1は音なし
		if(soundId == -1)
		{
			return;
		}

		SoundList.Add(soundId);
	}


	public void PreDownloadSound(Handler Finish)
	{
		StartAdventureCoroutine(PreDownloadSoundCoroutine(Finish));
	}

	private IEnumerator PreDownloadSoundCoroutine(Handler Finish)
	{
		if(SoundList != null)
		{
			int i = 0;
			bool loop;
			while(i < SoundList.Count)
			{
				loop = true;
				// Waits only when the download call returns true; the list is cleared afterward so
				// the next batch starts empty.
				if(AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroup(SoundList[i], ()=>
					{loop = false;}))
				{
					while(loop)
					{
						yield return 0;
					}
				}
				++i;
			}
			SoundList.Clear();
		}

		Finish();
		yield break;
	}

	public void PlaySound(int play_sound_id,bool before_stop = true)
	{
		// With before_stop, the current sound is stopped before the new one starts; NowSoundId
		// keeps the old ID when play_sound_id is -1.
		if(before_stop &&  NowSoundId != -1)
		{
			AbstractManager<SoundManager>.GetInstance().StopSound(NowSoundId, 2000);
		}

		if(play_sound_id != -1)
		{	
			int playSoundId = AbstractManager<SoundManager>.GetInstance().PlaySound(play_sound_id, 0);
			SetSoundId( playSoundId );
		}
	}

	public void FadeSound()
	{
		if(NowSoundId != -1)
		{
			// NowSoundId is not reset here, so a later PlaySound will stop that ID again.
			AbstractManager<SoundManager>.GetInstance().StopSound(NowSoundId, 2000);
		}
	}

	public void AddDownloadBustup(int cid,int pid)
	{
		if(PreDownloadCharaList == null)
		{
			PreDownloadCharaList = new List<int>();
		}

		if(PreDownloadPoseList == null)
		{
			PreDownloadPoseList = new List<int>();
		}

		// The two lists stay index-aligned, each character ID paired with the pose ID at the same
		// position.
		PreDownloadCharaList.Add(cid);
		PreDownloadPoseList.Add(pid);
	}

	public void DownloadBustup(Handler Finish)
	{

		if(PreDownloadCharaList != null && PreDownloadPoseList != null)
		{
			// The lists are not emptied here, so pairs keep accumulating until OnDestroy clears
			// them.
			AbstractManager<BustupFactory>.GetInstance().SummaryDownload(PreDownloadCharaList.ToArray(), PreDownloadPoseList.ToArray(), Finish);
		}
		else
		{
			Finish();
		}

	}

	public int GetNowBustup(int pos)
	{
		if(AdvController != null)
		{
			return AdvController.GetNowBustup(pos);
		}
		return -1;
	}

}
