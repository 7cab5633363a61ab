/*
 * Builds one ITEM line for export: a code, a unit, a quantity and several amounts, each stored as
 * an XML attribute. Every property reads or writes its attribute directly, with no caching and no
 * validation.
 */
#region Using Directives
using Core.Sys;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVItemDoc : XactDocContained
    {
        /// <summary>
        /// Each tag object is looked up once, when the type is first used, and shared by all
        /// instances.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_INCOMPATIBLE_UNITS = XMLTagStrings.GetTag("incompatibleUnits");
        private static readonly XMLTag ATTR_QTY = XMLTagStrings.GetTag("qty");
        private static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
        private static readonly XMLTag ATTR_PER_UNIT_AMT = XMLTagStrings.GetTag("perUnitAmt");
        private static readonly XMLTag ATTR_BILLED_AMT = XMLTagStrings.GetTag("billedAmt");
        private static readonly XMLTag ATTR_BUDGET_AMT = XMLTagStrings.GetTag("budgetAmt");
        private static readonly XMLTag ATTR_VENDOR_ID = XMLTagStrings.GetTag("vendorID");

        /// <summary>
        /// Takes no parent. JVItemsDoc.Add builds the item detached, sets its code, unit and
        /// quantity, and then adds it to the container.
        /// </summary>
        public JVItemDoc() : base(TAG_NAME)
        {
        }

        public string Code
        {
            get
            {
                return ReadString(ATTR_CODE);
            }
            set
            {
                Write(ATTR_CODE, value);
            }
        }

        public bool IncompatibleUnits
        {
            get
            {
                return ReadBool(ATTR_INCOMPATIBLE_UNITS);
            }
            set
            {
                Write(ATTR_INCOMPATIBLE_UNITS, value);
            }
        }

        /// <summary>
        /// Summed across repeated adds of the same code and unit. JobViewData later adds rounded
        /// labor hours to this value for equipment lines.
        /// </summary>
        public double Qty
        {
            get
            {
                return ReadDouble(ATTR_QTY);
            }
            set
            {
                Write(ATTR_QTY, value);
            }
        }

        /// <summary>
        /// JVItemsDoc.Add sets this to an empty string as soon as two adds for the same code
        /// disagree on the unit.
        /// </summary>
        public string Unit
        {
            get
            {
                return ReadString(ATTR_UNIT);
            }
            set
            {
                Write(ATTR_UNIT, value);
            }
        }

        public double PerUnitAmt
        {
            get
            {
                return ReadDouble(ATTR_PER_UNIT_AMT);
            }
            set
            {
                Write(ATTR_PER_UNIT_AMT, value);
            }
        }

        /// <summary>
        /// Accumulated: every JVItemsDoc.Add for this code adds its amount here, whatever the unit.
        /// </summary>
        public double BilledAmt
        {
            get
            {
                return ReadDouble(ATTR_BILLED_AMT);
            }
            set
            {
                Write(ATTR_BILLED_AMT, value);
            }
        }

        public double BudgetAmt
        {
            get
            {
                return ReadDouble(ATTR_BUDGET_AMT);
            }
            set
            {
                Write(ATTR_BUDGET_AMT, value);
            }
        }

        public string Vendor
        {
            get
            {
                return ReadString(ATTR_VENDOR_ID);
            }
            set
            {
                Write(ATTR_VENDOR_ID, value);
            }
        }
    }
}
