/*
 * Holds a double-zipped flag fixed at construction and a list of relative paths.
 */
using System.Collections.Generic;

using Core.Sys;

namespace Core.Interface.IDatabase
{
	public class ZippedFilesIn
	{
		[NotNull] public readonly bool DoubleZipped;
		[NotNull] public readonly List<string> RelativePaths = new List<string>();

		public ZippedFilesIn(bool doubleZipped) { DoubleZipped = doubleZipped; }
	}
}
