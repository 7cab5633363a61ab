/*
 * Builds a SALES_TAX line: rate, base and amount plus a desc attribute. JVSalesTaxesDoc.Load
 * builds each one detached and then adds it to the SALES_TAXES container.
 */
#region Using Directives
using Core.Sys;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVSalesTaxDoc : JVRateBaseAmountDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SALES_TAX");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        public JVSalesTaxDoc() : base(TAG_NAME)
        {
        }

        public string Desc
        {
            get
            {
                return ReadString(ATTR_DESC);
            }
            set
            {
                Write(ATTR_DESC, value);
            }
        }
    }
}
