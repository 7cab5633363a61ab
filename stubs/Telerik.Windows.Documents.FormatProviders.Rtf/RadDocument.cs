// Stand-in for Telerik's RadDocument (Telerik.Windows.Documents.Model), for this project: a
// document of plain-text paragraphs, as RtfFormatProvider.Import fills it and HtmlFormatProvider
// writes it. No styles, tables, lists or images.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Telerik.Windows.Documents.FormatProviders.Html")]

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocument
    {
        internal RadDocument(List<string> paragraphs)
        {
            Paragraphs = paragraphs;
        }

        /// <summary>
        /// The text of each paragraph, in order.
        /// </summary>
        internal List<string> Paragraphs { get; }
    }
}
