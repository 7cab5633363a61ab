/*
 * Copies note item fields between notes and offers a helper that keeps only the text before the
 * first line break.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist.Extensions;
using System.Text.RegularExpressions;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ItemNoteDocExtensions
    {
        public static string RemoveLineBreakFormattingFromText(string text)
        {
            // Without RegexOptions.Multiline, "^.*" matches from the start up to the first '\n',
            // because '.' does not match '\n'. For example, "Line1\nLine2" gives "Line1".
            Regex r = new Regex("^.*");
            string cleanedText = r.Match(text).Value;
            return cleanedText;
        }

		public static void CopyTo(this IItemNoteDoc source, IItemNoteDoc dest)
		{
			// If reading or setting Text throws, the destination gets empty text and the remaining
			// fields are still copied.
			try
			{
				dest.Text = source.Text;
			}
			catch
			{
				dest.Text = "";
			}
			dest.InternalNote = source.InternalNote;
			dest.QualityReviewNote = source.QualityReviewNote;
			dest.IsUsedAsLineBreak = source.IsUsedAsLineBreak;
			dest.CoverageID = source.CoverageID;
            dest.SublimitCoverage = source.SublimitCoverage;
            dest.AddedByWaste = source.AddedByWaste;
		}
    }
}
