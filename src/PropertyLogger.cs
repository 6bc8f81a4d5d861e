/*
 * Declares property-logging extension methods and a string builder. Each method marked Conditional
 * on _PROPERTY_LOGGER is dropped from its call sites unless that symbol is defined when the
 * calling code is compiled.
 */
#region using

using System.Diagnostics;
using Debug = UnityEngine.Debug;

#endregion

public static class PropertyLogger
{
	#region Public Methods

	/// <summary>
	/// An array argument binds to this T[] overload because it is more specific than the plain T
	/// one.
	/// </summary>
	[Conditional( "_PROPERTY_LOGGER" )]
	public static void ToStringPropertyEx<T>( this T[] obj )
	{		
	}

	[Conditional( "_PROPERTY_LOGGER" )]
	public static void ToStringPropertyEx<T>( this T obj )
	{
	}

	[Conditional( "_PROPERTY_LOGGER" )]
	static void ToStringPropertyExStr<T>( this T obj, string add = null )
	{
	}

	[Conditional( "_PROPERTY_LOGGER" )]
	static void Recursive( object obj, PropertyLoggerStringBuilder builder, int indent, string preMessage = null )
	{
	}

	#endregion

	static bool IsPrimitive( object _obj )
	{
		return false;
	}

	static string GetIndentString( int _indent_count ){
		return null;
	}
}

class PropertyLoggerStringBuilder
{
	public void SetPath( string _file_path, string _file_name )
	{
	}

	void Initialize( string _path )
	{
	}

	public void Append( string txt )
	{
	}
}
