/*
 * Root CURRENCY_INFO document that turns on CRC checking when it is constructed and holds a
 * CurrenciesDoc child, which is built on first use and dropped when the sub-element hierarchy is
 * destroyed.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class CurrencyInfoDoc : XactDoc
    {
        public CurrencyInfoDoc()
            : base(TAG_ID)
        {
            CheckCRC = true;
        }

        /// <summary>
        /// Created on first read with this document as parent; later reads return the same instance
        /// until DestroySubElements clears it.
        /// </summary>
        public CurrenciesDoc Currencies
        {
            get
            {
                if (_currencies == null)
                {
                    _currencies = new CurrenciesDoc(this);
                }
                return _currencies;
            }
        }

        /// <summary>
        /// called when we need to discard our object hairarchy
        /// </summary>
        protected override void DestroySubElements()
        {
            _currencies = null;
            // The default currency field goes back to -1 along with the cleared child list.
            _defaultCurrrency = -1;
        }

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURRENCY_INFO");
        private CurrenciesDoc _currencies;
        private int _defaultCurrrency = -1;
    }
}
