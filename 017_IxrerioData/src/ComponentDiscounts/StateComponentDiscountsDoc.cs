/*
 * Holds the discount entries for one state code, keyed by its state attribute.
 * ComponentDiscountsDoc matches State case-insensitively and treats "00" as the fallback entry.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.ComponentDiscounts
{
    public class StateComponentDiscountsDoc : XactDocContainer<ComponentDiscountDoc>
    {
        private static readonly XMLTag TAG_ID = (XMLTagStrings.GetTag("COMPONENT_DISCOUNT_STATE"));
        private static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");

        public StateComponentDiscountsDoc()
            : base(TAG_ID)
        {
        }

        public override string GetKey()
        {
            return State;
        }

        public string State => ReadString(ATTR_STATE);
    }
}
