/*
 * Builds a text table of the line items for the selected sketch objects: a header row, one row per
 * item and a closing total row, with columns separated by '|' and rows ending in "\n". The same
 * text is set on every label of the level flagged as an items annotation and also returned through
 * the out parameter. When the workspace returns null, the out value stays empty and no label
 * changes.
 */
using System.Collections.Generic;
using System.Text;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.Busi
{
    public static class ValbenixItemsAnnotation
    {
        /// <summary>
        /// Column separator; anything reading the label text splits columns on this character.
        /// </summary>
        public const char SKT_ANNOTATION_COL_DELIM = '|';
        public static void DoAnnotation(Level pLevel, bool isDelete, out string valbenixItemsAnnotation)
        {
            valbenixItemsAnnotation = "";
            IEnumerable<IValbenixItemsLineItem> items = pLevel.Host.Workspace.GetValbenixItemsForSelectedSketchObjects();
            if (items == null)
                return;

            // Header cells come from the RS resource strings, so their wording follows the
            // resources.
            StringBuilder sb = new StringBuilder(RS.ITEM);
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append(RS.ACT);
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append(RS.DESCRIPTION);
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append(RS.QUANTITY_INITIAL_CAPS);
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append(RS.TOTAL);
            sb.Append("\n");
            double total = 0;
            foreach (var item in items)
            {
                // The code column joins Cat and Sel with no separator; "A" and "B" give "AB".
                sb.Append(item.Cat + item.Sel);
                sb.Append(SKT_ANNOTATION_COL_DELIM);
                sb.Append(item.Act);
                sb.Append(SKT_ANNOTATION_COL_DELIM);
                sb.Append(item.ShortDescription);
                sb.Append(SKT_ANNOTATION_COL_DELIM);
                sb.Append(item.QtyDisplay);
                sb.Append(SKT_ANNOTATION_COL_DELIM);
                // Currency format uses the current culture. The running total adds the unformatted
                // values.
                sb.Append($"{item.Total:C}");
                sb.Append("\n");
                total += item.Total;
            }
            // Three empty cells put the grand total under the Total column.
            sb.Append(RS.TOTAL);
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append("");
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append("");
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append("");
            sb.Append(SKT_ANNOTATION_COL_DELIM);
            sb.Append($"{total:C}");
            sb.Append("\n");

            // Every flagged label gets the same text; labels that are not flagged are skipped.
            foreach (Lbl lbl in pLevel.ChildrenOfType<Lbl>())
            {
                if (!lbl.IsValbenixItemsAnnotation)
                    continue;
                lbl.Text = sb.ToString();
            }

            valbenixItemsAnnotation = sb.ToString();
        }
    }
}
