/*
 * Base element type for rate, base and amount attributes, shared by the add-on and sales-tax
 * lines.
 */
#region Using Directives
using Core.Sys;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVRateBaseAmountDoc : XactDocContained
    {
        private static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");
        private static readonly XMLTag ATTR_BASE = XMLTagStrings.GetTag("base");
        private static readonly XMLTag ATTR_AMOUNT = XMLTagStrings.GetTag("amount");

        /// <summary>
        /// Detached form, used for sales taxes, which are built first and then added to their
        /// container.
        /// </summary>
        public JVRateBaseAmountDoc(XMLTag tagName) : base(tagName)
        {
        }

        /// <summary>
        /// Attached form, used for add-ons, which are created as named children of the export
        /// document.
        /// </summary>
        public JVRateBaseAmountDoc([NotNull] XactDoc parent, XMLTag tagName) : base(parent, tagName)
        {
        }

        public double Rate
        {
            get
            {
                return ReadDouble(ATTR_RATE);
            }
            set
            {
                Write(ATTR_RATE, value);
            }
        }

        public double Base
        {
            get
            {
                return ReadDouble(ATTR_BASE);
            }
            set
            {
                Write(ATTR_BASE, value);
            }
        }

        /// <summary>
        /// Stores whatever the caller computed. The callers shown round the amount to two decimals
        /// before writing it, but write Base unrounded.
        /// </summary>
        public double Amount
        {
            get
            {
                return ReadDouble(ATTR_AMOUNT);
            }
            set
            {
                Write(ATTR_AMOUNT, value);
            }
        }
    }
}
