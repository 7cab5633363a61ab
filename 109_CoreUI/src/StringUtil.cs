using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Controls;

using Core.Data;
using Core.Data.Res;
using Core.Rpt.Data;

namespace Core.UI
{
    /// <summary>
    /// Helpers for fitting text into a pixel width using Graphics.MeasureString.
    /// </summary>
    public class StringUtil
    {
        // Adjusts text to fit inside a specified width; truncates text if necessary and (optionally) adds ellipses.
        // NOTE: You must use a shortened version of text for tooltip if you use the off addEllipsis == false.
        public static string AdjustTextToFitWidth(Graphics g, int targetWidth, string text, Font font, bool addEllipse)
        {
            if ( g.MeasureString(text, font).Width <= targetWidth )
                return text;
            else
                return GetTruncatedText(targetWidth, g, font, text, addEllipse);
        }


        public static bool ExceedsWidth(Graphics g, string text, Font font, int width)
        {
            return width < g.MeasureString(text, font).Width;
        }

        // Returns a shortened version of a string, which fits inside the specified width. 
        // Adds ellipsis if necessary.
        private static string GetTruncatedText(double targetWidth, Graphics g, Font font, string text, bool addEllipsis)
        {
            string ELLIPSIS = RS.ELLIPSIS;
            // The ellipsis is measured at the front during the search and moved to the end
            // afterwards, so its width is counted without being cut off.
            string newText = addEllipsis ? string.Format("{0}{1}", ELLIPSIS, text) 
                                        : text;
			int charCount = newText.Length;
            
            // Take the ratio of the char count over the text width to determine the approximate size of the string in characters
			int chars = (int)((g.MeasureString(newText, font)).Width);
            // First guess by proportion: a 300 pixel string of 60 chars with a 150 pixel target
            // gives 30 chars.
            int nominalChars = (int)(targetWidth / chars * newText.Length);

            // Measure the text using this approximation of text length
            chars = (int)(g.MeasureString(newText.Substring(0, nominalChars), font)).Width;

            // Whittle down the text while it is too wide, then lengthen it while it is too narrow.
            while (chars > targetWidth && nominalChars > 0)
            {
                // Shrinks by roughly the fraction the text is too wide, and always by at least one
                // char so the loop ends.
                int charDiff = (int)((1.0 - chars / targetWidth) * nominalChars);
                nominalChars -= charDiff > 0 ? charDiff : 1;

                chars = (int)(g.MeasureString(newText.Substring(0, nominalChars), font)).Width;
            }

            // The growth loop can overshoot the target; the loop below steps back one char at a
            // time until it fits.
            while (chars < targetWidth && nominalChars < charCount)
            {
                int charDiff = (int)((1.0 - chars / targetWidth) * nominalChars);
                nominalChars = System.Math.Min(charCount, nominalChars + (charDiff > 0 ? charDiff : 1));

                chars = (int)(g.MeasureString(newText.Substring(0, nominalChars), font)).Width;
            }

			// Round out the nominalChars to the nearest integral value
            while ((int)(g.MeasureString(newText.Substring(0, nominalChars), font)).Width > targetWidth && nominalChars > 0)
                nominalChars--;

            newText = newText.Substring(0, nominalChars);

            // Transpose the ellipsis to the end, since measuring takes it into account.
            if (addEllipsis && (newText.Length > ELLIPSIS.Length))
            {
                // Only moved when more than the ellipsis itself survived the cut.
                newText = newText.Remove(0, ELLIPSIS.Length);
                newText = string.Format("{0}{1}", newText, ELLIPSIS);
            }
            
            return newText;
        }
    }
}
