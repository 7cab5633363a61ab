/*
 * Holds a run of text with bold, italic, underline, superscript and subscript settings and renders
 * them as a two-line summary. The Superscript and Subscript setters keep both from being on:
 * setting either true clears the other, while setting one false leaves the other alone.
 */
using System.Linq;
using System.Text;

namespace Jalterel.Core.Calculations
{
    public class TextStyle
    {
        private string text;
        private bool bold;
        private bool italic;
        private bool underline;
        private bool superscript;
        private bool subscript;

        /// <summary>
        /// Text starts empty rather than null, so ToString prints "Text: " with nothing after it;
        /// every flag starts false.
        /// </summary>
        public TextStyle() 
        {
            this.Text = "";
            return; 
        }

        /// <summary>
        /// Copies the fields directly, so the setters' exclusion is not re-run; a null copy throws.
        /// </summary>
        public TextStyle(TextStyle copy)
        {
            this.Text = copy.Text;
            this.bold = copy.bold;
            this.italic = copy.italic;
            this.underline = copy.underline;
            this.superscript = copy.superscript;
            this.subscript = copy.subscript;
            return; 
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        public bool Bold
        {
            get { return this.bold; }
            set { this.bold = value; }
        }

        public bool Italic
        {
            get { return this.italic; }
            set { this.italic = value; }
        }

        public bool Underline
        {
            get { return this.underline; }
            set { this.underline = value; }
        }

        public bool Superscript
        {
            get { return this.superscript; }
            set
            {
                if (value == true)
                {
                    this.subscript = false;
                }
                this.superscript = value;
            }
        }

        public bool Subscript
        {
            get { return this.subscript; }
            set
            {
                if (value == true)
                {
                    this.superscript = false;
                }
                this.subscript = value;
            }
        }

        /// <summary>
        /// Flags are appended in a fixed order, each with a trailing space, so bold underlined "Hi"
        /// gives "Text: Hi", a CRLF, then "FontStyle: Bold Underline ".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Text: " + this.Text);
            sb.Append("\r\nFontStyle: ");
            if (this.Bold) sb.Append("Bold ");
            if (this.Italic) sb.Append("Italic ");
            if (this.Underline) sb.Append("Underline ");
            if (this.Superscript) sb.Append("Superscript ");
            if (this.Subscript) sb.Append("Subscript ");
            return sb.ToString();
        }
    }
}
