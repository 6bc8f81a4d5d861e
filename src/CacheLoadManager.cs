/*
 * Loads asset bundles from the device cache and downloads them when the server's version list
 * shows a newer copy. InitAssetVersionLoad fills the two version tables and the download base
 * path, which the check, download and load methods read: GraphicVersionList holds what is saved
 * locally and DownloadVersionList holds what the server offers. AssetBundleLoad and
 * DirectCacheDownload run one download at a time. AssetBundleLoad queues later calls in a list and
 * serves them in order, while DirectCacheDownload keeps them on a stack. Cache loads run at the
 * same time in up to 200 numbered slots, and any overflow waits in a list. After a successful
 * download UpdateVersion records the new version and the graphic info is saved, while failures
 * show dialogs and return to the title screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// One queued cache-load request. Exactly one of Finish and FinishIntPtr is set, and the wait
/// coroutine chooses CacheLoad or CacheLoadIntPtr by checking whether Finish is null.
/// DirectCacheDownload also uses this model and leaves AssetName unset.
/// </summary>
public class CacheLoadModel
{
	public int type;
	public string LoadPath;
	public string AssetName;
	public string ObjectName;
	public HandlerObject Finish;
	public HandlerIntPtr FinishIntPtr;
}
/// <summary>
/// One queued AssetBundleLoad call. type and FilePath are parallel arrays, so element i of each
/// describes the same file, and Finish3 is the optional per-file progress callback.
/// </summary>
public class CacheDownLoadModel
{
	public int[] type;
	public string[] FilePath;
	public Handler Finish;
	public HandlerINTINT Finish3;
}
public class CacheLoadManager : AbstractManager<CacheLoadManager>
{
	/// <summary>
	/// 同時に読み込み可能な数
	/// </summary>
	private const int CacheLoadSameCount = 200;

	/// <summary>
	/// AssetBundle のダウンロードパス
	/// </summary>
	private string AssetBundleDownloadPath;

	/// <summary>
	/// キャッシュを読み込むリスト
	/// </summary>
	private List<CacheLoadModel> CacheLoadWaitList;

	/// <summary>
	/// キャッシュ読み込みを待機させるコルーチン
	/// </summary>
	private Coroutine CacheLoadWaitCoroutineData;

	/// <summary>
	/// コルーチンでダウンロードを待たせるリスト
	/// </summary>
	private List<CacheDownLoadModel> CacheDownLoadWaitList;

	/// <summary>
	/// コルーチンで AssetBundle のダウンロードをするコルーチン
	/// </summary>
	private Coroutine CacheDownLoadCoroutineData;

	/// <summary>
	/// ダウンロードの待ちコルーチン
	/// </summary>
	private Coroutine CacheDownLoadWaitCoroutineData;

	/// <summary>
	/// AssetBundle の DLするためのスタック
	/// </summary>
	private Stack<CacheLoadModel> DirectCacheLoadWaitStack;

	/// <summary>
	/// Assetbundle をDLして、キャッシュから読み込んで出力するコルーチン
	/// </summary>
	private Coroutine DirectCacheLoadCoroutineData;

	/// <summary>
	/// 待たせるコルーチンのデータ
	/// </summary>
	private Coroutine DirectCacheLoadWaitCoroutineData;

	/// <summary>
	/// グラフィックバージョン
	/// </summary>
	private Dictionary<int, List<GraphicAssetBundleVersionModel>> GraphicVersionList;

	/// <summary>
	/// ダウンロード用バージョン
	/// </summary>
	private Dictionary<int, List<GraphicAssetBundleVersionModel>> DownloadVersionList;

	/// <summary>
	/// キャッシュロード中のコルーチン
	/// </summary>
	private Dictionary<int, Coroutine> CacheLoadDict;

	/// <summary>
	/// ナンバーリスト
	/// </summary>
	private List<int> CacheLoadNumberList;
	
	/// <summary>
	/// 現在ロード中のパス
	/// </summary>
	private Dictionary<int, string> NowLoadPathDict;

	/// <summary>
	/// グラフィックバージョンのパス
	/// </summary>
	private string GraphicAssetBundleVersionPath = "Version/GraphicAssetBundleVersion.txt";

	/// <summary>
	/// グラフィックバージョンのファイル名
	/// </summary>
	private string GraphicAssetBundleVersionName = "GraphicAssetBundleVersion";

	/// <summary>
	/// イベントの終了
	/// </summary>
	public void DestoryEvent()
	{
		// Stops every coroutine on this manager, so running loads and downloads end without
		// reaching their callbacks. The cleanup below then resets the queues so that later calls
		// start fresh.
		StopAllCoroutines();
		
		if (CacheLoadWaitList != null)
		{
			CacheLoadWaitList.Clear();
		}
		if (CacheDownLoadWaitList != null)
		{
			CacheDownLoadWaitList.Clear();
		}
		if (DirectCacheLoadWaitStack != null)
		{
			DirectCacheLoadWaitStack.Clear();
		}
		// The three slot collections are always created together in CacheLoad or CacheLoadIntPtr,
		// so checking one is enough. The free list is refilled with 0 to 199 because the stopped
		// loads never returned their numbers.
		if(CacheLoadNumberList != null)
		{
			CacheLoadDict.Clear();
			NowLoadPathDict.Clear();
			CacheLoadNumberList.Clear();
			for(int i = 0; i < CacheLoadSameCount; i++)
			{
				CacheLoadNumberList.Add(i);
			}
		}
		// Clearing the handles lets the next download, direct load or queued load start a new
		// coroutine instead of waiting on one that no longer runs.
		CacheLoadWaitCoroutineData = null;
		CacheDownLoadCoroutineData = null;
		CacheDownLoadWaitCoroutineData = null;
		DirectCacheLoadCoroutineData = null;
		DirectCacheLoadWaitCoroutineData = null;
	}

	/// <summary>
	/// アセットバンドルのダウンロードパス（URL）
	/// </summary>
	public void SetAssetBundleDownloadPath( string path )
	{
		// File paths are appended straight to this base, so a domain D and a file path
		// ui/a.unity3d give D/download/assets/android/ui/a.unity3d as the download address.
		AssetBundleDownloadPath = path + "/download/assets/android/";
	}

	/// <summary>
	/// グラフィックのバージョン情報
	/// </summary>
	public GraphicAssetBundleVersionModel[] GetGraphicVersion()
	{
		// Flattens the per-type lists into one array in dictionary key order. For example, type 1
		// with two entries and type 3 with one entry give three elements. The elements are the
		// stored model objects themselves, so changing one changes the stored version.
		List<GraphicAssetBundleVersionModel> list = new List<GraphicAssetBundleVersionModel>();
		Dictionary<int, List<GraphicAssetBundleVersionModel>>.KeyCollection keys = GraphicVersionList.Keys;
		foreach (int key in keys)
		{
			for (int i = 0; i < GraphicVersionList[key].Count;i++ )
			{
				list.Add(GraphicVersionList[key][i]);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// アセットバンドル最新バージョンの読み込みクラス
	/// </summary>
	public void InitAssetVersionLoad(SaveFileGraphicVersionStatusModel savefile,Handler Finish)
	{
		// Resetting here makes the save file the starting point for current versions. The
		// coroutine fills both tables before it calls Finish, so callers should wait for Finish
		// before they check or load.
		GraphicVersionList = new Dictionary<int, List<GraphicAssetBundleVersionModel>>();
		StartCoroutine(AssetVersionLoadCoroutine(savefile,Finish));
	}

	/// <summary>
	/// バージョンの読み込みコルーチン
	/// </summary>
	private IEnumerator AssetVersionLoadCoroutine(SaveFileGraphicVersionStatusModel savefile,Handler Finish)
	{
		//名前での重複チェック
		Dictionary<int, Dictionary<string, int>> NameCheck = new Dictionary<int, Dictionary<string, int>>();

		//セーブデータの反映( null の場合はインストールしてる)
		if (savefile.GraphicVersions != null)
		{
			for (int i = 0; i < savefile.GraphicVersions.Length; i++)
			{
				// Saved entries are grouped by type. NameCheck maps each name to its index in that
				// type's list, so a repeated name updates the existing entry instead of adding a
				// second one.
				int type = savefile.GraphicVersions[i].type;
				//登録していない場合は作成する
				if (!GraphicVersionList.ContainsKey(type))
				{
					GraphicVersionList.Add(type, new List<GraphicAssetBundleVersionModel>());
				}
				if (!NameCheck.ContainsKey(type))
				{
					NameCheck.Add(type, new Dictionary<string, int>());
				}
				//名前での確認
				if (!NameCheck[type].ContainsKey(savefile.GraphicVersions[i].name))
				{
					NameCheck[type].Add(savefile.GraphicVersions[i].name, GraphicVersionList[type].Count);
					GraphicVersionList[type].Add(savefile.GraphicVersions[i]);
				}
				else
				{
					// For a repeated name the higher version wins. Saved entries (type 2, a, 3)
					// then (2, a, 5) leave one entry at 5, and 5 then 3 also leave 5.
					int no = NameCheck[type][savefile.GraphicVersions[i].name];
					if (GraphicVersionList[type][no].version < savefile.GraphicVersions[i].version)
					{
						GraphicVersionList[type][no].version = savefile.GraphicVersions[i].version;
					}
				}
			}
		}

		//ここからデータを貰う作業
		bool loop = true;

		InfoGetAssetVersionPost post = new InfoGetAssetVersionPost();
		InfoGetAssetVersionReceived data = null;
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			
		// Each pass sends one request and polls every frame until one of the two callbacks clears
		// loop. An error of 0 means success, and data then holds the response.
		while (true)
		{
			int error = 0;
			loop = true;
			AbstractManager<APIManager>.GetInstance().InfoGetAssetVersion(Receive =>
				{
					data = Receive;
					loop = false;
				},e =>
				{
					error = e;
					loop = false;
				},post);
			while (loop)
			{
				yield return 0;
			}

			//リトライしない場合の処理
			if (error == 0)
			{
				break;
			}
			else
			{
				//リトライ
				ErrorExecute error_do = ErrorExecute.None;
				loop = true;
				// ErrorCheck chooses the next step from the error code. BackToTitle ends the
				// coroutine without calling Finish, None gives up with data still null, and any
				// other result shows the connecting message again and repeats the request.
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, e =>
				{
					error_do = e;
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}

				//リトライを拒否した場合
				if (error_do == ErrorExecute.BackToTitle)
				{
					yield break;
				}

				//続行の場合
				if (error_do == ErrorExecute.None)
				{
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}
			//リトライする場合
		}
		
		//ここから通信完了
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		
		// Going on without the list (None) keeps the last one and the cached bundles.
		if (data == null)
		{
			// DownloadVersionList and the download path keep their earlier values here, so on a
			// first run they stay null. In that case CheckVersion reports no update and GetVersion
			// falls back to the saved versions.
			Finish();
			yield break;
		}

		//キャッシング先に保存
		AbstractManager<CacheLoadManager>.GetInstance().SetAssetBundleDownloadPath(data.Domain);

		//ダウンロード用バージョン情報の取得
		DownloadVersionList = new Dictionary<int, List<GraphicAssetBundleVersionModel>>();
		// The server list replaces any earlier one. name and fileName are both taken from
		// ClientId, so GetFileName returns its input unchanged for every name the server lists.
		for (int i = 0; i < data.AssetVersionList.Length; i++)
		{
			CAssetVersionList version = data.AssetVersionList[i];
			GraphicAssetBundleVersionModel versionModel = new GraphicAssetBundleVersionModel();
			versionModel.type = version.AssetPassMastersId;
			versionModel.version = version.AndroidVersion;
			versionModel.name = version.ClientId;
			versionModel.fileName = version.ClientId;
			if (!DownloadVersionList.ContainsKey(version.AssetPassMastersId))
			{
				DownloadVersionList.Add(version.AssetPassMastersId, new List<GraphicAssetBundleVersionModel>());
			}
			DownloadVersionList[version.AssetPassMastersId].Add(versionModel);
		}

		Finish();
	}

	/// <summary>
	/// バージョンのチェック
	/// </summary>
	/// <returns>true アップデート失敗</returns>
	private bool CheckVersion(int type, string name, string LoadPath)
	{
		// Returns true when the file should be downloaded: the file is missing, the server version
		// is higher than the saved one, or the server lists the name but nothing is saved for it.
		// Returns false when no server list is loaded, when the saved version is equal or higher,
		// or when neither list has the name. A type that the server does not list also has its
		// cached file deleted.
		int version = 0;
		bool update = false;
		if (DownloadVersionList != null)
		{
			if (DownloadVersionList.ContainsKey(type))
			{
				//ダウンロード先が存在しない場合は、アップデート
				if (!System.IO.File.Exists(FileManager.GetCachePath() + LoadPath))
				{
					update = true;
				}
				else
				{

					//ダウンロードバージョンの確認
					for (int i = 0; i < DownloadVersionList[type].Count; i++)
					{
						if (DownloadVersionList[type][i].name == name)
						{
							version = DownloadVersionList[type][i].version;
							update = true;
							break;
						}
					}


					//現在のバージョンの確認
					if (GraphicVersionList.ContainsKey(type))
					{
						for (int i = 0; i < GraphicVersionList[type].Count; i++)
						{
							if (GraphicVersionList[type][i].name == name)
							{
								//現在のバージョンより低い場合はアップデートしない
								if (version > GraphicVersionList[type][i].version)
								{
									return true;
								}
								else
								{
									return false;
								}
							}
						}
					}
				}
			}
			else
			{
				//他の種類を殺す
				if (System.IO.File.Exists(FileManager.GetCachePath() + LoadPath))
				{
					FileIOManager.Delete(FileManager.GetCachePath() + LoadPath);
				}
			}
		}
		if (update)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// バージョンのチェック
	/// </summary>
	private void CheckVersion(int type,string name,string LoadPath,out bool update,out int nowversion)
	{
		// Makes the same decision as the bool overload, but on name plus .unity3d under LoadPath.
		// It also reports the server version for the downloader through nowversion, which stays 1
		// when the file is missing, the name is not listed or the type is unknown.
		nowversion = 1;
		update = false;
		int version = 0;

		string path = FileManager.GetCachePath() + LoadPath + name + ".unity3d";

		//ダウンロードバージョンの確認
		if (DownloadVersionList != null)
		{
			if (DownloadVersionList.ContainsKey(type))
			{
				//ダウンロード先が存在しない場合は、アップデート
				if (!System.IO.File.Exists(path))
				{
					update = true;
				}
				else
				{
					for (int i = 0; i < DownloadVersionList[type].Count; i++)
					{
						if (DownloadVersionList[type][i].name == name)
						{
							version = DownloadVersionList[type][i].version;
							update = true;
							nowversion = version;
							break;
						}
					}


					//現在のバージョンの確認
					if (GraphicVersionList.ContainsKey(type))
					{
						for (int i = 0; i < GraphicVersionList[type].Count; i++)
						{
							if (GraphicVersionList[type][i].name == name)
							{
								//現在のバージョンより低い場合はアップデートしない
								if (version > GraphicVersionList[type][i].version)
								{
									update = true;
									return;
								}
								else
								{
									update = false;
									return;
								}
							}
						}
					}
				}
			}
			else
			{
				//他の種類を殺す
				if (System.IO.File.Exists(path))
				{
					FileIOManager.Delete(path);
				}
			}
		}
	}
	/// <summary>
	/// バージョンの更新
	/// </summary>
	private void UpdateVersion(int type,string name)
	{
		// Runs after a successful download to raise the saved version to the server's. Example:
		// server a=6 with saved a=5 raises the saved entry to 6, while saved a=7 is left as it is
		// and sets flg.
		int version = 0;
		bool flg = false;
		GraphicAssetBundleVersionModel get_model = null;


		//ダウンロードバージョンの確認
		if (DownloadVersionList.ContainsKey(type))
		{
			for (int i = 0; i < DownloadVersionList[type].Count; i++)
			{
				if (DownloadVersionList[type][i].name == name)
				{
					get_model = DownloadVersionList[type][i];
					version = DownloadVersionList[type][i].version;
					break;
				}
			}
		}


		//現在のバージョンの確認
		if (GraphicVersionList.ContainsKey(type))
		{
			for (int i = 0; i < GraphicVersionList[type].Count; i++)
			{
				if (GraphicVersionList[type][i].name == name)
				{
					//現在のバージョンより低い場合はアップデートしない
					if (version > GraphicVersionList[type][i].version)
					{
						GraphicVersionList[type][i].version = version;
						break;
					}
					else
					{
						flg = true;
						break;
					}
				}
			}
		}

		//見つからない場合は追加
		if (!flg && get_model != null)
		{
			if (!GraphicVersionList.ContainsKey(type))
			{
				GraphicVersionList.Add(type, new List<GraphicAssetBundleVersionModel>());
			}
			GraphicVersionList[type].Add(get_model);
		}
	}

	/// <summary>
	/// バージョンの取得
	/// </summary>
	private int GetVersion(int type,string name)
	{
		// The version handed to Unity's cache is the stored version plus one, and the saved list
		// is checked before the server list. Directories and the extension are stripped first, so
		// ui/a.unity3d looks up a. Saved a=5 gives 6, a=2 on the server only gives 3, and an
		// unknown name gives 1.
		string str = System.IO.Path.GetFileNameWithoutExtension(name);

		//現在のバージョンの確認
		if (GraphicVersionList != null && GraphicVersionList.ContainsKey(type))
		{
			for (int i = 0; i < GraphicVersionList[type].Count; i++)
			{
				if (GraphicVersionList[type][i].name == str)
				{
					return GraphicVersionList[type][i].version + 1;
				}
			}
		}

		//ダウンロードバージョンの確認
		if (DownloadVersionList != null && DownloadVersionList.ContainsKey(type))
		{
			for (int i = 0; i < DownloadVersionList[type].Count; i++)
			{
				if (DownloadVersionList[type][i].name == str)
				{
					return DownloadVersionList[type][i].version + 1;
				}
			}
		}

		//見つからない場合は 1
		return 1;
	}

	/// <summary>
	/// ダウンロードのファイル名を取得する
	/// </summary>
	public string GetFileName(int type, string name)
	{
		//ダウンロードバージョンの確認
		if (DownloadVersionList.ContainsKey(type))
		{
			for (int i = 0; i < DownloadVersionList[type].Count; i++)
			{
				if (DownloadVersionList[type][i].name == name)
				{
					return DownloadVersionList[type][i].fileName;
				}
			}
		}

		//もしなかったらそのままを返す
		return name;
	}

	/// <summary>
	/// キャッシュから AssetBundle を探して出力
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="LoadPath">Load path.</param>
	/// <param name="AssetName">Asset name.</param>
	/// <param name="ObjectName">Object name.</param>
	/// <param name="Finish">Finish.</param>
	public void CacheLoad(int type,string LoadPath, string AssetName, string ObjectName, HandlerObject Finish)
	{
		// The slot pool is built on first use. Numbers 0 to 199 are the free slots, CacheLoadDict
		// holds the running coroutine for each slot, and NowLoadPathDict holds the path each slot
		// is loading.
		if (CacheLoadDict == null)
		{
			CacheLoadDict = new Dictionary<int, Coroutine>();
			CacheLoadNumberList = new List<int>();
			NowLoadPathDict = new Dictionary<int, string>();

			//初期化
			for (int i = 0; i < CacheLoadSameCount; i++)
			{
				CacheLoadNumberList.Add(i);
			}
		}
		// A load starts only when a slot is free and no running load has the same path. Otherwise
		// the request is queued and retried by CacheLoadWaitCoroutine.
		if (CacheLoadDict.Count < CacheLoadSameCount && !NowLoadPathDict.ContainsValue(LoadPath))
		{
			//ナンバーチェック
			string objName = GetFileName(type, AssetName);
			// The first free number becomes the slot. The completion callback frees it by removing
			// both dictionary entries and putting the number back at the end of the free list,
			// then it passes the object on.
			NowLoadPathDict.Add(CacheLoadNumberList[0], LoadPath);
			Coroutine cor = StartCoroutine(CacheLoadCoroutine(type, LoadPath, objName, ObjectName, CacheLoadNumberList[0],(g, Num) =>
			{
				CacheLoadDict.Remove(Num);
				NowLoadPathDict.Remove(Num);
				CacheLoadNumberList.Add(Num);
				Finish(g);
			}));
			// This Add and the RemoveAt below run before the callback can free the slot, because
			// CacheLoadCoroutine yields once before doing anything.
			CacheLoadDict.Add(CacheLoadNumberList[0], cor);
			CacheLoadNumberList.RemoveAt(0);
		}
		else
		{
			if (CacheLoadWaitList == null)
			{
				CacheLoadWaitList = new List<CacheLoadModel>();
			}
			
			CacheLoadModel model = new CacheLoadModel();
			model.type = type;
			model.LoadPath = LoadPath;
			model.AssetName = AssetName;
			model.ObjectName = ObjectName;
			model.Finish = Finish;
			model.FinishIntPtr = null;
			CacheLoadWaitList.Add(model);

			// Only one wait coroutine runs at a time. Its callback clears the handle, so a later
			// overflow starts a new one.
			if (CacheLoadWaitCoroutineData == null)
			{
				CacheLoadWaitCoroutineData = StartCoroutine(CacheLoadWaitCoroutine(() =>
				{
					CacheLoadWaitCoroutineData = null;
				}));
			}
		}
	}

	/// <summary>
	/// キャッシュ待ちコルーチン
	/// </summary>
	private IEnumerator CacheLoadWaitCoroutine(Handler Finish)
	{
		// Waits one frame, then serves the wait list from the front, one entry per frame, and
		// blocks while every slot is busy.
		yield return 0;
		while (CacheLoadWaitList.Count > 0)
		{
			while (CacheLoadDict.Count >= CacheLoadSameCount)
			{
				yield return 0;
			}

			int loadnum = 0;
			if (CacheLoadWaitList[loadnum].Finish != null)
			{
				// If the same path is still loading, CacheLoad appends the request to the end of
				// this list again and the RemoveAt below drops the original. The request therefore
				// moves to the back instead of blocking the queue.
				CacheLoad(CacheLoadWaitList[loadnum].type, CacheLoadWaitList[loadnum].LoadPath, CacheLoadWaitList[loadnum].AssetName, CacheLoadWaitList[loadnum].ObjectName, CacheLoadWaitList[loadnum].Finish);
			}
			else
			{
				CacheLoadIntPtr(CacheLoadWaitList[loadnum].type, CacheLoadWaitList[loadnum].LoadPath, CacheLoadWaitList[loadnum].AssetName, CacheLoadWaitList[loadnum].ObjectName, CacheLoadWaitList[loadnum].FinishIntPtr);
			}

			CacheLoadWaitList.RemoveAt(loadnum);
			yield return 0;
		}
		Finish();
	}

	/// <summary>
	/// キャッシュ読み込みのコルーチン
	/// </summary>
	private IEnumerator CacheLoadCoroutine(int type,string LoadPath, string AssetName, string ObjectName, int Num, HandlerObjectINT Finish)
	{
		// This first yield keeps the completion callback from running inside StartCoroutine.
		// Without it, a missing file would free the slot before CacheLoad records it, leaving a
		// stale dictionary entry and a reused number.
		yield return 0;
		string url = LoadPath;
		// LoadPath is a full file path, so it is turned into a file URL. The GetVersion value
		// decides whether Unity reuses its cached copy or reads the file again.
		if (System.IO.File.Exists(LoadPath))
		{
			WWW www = WWW.LoadFromCacheOrDownload("file://" + url, GetVersion(type, AssetName));
			yield return www;

			AssetBundle bundle = www.assetBundle;
			AssetBundleRequest request = bundle.LoadAssetAsync(ObjectName, typeof(GameObject));
			yield return request;

			// obj stays null when the bundle has no GameObject by that name. Unloading with false
			// frees the bundle but keeps the loaded object usable.
			GameObject obj = null;
			if (request.asset != null)
			{
				obj = request.asset as GameObject;
			}
			bundle.Unload(false);
			www.Dispose();
			Finish(obj, Num);
		}
		else
		{
			// A missing file reports null but still frees the slot through the callback.
			Finish(null, Num);
		}
	}


	/// <summary>
	/// キャッシュから AssetBundle を探して出力(IntPtr)
	/// </summary>
	/// <param name="LoadPath">Load path.</param>
	/// <param name="AssetName">Asset name.</param>
	/// <param name="ObjectName">Object name.</param>
	/// <param name="Finish">Finish.</param>
	public void CacheLoadIntPtr(int type,string LoadPath, string AssetName, string ObjectName, HandlerIntPtr Finish)
	{
		// Uses the same slot and queue handling as CacheLoad, but the result is a pointer. The
		// queued model keeps Finish null so the wait coroutine routes the request back here.
		if (CacheLoadDict == null)
		{
			CacheLoadDict = new Dictionary<int,Coroutine>();
			CacheLoadNumberList = new List<int>();
			NowLoadPathDict = new Dictionary<int, string>();

			//初期化
			for (int i = 0; i < CacheLoadSameCount; i++)
			{
				CacheLoadNumberList.Add(i);
			}
		}
		if (CacheLoadDict.Count < CacheLoadSameCount && !NowLoadPathDict.ContainsValue(LoadPath))
		{
			//ナンバーチェック
			string objName = GetFileName(type, AssetName);
			NowLoadPathDict.Add(CacheLoadNumberList[0], LoadPath);
			Coroutine cor = StartCoroutine(CacheLoadIntPtrCoroutine(type, LoadPath, objName, ObjectName, CacheLoadNumberList[0],(intPtr, Num) =>
			{
				CacheLoadDict.Remove(Num);
				NowLoadPathDict.Remove(Num);
				CacheLoadNumberList.Add(Num);
				Finish(intPtr);
			}));
			CacheLoadDict.Add(CacheLoadNumberList[0], cor);
			CacheLoadNumberList.RemoveAt(0);
		}
		else
		{
			if (CacheLoadWaitList == null)
			{
				CacheLoadWaitList = new List<CacheLoadModel>();
			}

			CacheLoadModel model = new CacheLoadModel();
			model.type = type;
			model.LoadPath = LoadPath;
			model.AssetName = AssetName;
			model.ObjectName = ObjectName;
			model.Finish = null;
			model.FinishIntPtr = Finish;
			CacheLoadWaitList.Add(model);
			
			if (CacheLoadWaitCoroutineData == null)
			{
				CacheLoadWaitCoroutineData = StartCoroutine(CacheLoadWaitCoroutine(() =>
				{
					CacheLoadWaitCoroutineData = null;
				}));
			}
		}
	}

	/// <summary>
	/// キャッシュ読み込みのコルーチン(IntPtr)
	/// </summary>
	private IEnumerator CacheLoadIntPtrCoroutine(int type, string LoadPath, string AssetName, string ObjectName, int Num, HandlerIntPtrInt Finish)
	{
		yield return 0;
		string url = LoadPath;
		if (System.IO.File.Exists(LoadPath))
		{
			WWW www = WWW.LoadFromCacheOrDownload("file://" + url, GetVersion(type, AssetName));
			yield return www;

			AssetBundle bundle = www.assetBundle;
			AssetBundleRequest request = bundle.LoadAssetAsync(ObjectName, typeof(TextAsset));
			yield return request;

			// The TextAsset bytes are copied into unmanaged memory of the same length, and the
			// caller owns it and frees it with ReleaseBinary. IntPtr.Zero means the file is
			// missing or the asset is not a TextAsset. The callback receives only the pointer, not
			// the byte count.
			System.IntPtr bin = System.IntPtr.Zero;
			TextAsset ta = request.asset as TextAsset;
			if (ta != null)
			{
				var binBytes = ta.bytes;
				bin = System.Runtime.InteropServices.Marshal.AllocHGlobal(ta.bytes.Length);
				System.Runtime.InteropServices.Marshal.Copy(binBytes, 0, bin, ta.bytes.Length);
			}
			bundle.Unload(false);
			www.Dispose();
			Finish(bin, Num);
			
		}
		else
		{
			Finish(System.IntPtr.Zero, Num);
		}
	}

	/// <summary>
	/// ポインタの開放
	/// </summary>
	public void ReleaseBinary(System.IntPtr bin)
	{
		// Zero is skipped, so any result of CacheLoadIntPtr can be passed here, including a failed
		// one. Each non-zero pointer must be released exactly once.
		if (bin != System.IntPtr.Zero)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(bin);
		}
	}

	/// <summary>
	/// メモリからアセットバンドルを探して出力
	/// </summary>
	public void CacheLoad2(string name, HandlerObject Finish)
	{
		// Passes the name under the AssetBundles folder to ResourcesLoadManager. No version check,
		// download or cache slot is involved.
		AbstractManager<ResourcesLoadManager>.GetInstance().ResourceLoad("AssetBundles/" + name, Finish);
	}

	/// <summary>
	/// ダウンロード管理クラスからバージョンを確認
	/// </summary>
	public bool CheckFileName(DownloadAssetCollection collection)
	{
		//存在するファイルに対して確認する
		DownloadAssetCollection get_collection = collection;
		string extension = System.IO.Path.GetExtension(get_collection.FilePathName);
		string file_name = get_collection.AssetName;
		// The cache path is the directory plus the server file name plus the extension. The result
		// is the inverse of CheckVersion, so true means the cached file is current and needs no
		// download.
		string full_file_path = get_collection.FileDirectoryPath + GetFileName(get_collection.FileType, get_collection.AssetName) + get_collection.FileExtension;
		
		if (CheckVersion(get_collection.FileType, file_name, full_file_path))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// ダウンロード管理クラスからバージョンを確認
	/// </summary>
	public void CheckFileName(DownloadAssetCollection[] collections, out int[] outTypes, out string[] outNames)
	{
		// Collects the type and full path of each collection whose file needs a download, in input
		// order. The two outputs are parallel arrays of the same shape that AssetBundleLoad takes.
		List<int> types = new List<int>();
		List<string> names = new List<string>();
		for (int i = 0; i < collections.Length; i++)
		{
			//存在するファイルに対して確認する
			DownloadAssetCollection get_collection = collections[i];
			string extension = System.IO.Path.GetExtension(get_collection.FilePathName);
			string file_name = get_collection.AssetName;
			string full_file_path = get_collection.FileDirectoryPath + GetFileName(get_collection.FileType, get_collection.AssetName) + get_collection.FileExtension;

			if (CheckVersion(get_collection.FileType, file_name, full_file_path))
			{
				types.Add(get_collection.FileType);
				names.Add(full_file_path);
			}
		}

		//出力
		outTypes = types.ToArray();
		outNames = names.ToArray();
	}

	/// <summary>
	/// ファイルをアセットバンドルのダウンロード→キャッシュのロード
	/// </summary>
	public void AssetBundleLoad(int[] type,string[] FilePath, Handler Finish, HandlerINTINT FileDownloadCall = null)
	{
		// Only one download coroutine runs at a time. Further calls are queued with their own
		// callbacks and started in the order they were added by CacheDownLoadWaitCoroutine.
		if (CacheDownLoadCoroutineData == null)
		{
			CacheDownLoadCoroutineData = StartCoroutine(AssetBundleLoadCoroutine(type, FilePath,() =>
			{
				CacheDownLoadCoroutineData = null;
				Finish();
			}, () =>
			{
				//ダウンロード失敗の場合は削除する
				CacheDownLoadCoroutineData = null;
				if(CacheDownLoadWaitList != null)
				{
					CacheDownLoadWaitList.Clear();
				}
				// DestoryEvent stops every coroutine on this manager, including the wait coroutine
				// and any cache loads, before the title screen is shown. Queued downloads are
				// dropped without calling their Finish.
				DestoryEvent();
				CacheDownLoadWaitCoroutineData = null;

				//ここからタイトルへ返す処理
				AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
			}, FileDownloadCall));
		}
		else
		{
			//待たせるコルーチン用のリストを宣言
			if (CacheDownLoadWaitList == null)
			{
				CacheDownLoadWaitList = new List<CacheDownLoadModel>();
			}

			//情報を格納しコルーチン用のリストに入れる
			CacheDownLoadModel model = new CacheDownLoadModel();
			model.type = type;
			model.FilePath = FilePath;
			model.Finish = Finish;
			model.Finish3 = FileDownloadCall;
			CacheDownLoadWaitList.Add(model);

			//待たせるコルーチンが動いていない場合は、動かす
			if (CacheDownLoadWaitCoroutineData == null)
			{
				CacheDownLoadWaitCoroutineData = StartCoroutine(CacheDownLoadWaitCoroutine(() =>
				{
					CacheDownLoadWaitCoroutineData = null;
				}));
			}
		}
	}

	/// <summary>
	/// ダウンロード待ちコルーチン
	/// </summary>
	private IEnumerator CacheDownLoadWaitCoroutine(Handler Finish,HandlerINT FileCountCall = null,HandlerINTINT FileDownloadCall = null)
	{
		// Polls each frame until the running download clears its handle, then calls
		// AssetBundleLoad. Because the handle is null at that point, AssetBundleLoad starts the
		// head entry directly instead of queueing it again.
		while (CacheDownLoadWaitList.Count > 0)
		{
			while (CacheDownLoadCoroutineData != null)
			{
				yield return 0;
			}

			//アセットバンドルダウンロード
			AssetBundleLoad(CacheDownLoadWaitList[0].type, CacheDownLoadWaitList[0].FilePath, CacheDownLoadWaitList[0].Finish, CacheDownLoadWaitList[0].Finish3);

			//先頭を削除
			CacheDownLoadWaitList.RemoveAt(0);
		}
		Finish();
	}
	/// <summary>
	/// For Release
	/// </summary>
	/// <param name="Finish"></param>
	/// <param name="ErrorFinish"></param>
	/// <returns></returns>
	private IEnumerator AssetBundleLoadCoroutine(int[] type, string[] FilePath, Handler Finish, Handler ReTitle, HandlerINTINT FileDownloadCall = null)
	{
		// Downloads each file in order and stops at the first failure. type[i] and FilePath[i]
		// describe the same file, and each FilePath entry is a relative path with its extension.
		yield return 0;
		bool Update = false;
		bool TitleBackError = false;

		for (int i = 0; i < FilePath.Length; i++)
		{
			bool download = false;
			//ダウンロードフォルダのファイル確認
			if (!download)
			{
				// The body runs once per file, because every path through it ends in break, yield
				// break or a wait that leaves the coroutine.
				while (true)
				{
					bool loop = true;
					bool Error = false;

					//アップデートの確認(拡張子を消してから挙げないと正常に動作しません)
					Update = true;
					// The file is saved in the cache under its own directory and name. For
					// example, ui/a.unity3d gives directory ui and name a.unity3d, and the name
					// without extension, a, is what UpdateVersion records.
					string Extension = System.IO.Path.GetExtension(FilePath[i]);
					string OutExtension = System.IO.Path.GetFileNameWithoutExtension(FilePath[i]);
					string OutPath = System.IO.Path.GetDirectoryName(FilePath[i]);

					int error_code = 0;
					// The version argument is GetVersion minus one, which is the saved version,
					// else the server version, else 0. With a saved at 5 it is 5. The last
					// callback only sets TitleBackError, which the branch without a downloader
					// polls.
					FileDownloader downloader = FileDownloader.Download(
						this.AssetBundleDownloadPath + FilePath[i],
						FileDownloader.eSaveDirectry.CACHE,
						OutPath,
						OutExtension + Extension,
						false,
						(_is_success, _www, _error_code) =>
						{
							if (_is_success == true)
							{
								loop = false;
							}
							else
							{
								error_code = _error_code;
								loop = false;
								Error = true;
							}
						}, true, GetVersion(type[i], FilePath[i]) - 1, true, false, () =>
						{
							if(TitleBackError)
							{
								return;
							}
							else
							{
								TitleBackError = true;
								return;
							}
						});

					if (downloader != null)
					{
						while (loop)
						{
							//ダウンロードコールバックのチェック
							if(FileDownloadCall != null)
							{
								// Progress is reported with the file index as a whole percent. For
								// example, ProgressTime 0.425 gives 42.
								FileDownloadCall(i,(int)(downloader.ProgressTime * 100f));
							}
							yield return 0;
						}
					}
					else
					{
						//つまったら戻す
						while (true)
						{
							if (TitleBackError)
							{
								AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
								yield break;
							}
							yield return 0;
						}
					}

					// Storage overflow shows its own dialog and returns through ReTitle. Any other
					// error shows the download-error dialog, saves the versions of the files
					// already done, then calls ReTitle.
					if (Error)
					{
						//現在ダウンロードを拒否する予定はないが、20003はダウンロード済みで、20004はダウンロード容量エラーとゲーム側は判定
						if(error_code == ClientCodeDefine.DOWNLOAD_STORAGE_OVER)
						{
							AbstractManager<DialogMessageManager>.GetInstance().Message_DownloadStorageOver(()=>
							{
								//BackToTitleは有り得ない為 即座に戻る
								ReTitle();
							});
							yield break;
						}
						//ダウンロードに失敗したらリスタート
						NewGameManager.DebugLog(FilePath[i] + "のダウンロード失敗");

						loop = true;
						AbstractManager<DialogMessageManager>.GetInstance().Message_DownloadError(() =>
						{
							loop = false;
						});

						while (loop)
						{
							yield return 0;
						}


						if (Update)
						{
							AbstractManager<NewGameManager>.GetInstance().SaveGraphicInfo();
						}
						ReTitle();
						yield break;

					}
					else
					{
						//ダウンロードが成功したらバージョンを更新する
						UpdateVersion(type[i],OutExtension);
					}
					// On success UpdateVersion has already recorded the server version for this
					// file, so the loop moves on to the next one.
					break;
				}
			}
		}
		// SaveGraphicInfo runs once after every file has succeeded, before Finish.
		if (Update)
		{
			AbstractManager<NewGameManager>.GetInstance().SaveGraphicInfo();
		}
		Finish();
	}

	/// <summary>
	/// ダウンロードカタログなしで DLしたファイルが一致しているか確認する
	/// </summary>
	public bool IsAssetBundleDownloaded(int type,string FilePath)
	{
		// Rebuilds the path with the server file name and returns the inverse of CheckVersion, so
		// true means no download is needed. Example: type 3 and ui/a.unity3d check ui/ +
		// GetFileName(3, a) + .unity3d.
		bool ret = true;
		string Extension = System.IO.Path.GetExtension(FilePath);
		string AssetName = System.IO.Path.GetFileNameWithoutExtension(FilePath);
		string FullPath = System.IO.Path.GetDirectoryName(FilePath) + "/" + GetFileName(type, AssetName) + System.IO.Path.GetExtension(FilePath);
		
		if (CheckVersion(type, AssetName, FullPath))
		{
			ret = false;
		}
		return ret;
	}

	/// <summary>
	/// 位置を指定して AssetBundle を取得する (主に NGUIAtlasList用)
	/// </summary>
	/// <param name="path"></param>
	/// <param name="objName">オブジェクト名</param>
	/// <param name="fileName">AssetBundle + file type</param>
	public void DirectCacheDownload(string path, string objName, int type, HandlerObject Finish)
	{
		// Only one direct load runs at a time, and later requests go on a stack. If B then C
		// arrive while A runs, C starts before B.
		if (DirectCacheLoadCoroutineData == null)
		{
			DirectCacheLoadCoroutineData = StartCoroutine(DirectCacheCoroutine(path, objName, type, Finish, () =>
			{
				DirectCacheLoadCoroutineData = null;
			}));
		}
		else
		{
			if (DirectCacheLoadWaitStack == null)
			{
				DirectCacheLoadWaitStack = new Stack<CacheLoadModel>();
			}

			CacheLoadModel model = new CacheLoadModel();
			model.LoadPath = path;
			model.ObjectName = objName;
			model.type = type;
			model.Finish = Finish;
			model.FinishIntPtr = null;
			DirectCacheLoadWaitStack.Push(model);

			if (DirectCacheLoadWaitCoroutineData == null)
			{
				DirectCacheLoadWaitCoroutineData = StartCoroutine(DirectCacheWaitCoroutine(() =>
				{
					DirectCacheLoadWaitCoroutineData = null;
				}));
			}
		}
	}

	private IEnumerator DirectCacheCoroutine(string path, string objName, int type, HandlerObject Finish,Handler CoroutineFinish)
	{
		// Downloads the bundle into Unity's cache area when CheckVersion asks for it. It then
		// loads the bundle through CacheLoad from the cache path and hands the object to Finish.
		bool loop = true;

		bool update = false;
		int version = 0;
		//アップデートの確認
		CheckVersion(type, objName, path, out update, out version);
		bool Succese = false;
		bool TitleBackError = false;
		if (update)
		{
			int Error = 0;
			// The URL and local name are both path + objName + .unity3d, matching the file that
			// CheckVersion looked at. version is the server version, or 1 for a missing file or an
			// unlisted name.
			FileDownloader downloader = FileDownloader.Download(
				AssetBundleDownloadPath + path + objName + ".unity3d",
				FileDownloader.eSaveDirectry.UNITYCACHE, 
				objName, 
				path + objName + ".unity3d", 
				false,
				(_is_success, _www, _error_code) =>
				{
					if (_is_success == true)
					{
						loop = false;
						Succese = true;
					}
					else
					{
						loop = false;
						Error = _error_code;
					}
				}, 
				true, 
				version, 
				update,
				false,() => 
				{
					if (TitleBackError)
					{
						return;
					}
					else
					{
						TitleBackError = true;
						return;
					}
				});
			if (downloader != null)
			{
				while (loop)
				{
					yield return 0;
				}
			}
			else
			{
				//つまったら戻す
				while (true)
				{
					if (TitleBackError)
					{
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
						yield break;
					}
					yield return 0;
				}
			}

			if (Succese)
			{
				//ダウンロードが成功したらバージョンを更新する
				UpdateVersion(type, objName);

				//バージョン情報を更新する
				AbstractManager<NewGameManager>.GetInstance().SaveGraphicInfo();
			}
			else
			{
				// A non-zero error other than storage overflow falls through, so the load below
				// runs on whatever is already in the cache.
				if (Error != 0)
				{
					//ダウンロード済みだった場合は、戻す（既にダウンロード済みは成功に入るため、ここは容量エラーのみ）
					if (Error == ClientCodeDefine.DOWNLOAD_STORAGE_OVER)
					{
						AbstractManager<DialogMessageManager>.GetInstance().Message_DownloadStorageOver(()=>
						{
							//BackToTitleは有り得ない為 即座に戻る
							AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
						});
						yield break;
					}
				}
				//以下を停止する為に、ここに return をするのは間違い
			}
		}
		// loop is reset because the download wait used the same flag. CacheLoad may queue the
		// request, so this waits for its callback rather than for a fixed time.
		loop = true;
		//キャッシュからロード
		CacheLoad(type, FileManager.GetCachePath() + path + objName + ".unity3d",objName,objName, (obj) =>
		{
			Finish(obj);
			loop = false;
		});


		while (loop)
		{
			yield return 0;
		}

		// One more frame passes before the handle is cleared, so the next stacked request starts
		// at least a frame after Finish.
		yield return 0;
		CoroutineFinish();
	}

	private IEnumerator DirectCacheWaitCoroutine(Handler Finish)
	{
		// Waits for the running direct load to clear its handle, then pops the newest request.
		// DirectCacheDownload starts it at once because the handle is null.
		while (DirectCacheLoadWaitStack.Count > 0)
		{
			while (DirectCacheLoadCoroutineData != null)
			{
				yield return 0;
			}

			CacheLoadModel model = DirectCacheLoadWaitStack.Pop();
			DirectCacheDownload(model.LoadPath, model.ObjectName, model.type, model.Finish);
		}
		Finish();
	}

	private int GetDownloadVersion(int type, string name)
	{
		//ダウンロードバージョンの確認
		if (DownloadVersionList.ContainsKey(type))
		{
			for (int i = 0; i < DownloadVersionList[type].Count; i++)
			{
				if (DownloadVersionList[type][i].name == name)
				{
					return DownloadVersionList[type][i].version;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// ファイル名 と type を指定して、バージョンリストに存在してるかチェックする
	/// </summary>
	public bool ExistFileVersionList(int type,string fileName)
	{
		//ダウンロードバージョンの確認
		if (DownloadVersionList.ContainsKey(type))
		{
			for (int i = 0; i < DownloadVersionList[type].Count; i++)
			{
				if (DownloadVersionList[type][i].name == fileName)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// AssetBundleを、オフラインから読み込む
	/// バージョン管理等は行わないので、比較用
	/// （LocalData）
	/// </summary>
	public void AssetBundleLoadFromFile(string path,string fileName, HandlerObject Finish,string ObjectName ="")
	{
		// Reads straight from the cache folder with no version check or download, unlike
		// CacheLoad.
		StartCoroutine(AssetBundleLoadFromFileCoroutine(path,fileName,Finish, ObjectName));
	}

	private IEnumerator AssetBundleLoadFromFileCoroutine(string path,string fileName, HandlerObject Finish, string ObjectName ="")
	{
		string full_path = FileManager.GetCachePath() + path + fileName;

		GameObject resultObj = null;
		if (System.IO.File.Exists(full_path))
		{
			// The object name falls back from ObjectName to the file name without extension, then
			// to the whole file name. For example, ui.unity3d with no ObjectName loads the object
			// ui.
			string objName = ObjectName == string.Empty ? System.IO.Path.GetFileNameWithoutExtension(fileName) : ObjectName;
			if(objName == string.Empty)
			{
				objName = fileName;
			}
			AssetBundleCreateRequest resultAssetBundle = AssetBundle.LoadFromFileAsync(full_path);
			yield return resultAssetBundle;

			AssetBundle bundle = resultAssetBundle.assetBundle;
			AssetBundleRequest request = bundle.LoadAssetAsync(objName, typeof(GameObject));
			yield return request;

			resultObj = request.asset as GameObject;
			bundle.Unload(false);
		}

		// A missing file or a missing object gives null, and the callback is called in both cases.
		Finish(resultObj);
	}
}
