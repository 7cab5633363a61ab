/*
 * Holds a text box's text, caret start and selection length; a new instance has empty text and
 * zero start and length.
 */
using Core.Sys;

namespace Core.MP.Presenter
{
    public class TextBoxData
    {
        public TextBoxData()
        {
            Text = string.Empty;
            Start = 0;
            Length = 0;
        }

        [NotNull]
        public int Length { get; set; }

        [NotNull]
        public int Start { get; set; }

        [NotNull]
        public string Text { get; set; }
    }
}
