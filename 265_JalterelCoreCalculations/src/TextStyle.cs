/*
 * Holds a piece of text with its font style flags and renders them as a two-line description for
 * display or debugging.
 */
namespace Jalterel.Core.Calculations
{
    using System.Linq;
    using System.Text;

    public class TextStyle
    {
        public TextStyle()
        {
            Text = "";
        }

        /// <summary>
        /// Copies the text and all five style flags from copy, including superscript and subscript,
        /// which have no public setters; a null copy throws.
        /// </summary>
        public TextStyle(TextStyle copy)
        {
            this.Text = copy.Text;
            this.bold = copy.bold;
            this.italic = copy.italic;
            this.underline = copy.underline;
            this.superscript = copy.superscript;
            this.subscript = copy.subscript;
        }

        private string text;
        private bool bold, italic, underline;
        private bool superscript, subscript;

        public string Text { get { return text; } set { text = value; } }
        public bool Bold { get { return bold; } set { bold = value; } }
        public bool Italic { get { return italic; } set { italic = value; } }
        public bool Underline { get { return underline; } set { underline = value; } }
        public bool Superscript { get { return superscript; } }
        public bool Subscript { get { return subscript; } }

        /// <summary>
        /// Builds e.g. "Text: Hi\r\nFontStyle: Bold Italic " when Bold and Italic are set; each
        /// style adds its name and a trailing space, and with none set the second line ends right
        /// after "FontStyle: ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("Text: " + Text);
            str.Append("\r\nFontStyle: ");
            if (Bold) str.Append("Bold ");
            if (Italic) str.Append("Italic ");
            if (Underline) str.Append("Underline ");
            if (Superscript) str.Append("Superscript ");
            if (Subscript) str.Append("Subscript ");
            return str.ToString();
        }
    }
}
