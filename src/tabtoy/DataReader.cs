/*
 * Declares tabtoy field kinds and the delegate type to which the config Deserialize overloads are
 * bound.
 */
using System;
namespace tabtoy
{
	internal enum FieldType
	{
		None,
		Int32,
		Int64,
		UInt32,
		UInt64,
		Float,
		String,
		Bool,
		Enum,
		Struct
	}
	public delegate void DeserializeHandler<T>(T ins, DataReader reader);
}
