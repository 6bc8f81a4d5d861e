using System.Runtime.CompilerServices;

namespace Unity.IO.Compression
{
	/// <summary>
	/// Specifies whether to compress or decompress the underlying stream.
	/// </summary>
	public enum CompressionMode
	{
		/// <summary>
		/// Decompress data.
		/// </summary>
		Decompress,
		/// <summary>
		/// Compress the underlying stream.
		/// </summary>
		Compress
	}
}
