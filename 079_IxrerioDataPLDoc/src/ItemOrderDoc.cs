/*
 * Represents one ordering entry as an XML element with three attributes: a category, a selection
 * key and a numeric sort value. The properties read and write those attributes directly on the
 * element, so the class keeps no backing fields. The setters are private, so values can only be
 * set through the constructor. The entry is keyed by Sel, and Excel export maps column names onto
 * the same three attributes.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Data.PLDoc
{
    public class ItemOrderDoc : XactDocContained, IExcelExportable
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_ORDER_DOC");
        private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
        private static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
        private static readonly XMLTag ATTR_SORT_VALUE = XMLTagStrings.GetTag("sortValue");
        public ItemOrderDoc(string cat, string sel, double sortValue) : base(TAG_NAME)
        {
            Cat = cat;
            Sel = sel;
            SortValue = sortValue;
        }

        public ItemOrderDoc() : base(TAG_NAME)
        {

        }

        public string Cat
        {
            get => ReadString(ATTR_CAT);
            private set => Write(ATTR_CAT, value);
        }

        public string Sel
        {
            get => ReadString(ATTR_SEL);
            private set => Write(ATTR_SEL, value);
        }

        public double SortValue
        {
            get => ReadDouble(ATTR_SORT_VALUE);
            private set => Write(ATTR_SORT_VALUE, value);
        }

        /// <summary>
        /// The key is Sel alone; ItemsOrderDoc likewise treats entries with equal Sel as the same
        /// item.
        /// </summary>
        public override string GetKey() => Sel;

        /// <summary>
        /// Names are matched case-sensitively, and any other name yields null rather than an error;
        /// SortValue comes back boxed as a double.
        /// </summary>
        public object GetColumnValue(string columnName)
        {
            switch (columnName)
            {
                case "Cat":
                    return Cat;
                case "Sel":
                    return Sel;
                case "SortValue":
                    return SortValue;
                default:
                    return null;
            }
        }
    }
}
