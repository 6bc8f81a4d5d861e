/*
 * Reports free space in whole megabytes for a download target by querying Android's StatFs through
 * AndroidJavaObject. SAND_BOX selects the sandbox root, and any other value selects the cache
 * path.
 */
using UnityEngine;

//----------------------------------------------------------------------------
/*!
	@file	StorageChacker.cs
	@brief	機種ごとに、特有な外部ストレージのアクセスを行う
*/
//----------------------------------------------------------------------------

public static class StorageChacker
{
	private const long MEGA_BYTES = 1024 * 1024;
	
	/*!
		@brief	保存先ストレージの空き容量を取得
		@param	_save_dir	保存先
		@retval	空き容量(MB)
	*/
	public static long AvailableStorageMB(FileDownloader.eSaveDirectry _save_dir)
	{
		string target_path = string.Empty;
		if (_save_dir == FileDownloader.eSaveDirectry.SAND_BOX)
		{
			target_path = FileManager.GetSandboxRootPath();
		}
		else
		{
			target_path = FileManager.GetCachePath();
		}


		AndroidJavaObject statfs = new AndroidJavaObject("android.os.StatFs", target_path);
		int blocks = statfs.Call<int>("getAvailableBlocks");
		int blockSize = statfs.Call<int>("getBlockSize");
		// Casting before multiplying keeps the product in long: 2,000,000 blocks of 4096 bytes is
		// 8,192,000,000, past int's range, and dividing by MEGA_BYTES truncates that to 7812.
		long availableBytes = blocks * (long)blockSize;

		return availableBytes / MEGA_BYTES;
	}
}
