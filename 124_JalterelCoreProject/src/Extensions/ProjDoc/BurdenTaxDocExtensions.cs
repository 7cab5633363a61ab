/*
 * Copies and compares burden tax entries by type and percent; CompareTo needs both to match
 * exactly.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class BurdenTaxDocExtensions
	{
		public static void CopyTo(this IBurdenTaxDoc source, IBurdenTaxDoc dest)
		{
			dest.Type = source.Type;
			dest.Percent = source.Percent;
		}

		public static bool CompareTo(this IBurdenTaxDoc doc, IBurdenTaxDoc other)
		{
			return doc.Type == other.Type &&
			       doc.Percent == other.Percent;
		}
	}
}
