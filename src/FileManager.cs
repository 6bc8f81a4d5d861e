using UnityEngine;
using System.IO;

/// <summary>
/// 必要以外はシステム側でコピーする
/// </summary>
public class FileManager {

	// ファイル保存するパス
	static string cachePath;
	static string sandBoxPath;

	//============================================================
	public FileManager( ){

	}

	//============================================================
	static FileManager( ){

		// PlatForm毎の仕様ディレクトリ取得
		switch ( Application.platform ){
		case RuntimePlatform.IPhonePlayer:	// iPhone

			// On iPhone, the cache root uses Unity's temporary cache path and the sandbox uses the
			// persistent data path.
			cachePath = Application.temporaryCachePath + "/";
			sandBoxPath = Application.persistentDataPath + "/";
			break;
			
		case RuntimePlatform.Android:	// Android
			
			// On Android, the cache root uses the persistent data path and the sandbox uses the
			// activity's files directory.
			cachePath = Application.persistentDataPath + "/";
			// If GetFilePath fails it returns an empty string, so sandBoxPath becomes just "/".
			sandBoxPath = GetFilePath () + "/";
			break;
			
		case RuntimePlatform.WindowsEditor:	// Windowsエディタ
		case RuntimePlatform.OSXEditor: // Macエディタ
			
			// In the editor, dataPath is the Assets folder, so saves go to a Save folder beside
			// it, with Cache inside that. Both folders are created if missing.
			sandBoxPath = Application.dataPath + "/../Save/";
			// ディレクトリがなければ作成
			if( !Directory.Exists( sandBoxPath ) ){
				Directory.CreateDirectory( sandBoxPath );
			}
			
			cachePath = Application.dataPath + "/../Save/Cache/";
			// ディレクトリがなければ作成
			if( !Directory.Exists( cachePath ) ){
				Directory.CreateDirectory( cachePath );
			}
			break;
		default:// その他
			
			// On other platforms, both roots point at dataPath.
			cachePath = Application.dataPath + "/";
			sandBoxPath = Application.dataPath + "/";
			break;
		}
	}

	// SandBoxのパスを取得
	public static string GetSandboxRootPath( ){
		return sandBoxPath;
	}
	
	// Cacheのパスを取得
	public static string GetCachePath( ){
		return cachePath;
	}

	// StreamingAssetsのパスを取得
	public static string GetStreamingPath( ){
		string cPath = string.Empty;

		switch ( Application.platform ){
		case RuntimePlatform.IPhonePlayer:	// iPhone
			cPath = "file://" + Application.streamingAssetsPath + "/iOS/";
			break;

		case RuntimePlatform.Android:	// Android
			// Androidはローカルファイル
			cPath = Application.streamingAssetsPath + "/Android/";
			break;
			
		case RuntimePlatform.WindowsEditor:	// Windowsエディタ
			// The Windows editor reads the Android asset folder, and the Mac editor reads the iOS
			// one.
			cPath = "file://" + Application.streamingAssetsPath + "/Android/";
			break;
			
		case RuntimePlatform.OSXEditor: // Macエディタ
			cPath = "file://" + Application.streamingAssetsPath + "/iOS/";
			break;
		default:
			cPath = Application.dataPath + "/";
			break;
		}

		return cPath;
	}

	// ファイルの存在(フルパス)
	public static bool ExistsDirect( string filePath ){
		return System.IO.File.Exists( filePath );
	}

	// ファイルの存在
	public static bool Exists( string fileName ){
		// フルパスに変換
		string fullPath = GetSandboxRootPath() + fileName;

		return System.IO.File.Exists( fullPath );
	}
	
	// 暗号化されたファイルの存在
	public static bool ExistsChiper( string fileName ){
		
		// フルパスに変換
		string fullPath = GetSandboxRootPath() + fileName;

		// 暗号化されているファイルがあったら、暗号されたファイルを復元対象にする
		string dir = Path.GetDirectoryName( fileName ) ;
		// Example: "data/save.dat" gives "data/" and then "data/save_C.dat". A bare "save.dat" has
		// an empty directory, so no slash is added and the name is "save_C.dat".
		if( dir != string.Empty ) dir += "/";

		string fn = dir + Path.GetFileNameWithoutExtension( fileName ) + "_C" + Path.GetExtension( fileName ) ;
		string chiperPath = GetSandboxRootPath() + fn;
		if( System.IO.File.Exists( chiperPath ) ){
			// When the _C file exists, it replaces the name, so the final check tests the
			// encrypted path; otherwise the plain name is tested.
			fileName = fn;
		}

		// フルパスに変換
		fullPath = GetSandboxRootPath() + fileName;

		return System.IO.File.Exists( fullPath );
	}

	// ファイルの存在(アプリケーションフォルダのキャッシュを参照)
	public static bool ExistsCache( string fileName ){
		// フルパスに変換
		string fullPath = GetCachePath() + fileName;
		
		return System.IO.File.Exists( fullPath );
	}
	
	// ファイルの削除
	public static void Delete( string fileName ){
		
		// フルパスに変換
		string fullPath = GetSandboxRootPath() + fileName;
		
		if( System.IO.File.Exists( fullPath ) == true ){
			System.IO.File.Delete( fullPath );
		}
	}
	
	// ファイルの削除(暗号化されたファイル)
	public static void DeleteChiper( string fileName ){
		
		// 暗号化されたファイル名に
		fileName = Path.GetDirectoryName( fileName ) + "/" + Path.GetFileNameWithoutExtension( fileName ) + "_C" + Path.GetExtension( fileName );

		// フルパスに変換
		string fullPath = GetSandboxRootPath() + fileName;
		
		// Only the _C name is checked and deleted; a plain file with the original name is left
		// alone.
		if( System.IO.File.Exists( fullPath ) == true ){
			System.IO.File.Delete( fullPath );
		}
	}

	// ファイルの削除
	public static void DeleteCache( string fileName ){
		
		// フルパスに変換
		string fullPath = GetCachePath() + fileName;
		
		if( System.IO.File.Exists( fullPath ) == true ){
			System.IO.File.Delete( fullPath );
		}
	}
	
	private static string GetFilePath(){
		
		// Calls UnityPlayer.currentActivity.getFilesDir().getCanonicalPath() over JNI. Each using
		// block disposes its Java reference, and only the final call's exceptions are caught.
		using( AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ){
			using( AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" ) ){
				using( AndroidJavaObject obj_PackageManager = obj_Activity.Call<AndroidJavaObject>( "getFilesDir" ) ){
					try{
						return obj_PackageManager.Call<string>( "getCanonicalPath" );
					}catch( IOException ){ // 真っ黒スクリーン対応
						// An empty string is returned on failure, which the static constructor
						// then turns into "/".
						return string.Empty;
					}catch( AndroidJavaException ){
						return string.Empty;
					}
				}
			}
		}
	}
}
