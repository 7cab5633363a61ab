/*
 * Builds a readable summary of restored materials: a header when the list has items, then one
 * numbered line per item with its type, extracted amount and restored percent as label and value
 * pairs.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.ProjDoc.Translation
{
    public static class RestoredMaterialsDocExtensions
    {

        public static string ToString( this IRestoredMaterialsDoc self)
        {
            // An empty list yields an empty string, with no header.
            var results = self.Items.Count == 0 ? string.Empty : RS.RESTORED_MATERIAL;
            var restoredCount = 0;

            foreach (var doc in self.Items)
            {                
                ++restoredCount;
                results += string.Format($"\n{restoredCount.ToString()} {"-"} ");
                // Reset for each item so its first pair has no leading comma; the second item thus
                // reads "2 - " followed by three label: value pairs joined by commas.
                var needComma = false;

                AppendString(Ixrerio.Data.Res.RS.GLOBAL_TYPE, doc.GetTypeDescription(),  ref needComma, ref results);
                AppendString(Ixrerio.Data.Res.RS.AMT_EXTRACTED, doc.Qty.ToString(), ref needComma, ref results);
                AppendString(Ixrerio.Data.Res.RS.PERCENT_RESTORED, doc.Percent.ToString(), ref needComma, ref results);
            }

            return results;
        }

        private static void AppendString(string rcLabel, string value, ref bool needComma, ref string appendToStr)
        {
            if (needComma)
            {
                appendToStr += string.Format(", {0}: {1}", rcLabel, value);
            }
            else
            {
                appendToStr += string.Format("{0}: {1}", rcLabel, value);
                needComma = true;
            }
        }
    }
}
