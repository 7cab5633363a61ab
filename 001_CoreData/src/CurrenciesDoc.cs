/*
 * Holds CurrencyDoc children under a CURRENCIES element and looks one up by its numeric id.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class CurrenciesDoc : XactDocContainer<CurrencyDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURRENCIES");

        public CurrenciesDoc(XactDoc parent) : base(parent, TAG_ID)
        {

        }

        /// <summary>
        /// Get this object's tag
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Scans the children in order and returns the first whose ID matches; with no match, doc
        /// is null and the result is false. An id of 0 matches a currency that CurrencyDoc treats
        /// as unknown.
        /// </summary>
        public bool Get(int id, out CurrencyDoc doc)
        {
            foreach (CurrencyDoc curr in this)
            {
                if (curr.ID == id)
                {
                    doc = curr;
                    return true;
                }
            }
            doc = null;
            return false;
        }
    }
}
