/*
 * Names three block kinds, valued 0, 1 and 2 by declaration order.
 */
using System.Runtime.CompilerServices;

namespace Unity.IO.Compression
{
	internal enum BlockType
	{
		Uncompressed,
		Static,
		Dynamic
	}
}
