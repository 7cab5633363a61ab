/*
 * RTF data provider that converts through Xm8RtfFormatProvider instead of the default provider.
 */
using Telerik.Windows.Documents.FormatProviders.Rtf;

namespace Core.UI {
	public class Xm8RtfDataProvider : RtfDataProvider {
		public Xm8RtfDataProvider() {
			FormatProvider = new Xm8RtfFormatProvider();
		}
	}
}
