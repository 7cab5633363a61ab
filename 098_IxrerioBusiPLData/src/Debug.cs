using System;

namespace Ixrerio.Busi.PLData
{
	/// <summary>
	/// Its Assert throws in every build, so failures are not limited to debug builds.
	/// </summary>
	internal class Debug
	{
		// If the test fails then throw an exception
		internal static void Assert(bool test, String message)
		{
			// Throws a plain Exception carrying the given message.
			if (!test)
			{
				throw new Exception(message);
			}
		}
	}
}
