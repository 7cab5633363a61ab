using System.Media;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// All = 0 is the default and covers both kinds of summary.
	/// </summary>
	public enum SumType
	{
		All = 0,		// Room Summaries and Component Summaries
		Components,		// Component Summary only
		Items			// Room Summary only
	}
}
