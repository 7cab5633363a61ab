/*
 * Holds seven price components as double attributes plus an isValid flag, and moves them to and
 * from transfer item activity documents. A price can be filled by the constructor that takes a
 * source, accumulated with AddValues, summed by GetTotalValue, and written back out with
 * AssignToActivityDoc. The source constructor and AddValues set the validity flag to true. The
 * public component setters do not touch it, and GetTotalValue reports zero until the flag is true.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi
{
    public partial class PriceDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PRICE");

        /// <summary>
        /// Tag names of the seven components; the HomeownerAdjustment property is stored under
        /// ownerAdjustment.
        /// </summary>
        private static readonly XMLTag ATTR_HO_ADJUSTMENT = XMLTagStrings.GetTag("ownerAdjustment");
        private static readonly XMLTag ATTR_LAB_BASE = XMLTagStrings.GetTag("labBase");
        private static readonly XMLTag ATTR_LAB_BURDEN = XMLTagStrings.GetTag("labBurden");
        private static readonly XMLTag ATTR_LAB_MARKUP = XMLTagStrings.GetTag("labMarkup");
        private static readonly XMLTag ATTR_MARKET_CONDITIONS = XMLTagStrings.GetTag("marketConditions");
        private static readonly XMLTag ATTR_MAT_NCS = XMLTagStrings.GetTag("matNCS");
        private static readonly XMLTag ATTR_MAT_CS = XMLTagStrings.GetTag("matCS");
        private static readonly XMLTag ATTR_IS_VALID = XMLTagStrings.GetTag("isValid");

        public PriceDoc([NotNullAttribute]XactDoc parent) : base(parent, TAG_ID)
        {
        }

        public PriceDoc() : base(TAG_ID)
        {
        }

        public PriceDoc([NotNullAttribute]XactDoc parent, TransferItemActivityDoc source) : base(parent, TAG_ID)
        {
            // With a null source nothing is written, IsValid included, so the document starts out
            // like one from the parent-only constructor.
            if (source != null)
            {
                this.HomeownerAdjustment = source.HomeownerAdjustment;
                this.LabBase = source.LabBase;
                this.LabBurden = source.LabBurden;
                this.LabMarkup = source.LabMarkup;
                this.MarketConditions = source.MarketConditions;
                this.MatNCS = source.MatNCS;
                this.MatCS = source.MatCS;
                // Marks the copied values as usable so that GetTotalValue stops returning zero.
                this.IsValid = true;
            }
        }

        /// <summary>
        /// Adds each component of other to this document's current value. For example, LabBase 10
        /// plus other.LabBase 5 stores 15. A null other leaves both the values and the flag
        /// untouched. It accepts the interface type, while the constructor and AssignToActivityDoc
        /// take the concrete TransferItemActivityDoc.
        /// </summary>
        public void AddValues(ITransferItemActivityDoc other)
        {
            if (other != null)
            {
                this.HomeownerAdjustment += other.HomeownerAdjustment;
                this.LabBase += other.LabBase;
                this.LabBurden += other.LabBurden;
                this.LabMarkup += other.LabMarkup;
                this.MarketConditions += other.MarketConditions;
                this.MatNCS += other.MatNCS;
                this.MatCS += other.MatCS;
                IsValid = true;
            }
        }

        public double GetTotalValue()
        {
            // An invalid price totals 0 even if its component attributes hold numbers, for example
            // values written through the public setters without a source copy or AddValues.
            if (!this.IsValid)
            {
                return 0d;
            }
            // A plain sum of all seven components: LabBase 100, LabBurden 20, MatCS 30 and the
            // rest 0 gives 150.
            return this.HomeownerAdjustment + this.LabBase + this.LabBurden +
                this.LabMarkup + this.MarketConditions + this.MatCS + this.MatNCS;
        }

        /// <summary>
        /// Copies the seven components out to other without consulting IsValid, so an invalid price
        /// still writes its stored values; a null other is ignored.
        /// </summary>
        public void AssignToActivityDoc(TransferItemActivityDoc other)
        {
            if (other != null)
            {
                other.HomeownerAdjustment = this.HomeownerAdjustment;
                other.LabBase = this.LabBase;
                other.LabBurden = this.LabBurden;
                other.LabMarkup = this.LabMarkup;
                other.MarketConditions = this.MarketConditions;
                other.MatNCS = this.MatNCS;
                other.MatCS = this.MatCS;
                
            }
        }

        public bool IsValid
        {
            get
            {
                Boolean val;
                // When ReadBool reports failure the flag counts as false, so a price never marked
                // valid reads as invalid.
                if (this.ReadBool(ATTR_IS_VALID, out val))
                {
                    return val;
                }

                return false;
            }
            // Protected, so code outside this class hierarchy cannot mark a price valid; it
            // becomes valid through the source constructor or AddValues.
            protected set
            {
                this.Write(ATTR_IS_VALID, value);
            }
        }

        public double HomeownerAdjustment
        {
            get
            {
                return this.ReadDouble(ATTR_HO_ADJUSTMENT);
            }
            set
            {
                this.Write(ATTR_HO_ADJUSTMENT, value);
            }
        }

        public double LabBase
        {
            get
            {
                return this.ReadDouble(ATTR_LAB_BASE);
            }
            set
            {
                this.Write(ATTR_LAB_BASE, value);
            }
        }

        public double LabBurden
        {
            get
            {
                return this.ReadDouble(ATTR_LAB_BURDEN);
            }
            set
            {
                this.Write(ATTR_LAB_BURDEN, value);
            }
        }

        public double LabMarkup
        {
            get
            {
                return this.ReadDouble(ATTR_LAB_MARKUP);
            }
            set
            {
                this.Write(ATTR_LAB_MARKUP, value);
            }
        }

        public double MarketConditions
        {
            get
            {
                return this.ReadDouble(ATTR_MARKET_CONDITIONS);
            }
            set
            {
                this.Write(ATTR_MARKET_CONDITIONS, value);
            }
        }

        public double MatNCS
        {
            get
            {
                return this.ReadDouble(ATTR_MAT_NCS);
            }
            set
            {
                this.Write(ATTR_MAT_NCS, value);
            }
        }

        public double MatCS
        {
            get
            {
                return this.ReadDouble(ATTR_MAT_CS);
            }
            set
            {
                this.Write(ATTR_MAT_CS, value);
            }
        }
    }
}
