/*
 * Defines string constants used as serialization names: brick element names, band names for page,
 * detail and report headers and footers, brick mouse event names, margin change names and a page
 * settings change name. Each constant's value is the same as its identifier.
 */
namespace DevExpress.XtraPrinting {
	public class SR {
		#region Serialization names

		public const string Brick = "Brick";
		public const string Side = "Side";
		public const string Value = "Value";

		public const string Detail = "Detail";

		public const string PageHeader = "PageHeader";
		public const string PageFooter = "PageFooter";
		public const string DetailHeader = "DetailHeader";
		public const string DetailFooter = "DetailFooter";
		public const string ReportHeader = "ReportHeader";
		public const string ReportFooter = "ReportFooter";

		/// <summary>
		/// Names for brick mouse events: moving, pressing, releasing and clicking.
		/// </summary>
		public const string BrickMove = "BrickMove";
		public const string BrickDown = "BrickDown";
		public const string BrickUp = "BrickUp";
		public const string BrickClick = "BrickClick";

		/// <summary>
		/// Names for the events before and after a margin change.
		/// </summary>
		public const string BeforeMarginsChange = "BeforeMarginsChange";
		public const string AfterMarginsChange = "AfterMarginsChange";

		public const string PageSettingsChanged = "PageSettingsChanged";
		#endregion
	}
}
