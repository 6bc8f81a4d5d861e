/*
 * XORs ints, floats, doubles, booleans, strings and byte arrays with key values, so that a stored
 * value differs from the plain one and the same operation restores it. DataProtector replaces both
 * keys with random bytes, so any value masked before a later DataProtector call can no longer be
 * restored. The ConvertToInt and ConvertToFloat/Double/Boolean methods form masking and unmasking
 * pairs, and HeapReMask undoes HeapMask(string). NameEncode and NameDecrypt only convert to and
 * from UTF-8 and apply no key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;

public static  class HeapEncryptionMasnager {

	private static long XORValue = 10L;
	//バイナリ数字暗号キー
	private static byte XORByteValue;
	
	//アプリケーション起動時に実装したい 漏洩防止暗号構築ロジック
	public static void DataProtector()
	{
		// Nine random bytes are drawn: the first eight form the 64-bit key and the ninth feeds the
		// byte key.
		byte[] rnd = new byte[9];
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
		{
			rng.GetBytes(rnd);
		}
		// 漏洩防止暗号固定数値明けキー
		XORValue = BitConverter.ToInt64(rnd, 0);
		XORByteValue = (byte)( rnd[8] % 255);
	}

	//暗号化ロジック
	public static int 	HeapMask( int a	)
	{
		//XORValue xor 構築するロジック（数字→バイト）
		return a ^ (int)XORValue;
	}

	/// <summary>
	/// Reinterprets the float's bits as an int and XORs them with the key's low 32 bits; applying
	/// this twice restores the exact bits.
	/// </summary>
	public static float HeapMask( float a )
	{
		byte[] tmpA = BitConverter.GetBytes(a);
		//バイナリ数字変動
		int convA = BitConverter.ToInt32(tmpA,0) ;
		//バイナリ数字XOR演算
		int tmpmaskA = convA ^ (int)XORValue;
		//バイナリ数字XOR演算結果 XOR　数字化
		tmpA = BitConverter.GetBytes(tmpmaskA);
		float maskA = BitConverter.ToSingle(tmpA , 0);
		
		return maskA;
	}

	/// <summary>
	/// Returns the masked bits as an int; HeapMask_IntConvertToFloat applies the same XOR and turns
	/// the int back into the float.
	/// </summary>
	public static int HeapMask_FloatConvertToInt( float a )
	{
		byte[] tmpA = BitConverter.GetBytes(a);
		//バイナリ数字変動
		int convA = BitConverter.ToInt32(tmpA,0) ;
		//バイナリ数字XOR演算
		int tmpmaskA = convA ^ (int)XORValue;
		return tmpmaskA;
	}

	public static float HeapMask_IntConvertToFloat( int a )
	{
		int tmpmaskA = a ;

		int convA = tmpmaskA ^ (int)XORValue;
		//バイナリ数字XOR演算結果 XOR　数字化
		byte[] tmpA = BitConverter.GetBytes(convA);
		float maskA = BitConverter.ToSingle(tmpA, 0);
		return maskA;
	}

	/// <summary>
	/// Applies the full 64-bit key to the double's bits; like the float version, it restores the
	/// value when applied twice.
	/// </summary>
	public static double HeapMask( double a )
	{
		//バイナリ数字変動
		byte[] tmpA 	= BitConverter.GetBytes(a);
		long convA 		= BitConverter.ToInt64(tmpA, 0);
		//バイナリ数字XOR演算
		long maskA 	= convA ^ XORValue;
		//バイナリ数字XOR演算結果 XOR　数字化
		tmpA 		= BitConverter.GetBytes(maskA);
		double val	= BitConverter.ToDouble(tmpA , 0);
		return		val;
	} 

	public static long HeapMask_DoubleConvertToInt( double a )
	{
		//バイナリ数字変動
		byte[] tmpA 	= BitConverter.GetBytes(a);
		long convA 		= BitConverter.ToInt64(tmpA, 0);
		//バイナリ数字XOR演算
		long tmpmaskA 	= convA ^ XORValue;

		return		tmpmaskA;
	} 

	public static double HeapMask_IntConvertToDouble( long a )
	{
		long tmpmaskA = a ;

		long convA 		= tmpmaskA ^ XORValue;
		//バイナリ数字XOR演算結果 XOR　数字化
		byte[] tmpA 	= BitConverter.GetBytes(convA);
		double val		= BitConverter.ToDouble(tmpA , 0);
		return			val;
	} 

	public static bool HeapMask( bool a )
	{
		byte[] tmpA = BitConverter.GetBytes(Convert.ToInt32(a));
		//バイナリ数字変動
		int convA = BitConverter.ToInt32(tmpA, 0);
		//バイナリ数字XOR演算
		int tmpmaskA = convA ^ (int)XORValue;
		//バイナリ数字XOR演算結果 XOR　数字化
		tmpA = BitConverter.GetBytes(tmpmaskA);
		bool maskA = BitConverter.ToBoolean(tmpA, 0);
		return maskA;
	}

	/// <summary>
	/// Turns true into 1 and false into 0 before the XOR; HeapMask_IntCovertToBoolean undoes the
	/// XOR and treats a nonzero low byte as true.
	/// </summary>
	public static int HeapMask_BooleanCovertToInt( bool a )
	{
		byte[] tmpA = BitConverter.GetBytes(Convert.ToInt32(a));
		//バイナリ数字変動
		int convA = BitConverter.ToInt32(tmpA, 0);
		//バイナリ数字XOR演算
		int tmpmaskA = convA ^ (int)XORValue;
		return tmpmaskA;

	}

	public static bool HeapMask_IntCovertToBoolean( int a )
	{
		int tmpmaskA = a ;

		int convA = tmpmaskA ^ (int)XORValue;
		//バイナリ数字XOR演算結果 XOR　数字化
		byte[] tmpA = BitConverter.GetBytes(convA);
		bool maskA = BitConverter.ToBoolean(tmpA, 0);
		return maskA;
	}

	/// <summary>
	/// Each UTF-8 byte is XORed with the single byte key; HeapReMask does the same on a copy and
	/// decodes the result.
	/// </summary>
	public static byte[] HeapMask( string a )
	{
		//暗号化したバイト配列
		byte[] ret ;
		//バイト配列化構築
		ret = Encoding.UTF8.GetBytes(a);
		//暗号化したバイト配列にXOR演算
		for (int i = 0; i < ret.Length; i++) {
			ret [i] ^= XORByteValue;
		};
		return ret;
	}

	public static string HeapReMask( byte[] a )
	{
		//暗号を解除する配列の制御コピー
		byte[] ret = new byte[a.Length];

		//暗号を解除する配列の配列値をコピー
		for (int i = 0;i < a.Length ; i++) {
			ret [i] = a [i];
		}

		//暗号を解除する配列の配列値を XOR
		for (int i = 0; i < a.Length; i++) {
			ret [i] ^= XORByteValue;
		};

		//暗号が解除されたを配列を 文字列変換
		String outPut	= Encoding.UTF8.GetString(ret);
		return outPut;
	}

	//文字列　→　バイト配列　関数
	private static byte[] ToByteArray( String data)
	{
		//文字列配列を作る -前后
		string[] tmp = data.Split( new char[]{'-'} );
		// Parses hyphen-separated hex pairs; for example "0A-FF" becomes {0x0A, 0xFF}.
		return Array.ConvertAll(tmp , s => Convert.ToByte( s , 16));
	}

	//配列暗号構築
	public static byte[] HeapMask( byte[] a )
	{
		//XorValue→配列化
		byte[] tmpA = BitConverter.GetBytes(XORValue);
		//暗号返り値 => 型準備
		byte[] ret = new byte[a.Length];

		// j cycles through the eight key bytes, so element 9 uses key byte 1; applying the method
		// twice restores the input.
		int j = 0;
		for (int i = 0;i < ret.Length;i++)
		{
			if(tmpA.Length <= j)
			{
				j = 0;
			}
			//構築オペレーション
			ret[i] = (byte)(a[i] ^ tmpA[j]);

			j ++;
		}
		return ret;
	}

	//文字列セーブアルゴリズム
	public static string NameDecrypt( byte[] namebyte )
	{
		string name = string.Empty;
		name = Encoding.UTF8.GetString (namebyte);
		return name;
	}
	
	public static byte[] NameEncode( string namestring )
	{
		byte[] name = null;
		name = Encoding.UTF8.GetBytes (namestring);
		return name;
	}

}
