/*
 * Copies an aerial image record's six fields onto another existing record, overwriting the
 * destination's provider, group, billing, import-date and replaced values.
 */
namespace Jalterel.Core.Project.Extensions.AerialImageDoc {
	using AerialImageDoc = IAerialImageDoc;

	public static class AerialImageDocExtensions {
		public static void CopyTo(this AerialImageDoc source, AerialImageDoc dest) {
			dest.Provider = source.Provider;
			dest.ProviderID = source.ProviderID;
			dest.GroupID = source.GroupID;
			dest.Billable = source.Billable;
			dest.DateImported = source.DateImported;
			dest.Replaced = source.Replaced;
		}
	}
}
