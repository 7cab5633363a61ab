// Stand-in for Telerik's IDocumentFormatProvider: declared in the RTF provider's stand-in (beside the RTF and
// plain-text providers that implement it, which that assembly cannot take from this one) and forwarded from here.
using System.Runtime.CompilerServices;

[assembly: TypeForwardedTo(typeof(Telerik.Windows.Documents.FormatProviders.IDocumentFormatProvider))]
