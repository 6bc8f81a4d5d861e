/*
 * Loads monster graphics (thumbnail, plate, card, body and cut-in) from cached asset bundles
 * through CacheLoadManager and turns each into a tk2dSprite on a new or caller-supplied
 * GameObject. Public Create* calls start a coroutine that goes through GetMonsterData. For
 * thumbnails, GetMonsterData first makes sure the shared thumbnail bundle is loaded.
 * GetMonsterDataCoroutine then takes the source prefab from a per-ID cache, from a bundle, or from
 * a Resources dummy, and builds the sprite. Async steps finish by polling bool flags once per
 * frame. FirstLoad makes thumbnail requests wait for the bulk preload. The *Destroy methods empty
 * the caches, and DestroyEvent destroys the GameObjects this factory created.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Monster コンポーネント工場
/// </summary>
public class MonsterFactory : AbstractManager<MonsterFactory> {
	
	/// <summary>
	/// ファイルタイプ
	/// </summary>
	private enum AssetType {
		/// <summary>
		/// サムネイル
		/// </summary>
		Thumbnail,
		
		/// <summary>
		/// ライフ体力ゲージ
		/// </summary>
		Body,
		
		Plate,

		Card,
		CutIn,
	}

	/// <summary>
	/// Resources folder prefixes; in the code shown they are used only for Resources.Load of the
	/// dummy and frame prefabs, never for bundle paths.
	/// </summary>
	public string ThumbnailPath = "Monster/Thumbnail/";
	public string PlatePath = "Monster/Plate/";
	public string BodyPath = "Monster/Body/";
	public string FramePath = "Monster/Frame/";
	public string CardPath = "Monster/Card/";
	
	/// <summary>
	/// One bundle, named this plus ".unity3d" under the thumbnail directory, holds every thumbnail;
	/// this string is also the asset name passed to CacheLoad for thumbnails.
	/// </summary>
	private string ThumbnailPrefabName = "monsterthumbnail01";
	public int ThumbnailCount = 1;
	
	public int PlatePrefabCount = 1;

	/// <summary>
	/// Prefixes that are joined to the six-digit zero-padded graphic ID to name the object inside a
	/// bundle; for example ID 42 with ThumbnailName gives ThumbnailName + "000042".
	/// </summary>
	private string PlateName = "upg";
	private string BodyName = "umg";
	private string CardName = "ucg";
	private string ThumbnailName = "utg";

	private MonsterThumbnailGraphic[] ThumbnailObjects;
	/// <summary>
	/// Keyed by graphic ID, the value is the loaded source prefab, not a sprite instance; an entry
	/// can hold a dummy prefab when loading failed. Body and cut-in graphics have no cache.
	/// </summary>
	private Dictionary<int,GameObject> ThumbnailCache;
	private Dictionary<int,GameObject> PlateCache;
	private Dictionary<int,GameObject> CardCache;

	//Instance化したObjectのDestroy
	private List<GameObject> CreateObjectList;

	/// <summary>
	/// Frame prefab names under FramePath; CreateEnemyFrame picks one by monster size, and
	/// CreatePlayerFrame picks by the attack flag.
	/// </summary>
	public string MinimumName = "EnemyFrame1-1";
	public string MediumHEXName = "EnemyFrameHEX_Med";
	public string Medium2HEXName = "EnemyFrameHEX_Med2";
	public string MaximumHEXName = "EnemyFrameHEX";
	public string PlayerUnitFrame_Attack = "PlayerUnitAttackFrame";
	public string PlayerUnitFrame_Normal = "PlayerUnitFrame";

	/// <summary>
	/// Thumbnail and body collections get this shader, while plate, card and cut-in collections get
	/// AlphaBlendedMaterial's shader.
	/// </summary>
	public Shader BlendHalfVertexColor;
	public Material AlphaBlendedMaterial;
	/// <summary>
	/// Fallback prefabs loaded once in Awake; MonsterDataLoadCoroutine substitutes them when
	/// CacheLoad returns null.
	/// </summary>
	private GameObject DummyThumbObject;
	private GameObject DummyCardObject;
	private GameObject DummyPlateObject;
	private GameObject DummyBodyObject;

	public string DummyNumber = "990111";
	
	/// <summary>
	/// True while DownLoadedThumbnailLoadCoroutine is preloading; thumbnail requests for uncached
	/// IDs poll until their ID shows up or this turns false.
	/// </summary>
	private bool FirstLoad = false;

	/// <summary>
	/// Graphic IDs that a CreateThumbnail request has already started for, so a repeat request for
	/// the same ID waits for the cache instead of loading again.
	/// </summary>
	private List<int> LoadThumbnailID = null;

	/// <summary>
	/// Non-null while the shared thumbnail bundle is loading, so at most one such load runs from
	/// MonsterThumbnailAssetLoad at a time.
	/// </summary>
	private Coroutine ThumbnailLoadCoroutine = null;

	/// <summary>
	/// Every cache must exist before any load or create call, because those paths use the
	/// dictionaries without null checks. Only the destroy methods test for null.
	/// </summary>
	protected override void Awake() {
		//サムネイル
		ThumbnailCache = new Dictionary<int, GameObject>();
		PlateCache = new Dictionary<int, GameObject>();
		CardCache = new Dictionary<int, GameObject>();
		// Each dummy path is prefix plus name plus DummyNumber; the thumbnail one resolves to
		// "Monster/Thumbnail/" + ThumbnailName + DummyNumber.
		string DummyPath = ThumbnailPath + ThumbnailName + DummyNumber;
		DummyThumbObject = Resources.Load(DummyPath) as GameObject;
		DummyPath = PlatePath + PlateName + DummyNumber;
		DummyPlateObject = Resources.Load(DummyPath) as GameObject;
		DummyPath = CardPath + CardName + DummyNumber;
		DummyCardObject = Resources.Load(DummyPath) as GameObject;
		DummyPath = BodyPath + CardName + DummyNumber;
		DummyBodyObject = Resources.Load(DummyPath) as GameObject;
		
		CreateObjectList = new List<GameObject>();
		LoadThumbnailID = new List<int>();
	}

	/// <summary>
	/// モンスターアセットチェック
	/// </summary>
	public void MonsterAssetFirstCheck() {
		// Only queues downloads and does not wait for them. CheckFileName reduces the candidate
		// list to the entries that still need fetching, and each result goes to DownloadManager.
		List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();
		string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath 
			+ ThumbnailPrefabName + ".unity3d";
		FileList.Add(new DownloadAssetCollection(
			(int)DirectoryManager.Directories.MonsterThumbnail, FileName));
		
		int[] outType;
		string[] outFileName;
		// outType and outFileName are read in parallel by index, with outType.Length as the bound,
		// so they are taken to be the same length.
		AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
		for(int i = 0; i < outType.Length; i++) {
			AbstractManager<DownloadManager>.GetInstance().AddAssetDownload(outType[i], outFileName[i]);
		}
	}

	/// <summary>
	/// モンスターサムネイルのアセットロード
	/// </summary>
	/// <param name="Finish">終了</param>
	private void MonsterThumbnailAssetLoad(Handler Finish) {
		// A second caller that arrives during a load does not start another one. It waits for the
		// running load, so both Finish callbacks run after that single load.
		if (ThumbnailLoadCoroutine == null) ThumbnailLoadCoroutine = StartCoroutine(MonsterThumbnailAssetLoadCoroutine(Finish));
		else StartCoroutine(WaitMonsterThumbnailAssetLoad(Finish));
	}

	/// <summary>
	/// Polls each frame until the load coroutine resets ThumbnailLoadCoroutine to null at its end.
	/// </summary>
	private IEnumerator WaitMonsterThumbnailAssetLoad(Handler Finish) {
		while (ThumbnailLoadCoroutine != null) yield return 0;
		Finish();
	}
	

	/// <summary>
	/// モンスターサムネイルのアセットロードコルーチン
	/// </summary>
	/// <returns>The monster thumbnail asset load enumerator.</returns>
	/// <param name="Finish">終了</param>
	private IEnumerator MonsterThumbnailAssetLoadCoroutine(Handler Finish) {
		List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();

		string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath 
			+ ThumbnailPrefabName + ".unity3d";
		FileList.Add(new DownloadAssetCollection(
			(int)DirectoryManager.Directories.MonsterThumbnail, FileName));
		
		int[] outType;
		string[] outFileName;
		AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);

		bool loop = false;
		// When CheckFileName returns no files, no load is started and loop stays false, so the
		// coroutine completes on the next frame.
		if(outFileName.Length > 0) {
			loop = true;
			AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(outType, outFileName,
				new Handler(() => {
					loop = false;
				}), null);
		}
		// The AssetBundleLoad completion callback clears loop, which releases this wait.
		while(loop) {
			yield return 0;
		}

		yield return 0;
		// The field is cleared before Finish, so waiters are released and a Finish that asks for
		// another load starts a fresh coroutine.
		ThumbnailLoadCoroutine = null;
		Finish();
	}

	/// <summary>
	/// ダウンロード済みのサムネイルを読み込む
	/// </summary>
	/// <param name="Finish">終了</param>
	public void DownLoadedThumbnailLoad(Handler Finish) {
		// Preloads the thumbnail of every graphic ID from MonsterDefineManager into
		// ThumbnailCache, and creates no sprites.
		StartCoroutine(DownLoadedThumbnailLoadCoroutine(Finish));
	}

	private IEnumerator DownLoadedThumbnailLoadCoroutine(Handler Finish) {
		// The one-frame delay comes before FirstLoad is raised, so requests made in the calling
		// frame are not held by it.
		yield return 0;
		
		FirstLoad = true;

		int[] GraphicIDs = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterGraphicIDs();
		bool loop = true;
		int LoadID = 0;
		int Count = GraphicIDs.Length;

		// All IDs load concurrently. Each completion decrements the shared Count once, so with 3
		// IDs the wait ends after the third callback. With no IDs, Finish runs right after the
		// first frame.
		for(int i = 0; i < GraphicIDs.Length; i++) {
			LoadID = GraphicIDs[i];
			loop = true;
			StartCoroutine(LoadThumbnail(LoadID, new Handler(() => {
					Count--;
			})));
		}
		while(Count > 0) {
			yield return 0;
		}

		// Lowering the flag releases thumbnail requests that were polling for IDs this preload did
		// not cache.
		FirstLoad = false;
		
		Finish();
	}
	
	/// <summary>
	/// モンスターサムネイルロード
	/// </summary>
	/// <returns>The thumbnail.</returns>
	/// <param name="GraphicID">モンスター画像ID</param>
	/// <param name="Finish">終了</param>
	private IEnumerator LoadThumbnail(int GraphicID, Handler Finish) {

		// Loads only when the shared thumbnail bundle is already in the file cache; otherwise
		// Finish runs with nothing cached. IDs already cached are skipped, and a null result is
		// not stored.
		string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath 
			+ ThumbnailPrefabName + ".unity3d";
		string AssetName = ThumbnailPrefabName;
		if(FileManager.ExistsCache(FileName)) {
			string url = FileManager.GetCachePath() + FileName;
			if(!ThumbnailCache.ContainsKey(GraphicID)) {
				string objName = ThumbnailName + string.Format("{0:000000}", GraphicID);
				bool loop = true;
				GameObject obj = null;

				AbstractManager<CacheLoadManager>.GetInstance().
					CacheLoad((int)DirectoryManager.Directories.MonsterThumbnail, url, AssetName, objName, new HandlerObject((GameObject o) => {
						obj = o;
						loop = false;
						}));
				while(loop) yield return 0;
				if(obj != null) {
					ThumbnailCache.Add(GraphicID, obj);
				}
			}
		}
		Finish();
	}


	/// <summary>
	/// モンスターデータゲッター
	/// </summary>
	/// <param name="MonsterGraphicID">モンスター画像ID</param>
	/// <param name="type">生成タイプ</param>
	/// <param name="Finish">終了</param>
	private void GetMonsterData(int MonsterGraphicID, AssetType type, GameObject SetObj, HandlerObject Finish) {
		// Non-thumbnail types go straight to the coroutine. Thumbnails first check whether the
		// shared bundle is present and, if CheckFileName says no, load it and only then start the
		// coroutine.
		if(type != AssetType.Thumbnail) StartCoroutine(GetMonsterDataCoroutine(MonsterGraphicID, type, SetObj, Finish));
		else {
			// The file name comes from CacheLoadManager.GetFileName, given the AssetType value as
			// an int and the thumbnail prefab name.
			string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath 
				+ AbstractManager<CacheLoadManager>.GetInstance().GetFileName((int)type, ThumbnailPrefabName) + ".unity3d";
			if(!AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(new DownloadAssetCollection(
				(int)DirectoryManager.Directories.MonsterThumbnail, FileName))) {
				MonsterThumbnailAssetLoad(new Handler(() => {
					StartCoroutine(GetMonsterDataCoroutine(MonsterGraphicID, type, SetObj, Finish));
				}));
			}
			else StartCoroutine(GetMonsterDataCoroutine(MonsterGraphicID, type, SetObj, Finish));
		}
	}

	/// <summary>
	/// モンスターデータロードコルーチン
	/// </summary>
	/// <returns>The monster data load enumerator.</returns>
	/// <param name="MonsterGraphicID">モンスター画像ID</param>
	/// <param name="type">生成タイプ</param>
	/// <param name="Finish">終了</param>
	private IEnumerator MonsterDataLoadCoroutine(int MonsterGraphicID, AssetType type, Handler Finish) {
		
		// Fills the caches without building sprites; only LoadThumbnailCoroutine calls it here,
		// always with Thumbnail, and Finish carries no result.
		if(type == AssetType.Thumbnail && !ThumbnailCache.ContainsKey(MonsterGraphicID)) {
			while(FirstLoad) {
				if(ThumbnailCache.ContainsKey(MonsterGraphicID)) break;
				yield return 0;
			}
		}

		// These nested checks continue only when the requested type's own cache lacks the ID. Body
		// and CutIn always pass because they have no cache.
		if(type != AssetType.Thumbnail || !ThumbnailCache.ContainsKey(MonsterGraphicID)) {
			if(type != AssetType.Plate || !PlateCache.ContainsKey(MonsterGraphicID)) {
				if(type != AssetType.Card || !CardCache.ContainsKey(MonsterGraphicID)) {

				Debug.Log("読み込み:" + MonsterGraphicID);
				GameObject obj = null;
				//テクスチャ,マテリアル,モデル
				string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterBaseDirectoryPath 
					+ string.Format("{0:000000}", MonsterGraphicID) + ".unity3d";
				List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();
				FileList.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.MonsterGraphic, FileName));
				bool loop = true;
				// Non-thumbnail types load the per-monster bundle first. Thumbnails use the shared
				// bundle, which the caller has already made sure of.
				if(type != AssetType.Thumbnail) {

					int[] outType;
					string[] outFileName;
					AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
					AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(outType, outFileName, 
						new Handler(() => {
							loop = false;
						}),null);
					while(loop) yield return 0;
				}
				// This is the default per-monster bundle location; the Thumbnail case below
				// replaces both url and asset name with the shared bundle.
				string url = FileManager.GetCachePath() + FileList[0].FilePathName;
				string assetname = string.Format("{0:000000}", MonsterGraphicID);


				string HeadName = string.Empty;
				string DummyPath = string.Empty;
				GameObject DummyObject = null;
				int loadtype = (int)DirectoryManager.Directories.MonsterGraphic;
				switch(type) {
				case AssetType.Thumbnail:
					url = FileManager.GetCachePath() + AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath + ThumbnailPrefabName + ".unity3d";
					assetname = ThumbnailPrefabName;
					loadtype = (int)DirectoryManager.Directories.MonsterThumbnail;
					HeadName = ThumbnailName;
					DummyPath = ThumbnailPath + ThumbnailName + DummyNumber;
					DummyObject = DummyThumbObject;
					break;
				case AssetType.Plate:
					HeadName = PlateName;
					DummyPath = PlatePath + PlateName + DummyNumber;
					DummyObject = DummyPlateObject;
					break;
				case AssetType.Card:
					HeadName = CardName;
					DummyPath = CardPath + CardName + DummyNumber;
					DummyObject = DummyCardObject;
					break;
				case AssetType.Body:
				case AssetType.CutIn:
					HeadName = BodyName;
					DummyPath = BodyPath + CardName + DummyNumber;
					DummyObject = DummyBodyObject;
					break;
				}

				{ 
					string objName = HeadName + string.Format("{0:000000}", MonsterGraphicID);

					loop = true;
					AbstractManager<CacheLoadManager>.GetInstance()
						.CacheLoad(loadtype, url, assetname, objName, new HandlerObject((GameObject o) => {
							obj = o;
							loop = false;
						}));
					while(loop) yield return 0;
				}

				// A failed load stores the Awake dummy under the real ID, so later requests for
				// that ID reuse the dummy without retrying.
				if(obj == null) {
					obj = DummyObject;
				}

				// Checked again before Add because another coroutine may have cached the same ID
				// during the yields above.
				if(type == AssetType.Plate) {
					if(!PlateCache.ContainsKey(MonsterGraphicID)) {
						PlateCache.Add(MonsterGraphicID, obj);
					}
				}
				else if(type == AssetType.Thumbnail){
					if(!ThumbnailCache.ContainsKey(MonsterGraphicID)) {
						ThumbnailCache.Add(MonsterGraphicID, obj);
					}
				}
				else if(type == AssetType.Card) {
					if(!CardCache.ContainsKey(MonsterGraphicID)) {
						CardCache.Add(MonsterGraphicID, obj);
					}
				}
			}
			}
		}
		Finish();
	}


	/// <summary>
	/// モンスターデータゲッターコルーチン
	/// </summary>
	/// <returns>The monster data enumerator.</returns>
	/// <param name="MonsterGraphicID">モンスター画像ID</param>
	/// <param name="type">生成タイプ</param>
	/// <param name="Finish">終了</param>
	private IEnumerator GetMonsterDataCoroutine(int MonsterGraphicID, AssetType type, GameObject SetObj, HandlerObject Finish) {
		
		// Waits for the bulk preload while an uncached thumbnail may still arrive from it.
		if(type == AssetType.Thumbnail && !ThumbnailCache.ContainsKey(MonsterGraphicID)) {
			while(FirstLoad) {
				if(ThumbnailCache.ContainsKey(MonsterGraphicID)) break;
				yield return 0;
			}
		}
		GameObject obj = null;
		// Loaded becomes true when obj was resolved in this call. When it stays false, the object
		// is taken from the matching cache further down.
		bool Loaded = false;
		if(type != AssetType.Thumbnail || !ThumbnailCache.ContainsKey(MonsterGraphicID)) {
			if(type != AssetType.Plate || !PlateCache.ContainsKey(MonsterGraphicID)) {
				if(type != AssetType.Card || !CardCache.ContainsKey(MonsterGraphicID)) {

				string HeadName = string.Empty;
				string DummyPath = string.Empty;
				GameObject DummyObject = null;
				int loadtype = (int)DirectoryManager.Directories.MonsterGraphic;
				switch(type) {
				case AssetType.Thumbnail:
					HeadName = ThumbnailName;
					DummyPath = ThumbnailPath + ThumbnailName + DummyNumber;
					DummyObject = DummyThumbObject;
					break;
				case AssetType.Plate:
					HeadName = PlateName;
					DummyPath = PlatePath + PlateName + DummyNumber;
					DummyObject = DummyPlateObject;
					break;
				case AssetType.Card:
					HeadName = CardName;
					DummyPath = CardPath + CardName + DummyNumber;
					DummyObject = DummyCardObject;
					break;
				case AssetType.Body:
				case AssetType.CutIn:
					HeadName = BodyName;
					DummyPath = BodyPath + CardName + DummyNumber;
					DummyObject = DummyBodyObject;
					break;
				}

				// For this ID no bundle load is attempted, so obj stays null and the dummy is
				// loaded from Resources below.
				if(MonsterGraphicID != 999999) {
					Debug.Log("読み込み:" + MonsterGraphicID);

					string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterBaseDirectoryPath 
						+ string.Format("{0:000000}", MonsterGraphicID) + ".unity3d";
					List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();
					FileList.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.MonsterGraphic, FileName));
					bool loop = true;

					string url;
					string assetname;
					if(type != AssetType.Thumbnail) {

						int[] outType;
						string[] outFileName;
						AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
						AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(outType, outFileName, 
							new Handler(() => {
								loop = false;
							}),null);
						while(loop) yield return 0;

						url = FileManager.GetCachePath() + FileList[0].FilePathName;
						// Unlike MonsterDataLoadCoroutine, the asset name here comes from the file
						// entry rather than from the formatted ID.
						assetname = FileList[0].AssetName;
					}
					else {
						url = FileManager.GetCachePath() + AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath + ThumbnailPrefabName + ".unity3d";
						assetname = ThumbnailPrefabName;
						loadtype = (int)DirectoryManager.Directories.MonsterThumbnail;
					}

					{ 
						string objName = HeadName + string.Format("{0:000000}", MonsterGraphicID);

						loop = true;
						AbstractManager<CacheLoadManager>.GetInstance()
							.CacheLoad(loadtype, url, assetname, objName, new HandlerObject((GameObject o) => {
								obj = o;
								loop = false;
							}));
						while(loop) yield return 0;
					}
				}
				// This fallback loads the dummy through Resources.Load on every call instead of
				// reusing the prefab loaded in Awake.
				if(obj == null) {
					obj = Resources.Load(DummyPath) as GameObject;
				}

					Loaded = true;
				}
			}
		}
		// Reached only for Thumbnail, Plate or Card, when the cache already held the ID.
		if(!Loaded) {
			switch(type) {
			case AssetType.Thumbnail:
				obj = ThumbnailCache[MonsterGraphicID];
				break;
			case AssetType.Plate:
				obj = PlateCache[MonsterGraphicID];
				break;
			case AssetType.Card:
				obj = CardCache[MonsterGraphicID];
				break;
			}
		}

		GameObject Obj = null;
		// With no SetObj, an empty GameObject is created and tracked so DestroyEvent can destroy
		// it later. A caller's object is reused as it is and is not tracked.
		if(SetObj == null) {
			GameObject addobj = new GameObject();
			CreateObjectList.Add(addobj);
			Obj = CreateObjectList[CreateObjectList.Count - 1];
		}
		else {
			Obj = SetObj;
		}
		// An existing tk2dSprite is reused, so calling again on the same SetObj swaps its sprite
		// instead of adding a second component.
		tk2dSprite sprite = Obj.GetComponent<tk2dSprite>();
		if(sprite == null) {
			sprite = Obj.AddComponent<tk2dSprite>();
		}
		if(type == AssetType.Plate) {
			// The source prefab's model component supplies the collection. Its first material gets
			// the chosen shader and the first sprite definition is pointed at it, so the change
			// lands on the shared collection used by every sprite from it.
			MonsterPlateGraphicModel Mpm = obj.GetComponent<MonsterPlateGraphicModel>();
			Mpm.Collection.materials[0].shader = AlphaBlendedMaterial.shader;
			Mpm.Collection.spriteDefinitions[0].material = Mpm.Collection.materials[0];
			sprite.SetSprite(Mpm.Collection, Mpm.PlateGraphicName);
			// Caching after use means the next request for this ID skips loading.
			if(!PlateCache.ContainsKey(MonsterGraphicID)) {
				PlateCache.Add(MonsterGraphicID, obj);
			}
			// The target takes the source prefab's layer so it renders on the same layer.
			Obj.layer = obj.layer;
		}
		else if(type == AssetType.Thumbnail){
			MonsterThumbnailGraphicModel Mtm = obj.GetComponent<MonsterThumbnailGraphicModel>();
			Mtm.Collection.materials[0].shader = BlendHalfVertexColor;
			Mtm.Collection.spriteDefinitions[0].material = Mtm.Collection.materials[0];
			sprite.SetSprite(Mtm.Collection, Mtm.ThumbnailGraphicName);
			if(!ThumbnailCache.ContainsKey(MonsterGraphicID)) {
				ThumbnailCache.Add(MonsterGraphicID, obj);
			}
			Obj.layer = obj.layer;
		}
		else if(type == AssetType.Card){
			MonsterCardGraphic Mtm = obj.GetComponent<MonsterCardGraphic>();
			Mtm.Collection.materials[0].shader = AlphaBlendedMaterial.shader;
			Mtm.Collection.spriteDefinitions[0].material = Mtm.Collection.materials[0];
			sprite.SetSprite(Mtm.Collection, Mtm.CardGraphicName);
			if(!CardCache.ContainsKey(MonsterGraphicID)) {
				CardCache.Add(MonsterGraphicID, obj);
			}
			Obj.layer = obj.layer;
		}
		else if(type == AssetType.Body){
			// Body is never cached, so each call loads the per-monster bundle again.
			MonsterMiniGraphic Mtm = obj.GetComponent<MonsterMiniGraphic>();
			Mtm.Collection.materials[0].shader = BlendHalfVertexColor;
			Mtm.Collection.spriteDefinitions[0].material = Mtm.Collection.materials[0];
			sprite.SetSprite(Mtm.Collection, Mtm.MiniGraphicName);
			Obj.layer = obj.layer;
		}
		else if(type == AssetType.CutIn){
			MonsterMiniGraphic Mtm = obj.GetComponent<MonsterMiniGraphic>();
			// Cut-in uses the same MonsterMiniGraphic component as body, but with the cut-in
			// sprite name and the alpha-blended shader.
			Mtm.Collection.materials[0].shader = AlphaBlendedMaterial.shader;
			Mtm.Collection.spriteDefinitions[0].material = Mtm.Collection.materials[0];
			sprite.SetSprite(Mtm.Collection, Mtm.PlayerCutInGraphicName);
			Obj.layer = obj.layer;
		}
		// The callback gets the target object carrying the sprite, not the cached source prefab.
		Finish(Obj);

	}

	//　ダミーモデル取得
	public MonsterThumbnailGraphicModel GetDummyThumbnailModel() {
		// Returns the component on the prefab loaded in Awake, not on an instance.
		return DummyThumbObject.GetComponent<MonsterThumbnailGraphicModel>();
	}

	/// <summary>
	/// サムネイル生成
	/// </summary>
	/// <param name="MonsterGraphicID">モンスター画像ID</param>
	/// <param name="Finish">終了</param>
	public void CreateThumbnail(int MonsterGraphicID, GameObject SetObj, HandlerObject Finish) {
		if(LoadThumbnailID == null) LoadThumbnailID = new List<int>();
		// A first request for an ID, or any request once it is cached, runs at once. If two calls
		// for ID 5 arrive together, the first adds 5 and loads; the second finds 5 listed but
		// uncached, waits until the cache holds it, then builds from the cache.
		if(!LoadThumbnailID.Contains(MonsterGraphicID) || ThumbnailCache.ContainsKey(MonsterGraphicID)) {
			// IDs stay in this list until ThumbNailDestroy clears it.
			if(!LoadThumbnailID.Contains(MonsterGraphicID)) LoadThumbnailID.Add(MonsterGraphicID);
			StartCoroutine(CreateThumbnailCoroutine(MonsterGraphicID, SetObj, Finish));
		}
		else {
			StartCoroutine(CreateThumbnailCoroutine_Wait(MonsterGraphicID, 
				new Handler(() => {
					StartCoroutine(CreateThumbnailCoroutine(MonsterGraphicID, SetObj, Finish));
				})));
		}
	}

	/// <summary>
	/// Warms ThumbnailCache for the given IDs without creating sprites.
	/// </summary>
	public void LoadThumbnail(int[] MonsterGraphicIDs, Handler Finish) {
		StartCoroutine(LoadThumbnailCoroutine(MonsterGraphicIDs, Finish));
	}

	private IEnumerator LoadThumbnailCoroutine(int[] MonsterGraphicIDs, Handler Finish) {
		string FileName = AbstractManager<DirectoryManager>.GetInstance().MonsterThumbnailDirectoryPath 
			+ ThumbnailPrefabName + ".unity3d";
		bool loop = false;
		// Loads the shared bundle first when CheckFileName reports it missing.
		if(!AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(new DownloadAssetCollection(
			(int)DirectoryManager.Directories.MonsterThumbnail, FileName))) {
			loop = true;
			MonsterThumbnailAssetLoad(new Handler(() => {
				loop = false;
			}));
		} 
		while(loop) yield return 0;

		string url = FileManager.GetCachePath() + FileName;
		// Countdown like the preload. If the bundle is present and the array is empty, neither
		// loop yields, so Finish runs inside the StartCoroutine call.
		int count = MonsterGraphicIDs.Length;
		for(int i = 0; i < MonsterGraphicIDs.Length; i++) {
			StartCoroutine(MonsterDataLoadCoroutine(MonsterGraphicIDs[i], AssetType.Thumbnail,
				new Handler(() => {
					count--;
				})));
		}
		while(count > 0) yield return 0;
		Finish();
	}

	private IEnumerator CreateThumbnailCoroutine(int MonsterGraphicID, GameObject SetObj, HandlerObject Finish) {

		GameObject t = null;

		bool loop = true;
		// Adapts the callback-based GetMonsterData to a coroutine wait; the same pattern is used
		// for plate, card, body and cut-in.
		GetMonsterData(MonsterGraphicID, AssetType.Thumbnail, SetObj, new HandlerObject((GameObject obj) => {
			t = obj;
			loop = false;
		}));
		while(loop) yield return 0;

		Finish(t);
	}

	private IEnumerator CreateThumbnailCoroutine_Wait(int GraphicID, Handler Finish) {
		while(!ThumbnailCache.ContainsKey(GraphicID)) yield return 0;
		Finish();
	}



	/// <summary>
	/// プレート生成。
	/// </summary>
	/// <param name="MonsterID">モンスターID</param>
	/// <param name="Finish">プレート生成完了。</param>
	/// <param name="Error">エラー。</param>
	private IEnumerator CreatePlaneSingleCoroutine(int MonsterGraphicID, HandlerObject Finish, Handler Error) {
		
		
		GameObject t = null;

		bool loop = true;
		// A plate is always built on a new factory-owned GameObject because SetObj is null.
		GetMonsterData(MonsterGraphicID, AssetType.Plate, null, new HandlerObject((GameObject obj) => {
			t = obj;
			loop = false;
		}));
		while(loop) yield return 0;
		
		Finish(t);
	}

	private Coroutine CreatePlaneCoroutineData;
	public void CreatePlane(int MonsterGraphicID, HandlerObject Finish, Handler Error) {
		StartCoroutine(CreatePlaneSingleCoroutine(MonsterGraphicID, Finish, Error));
	}
	private IEnumerator CreatePlaneCoroutine_Wait(Handler Finish) {
		while(CreatePlaneCoroutineData != null) yield return 0;
		Finish();
	}

	/// <summary>
	/// プレートを破棄
	/// </summary>
	public void PlaneDestroy() {
		// Removes only the references; the prefabs are not destroyed, and the next plate request
		// for an ID loads again.
		if(PlateCache != null) {
			List<int> keys = new List<int>(PlateCache.Keys);
			foreach(var k in keys) {
				PlateCache[k] = null;
			}
			PlateCache.Clear();
		}

	}
	/// <summary>
	/// Also clears LoadThumbnailID, so CreateThumbnail treats every ID as a first request
	/// afterwards.
	/// </summary>
	public void ThumbNailDestroy() {
		if(ThumbnailCache != null) {
			List<int> keys = new List<int>(ThumbnailCache.Keys);
			for(int i = 0; i < keys.Count; i++) {
				ThumbnailCache[keys[i]] = null;
			}
			ThumbnailCache.Clear();
		}
		if(LoadThumbnailID != null) LoadThumbnailID.Clear();
	}
	/// <summary>
	/// カード生成
	/// </summary>
	/// <param name="MonsterID">モンスターID</param>
	/// <param name="Finish">カード生成完了</param>
	/// <param name="Error">エラー</param>
	public void CreateCard(int MonsterID, HandlerObject Finish, Handler Error) {
		StartCoroutine(CreateCardCoroutine(MonsterID, Finish, Error));
	}
	
	/// <summary>
	/// カード生成コルーチン
	/// </summary>
	/// <param name="MonsterGraphicID">MonsterGraphicID</param>
	/// <param name="Finish">ハンドラ終了</param>
	/// <param name="Error">ハンドラ エラー</param>
	private IEnumerator CreateCardCoroutine(int MonsterGraphicID, HandlerObject Finish, Handler Error) {
		GameObject t = null;
		
		bool loop = true;
		GetMonsterData(MonsterGraphicID, AssetType.Card, null, new HandlerObject((GameObject obj) => {
			t = obj;
			loop = false;
		}));
		while(loop) yield return 0;
		
		Finish(t);
	}

	/// <summary>
	/// カードを破棄。
	/// </summary>
	public void CardDestroy() {
		// Same as PlaneDestroy, but for the card cache.
		if(CardCache != null) {
			List<int> keys = new List<int>(CardCache.Keys);
			for(int i = 0; i < keys.Count; i++) {
				CardCache[keys[i]] = null;
			}
			CardCache.Clear();
		}
	}

	public void CreateBody(int MonsterID, HandlerObject Finish, Handler Error) {
		StartCoroutine(CreateBodyCoroutine(MonsterID, Finish, Error));
	}
	
	/// <summary>
	/// Body and cut-in are never cached, so every call reloads from the bundle.
	/// </summary>
	public void CreateCutIn(int MonsterID, HandlerObject Finish, Handler Error) {
		StartCoroutine(CreateCutInCoroutine(MonsterID, Finish, Error));
	}
	private IEnumerator CreateBodyCoroutine(int MonsterGraphicID, HandlerObject Finish, Handler Error) {
		GameObject t = null;
		
		bool loop = true;
		GetMonsterData(MonsterGraphicID, AssetType.Body, null, new HandlerObject((GameObject obj) => {
			t = obj;
			loop = false;
		}));
		while(loop) yield return 0;
		
		Finish(t);
	}
	
	private IEnumerator CreateCutInCoroutine(int MonsterGraphicID, HandlerObject Finish, Handler Error) {
		GameObject t = null;
		
		bool loop = true;
		GetMonsterData(MonsterGraphicID, AssetType.CutIn, null, new HandlerObject((GameObject obj) => {
			t = obj;
			loop = false;
		}));
		while(loop) yield return 0;
		
		Finish(t);

	}

	/// <summary>
	/// Takes the same path as CreateBody and returns a new body sprite object.
	/// </summary>
	public void GetMiniGraphicInfo(int MonsterID, HandlerObject Finish, Handler Error) {
		StartCoroutine(CreateBodyCoroutine(MonsterID, Finish, Error));
	}
	
	/// <summary>
	/// ボディを破棄。
	/// </summary>
	public void BodyDestroy() {
	}

	//フレーム取得
	public void CreateEnemyFrame(MonsterSizeDefine.MonsterSize size, HandlerObject Finish, Handler Error) {
		// Instantiates a frame prefab for the size. For any size not listed, Obj stays null and
		// Finish receives null. Finish runs synchronously, and these instances are not added to
		// CreateObjectList.
		GameObject Obj = null;
		if(size == MonsterSizeDefine.MonsterSize.Minimum) {
			Obj = Instantiate(Resources.Load(FramePath + MinimumName)) as GameObject;
		}
		else if(size == MonsterSizeDefine.MonsterSize.Maximum) {
			Obj = Instantiate(Resources.Load(FramePath + MaximumHEXName)) as GameObject;
		}
		else if(size == MonsterSizeDefine.MonsterSize.Medium1) {
			Obj = Instantiate(Resources.Load(FramePath + MediumHEXName)) as GameObject;
		}
		else if(size == MonsterSizeDefine.MonsterSize.Medium2) {
			Obj = Instantiate(Resources.Load(FramePath + Medium2HEXName)) as GameObject;
		}
		Finish.Invoke(Obj);
	}
	
	public void CreatePlayerFrame(bool attack, HandlerObject Finish, Handler Error) {

		GameObject Obj = null;
		if(attack == true) {
			Obj = Instantiate(Resources.Load(FramePath + PlayerUnitFrame_Attack)) as GameObject;
		}
		else {
			Obj = Instantiate(Resources.Load(FramePath + PlayerUnitFrame_Normal)) as GameObject;
		}

		Finish.Invoke(Obj);
	}

	public void CreateDummyThumbnail(HandlerObject Finish) {
		// ID 0 formats to "000000", so this instantiates ThumbnailPath + ThumbnailName + "000000"
		// from Resources.
		GameObject DummyObj = Instantiate(Resources.Load(ThumbnailPath + ThumbnailName + string.Format("{0:000000}", 0))) as GameObject;
		Finish.Invoke(DummyObj);
	}
	public void CreateDummyBody(HandlerObject Finish) {
		// Same as CreateDummyThumbnail, using BodyPath and BodyName.
		GameObject DummyObj = Instantiate(Resources.Load(BodyPath + BodyName + string.Format("{0:000000}", 0))) as GameObject;
		Finish.Invoke(DummyObj);
	}

	public void AddDownloadFirstMonsterModel() {
	}
	
	/// <summary>
	/// シーン内の破棄を行う
	/// </summary>
	public void DestroyEvent() {
		// Destroys only the empty GameObjects created by GetMonsterDataCoroutine when no SetObj
		// was given. Caller-supplied objects and frames stay. Unity's null check also skips
		// objects that were already destroyed.
		if(CreateObjectList != null) {
			for(int i = 0; i < CreateObjectList.Count; i++) {
				if(CreateObjectList[i] != null) {
					Destroy(CreateObjectList[i]);
					CreateObjectList[i] = null;
				}
			}
			CreateObjectList.Clear();
		}
	}
}
