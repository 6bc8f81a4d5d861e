namespace MsgPack.Compiler
{
	/// <summary>
	///		Indicates variable location.
	/// </summary>
	public enum VariableType
	{
		/// <summary>
		///		Local variable.
		/// </summary>
		Local,
		/// <summary>
		///		Argument vartiable.
		/// </summary>
		Arg
	}
}
