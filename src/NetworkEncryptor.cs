/*
 * Encrypts and signs network payloads with a key chosen by shared static state: the default key
 * until SetSharedSecurityKey receives a non-empty key. The AES key is the SHA-256 of that key's
 * UTF-8 text, and the HMAC key is the SHA-256 of the AES key. Encrypt emits IV, ciphertext, then
 * an HMAC over both, and Decrypt checks that HMAC before decrypting. The key must be set before
 * the matching payload is encrypted or decrypted.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 通信データの暗号化と署名.
/// 本文は AES-256-CBC で暗号化し、IV(16) + 暗号文 + HMAC-SHA256(32) の形で送受信する.
/// 鍵はログインで受け取る共有セキュリティキー、それまではデフォルトキー.
/// サーバー側も同じクラスで復号・暗号化できる.
/// </summary>
public static class NetworkEncryptor
{
	private const string DefaultSecurityKey = "network-default-security-key";

	private const int IVSize = 16;
	private const int MacSize = 32;

	private static bool useDefaultSecurityKey = true;
	private static string sharedSecurityKey = string.Empty;

	/// <summary>
	/// デフォルトキーを使うかどうか
	/// </summary>
	public static void SetUseDefaultSecurityKey(bool use)
	{
		useDefaultSecurityKey = use;
	}

	/// <summary>
	/// 共有セキュリティキーを設定し、以降はそのキーを使う
	/// </summary>
	public static void SetSharedSecurityKey(string key)
	{
		sharedSecurityKey = key ?? string.Empty;
		// A null or empty key switches back to the default key.
		useDefaultSecurityKey = string.IsNullOrEmpty(sharedSecurityKey);
	}

	private static string CurrentKey
	{
		get { return useDefaultSecurityKey ? DefaultSecurityKey : sharedSecurityKey; }
	}

	private static byte[] AesKey()
	{
		using (SHA256 sha = SHA256.Create())
		{
			return sha.ComputeHash(Encoding.UTF8.GetBytes(CurrentKey));
		}
	}

	private static byte[] MacKey(byte[] aesKey)
	{
		using (SHA256 sha = SHA256.Create())
		{
			return sha.ComputeHash(aesKey);
		}
	}

	/// <summary>
	/// 署名「クライアント時刻:HMAC-SHA256(本文 + クライアント時刻)」を作る
	/// </summary>
	public static string CreateSignatureKey(byte[] data, string clientMicrotime)
	{
		byte[] time = Encoding.UTF8.GetBytes(clientMicrotime ?? string.Empty);
		byte[] src = new byte[(data == null ? 0 : data.Length) + time.Length];
		if (data != null)
		{
			Buffer.BlockCopy(data, 0, src, 0, data.Length);
		}
		// The time bytes go after the body. For example, a 3-byte body and a 16-byte time give 19
		// bytes, with the time at offset 3. A null body signs the time alone.
		Buffer.BlockCopy(time, 0, src, src.Length - time.Length, time.Length);
		using (HMACSHA256 hmac = new HMACSHA256(MacKey(AesKey())))
		{
			return clientMicrotime + ":" + BitConverter.ToString(hmac.ComputeHash(src)).Replace("-", string.Empty).ToLowerInvariant();
		}
	}

	/// <summary>
	/// 暗号化. 失敗時は false を返し data はそのまま
	/// </summary>
	public static bool Encrypt(ref byte[] data)
	{
		if (data == null)
		{
			return false;
		}
		try
		{
			byte[] key = AesKey();
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(data, aes.IV);
				// A 20-byte plaintext pads to 32 bytes under the default PKCS7 padding, so the
				// result is 16 + 32 + 32 = 80 bytes.
				byte[] result = new byte[IVSize + cipher.Length + MacSize];
				Buffer.BlockCopy(aes.IV, 0, result, 0, IVSize);
				Buffer.BlockCopy(cipher, 0, result, IVSize, cipher.Length);
				using (HMACSHA256 hmac = new HMACSHA256(MacKey(key)))
				{
					// The MAC covers the IV and the ciphertext and fills the last 32 bytes.
					Buffer.BlockCopy(hmac.ComputeHash(result, 0, IVSize + cipher.Length), 0, result, IVSize + cipher.Length, MacSize);
				}
				data = result;
				return true;
			}
		}
		catch (CryptographicException)
		{
			return false;
		}
	}

	/// <summary>
	/// 復号. 署名が合わない・壊れている場合は false を返し data はそのまま
	/// </summary>
	public static bool Decrypt(ref byte[] data)
	{
		// The smallest accepted input is the IV, the MAC and one 16-byte AES block.
		if (data == null || data.Length < IVSize + MacSize + 16)
		{
			return false;
		}
		try
		{
			byte[] key = AesKey();
			int cipherLength = data.Length - IVSize - MacSize;
			using (HMACSHA256 hmac = new HMACSHA256(MacKey(key)))
			{
				byte[] mac = hmac.ComputeHash(data, 0, IVSize + cipherLength);
				// Decryption runs only after the MAC matches, so altered input returns false and
				// leaves data as it was.
				if (!CryptographicOperations.FixedTimeEquals(mac, new ReadOnlySpan<byte>(data, IVSize + cipherLength, MacSize)))
				{
					return false;
				}
			}
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				// data is replaced only on success. A padding failure throws, the exception is
				// caught below, and data stays as it was.
				data = aes.DecryptCbc(new ReadOnlySpan<byte>(data, IVSize, cipherLength), new ReadOnlySpan<byte>(data, 0, IVSize));
				return true;
			}
		}
		catch (CryptographicException)
		{
			return false;
		}
	}
}
