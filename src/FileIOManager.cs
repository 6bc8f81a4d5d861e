/*
 * Static file helpers. Save writes bytes or UTF-8 text and creates the parent directory first. The
 * text loaders read the whole file, decode it as UTF-8 and strip a leading BOM, returning an empty
 * string when there is no data. The _Decrypt variants pass the raw bytes through ChiperAES.Decrypt
 * before decoding.
 */
using System.IO;
using System;
using System.Text;

public class FileIOManager {
	public FileIOManager( ){

	}

	/// 事前チェック

	private static void CheckDirectory( string _path ){
		string _dir = Path.GetDirectoryName( _path );
		if( !Directory.Exists( _dir ) ){
			Directory.CreateDirectory( _dir );
		}
	}

	/// ファイル保存
	/// <param name="_bytes">バイト配列型、アウトプットファイルデータ</param>
	/// <param name="_path">保存パス</param>
	public static int Save( byte[] _bytes , string _path ){
		// Save returns 0 on success and 1 when any exception is thrown. A null _bytes writes
		// nothing and still returns 0.
		int _state = 0;// ファイル保存成否

		try{
			if( _bytes != null ){
				CheckDirectory( _path );
				File.WriteAllBytes( _path , _bytes );
			}
		}catch( Exception ){
			_state = 1;
		}
		return _state;
	}

	/// ファイル保存
	/// <param name="_bytes">テキスト型、アウトプットファイルデータ</param>
	/// <param name="_path">保存パス</param>
	public static int Save( string _text , string _path ){
		// Encoding.UTF8.GetBytes adds no BOM, so text saved here starts directly with its content.
		byte[] _bytes = Encoding.UTF8.GetBytes( _text );
		return Save( _bytes , _path );
	}
	
	/// ファイル削除
	/// <param name="_path">削除パス</param>
	public static void Delete( string _path ){
		if( File.Exists( _path ) ){
			File.Delete( _path );
		}
	}

	// ロードの (LoadFromFolder... / LoadFromFolderBin...）は読み込みに成功するとバイナリ、他は空文字を返します。
	public static string LoadFromFolderText( string _filePath ) {
		byte[] _datas = LoadFromFolder( _filePath );

		if( _datas == null )
			return string.Empty;

		// 読み込んだファイルのバイナリをﾃｷｽﾄ形式にする
		string _line = Encoding.UTF8.GetString( _datas );
		// ﾃｷｽﾄ形式でBomが含まれていたら除く
		_line =	RemoveBom( _line );
		return _line;
	}
	public static byte[] LoadFromFolderBin( string filePath ) {
		// Unlike LoadFromFolder, this has no existence check, so File.ReadAllBytes throws when the
		// file is missing.
		return	File.ReadAllBytes( filePath );
	}
	
	private static byte[] LoadFromFolder( string _filePath ){
		string _path = _filePath;

		if( !File.Exists( _path ) ){
			// 該当ファイルなし
			return null;
		}

		// バイナリデータ（ファイルの中に保存されているデータ）
		byte[] _datas = null;

		// UnicodeのBom対策にBinaryReaderを利用しています。
		using( FileStream _stream = new FileStream( _filePath , FileMode.Open ) ) {
			using( BinaryReader _reader = new BinaryReader( _stream , new UTF8Encoding( false ) ) ) {
				// Reads the whole stream in one call; the length is cast to int.
				_datas = _reader.ReadBytes( (int)_stream.Length );
			}
		}
		return _datas;

	}
	public static byte[] LoadFromFolderBin_Decrypt( string filePath ) {
		return	ChiperAES.Decrypt( LoadFromFolder( filePath ) );
	}
	public static string LoadFromFolderText_Decrypt( string _filePath ) {
		byte[] _datas = LoadFromFolderBin_Decrypt( _filePath );
		
		// An empty string is also returned when decryption gives null.
		if( _datas == null )
			return string.Empty;
		
		// 読み込んだファイルのバイナリをﾃｷｽﾄ形式にする
		string _line = Encoding.UTF8.GetString( _datas );
		// ﾃｷｽﾄ形式でBomが含まれていたら除く
		_line = RemoveBom( _line );
		return _line;
	}

	/// Bom削除
	public static string RemoveBom( string _src ) {
		// Bomを含んでいるか判定
		if( string.IsNullOrEmpty( _src ) ) {
			return _src;
		}
		// デコード後のBom(U+FEFF)で始まるか
		if( _src[ 0 ] == '\uFEFF' ) {
			// UTF-8 decoding keeps a leading BOM as U+FEFF, so exactly one character is removed;
			// any later U+FEFF characters stay.
			_src = _src.Substring( 1 );
		}
		return _src;
	}


}
