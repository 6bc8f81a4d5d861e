/*
 * Stores objects as XML files under FileManager's sandbox root, either as plain files or encrypted
 * with ChiperAES under the same name plus a "_C" suffix before the extension. Save and
 * Save_Default serialize into memory, encrypt, write the "_C" file and then delete the plain one
 * if present. n_Save writes plain XML and deletes any "_C" copy. Load and Load_Default look for
 * the "_C" file first and fall back to the plain file, while n_Load reads only the plain file.
 * Save pairs with Load and Save_Default with Load_Default, since each pair calls its own ChiperAES
 * encrypt and decrypt methods.
 */
using UnityEngine;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;

internal class SerializeHelper
{
#region public methods

	/// <summary>
	/// データを保存する。セキュア保存の場合は、データを暗号化してローカル保存。
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instance">インスタンス</param>
	/// <param name="fileName">ファイル名(パス指定のみで良い)</param>
	/// <returns>保存成功</returns>
	public static bool Save<T>(T instance, string fileName)
	{
		var isSecure = true;
		// fileName is appended to the sandbox root by plain concatenation, with no separator
		// inserted between them.
		string srcPath = FileManager.GetSandboxRootPath() + fileName;

		if (isSecure) {
			return SecureSave<T>(instance, srcPath);
		}
		return NormalSave<T>(instance, srcPath);
	}

	/// <summary>
	/// データの読み込み。
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instance">インスタンス</param>
	/// <param name="fileName">ファイル名(パス指定のみで良い)</param>
	/// <returns>保存成功</returns>
	public static bool Load<T>( out T instance, string fileName)
	{
		var isSecure = true;
		string srcPath = FileManager.GetSandboxRootPath() + fileName;
		instance = default(T);

		//暗号化データがあるかどうか
		string encoded = Path.GetDirectoryName(srcPath) + "/" + Path.GetFileNameWithoutExtension(srcPath) + "_C" + Path.GetExtension(srcPath);
		// Example: a srcPath ending in data/user.xml gives an encoded path ending in
		// data/user_C.xml. FileManager.Exists gets only the file name part, while the check below
		// uses File.Exists on the full path. When both forms are reported, the encrypted one wins;
		// when only the plain one is, NormalLoad is used. When neither is, isSecure stays true and
		// File.Exists decides.
		if (FileManager.Exists(Path.GetFileName(encoded))) {
			srcPath = encoded;
		}
		else if (FileManager.Exists(Path.GetFileName(srcPath))) {
			isSecure = false;
		}
		// A missing file returns false with instance left at default(T).
		if(false == File.Exists(srcPath)) { 
			return false;
		}

		if (isSecure) {
			return SecureLoad<T>(out instance, srcPath);
		}
		return NormalLoad<T>(out instance, srcPath);
	}
	
		
	/// <summary>
	/// データを保存する。セキュア保存の場合は、データを暗号化してローカル保存。
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instance">インスタンス</param>
	/// <param name="fileName">ファイル名(パス指定のみで良い)</param>
	/// <returns>保存成功</returns>
	public static bool Save_Default<T>(T instance, string fileName)
	{
		var isSecure = true;
		string srcPath = FileManager.GetSandboxRootPath() + fileName;

		if (isSecure) {
			// Unlike Save, encryption goes through ChiperAES.Encrypt_Default and the bytes are
			// written by SecureSave_Default.
			return SecureSave_Default<T>(instance, srcPath);
		}
		return NormalSave<T>(instance, srcPath);
	}

	/// <summary>
	/// データの読み込み。
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instance">インスタンス</param>
	/// <param name="fileName">ファイル名(パス指定のみで良い)</param>
	/// <returns>保存成功</returns>
	public static bool Load_Default<T>( out T instance, string fileName)
	{
		var isSecure = true;
		string srcPath = FileManager.GetSandboxRootPath() + fileName;
		instance = default(T);

		//暗号化データがあるかどうか
		string encoded = Path.GetDirectoryName(srcPath) + "/" + Path.GetFileNameWithoutExtension(srcPath) + "_C" + Path.GetExtension(srcPath);
		// Same lookup as Load; only the encrypted branch differs, reading through
		// SecureLoad_Default.
		if (FileManager.Exists(Path.GetFileName(encoded))) {
			srcPath = encoded;
		}
		else if (FileManager.Exists(Path.GetFileName(srcPath))) {
			isSecure = false;
		}
		if(false == File.Exists(srcPath)) { 
			return false;
		}

		if (isSecure) {
			return SecureLoad_Default<T>(out instance, srcPath);
		}
		return NormalLoad<T>(out instance, srcPath);
	}
	/// <summary>
	/// データを保存する。暗号化なし。上書き禁止
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instance">インスタンス</param>
	/// <param name="fileName">ファイル名(パス指定のみで良い)</param>
	/// <returns>保存成功</returns>
	public static bool n_Save<T>(T instance, string fileName)
	{
		string srcPath = FileManager.GetSandboxRootPath() + fileName;
		// NormalSave opens the file with FileMode.Create, so an existing file at this path is
		// replaced, and it then removes any "_C" copy.
		return NormalSave<T>(instance, srcPath);
	}
	/// データの読み込み。暗号化なし。
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instance">インスタンス</param>
	/// <param name="fileName">ファイル名(パス指定のみで良い)</param>
	/// <returns>保存成功</returns>
	public static bool n_Load<T>( out T instance, string fileName)
	{
		string srcPath = FileManager.GetSandboxRootPath() + fileName;
		instance = default(T);

		// Only the plain path is checked; a "_C" copy of the same name is not consulted here.
		if (false == File.Exists(srcPath))
		{ 
			return false;
		}

		return NormalLoad<T>(out instance, srcPath);
	}
#endregion

#region private methods

