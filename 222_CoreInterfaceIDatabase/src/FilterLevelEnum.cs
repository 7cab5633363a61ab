/*
 * Bit flags for table filtering; All sets the low eight bits, which covers each defined level.
 */
using System;

namespace Core.Interface.IDatabase
{
	[Flags]
	public enum FilterLevelEnum
	{
		None		= 0,
		Instance	= 0x0001,
		Profile		= 0x0002,
		Type		= 0x0004,
		All			= 0x00FF,
	}
}
