// Stand-in for the missing part of the MsgPack library whose other parts are in src/MsgPack:
// reads one MsgPack value header (and any fixed-size value) at a time from a stream.
using System;
using System.Buffers.Binary;
using System.IO;

namespace MsgPack
{
	public class MsgPackReader
	{
		readonly Stream strm;
		readonly byte[] tmp = new byte[8];
		long signed;
		ulong unsigned;

		public MsgPackReader(Stream strm) { this.strm = strm; }

		public TypePrefixes Type { get; private set; }
		/// <summary>Byte count of a raw, element count of an array, pair count of a map.</summary>
		public uint Length { get; private set; }
		public int ValueSigned { get { return (int)signed; } }
		public long ValueSigned64 { get { return signed; } }
		public uint ValueUnsigned { get { return (uint)unsigned; } }
		public ulong ValueUnsigned64 { get { return unsigned; } }
		public float ValueFloat { get; private set; }
		public double ValueDouble { get; private set; }

		/// <summary>False at the end of the stream.</summary>
		public bool Read()
		{
			int b = strm.ReadByte();
			if (b < 0) return false;
			if (b < 0x80) { Type = TypePrefixes.PositiveFixNum; SetSigned(b); }
			else if (b >= 0xe0) { Type = TypePrefixes.NegativeFixNum; SetSigned((sbyte)b); }
			else if (b < 0x90) { Type = TypePrefixes.FixMap; Length = (uint)(b & 0x0f); }
			else if (b < 0xa0) { Type = TypePrefixes.FixArray; Length = (uint)(b & 0x0f); }
			else if (b < 0xc0) { Type = TypePrefixes.FixRaw; Length = (uint)(b & 0x1f); }
			else
			{
				Type = (TypePrefixes)b;
				switch (Type)
				{
					case TypePrefixes.Nil: case TypePrefixes.True: case TypePrefixes.False: break;
					case TypePrefixes.UInt8: SetUnsigned(Take(1)); break;
					case TypePrefixes.UInt16: SetUnsigned(Take(2)); break;
					case TypePrefixes.UInt32: SetUnsigned(Take(4)); break;
					case TypePrefixes.UInt64: SetUnsigned(Take(8)); break;
					case TypePrefixes.Int8: SetSigned((sbyte)Take(1)); break;
					case TypePrefixes.Int16: SetSigned((short)Take(2)); break;
					case TypePrefixes.Int32: SetSigned((int)Take(4)); break;
					case TypePrefixes.Int64: SetSigned((long)Take(8)); break;
					case TypePrefixes.Float: ValueFloat = BitConverter.UInt32BitsToSingle((uint)Take(4)); break;
					case TypePrefixes.Double: ValueDouble = BitConverter.UInt64BitsToDouble(Take(8)); break;
					case TypePrefixes.Raw16: case TypePrefixes.Array16: case TypePrefixes.Map16: Length = (uint)Take(2); break;
					case TypePrefixes.Raw32: case TypePrefixes.Array32: case TypePrefixes.Map32: Length = (uint)Take(4); break;
					default: throw new FormatException();
				}
			}
			return true;
		}

		/// <summary>Reads up to count bytes of the current raw value; returns how many were read.</summary>
		public int ReadValueRaw(byte[] buf, int offset, int count)
		{
			return strm.Read(buf, offset, count);
		}

		void SetSigned(long v) { signed = v; unsigned = (ulong)v; }
		void SetUnsigned(ulong v) { unsigned = v; signed = (long)v; }

		/// <summary>The next size bytes as a big-endian number.</summary>
		ulong Take(int size)
		{
			Array.Clear(tmp, 0, 8);
			strm.ReadExactly(tmp, 8 - size, size);
			return BinaryPrimitives.ReadUInt64BigEndian(tmp);
		}
	}
}
