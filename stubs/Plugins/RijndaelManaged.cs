// Stand-in for the RijndaelManaged of the Mono class library the game ran on, which (unlike .NET's) takes
// 256-bit blocks; ChiperAES asks for them. Declared in the global namespace, so src's unqualified name
// finds it before System.Security.Cryptography's. Only what ChiperAES uses: CBC with ISO 10126 padding;
// the cipher work is BouncyCastle's Rijndael engine.
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

public class RijndaelManaged
{
	public PaddingMode Padding { get; set; }
	public CipherMode Mode { get; set; }
	public int KeySize { get; set; }
	public int BlockSize { get; set; }

	public ICryptoTransform CreateEncryptor(byte[] key, byte[] iv) { return new Transform(this, true, key, iv); }
	public ICryptoTransform CreateDecryptor(byte[] key, byte[] iv) { return new Transform(this, false, key, iv); }

	class Transform : ICryptoTransform
	{
		readonly BufferedBlockCipher cipher;

		public Transform(RijndaelManaged r, bool encrypt, byte[] key, byte[] iv)
		{
			if (r.Mode != CipherMode.CBC || r.Padding != PaddingMode.ISO10126 || key.Length * 8 != r.KeySize)
				throw new NotSupportedException();
			cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(r.BlockSize)), new ISO10126d2Padding());
			cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(key), iv));
		}

		public int InputBlockSize { get { return cipher.GetBlockSize(); } }
		public int OutputBlockSize { get { return cipher.GetBlockSize(); } }
		public bool CanTransformMultipleBlocks { get { return true; } }
		public bool CanReuseTransform { get { return false; } }

		public int TransformBlock(byte[] input, int offset, int count, byte[] output, int outputOffset)
		{
			return cipher.ProcessBytes(input, offset, count, output, outputOffset);
		}

		public byte[] TransformFinalBlock(byte[] input, int offset, int count)
		{
			byte[] output = new byte[cipher.GetOutputSize(count)];
			int n = cipher.ProcessBytes(input, offset, count, output, 0);
			n += cipher.DoFinal(output, n);
			Array.Resize(ref output, n);
			return output;
		}

		public void Dispose() { }
	}
}
