/*
 * Bridges managed byte arrays to a native library named aes. The library's sizing functions set
 * the output length, and the input and key arrays are pinned for the native call. The native call
 * returns its own buffer, which is copied into a managed array and then released with FreeBlock.
 * The public wrappers turn any exception into null, and Test runs a single round trip and logs the
 * results.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class AESNativePlugin : MonoBehaviour {

	/// <summary>
	/// Returns a pointer to a native buffer that this class copies out of and then releases with
	/// FreeBlock.
	/// </summary>
	[DllImport ("aes")]
	unsafe private static extern System.IntPtr Encrypt(byte* row, int rawSize, byte* key, int keySize); 

	[DllImport ("aes")]
	unsafe private static extern System.IntPtr Decrypt(byte* encrypted, int encryptedSize, byte* key, int keySize); 

	[DllImport ("aes")]
	unsafe private static extern int aes_get_encrypted_size(int size); 

	[DllImport ("aes")]
	unsafe private static extern int aes_get_decrypted_size(int size); 

	[DllImport ("aes")]
	unsafe private static extern void FreeBlock(byte* ptr); 


	/// <summary>
	/// Returns null instead of throwing when any step fails, so callers must check the result for
	/// null.
	/// </summary>
	static public byte[] AESEncrypt(byte[] data, string key)
	{
		try {
			return AESEncryptUnsafe(data, key);
		} catch {
			return null;
		}
	}

	static public byte[] AESDecrypt(byte[] data, string key)
	{
		try {
			return AESDecryptUnsafe(data, key);
		} catch {
			return null;
		}
	}


	unsafe static private byte[] AESEncryptUnsafe(byte[] data, string key)
	{
		// The native library decides the output length, so the managed array is sized from it
		// before the call.
		int encSize = aes_get_encrypted_size(data.Length);
		byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
		byte[] encryptedBytes = new byte[encSize];

		Debug.Log ("data:" + data.Length.ToString ());
		Debug.Log ("encryptedBytes:" + encryptedBytes.Length.ToString ());


		// Pinning both arrays keeps the garbage collector from moving them while native code reads
		// through the raw pointers.
		fixed (byte* pEncData = data)
		{
			fixed (byte* pKey = keyBytes)
			{
				System.IntPtr ptr = Encrypt(pEncData, data.Length, pKey, keyBytes.Length);
				// The copy has to come before FreeBlock, because the native buffer must not be
				// read after it is released.
				Marshal.Copy(ptr, encryptedBytes, 0, encryptedBytes.Length);
				FreeBlock((byte*)ptr.ToPointer());
			}
		}

		return encryptedBytes;
	}
	unsafe static private byte[] AESDecryptUnsafe(byte[] data, string key)
	{
		int srcSize = data.Length;
		int decSize = aes_get_decrypted_size(srcSize);
		byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
		byte[] decryptedBytes = new byte[decSize];

		fixed (byte* pEncData = data)
		{
			fixed (byte* pKey = keyBytes)
			{
				System.IntPtr ptr = Decrypt(pEncData, srcSize, pKey, keyBytes.Length);
				Marshal.Copy(ptr, decryptedBytes, 0, decryptedBytes.Length);
				FreeBlock((byte*)ptr.ToPointer());
			}
		}

		return decryptedBytes;
	}

	static public void Test(){
		Chiper ();
	}

	/// <summary>
	/// Encrypts a fixed sample string with a fixed key, decrypts the result, and logs both as UTF-8
	/// text.
	/// </summary>
	unsafe static private void Chiper()
	{
		string src = "123456abc";
		string key = "hogehoge12341234";
		byte[] srcData = System.Text.Encoding.UTF8.GetBytes(src);
		byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);

		int encSize = aes_get_encrypted_size(srcData.Length);
		int decSize = aes_get_decrypted_size(encSize);
		string encStr = string.Empty;
		string decStr = string.Empty;
		byte[] encryptedBytes = new byte[encSize];
		byte[] decryptedBytes = new byte[decSize];

		fixed (byte* pSrc = srcData)
		{
			fixed (byte* pKey = keyBytes)
			{
				System.IntPtr ptr = Encrypt(pSrc, srcData.Length, pKey, keyBytes.Length);
				Marshal.Copy(ptr, encryptedBytes, 0, encryptedBytes.Length);
				encStr = System.Text.Encoding.UTF8.GetString(encryptedBytes);

				fixed (byte* pEncData = encryptedBytes)
				{
					System.IntPtr ptr2 = Decrypt(pEncData, encSize, pKey, keyBytes.Length);

					Marshal.Copy(ptr2, decryptedBytes, 0, decryptedBytes.Length);
					decStr = System.Text.Encoding.UTF8.GetString(decryptedBytes);
				}
			}
		}

		Debug.Log("Encrypted:"+ encStr);
		Debug.Log("Decrypted:" + decStr);

	}

}
