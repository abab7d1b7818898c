/*
 * Data types a named parameter can declare: unknown, string or int.
 */
using System;

namespace TORTALIX.General
{
	public enum NamedParameterDataType
	{
		Unknown,
		String,
		Int,
	}
}
