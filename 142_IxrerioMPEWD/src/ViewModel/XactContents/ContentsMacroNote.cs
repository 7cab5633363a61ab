/*
 * Holds one note of a contents macro row as RTF text and derives the plain-text description from
 * that RTF on each read. The display number is set only through AssignNoteNumber, which the owning
 * row calls after adding the note. Changing the RTF raises change notices for both the text and
 * the description.
 */
using Core.Sys.Windows;
using System.Linq.Expressions;
using Jalterel.Core.Calculations;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class ContentsMacroNote : NotifyPropertyChanged
    {
        private string _noteRtfText;
        public string NoteRtfText
        {
            get { return _noteRtfText; }
            set
            {
                if (_noteRtfText != value)
                {
                    _noteRtfText = value;
                    OnChange(() => NoteRtfText);
                    // NoteDescription has no setter or field of its own, so bindings on it refresh
                    // only through this notice.
                    OnChange(() => NoteDescription);
                }
            }
        }

        public bool IsAddNote { get; set; }

        public string NoteDescription
        {
            get
            {
                return RtfParser.PlainTextFromRtf(NoteRtfText);
            }
        }

        private string _noteNumberForDisplay;
        public string NoteNumberForDisplay
        {
            get { return _noteNumberForDisplay; }
            private set
            {
                if (_noteNumberForDisplay != value)
                {
                    _noteNumberForDisplay = value;
                    OnChange(() => NoteNumberForDisplay);
                }
            }
        }

        public void AssignNoteNumber(int num)
        {
            // For example, 3 gives "3." followed by two spaces.
            NoteNumberForDisplay = $"{num}.  ";
        }
    }
}
