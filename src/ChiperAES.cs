/*
 * Encrypts and decrypts byte arrays with a key kept in masked form. SetPassward brings a password
 * to at least 16 characters and stores it through HeapEncryptionMasnager. Encrypt and Decrypt
 * unmask that key on every call and pass the data to AESNativePlugin, so they use the key from the
 * last SetPassward call. Encrypt_Default and Decrypt_Default instead run managed Rijndael with key
 * and IV bytes built inside the method.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 値をメモリ上に展開する際にHeap上を追っかけられないように
/// Stackに写し取った後そこでHeap上による情報敷くくなってないか確認
/// </summary>
public class ChiperAES {

	/// <summary>
	/// チャイパ使うか
	/// </summary>
	public const bool UseChiper = true;

	public const string ChiperFileName = "_C";
	/// <summary>
	/// 暗号鍵の文字列
	/// </summary>
	private static byte[] innerkey;

	/// <summary>
	/// key変数の内容を動的にねじ曲げるプロパティ
	/// </summary>
	private static string Key{
		// Reads rebuild the key string from innerkey through HeapReMask; writes store the output
		// of HeapMask.
		get{
			return HeapEncryptionMasnager.HeapReMask (innerkey);
		}
		set{
			innerkey = HeapEncryptionMasnager.HeapMask (value);
		}
	}

	/// <summary>
	/// Longer passwords are cut to their first 16 characters. Shorter ones get the loop counters 0,
	/// 1, 2 and so on appended, so "abc" gains 0 through 12, which is 16 digit characters and 19
	/// characters in all.
	/// </summary>
	public static void SetPassward(string pass){
		if (pass.Length < 16) {
			System.Text.StringBuilder sb= new System.Text.StringBuilder();
			int lastIndex=16 - pass.Length;
			sb.Append(pass);
			for(int i=0;i<lastIndex;i++){
				sb.Append(i);
			}
			pass = sb.ToString();
			sb=null;
		}else if (pass.Length > 16) {
			pass=pass.Substring(0,16);
        }
        Key = pass;
	}

	/// <summary>
	/// Derives key and IV with Rfc2898DeriveBytes over a fixed salt and 1000 iterations. The sizes
	/// are in bits, so keySize 256 yields 32 key bytes, and the IV takes the next bytes of the same
	/// stream.
	/// </summary>
	private static void GenerateKeyFromPassword(string password,
	                                           int keySize,
	                                           out byte[] key,
	                                           int blockSize,
	                                           out byte[] iv)
	{
		//ソルトを作る
		byte[] salt = System.Text.Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
		//Rfc2898DeriveBytesオブジェクトを作成する
		Rfc2898DeriveBytes r = new Rfc2898DeriveBytes(password, salt);
		//反復処理回数(デフォルトでは1000)
		r.IterationCount = 1000;
		//共有キーを作成
		key = r.GetBytes(keySize / 8);
		//初期化ベクタを作成
		iv = r.GetBytes(blockSize / 8);
		salt = null;
		r = null;

		System.GC.Collect ();
	}

	/// <summary>
	/// 暗号化AESオブジェクト取得
	/// </summary>
	/// <returns>The rijndael managed.</returns>
	private static RijndaelManaged GetRijndaelManaged() {

		// Uses a 256-bit block, so any IV given to CreateEncryptor or CreateDecryptor must be 32
		// bytes. ISO10126 padding fills with random bytes and ends with the pad length.
		RijndaelManaged aes = new RijndaelManaged();
		aes.Padding = PaddingMode.ISO10126;
		aes.Mode = CipherMode.CBC;
		aes.KeySize = 256;
		aes.BlockSize = 256;

		return aes;
	}

	#region バイト配列の暗号化・複合化

	/// <summary>
	/// 暗号化
	/// </summary>
	public static byte[] Encrypt(byte[] data)
	{
		if (data == null) {
			return null;
		}
		return AESNativePlugin.AESEncrypt(data, Key);
	}

	/// <summary>
	/// 暗号化
	/// </summary>
	public static byte[] Encrypt_Default(byte[] data)
	{
		if (data == null) {
			return null;
		}

		//Rijndael暗号のRijndaelManagedオブジェクトを作成
		RijndaelManaged aes = GetRijndaelManaged();

		//暗号化されたデータを書き出すためのMemoryStream
		byte[] key = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");
		byte[] iv =  Encoding.UTF8.GetBytes("IV_PLACEHOLDER_0123456789ABCDEFG");
		ICryptoTransform encryptor = aes.CreateEncryptor(key, iv);
		using(MemoryStream msEncrypt = new MemoryStream())
		//ストリームを閉じるために必要
		//通常の暗号化ストリームへのデータの書き出しは、ディスポーザブルのCryptoStreamMode.Write
		using(CryptoStream csEncrypt=new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write)){
			csEncrypt.Write(data, 0, data.Length);
			// FlushFinalBlock writes the padded last block; without it that block would be missing
			// from the output.
			csEncrypt.FlushFinalBlock();
			byte[] result = msEncrypt.ToArray().Clone() as byte[];
			csEncrypt.Dispose();
			msEncrypt.Dispose();

			return result;
		}
	}

	/// <summary>
	/// 複合化
	/// </summary>
	public static byte[] Decrypt(byte[] data)
	{
		if (data == null) {
			return null;
		}
		return AESNativePlugin.AESDecrypt(data, Key);
	}

	/// <summary>
	/// 複合化
	/// </summary>
	public static byte[] Decrypt_Default(byte[] data)
	{
		if (data == null) {
			return null;
		}
		
		//Rijndael暗号のRijndaelManagedオブジェクトを作成
		RijndaelManaged aes = GetRijndaelManaged();

		byte[] key = Encoding.UTF8.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");
		byte[] iv =  Encoding.UTF8.GetBytes("IV_PLACEHOLDER_0123456789ABCDEFG");
		ICryptoTransform decryptor = aes.CreateDecryptor(key, iv);

		//暗号化されたデータを読み込むためのMemoryStreamオブジェクト
		using (MemoryStream msDecrypt = new MemoryStream(data))
		//ストリームを閉じるために必要
		//通常の複合ストリームからのデータの読み込みは、ディスポーザブルのCryptoStreamMode.Read
		using(CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read)){
			// The buffer has the ciphertext's length, so bytes past the decrypted plaintext stay
			// zero. ReadAtLeast with throwOnEndOfStream false stops at the end of the stream
			// instead of throwing.
			byte[] dst = new byte[data.Length];
			//バイナリを読む
			csDecrypt.ReadAtLeast(dst, dst.Length, false);

			csDecrypt.Dispose();
			msDecrypt.Dispose();
			return dst;
		}
	}	
	#endregion バイト配列の暗号化・複合化

	/// <summary>
	/// プラグイン読み込み
	/// </summary>
	public static void PluginLoad(){
	}
}
