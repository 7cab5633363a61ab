// Stand-in for Telerik's RadDocument (Telerik.Windows.Documents.Model), for this project: a
// document of plain-text paragraphs, as RtfFormatProvider.Import fills it and HtmlFormatProvider
// writes it. No styles, tables, lists or images. A document shown in the rich text box's stand-in reads its paragraphs
// from that box (see Editing.cs).
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Telerik.Windows.Documents.FormatProviders.Html")]
[assembly: InternalsVisibleTo("Telerik.Windows.Controls")]

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocument
    {
        internal RadDocument(List<string> paragraphs)
        {
            _paragraphs = paragraphs;
        }

        private readonly List<string> _paragraphs;

        /// <summary>
        /// The text of each paragraph, in order (read from the rich text box that shows the document, if one does).
        /// </summary>
        internal List<string> Paragraphs
        {
            get
            {
                if (Box != null)
                {
                    _paragraphs.Clear();
                    _paragraphs.AddRange(Box.ReadParagraphs());
                }
                return _paragraphs;
            }
        }
    }
}
