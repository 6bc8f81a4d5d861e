/*
 * Maps the name of each public and non-public instance field of a type to its FieldInfo, and lists
 * auto-property backing fields under the property name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MsgPack {
public class ReflectionCacheEntry {
	private const BindingFlags FieldBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.SetField;
	public IDictionary<string, FieldInfo> FieldMap { get; private set; }

	public ReflectionCacheEntry( Type t )
	{
		FieldInfo[] fields = t.GetFields( FieldBindingFlags );
		IDictionary<string, FieldInfo> fieldMap = new Dictionary<string, FieldInfo>( fields.Length );
		for ( int i = 0; i < fields.Length; i++ )
		{
			FieldInfo field = fields[ i ];
			string name = field.Name;

			// Backing fields are named like <Id>k__BackingField. Here pos is 3, so Substring(1, 2)
			// gives "Id". The pos > 1 check skips "<>" names, which have nothing between the
			// brackets.
			if ( name[ 0 ] == '<' )
			{
				int pos;
				if ( ( pos = name.IndexOf( '>' ) ) > 1 )
				{
					// Property name
					name = name.Substring( 1, pos - 1 );
				}
			}

			// Assigning through the indexer lets a later field with the same name overwrite the
			// earlier one instead of throwing.
			fieldMap[ name ] = field;
		}

		this.FieldMap = fieldMap;
	}
}
}
