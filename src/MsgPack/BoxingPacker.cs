/*
 * Converts between MessagePack bytes and boxed .NET objects. Pack checks the runtime type and
 * writes through MsgPackWriter, recursing into dictionaries, KeyValuePair arrays and other arrays.
 * Unpack reads one value through MsgPackReader and rebuilds it as a boxed number, bool, null, byte
 * array, object[] or Dictionary<object, object>, recursing for containers. A round trip does not
 * keep the original types: a string comes back as bytes and an int[] as object[].
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MsgPack
{
	public class BoxingPacker
	{
		/// <summary>
		/// Open KeyValuePair&lt;,&gt; definition, compared against array element types so that a
		/// KeyValuePair array is packed as a map.
		/// </summary>
		private static Type KeyValuePairDefinitionType;

		static BoxingPacker() {
			KeyValuePairDefinitionType = typeof(KeyValuePair<,>).GetGenericTypeDefinition();
		}

		public void Pack(Stream strm, System.Object o)
		{
			var writer = new MsgPackWriter(strm);
			this.Pack(writer, o);
		}

		/// <summary>
		/// Packs into a fresh MemoryStream and returns a copy of exactly the bytes written.
		/// </summary>
		public byte[] Pack(System.Object o)
		{
			using (var buffer = new MemoryStream()) {
				Pack(buffer, o);
				return buffer.ToArray();
			}
		}

		private void Pack(MsgPackWriter writer, System.Object o)
		{
			if(o == null)
			{
				writer.WriteNil();
				return;
			}

			Type type = o.GetType();

			// Only the primitives listed below are written, and other primitives such as char and
			// IntPtr throw. Enums and decimal are not primitive, so they reach the last else and
			// throw there.
			if(type.IsPrimitive)
			{
				if(type.Equals(typeof(System.Int32)))
				{
					writer.Write((System.Int32)o);
				}
				else if(type.Equals(typeof(System.UInt32)))
				{
					writer.Write((System.UInt32)o);
				}
				else if(type.Equals(typeof(System.Single)))
				{
					writer.Write((System.Single)o);
				}
				else if(type.Equals(typeof(System.Double)))
				{
					writer.Write((System.Double)o);
				}
				else if(type.Equals(typeof(System.Int64)))
				{
					writer.Write((System.Int64)o);
				}
				else if(type.Equals(typeof(System.UInt64)))
				{
					writer.Write((System.UInt64)o);
				}
				else if(type.Equals(typeof(System.Boolean)))
				{
					writer.Write((System.Boolean)o);
				}
				else if(type.Equals(typeof(System.Byte)))
				{
					writer.Write((System.Byte)o);
				}
				else if(type.Equals(typeof(System.SByte)))
				{
					writer.Write((System.SByte)o);
				}
				else if(type.Equals(typeof(System.Int16)))
				{
					writer.Write((System.Int16)o);
				}
				else if(type.Equals(typeof(System.UInt16)))
				{
					writer.Write((System.UInt16)o);
				}
				else
				{
					throw new NotSupportedException();
				}
			}
			else if (o is string)
			{
				// UTF-8 raw bytes, which Unpack gives back as a byte array.
				writer.Write((string)o);
			}
			else if (o is IDictionary)
			{ // Dictionary<T>, Hashtable
				// The header holds the entry count, and then each key and its value are written in
				// turn. Both go through the same Pack, so their types must also be supported.
				var dictionary = o as IDictionary;
				writer.WriteMapHeader(dictionary.Count);
				foreach (DictionaryEntry kv in dictionary)
				{
					this.Pack(writer, kv.Key);
					this.Pack(writer, kv.Value);
				}
			}
			else if (type.IsArray)
			{
				var arr = (System.Array)o;
				var elemtype = type.GetElementType();

				// KeyValuePair<TKey, TValue>[]
				if (elemtype.IsGenericType && (elemtype.GetGenericTypeDefinition().Equals(KeyValuePairDefinitionType)) ) {

					// Key and Value are read by reflection because the element type is only known
					// at run time. For example, a KeyValuePair<string,int>[] of length 2 becomes a
					// map with 2 entries.
					var keyProp = elemtype.GetProperty("Key");
					var valProp = elemtype.GetProperty("Value");
					writer.WriteMapHeader(arr.Length);
					for (var i = 0; i < arr.Length; i++) {
						var elem = arr.GetValue(i);
						this.Pack(writer, keyProp.GetValue(elem, null));
						this.Pack(writer, valProp.GetValue(elem, null));
					}
				}
				else
				{
					writer.WriteArrayHeader(arr.Length);
					for (var i = 0; i < arr.Length; i++) {
						this.Pack(writer, arr.GetValue(i));
					}
				}
			}
			else
			{
				throw new NotSupportedException();
			}
		}
		public System.Object Unpack(Stream strm)
		{
			var reader = new MsgPackReader(strm);
			return this.Unpack(reader);
		}

		/// <summary>
		/// Reads only the size bytes starting at offset. The MemoryStream wraps buf without copying
		/// it.
		/// </summary>
		public System.Object Unpack(byte[] buf, int offset, int size) {
			using (var buffer = new MemoryStream(buf, offset, size)) {
				return Unpack(buffer);
			}
		}

		public System.Object Unpack(byte[] buf)
		{
			return Unpack(buf, 0, buf.Length);
		}

		private System.Object Unpack(MsgPackReader reader)
		{
			// A false Read means no value could be read, for example at the end of the stream, and
			// this is reported as a FormatException.
			if (!reader.Read()) throw new System.FormatException();

			switch(reader.Type)
			{
			case TypePrefixes.Int8:
			case TypePrefixes.Int16:
			case TypePrefixes.Int32:
			case TypePrefixes.NegativeFixNum:
			case TypePrefixes.PositiveFixNum:
				return reader.ValueSigned;
			case TypePrefixes.Int64:
				return reader.ValueSigned64;
			case TypePrefixes.UInt8:
			case TypePrefixes.UInt16:
			case TypePrefixes.UInt32:
				return reader.ValueUnsigned;
			case TypePrefixes.UInt64:
				return reader.ValueUnsigned64;
			case TypePrefixes.True:
				return true;
			case TypePrefixes.False:
				return false;
			case TypePrefixes.Float:
				return reader.ValueFloat;
			case TypePrefixes.Double:
				return reader.ValueDouble;
			case TypePrefixes.Nil:
				return null;

			case TypePrefixes.Raw16:
			case TypePrefixes.Raw32:
			case TypePrefixes.FixRaw:
			{
				// Raw data is copied in chunks of at most 8192 bytes, so a length of 20000 reads
				// 8192, 8192 and then 3616. A zero length skips the loop and returns an empty
				// array.
				uint remaining = reader.Length;
				using (var raw = new MemoryStream())
				{
					var chunk = new System.Byte[Math.Min(remaining, 8192u)];
					while (remaining > 0)
					{
						var n = reader.ReadValueRaw(chunk, 0, (int)Math.Min(remaining, (uint)chunk.Length));
						// A read of zero bytes before the declared length is reached means the
						// input ended early.
						if (n <= 0) throw new System.FormatException();
						raw.Write(chunk, 0, n);
						remaining -= (uint)n;
					}
					return raw.ToArray();
				}
            }

			case TypePrefixes.Array16:
			case TypePrefixes.Array32:
			case TypePrefixes.FixArray:
			{
				uint count = reader.Length;
				var list = new List<System.Object>();
				for(uint i = 0; i < count; ++i)
				{
					list.Add(this.Unpack(reader));
				}
				return list.ToArray();
			}

			case TypePrefixes.Map16:
			case TypePrefixes.Map32:
			case TypePrefixes.FixMap:
			{
				var dict = new System.Collections.Generic.Dictionary<System.Object, System.Object>();
				var i = (int)reader.Length;
				while(i > 0)
				{
					var key = this.Unpack(reader);
					var val = this.Unpack(reader);
					// Add throws on a repeated key and on a null key. Raw keys come back as byte
					// arrays, which compare by reference, so two equal raw keys never clash.
					dict.Add(key, val);
					--i;
				}
				return dict;
			}
			}

			throw new System.FormatException();
		}
	}
}
