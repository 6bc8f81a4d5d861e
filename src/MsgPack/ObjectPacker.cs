/*
 * Turns an object graph into MessagePack bytes and back. Pack walks a value recursively: nil for
 * null, direct writes for string, bool, float, double and ulong, a 64-bit integer for other
 * primitives, an array header plus each element for arrays, and otherwise a map of field name to
 * packed field value taken from ReflectionCache's field map for the runtime type. Unpack reads one
 * value per call from a MsgPackReader, building arrays and objects recursively against the
 * requested type and converting scalars to it at the end. Both directions key fields by the same
 * names, so the field map decides the wire layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace MsgPack
{
	/// <summary>
	/// Packs objects into MsgPack: an object becomes a map from field name to value (fields found
	/// through ReflectionCache), arrays stay arrays, strings become UTF-8 raw bytes.
	/// Unpacks back into the given type by the same field names.
	/// </summary>
	public class ObjectPacker
	{
		/// <summary>
		/// Each call packs into its own stream, so the returned bytes hold exactly this one object.
		/// </summary>
		public byte[] Pack(System.Object o)
		{
			using (var buffer = new MemoryStream())
			{
				this.Pack(new MsgPackWriter(buffer), o);
				return buffer.ToArray();
			}
		}

		private void Pack(MsgPackWriter writer, System.Object o)
		{
			if (o == null)
			{
				writer.WriteNil();
				return;
			}
			Type type = o.GetType();
			if (o is string)
			{
				writer.Write((string)o);
			}
			else if (o is bool)
			{
				writer.Write((bool)o);
			}
			else if (o is float)
			{
				writer.Write((float)o);
			}
			else if (o is double)
			{
				writer.Write((double)o);
			}
			else if (o is ulong)
			{
				writer.Write((ulong)o);
			}
			else if (type.IsPrimitive)
			{
				// Other primitives such as int, short, byte and char widen to long; ulong is
				// handled earlier because values above long.MaxValue would overflow
				// Convert.ToInt64.
				writer.Write(Convert.ToInt64(o));
			}
			else if (type.IsArray)
			{
				var array = (Array)o;
				// Length counts every element and foreach visits all of them, so a
				// multi-dimensional array is written flat in row order.
				writer.WriteArrayHeader(array.Length);
				foreach (var item in array)
				{
					this.Pack(writer, item);
				}
			}
			else
			{
				IDictionary<string, FieldInfo> fields = ReflectionCache.Lookup(type).FieldMap;
				// Every entry of the field map is written, with null field values packed as nil.
				writer.WriteMapHeader(fields.Count);
				foreach (var field in fields)
				{
					writer.Write(field.Key);
					this.Pack(writer, field.Value.GetValue(o));
				}
			}
		}

		public T Unpack<T>(byte[] buf)
		{
			using (var buffer = new MemoryStream(buf))
			{
				return (T)this.Unpack(new MsgPackReader(buffer), typeof(T));
			}
		}

		/// <summary>
		/// Reads one value as type t; typeof(object) takes it as it comes, which skips a value nobody
		/// wants. Throws FormatException on a short or unknown input.
		/// </summary>
		private System.Object Unpack(MsgPackReader reader, Type t)
		{
			// Read moves to the next value's prefix; false means the input ended before a value
			// was found.
			if (!reader.Read())
			{
				throw new FormatException();
			}
			System.Object value;
			switch (reader.Type)
			{
			case TypePrefixes.Nil:
				return null;
			case TypePrefixes.True:
			case TypePrefixes.False:
				value = reader.Type == TypePrefixes.True;
				break;
			case TypePrefixes.UInt8:
			case TypePrefixes.UInt16:
			case TypePrefixes.UInt32:
			case TypePrefixes.UInt64:
				// Unsigned prefixes come back as ulong and signed ones as long; the conversion at
				// the end narrows them, so 300 requested as byte throws OverflowException.
				value = reader.ValueUnsigned64;
				break;
			case TypePrefixes.PositiveFixNum:
			case TypePrefixes.NegativeFixNum:
			case TypePrefixes.Int8:
			case TypePrefixes.Int16:
			case TypePrefixes.Int32:
			case TypePrefixes.Int64:
				value = reader.ValueSigned64;
				break;
			case TypePrefixes.Float:
				value = reader.ValueFloat;
				break;
			case TypePrefixes.Double:
				value = reader.ValueDouble;
				break;
			case TypePrefixes.FixRaw:
			case TypePrefixes.Raw16:
			case TypePrefixes.Raw32:
			{
				var raw = new byte[reader.Length];
				int read = 0;
				while (read < raw.Length)
				{
					// ReadValueRaw may return fewer bytes than asked, so this loops until the
					// buffer is full and treats zero or less as truncated input.
					int n = reader.ReadValueRaw(raw, read, raw.Length - read);
					if (n <= 0) throw new FormatException();
					read += n;
				}
				value = Encoding.UTF8.GetString(raw);
				break;
			}
			case TypePrefixes.FixArray:
			case TypePrefixes.Array16:
			case TypePrefixes.Array32:
			{
				// When t is not an array type, elements are read as object; the array is returned
				// directly, skipping the final conversion.
				Type elemType = t.IsArray ? t.GetElementType() : typeof(System.Object);
				var array = Array.CreateInstance(elemType, (int)reader.Length);
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(this.Unpack(reader, elemType), i);
				}
				return array;
			}
			case TypePrefixes.FixMap:
			case TypePrefixes.Map16:
			case TypePrefixes.Map32:
			{
				int count = (int)reader.Length;
				// Passing true lets a non-public parameterless constructor be used; fields absent
				// from the input keep the values that constructor set.
				var obj = Activator.CreateInstance(t, true);
				IDictionary<string, FieldInfo> fields = ReflectionCache.Lookup(t).FieldMap;
				for (int i = 0; i < count; i++)
				{
					var name = (string)this.Unpack(reader, typeof(string));
					FieldInfo field;
					if (fields.TryGetValue(name, out field))
					{
						field.SetValue(obj, this.Unpack(reader, field.FieldType));
					}
					else
					{
						// A field the type no longer has is read and dropped.
						this.Unpack(reader, typeof(System.Object));
					}
				}
				return obj;
			}
			default:
				throw new FormatException();
			}
			if (t == typeof(System.Object)) return value;
			// Converts with invariant culture, so a long 5 requested as int gives int 5.
			return Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
