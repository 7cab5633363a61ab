/*
 * Represents one named sublimit with a single amount and an aggregate amount, stored as attributes
 * of a SUBLIMIT element and held in a SublimitsDoc container. The properties read and write those
 * attributes directly, with no child collections or cached fields.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Sublimit for RepairMate
    /// </summary>
    public partial class SublimitDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SUBLIMIT");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_SINGLE_AMOUNT = XMLTagStrings.GetTag("singleAmount");
        private static readonly XMLTag ATTR_AGGREGATE_AMOUNT = XMLTagStrings.GetTag("aggregateAmount");

        public SublimitDoc() : base(TAG_ID)
        {
        }

        public SublimitDoc([NotNullAttribute]XCTransferAttachment peer) : base(peer)
        {
        }

        [NotNullAttribute]
        public string Name
        {
            get
            {
                return this.ReadString(ATTR_NAME);
            }
            set
            {
                this.Write(ATTR_NAME, value);
            }
        }

        /// <summary>
        /// Reads straight through ReadDouble with no validity flag of the kind PriceDoc keeps;
        /// SingleAmount and AggregateAmount are independent and are not checked against each other.
        /// </summary>
        public Double SingleAmount
        {
            get
            {
                return this.ReadDouble(ATTR_SINGLE_AMOUNT);
            }
            set
            {
                this.Write(ATTR_SINGLE_AMOUNT, value);
            }
        }

        public Double AggregateAmount
        {
            get
            {
                return this.ReadDouble(ATTR_AGGREGATE_AMOUNT);
            }
            set
            {
                this.Write(ATTR_AGGREGATE_AMOUNT, value);
            }
        }
    }
}
