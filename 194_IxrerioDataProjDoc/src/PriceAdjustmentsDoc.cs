/*
 * Stores each price adjustment as an element whose attributes hold its type (as an integer), its
 * code and its user percent. The adjustments sit in a container keyed by a string built from type
 * and code. GetKey hands the container that string, so Get and Remove find an adjustment by type
 * and code rather than by position. GetIndexKey is where the key is built, and the in-memory
 * adjustment data builds its keys through it too, so both sides agree on which adjustments share a
 * key. Equals compares two containers element by element in their stored order.
 */
using System;
using Core.Data;
using Core.Data.SollaTro;
using Core.Sys;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
	/// Doc representing a price adjustment (regarding the percent).
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class PriceAdjustmentDoc : XactDocContained
    {
        /// <summary>
        /// Tags
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PR_ADJ");
        private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_USER_PERCENT = XMLTagStrings.GetTag("userPercent");

        public PriceAdjustmentDoc() : base(TAG_NAME) { }
        public PriceAdjustmentDoc(PriceAdjustmentDoc peer) : base(peer) { }
        /// <summary>
        /// Returns the same string that Get and Remove build from a type and code, which is what
        /// lets the container's key lookup match this child.
        /// </summary>
        public override string GetKey()
		{
			return IndexKey;
		}

        /// <summary>
        /// Tags mapping
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Assignments.
        /// </summary>
        public void Assign(PriceAdjustmentDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// PriceAdjustmentType.
        /// </summary>
        public PriceAdjustmentType Type
        {
			[SchemaMethod(TypeOfData = TypeOfData.type_integer, SchemaType = SchemaType.Attribute,
				Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // The stored integer is cast straight to the enum with no range check, so a value
                // outside the defined members comes back as an unnamed enum value and falls
                // through the switch in GetIndexKey.
                return (PriceAdjustmentType)ReadInt(ATTR_TYPE);
            }
            set
            {
                Write(ATTR_TYPE, (int)value);
            }
        }

        /// <summary>
        /// Code.
        /// </summary>
        public string Code
        {
			[SchemaMethod(TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute,
				Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_CODE);
            }
            set
            {
                Write(ATTR_CODE, value);
            }
        }

        /// <summary>
        /// User percent.
        /// </summary>
        public double UserPercent
        {
			[SchemaMethod(TypeOfData = TypeOfData.type_double, SchemaType = SchemaType.Attribute,
				Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadDouble(ATTR_USER_PERCENT);
            }
            set
            {
                Write(ATTR_USER_PERCENT, value);
            }
        }

        /// <summary>
        /// Indexing
        /// </summary>
        public static string GetIndexKey(PriceAdjustmentType type, string code)
        {
            // A type not listed in the switch keeps this empty prefix, so its key is just a colon
            // and the code, for example ":A".
            string key = "";

            switch (type)
            {
                case PriceAdjustmentType.LaborComponent:
                    key = "1";
                    break;
                case PriceAdjustmentType.MaterialCategory:
                    key = "2";
                    break;
                case PriceAdjustmentType.MiscItems:
                    key = "3";
                    // Misc items share a single key, so the code is ignored
                    code = "";
                    break;
                case PriceAdjustmentType.SubcontractorCategory:
                    key = "4";
                    break;
            }

            // The key is prefix, colon, code: LaborComponent with code "A" gives "1:A" and
            // MaterialCategory with "A" gives "2:A", so equal codes of different types get
            // different keys, while MiscItems with any code gives "3:". A null code joins as an
            // empty string.
            key = key + ":" + code;

            return key;
        }
        internal string IndexKey
        {
            [SchemaMethod(ExcludeFromSchema = true)]
            get
            {
                return GetIndexKey(Type, Code);
            }
        }
    }

    /// <summary>
    /// Container holding price adjustments
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class PriceAdjustmentsDoc : XactDocContainer<PriceAdjustmentDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PR_ADJS");

        public PriceAdjustmentsDoc() : base(TAG_NAME) { }
        public PriceAdjustmentsDoc(PriceAdjustmentsDoc peer) : base(peer) { }
        public PriceAdjustmentsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Tags mapping
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Assignments.
        /// </summary>
        public void Assign(PriceAdjustmentsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Removes an adjustment doc by its unique characteristics
        /// </summary>
        public void Remove(PriceAdjustmentType type, string code)
        {
            PriceAdjustmentDoc doc;
            // Does nothing when no adjustment has this key.
            if (Get(type, code, out doc))
            {
                base.Remove(doc);
            }
        }

        /// <summary>
        /// Retrieves an adjustment doc by its unique characteristics
        /// </summary>
        public bool Get(PriceAdjustmentType type, string code, out PriceAdjustmentDoc doc)
        {
            // Builds the key the same way GetKey does for stored children, so for MiscItems the
            // code passed in is ignored.
            string indexKey = PriceAdjustmentDoc.GetIndexKey(type, code);
            return base.Get(indexKey, out doc);
        }

        public bool Equals(PriceAdjustmentsDoc peer)
        {
            // Unequal counts fail early, and equal counts mean the paired walk below runs out on
            // both sides at the same step.
            if (Count != peer.Count)
            {
                return false;
            }

            PriceAdjustmentDoc thisDoc;
            PriceAdjustmentDoc peerDoc;
            // Two empty containers skip the loop and compare equal.
            if (GetFirst(out thisDoc) && peer.GetFirst(out peerDoc))
            {
                do
                {
                    // Children are matched by position, not by key, so the same adjustments stored
                    // in a different order compare unequal. Percents are compared through
                    // SysMath.CompareDoubles rather than with !=.
                    if (thisDoc.Code != peerDoc.Code ||
                        thisDoc.Type != peerDoc.Type ||
                        SysMath.CompareDoubles(thisDoc.UserPercent, peerDoc.UserPercent) != 0)
                    {
                        return false;
                    }
                } while (GetNext(ref thisDoc) && peer.GetNext(ref peerDoc));
            }
            return true;
        }
    }
}
