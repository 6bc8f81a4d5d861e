// Stand-in for the missing part of the MsgPack library whose other parts are in src/MsgPack:
// writes MsgPack values straight to a stream, each number in its shortest form.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace MsgPack
{
	public class MsgPackWriter
	{
		readonly Stream strm;
		readonly byte[] tmp = new byte[9];

		public MsgPackWriter(Stream strm) { this.strm = strm; }

		public void Write(byte x) { Write((ulong)x); }
		public void Write(ushort x) { Write((ulong)x); }
		public void Write(uint x) { Write((ulong)x); }
		public void Write(sbyte x) { Write((long)x); }
		public void Write(short x) { Write((long)x); }
		public void Write(int x) { Write((long)x); }
		public void Write(bool x) { strm.WriteByte((byte)(x ? TypePrefixes.True : TypePrefixes.False)); }
		public void WriteNil() { strm.WriteByte((byte)TypePrefixes.Nil); }

		public void Write(ulong x)
		{
			if (x < 0x80) strm.WriteByte((byte)x);
			else if (x <= byte.MaxValue) Put(TypePrefixes.UInt8, x, 1);
			else if (x <= ushort.MaxValue) Put(TypePrefixes.UInt16, x, 2);
			else if (x <= uint.MaxValue) Put(TypePrefixes.UInt32, x, 4);
			else Put(TypePrefixes.UInt64, x, 8);
		}

		public void Write(long x)
		{
			if (x >= 0) Write((ulong)x);
			else if (x >= -32) strm.WriteByte((byte)x);
			else if (x >= sbyte.MinValue) Put(TypePrefixes.Int8, (ulong)x, 1);
			else if (x >= short.MinValue) Put(TypePrefixes.Int16, (ulong)x, 2);
			else if (x >= int.MinValue) Put(TypePrefixes.Int32, (ulong)x, 4);
			else Put(TypePrefixes.Int64, (ulong)x, 8);
		}

		public void Write(float x) { Put(TypePrefixes.Float, BitConverter.SingleToUInt32Bits(x), 4); }
		public void Write(double x) { Put(TypePrefixes.Double, BitConverter.DoubleToUInt64Bits(x), 8); }

		/// <summary>A string goes out as UTF-8 raw bytes.</summary>
		public void Write(string x) { Write(Encoding.UTF8.GetBytes(x)); }

		public void Write(byte[] x)
		{
			Header(x.Length, TypePrefixes.FixRaw, 32, TypePrefixes.Raw16, TypePrefixes.Raw32);
			strm.Write(x, 0, x.Length);
		}

		public void WriteArrayHeader(int count) { Header(count, TypePrefixes.FixArray, 16, TypePrefixes.Array16, TypePrefixes.Array32); }
		public void WriteMapHeader(int count) { Header(count, TypePrefixes.FixMap, 16, TypePrefixes.Map16, TypePrefixes.Map32); }

		void Header(int n, TypePrefixes fix, int fixMax, TypePrefixes p16, TypePrefixes p32)
		{
			if (n < fixMax) strm.WriteByte((byte)((int)fix | n));
			else if (n <= ushort.MaxValue) Put(p16, (ulong)n, 2);
			else Put(p32, (ulong)n, 4);
		}

		/// <summary>Prefix, then the low <paramref name="size"/> bytes of x, big-endian.</summary>
		void Put(TypePrefixes prefix, ulong x, int size)
		{
			tmp[0] = (byte)prefix;
			BinaryPrimitives.WriteUInt64BigEndian(new Span<byte>(tmp, 1, 8), x << (8 * (8 - size)));
			strm.Write(tmp, 0, 1 + size);
		}
	}
}
