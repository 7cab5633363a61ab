/*
 * Settings for one exported column: a heading, a format attribute and an optional total value.
 * Left alignment and auto-fit are on by default, and both can be changed after construction.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
	public class ExcelColInfo
	{
		public ExcelColInfo([NotNull] string colHeading, [NotNull] ExcelField format, bool total, [CanBeNull] object totalValue)
		{
			ColHeading = colHeading;
			FieldFormat = format;
			Total = total;
			TotalValue = totalValue;
			ColumnAlignment = ColumnAlignment.Left;
			AutoFitColumn = true;
		}

		[NotNull]
		public string ColHeading { get; set; }
		[NotNull]
		public ExcelField FieldFormat { get; set; }
		public bool Total { get; set; }
		[CanBeNull]
		public object TotalValue { get; set; }
		public ColumnAlignment ColumnAlignment { get; set; }
		public bool AutoFitColumn { get; set; }
	}
}
