// Stand-in for Telerik's IDocumentFormatProvider: a format provider reads bytes into a RadDocument and
// writes a RadDocument back to bytes (Core.UI.Converters.FormatProviderConverter chains one provider's
// Import into another's Export). Telerik declares it in Telerik.Windows.Documents; its stand-in forwards
// it here, where the RTF and plain-text providers implement it.
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders
{
    public interface IDocumentFormatProvider
    {
        RadDocument Import(byte[] input);

        byte[] Export(RadDocument document);
    }
}
