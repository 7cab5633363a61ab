using System.Collections.Generic;

namespace Ixrerio.Data
{
	/// <summary>
	/// Groups four code-to-description lookups; the fields aren't assigned here, so each starts
	/// null until it is set.
	/// </summary>
	internal class CoverageOptionsCache
	{
		internal Dictionary<string, string> CoverageCodeDescriptions;
		internal Dictionary<string, string> CoverageCauseOfLossDescriptions;
		internal Dictionary<string, string> CoverageCommentCodeDescriptions;
		internal Dictionary<string, string> CoverageReasonCodeDescriptions;
	}
}
