// Stand-in for Telerik's RtfEmptyDocumentException, for this project: thrown by
// RtfFormatProvider.Import when the text holds no RTF document.
using System;

namespace Telerik.Windows.Documents.FormatProviders.Rtf.Exceptions
{
    public class RtfEmptyDocumentException : RtfException
    {
        public RtfEmptyDocumentException()
            : base("The text holds no RTF document.")
        {
        }
    }
}
