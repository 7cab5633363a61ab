/*
 * Holds the ITEMS container and merges lines by code. Add either creates a new item or folds the
 * new quantity and amount into the existing one, which it finds with a linear GetByCode search.
 */
#region Using Directives
using Core.Sys;
using Ixrerio.Busi.ProjAccum;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVItemsDoc : XactDocContainer<JVItemDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");

        public JVItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Example: Add("X","EA",3,100) followed by Add("X","EA",2,50) gives Qty 5 and BilledAmt
        /// 150. If the second unit were "LF", Unit becomes "", Qty and PerUnitAmt become 0, and
        /// BilledAmt is still 150.
        /// </summary>
        public void Add(string code, string unit, double qty, double amount)
        {
            JVItemDoc itemDoc;
            if (!GetByCode(code, out itemDoc))
            {
                itemDoc = new JVItemDoc();
                itemDoc.Code = code;
                itemDoc.Unit = unit;
                itemDoc.Qty = qty;
                Add(itemDoc);
            }
            else if (itemDoc.Unit != unit)
            {
                itemDoc.Unit = "";
                itemDoc.Qty = 0;
                itemDoc.PerUnitAmt = 0;
            }
            else
            {
                itemDoc.Qty += qty;
            }

            itemDoc.BilledAmt += amount;
        }

        /// <summary>
        /// Walks the items in container order and returns the first one whose code matches exactly,
        /// case included. With no match, doc is null and the result is false.
        /// </summary>
        public bool GetByCode(string code, out JVItemDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Code == code)
                    {
                        return true;
                    }
                } while (GetNext(ref doc));
            }

            doc = null;
            return false;
        }
    }
}