	/// <summary>
	/// 暗号化なしのノーマルなデータセーブ
	/// </summary>
	static bool NormalSave<T>(T instance, string filePath)
	{
		// Built the same way as the path that Load and the secure savers derive, so it names the
		// encrypted copy of this very file.
		string encrypt_file_path = Path.GetDirectoryName(filePath) + "/" + Path.GetFileNameWithoutExtension(filePath) + "_C" + Path.GetExtension(filePath);

		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			var fs = new FileStream(filePath, FileMode.Create);
			if(null == fs) {
				return false;
			}
			serializer.Serialize(fs, instance);
			fs.Flush();
			fs.Close();
			fs.Dispose();
		}
		catch (IOException) {
			return false;
		}
		catch (Exception) {
			return false;
		}

		//暗号化バイナリが存在していたら削除
		if (FileManager.Exists(Path.GetFileName(encrypt_file_path)))
		{
			// Load prefers the "_C" copy, so leaving it in place would make Load keep returning
			// the older encrypted data instead of what was just written.
			FileManager.Delete(Path.GetFileName(encrypt_file_path));
		}

		return true;
	}

	/// <summary>
	/// 暗号化なしのノーマルなデータロード
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="instace">インスタンス</param>
	/// <param name="filePath">パス</param>
	/// <returns>ロードの結果。失敗している場合は、呼び出し元が用意すべきクラス型への格納を禁止する。</returns>
	static bool NormalLoad<T>(out T instace, string filePath)
	{
		bool isSuccess = true;
		instace = default(T);
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			var fs = new FileStream(filePath, FileMode.Open);
			if(null == fs) {
				return false;
			}
			// Any exception, malformed XML included, ends in false, with instace possibly still
			// default(T).
			instace = (T)serializer.Deserialize( XmlReader.Create( fs ) );
			fs.Dispose();
		}
		catch (IOException) {
			isSuccess = false;
		}
		catch (Exception) {
			isSuccess = false;
		}
		return isSuccess;
	}

	/// <summary>
	/// セキュアなデータ保存
	/// </summary>
	static bool SecureSave<T>(T data, string fileName)
	{
		var isSuccess = true;

		XmlSerializer serializer = new XmlSerializer(typeof(T));
		var memStream = new MemoryStream();
		try {
			// Serializing into memory first means nothing reaches disk when serialization throws.
			serializer.Serialize(memStream, data);
		}
		catch (IOException) {
			return false;
		}
		catch (Exception) {
			return false;
		}

		String save_path_src;

		// GetBuffer hands over the whole internal array, which can be longer than the serialized
		// XML; the loaders trim the excess with XmlLength.
		byte[] buffer = memStream.GetBuffer();
		try
		{
			// 暗号化前オリジナルデータ削除用にとっておく
			save_path_src = fileName;
			// Example: a path ending in user.xml becomes one ending in user_C.xml.
			string save_dir = Path.GetDirectoryName(fileName) + "/" + Path.GetFileNameWithoutExtension(fileName) + "_C";
			string ext = Path.GetExtension(fileName);
			fileName = save_dir + ext;

			buffer = ChiperAES.Encrypt(buffer);
		}
		catch (Exception)
		{
			return false;
		}

		// The plain file is removed only after this write returns.
		File.WriteAllBytes(fileName, buffer);

		//暗号化したら、平文ファイルは削除
		if (FileManager.Exists(Path.GetFileName(save_path_src)))
		{
			FileManager.Delete(Path.GetFileName(save_path_src));
		}

		return isSuccess;
	}



	/// <summary>
	/// セキュアなデータ保存
	/// </summary>
	static bool SecureSave_Default<T>(T data, string fileName)
	{
		var isSuccess = true;

		XmlSerializer serializer = new XmlSerializer(typeof(T));
		var memStream = new MemoryStream();
		try {
			serializer.Serialize(memStream, data);
		}
		catch (IOException) {
			return false;
		}
		catch (Exception) {
			return false;
		}

		String save_path_src;

		byte[] buffer = memStream.GetBuffer();
		try
		{
			// 暗号化前オリジナルデータ削除用にとっておく
			save_path_src = fileName;
			string save_dir = Path.GetDirectoryName(fileName) + "/" + Path.GetFileNameWithoutExtension(fileName) + "_C";
			string ext = Path.GetExtension(fileName);
			fileName = save_dir + ext;

			buffer = ChiperAES.Encrypt_Default(buffer);
		}
		catch (Exception)
		{
			return false;
		}

		FileStream file = new FileStream(fileName, FileMode.Create);
		try
		{
			// BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so the file
			// holds exactly the encrypted buffer, the same layout File.WriteAllBytes gives in
			// SecureSave; the UTF8 encoding only affects string writes.
			using(BinaryWriter writer=new BinaryWriter( file, System.Text.Encoding.UTF8 ) )
			{
				try
				{
					writer.Write(buffer);
					writer.Flush();

				}catch(Exception)
				{
					isSuccess = false;
				}
			
			}
		}
		finally
		{
			if(null!=file)
			{
				file.Dispose();
				file=null;
			}
		}

		// stream 削除
		memStream.Dispose();
		
		//暗号化したら、平文ファイルは削除
		if (FileManager.Exists(Path.GetFileName(save_path_src))) {
			FileManager.Delete(Path.GetFileName(save_path_src));
		}

		return isSuccess;
	}	


	/// <summary>
	/// セキュアなデータロード
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="data">インスタンス</param>
	/// <param name="filePath">パス</param>
	/// <returns>ロードの結果。失敗している場合は、呼び出し元が用意すべきクラス型への格納を禁止する。</returns>
	static bool SecureLoad<T>(out T data, string fileName)
	{
		bool isSuccess = true;
		data = default(T);


		byte[] buffer = File.ReadAllBytes(fileName);
		try
		{
			// A decrypt exception returns false with data still default(T).
			buffer = ChiperAES.Decrypt(buffer);
		}
		catch (Exception)
		{
			return false;
		}

		XmlSerializer serializer = new XmlSerializer(typeof(T));
		// The stream covers only the XmlLength prefix, so the reader never sees the trailing zero
		// bytes; the array itself is not shortened.
		var memStream = new MemoryStream(buffer, 0, XmlLength(buffer));
		try
		{
			using(StreamReader reader=new StreamReader(memStream,System.Text.Encoding.UTF8))
			{
				try
				{
					data = (T)serializer.Deserialize( XmlReader.Create( reader ) );
				}
				catch (Exception)
				{
					isSuccess = false;
				}


			}
			serializer = null;
		}
		finally
		{
			if(null!=memStream)
			{
				memStream.Dispose();
				memStream=null;
			}
		}

		return isSuccess;
	}


	/// <summary>
	/// セキュアなデータロード
	/// </summary>
	/// <typeparam name="T">クラス型</typeparam>
	/// <param name="data">インスタンス</param>
	/// <param name="filePath">パス</param>
	/// <returns>ロードの結果。失敗している場合は、呼び出し元が用意すべきクラス型への格納を禁止する。</returns>
	static bool SecureLoad_Default<T>(out T data, string fileName)
	{
		bool isSuccess = true;
		data = default(T);


		FileStream file = new FileStream(fileName, FileMode.Open);
		try
		{
			using(BinaryReader reader=new BinaryReader(file, System.Text.Encoding.UTF8  ))
			{
				try
				{
					
					// The buffer is sized to the whole file and filled by one Read call, taking
					// back the bytes SecureSave_Default wrote.
					byte[] buffer = new byte[file.Length];
					reader.Read( buffer, 0,(int)file.Length ); 
					

					try
					{
						buffer = ChiperAES.Decrypt_Default(buffer);
					}
					catch (Exception)
					{
						// This early return still passes through the using block and the finally
						// below, so the reader and the file are closed.
						return false;
					}

					XmlSerializer serializer = new XmlSerializer(typeof(T));
					var memStream = new MemoryStream(buffer, 0, XmlLength(buffer));
					try
					{
						using(StreamReader sreader=new StreamReader(memStream,System.Text.Encoding.UTF8))
						{
							try
							{
								data = (T)serializer.Deserialize( XmlReader.Create( sreader ) );
							}
							catch (Exception)
							{
								isSuccess = false;
							}


						}
						serializer = null;
					}
					finally
					{
						if(null!=memStream)
						{
							memStream.Dispose();
							memStream=null;
						}
					}
				}
				catch( System.IO.IOException )
				{
					isSuccess = false;
				}
				catch (Exception)
				{
					isSuccess = false;
				}
			}
		}
		finally
		{
			if(null != file)
			{
				file.Dispose();
				file=null;
			}
		}
		

		return isSuccess;
	}

	/// <summary>
	/// Length of the decrypted XML without the zero bytes that block padding and the unused end of
	/// the save buffer leave after it; the XML reader rejects them.
	/// </summary>
	static int XmlLength(byte[] buffer)
	{
		// Example: a 12-byte buffer whose last 4 bytes are zero yields 8. The scan stops at the
		// first non-zero byte from the end, so zeros earlier in the data stay, and an empty buffer
		// yields 0.
		int length = buffer.Length;
		while (length > 0 && buffer[length - 1] == 0)
		{
			length--;
		}
		return length;
	}

#endregion
}
