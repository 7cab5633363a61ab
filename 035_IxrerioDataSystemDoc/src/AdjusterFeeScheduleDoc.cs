/*
 * Holds one adjuster fee schedule as an XML-backed element. It stores a date, a set of flat
 * charges each read and written as a double, an integer base mileage, and a child container of
 * base adjustment fee rows that is created on first use. Every scalar property reads or writes its
 * own attribute tag through the base class helpers, so the only thing cached is the child
 * container reference. Each charge has a paired Has...Fee flag that is worked out from the stored
 * value on every read, while HasAdjustmentFees walks the child rows.
 */
using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class AdjusterFeeScheduleDoc : XactDoc
    {
        /// <summary>
        /// Element name used by the parameterless and parent constructors; the peer constructor
        /// passes only the peer to the base, so its tag comes from there.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AdjusterFeesSchedule");
        private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
        private static readonly XMLTag ATTR_INTERIOR_DAMAGE = XMLTagStrings.GetTag("interiorDamage");
        private static readonly XMLTag ATTR_TWO_STORY = XMLTagStrings.GetTag("twoStory");
        private static readonly XMLTag ATTR_ADDL_TWO_STORY = XMLTagStrings.GetTag("addlTwoStory");
        private static readonly XMLTag ATTR_STEEP_CHARGE = XMLTagStrings.GetTag("steepCharge");
        private static readonly XMLTag ATTR_ADDL_STEEP_CHARGE = XMLTagStrings.GetTag("addlSteepCharge");
        private static readonly XMLTag ATTR_WOOD_ROOF = XMLTagStrings.GetTag("woodRoof");
        private static readonly XMLTag ATTR_RES_OUTBUILDING = XMLTagStrings.GetTag("resOutbuilding");
        private static readonly XMLTag ATTR_FARM_OUTBUILDING = XMLTagStrings.GetTag("farmOutbuilding");
        private static readonly XMLTag ATTR_MULT_FARMS = XMLTagStrings.GetTag("multFarms");
        private static readonly XMLTag ATTR_MILEAGE = XMLTagStrings.GetTag("mileage");
        private static readonly XMLTag ATTR_BASE_MILEAGE = XMLTagStrings.GetTag("baseMileage");
        private static readonly XMLTag ATTR_SITE_MANAGED = XMLTagStrings.GetTag("siteManaged");
        private static readonly XMLTag ATTR_REMOTE_MANAGED = XMLTagStrings.GetTag("remoteManaged");
        private static readonly XMLTag ATTR_JALTEREL_UPLOAD = XMLTagStrings.GetTag("jalterelUpload");
        private static readonly XMLTag ATTR_DENIAL_LETTER = XMLTagStrings.GetTag("denialLetter");
        private static readonly XMLTag ATTR_PHONE_ADJUSTMENT_CHARGE = XMLTagStrings.GetTag("phoneCharge");
        private static readonly XMLTag ATTR_REINSPECTION_CHARGE = XMLTagStrings.GetTag("reinspectionCharge");

        /// <summary>
        /// Cached wrapper for the child fee rows; it stays null until BaseAdjustmentFees is first
        /// read and is reset by DestroySubElements.
        /// </summary>
        private BaseAdjustmentFeesDoc _baseAdjustmentFees;

        public AdjusterFeeScheduleDoc() : base(TAG_NAME)
        {
        }

        public AdjusterFeeScheduleDoc(AdjusterFeeScheduleDoc peer) : base(peer)
        {
        }

        public AdjusterFeeScheduleDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public BaseAdjustmentFeesDoc BaseAdjustmentFees
        {
            get
            {
                // The child is built on first access with this element as its parent, so any read
                // of the property creates it, including reads from HasAdjustmentFees and from the
                // setter.
                if (_baseAdjustmentFees == null)
                {
                    _baseAdjustmentFees = new BaseAdjustmentFeesDoc(this);
                }

                return _baseAdjustmentFees;
            }
            // The setter goes through the getter, so the child is created if needed and then
            // Assign is called on it with the given value; the field is never replaced by the
            // argument, and a null argument is passed on to Assign rather than clearing the field.
            set { BaseAdjustmentFees.Assign(value); }
        }

        protected override void DestroySubElements()
        {
            // Only the cached reference is cleared; the next BaseAdjustmentFees read builds a new
            // BaseAdjustmentFeesDoc with this element as parent.
            _baseAdjustmentFees = null;
        }

        /// <summary>
        /// True when at least one row has a BaseFee or MinimumFeeTotal that compares above zero;
        /// the walk stops at the first such row.
        /// </summary>
        public bool HasAdjustmentFees
        {
            get
            {
                BaseAdjustmentFeeDoc baseFeeDoc;

                // GetFirst returning false means there are no rows, so an empty container gives
                // false; reading BaseAdjustmentFees here also creates the child wrapper if it did
                // not exist.
                if (BaseAdjustmentFees.GetFirst(out baseFeeDoc))
                {
                    do
                    {
                        // This test is strictly positive, unlike the per-charge Has...Fee flags,
                        // which also accept zero: a row with BaseFee 0 and MinimumFeeTotal 0 does
                        // not count, whereas InteriorDamage 0 still makes HasInteriorDamageFee
                        // true.
                        if (SysMath.CompareDoubles(baseFeeDoc.BaseFee, 0) > 0 ||
                            SysMath.CompareDoubles(baseFeeDoc.MinimumFeeTotal, 0) > 0)
                        {
                            return true;
                        }
                    } while (BaseAdjustmentFees.GetNext(ref baseFeeDoc));
                }

                return false;
            }
        }

        /// <summary>
        /// The date goes through the base class date helpers on its own attribute; none of the
        /// charge properties depend on it.
        /// </summary>
        public XWDateTime Date
        {
            get { return ReadDate(ATTR_DATE); }
            set { Write(ATTR_DATE, value); }
        }

        public double InteriorDamage
        {
            get { return ReadDouble(ATTR_INTERIOR_DAMAGE); }
            set { Write(ATTR_INTERIOR_DAMAGE, value); }
        }

        /// <summary>
        /// Every Has...Fee property in this class follows this pattern: the flag is recomputed from
        /// the stored value on each read and is false only when SysMath.CompareDoubles ranks the
        /// value below zero, so -1 gives false while 0 or 25.5 give true.
        /// </summary>
        public bool HasInteriorDamageFee
        {
            get { return SysMath.CompareDoubles(InteriorDamage, 0) >= 0; }
        }

        public double TwoStory
        {
            get { return ReadDouble(ATTR_TWO_STORY); }
            set { Write(ATTR_TWO_STORY, value); }
        }

        public bool HasTwoStoryFee
        {
            get { return SysMath.CompareDoubles(TwoStory, 0) >= 0; }
        }

        public double AddlTwoStory
        {
            get { return ReadDouble(ATTR_ADDL_TWO_STORY); }
            set { Write(ATTR_ADDL_TWO_STORY, value); }
        }

        public bool HasAddlTwoStoryFee
        {
            get { return SysMath.CompareDoubles(AddlTwoStory, 0) >= 0; }
        }

        public double SteepCharge
        {
            get { return ReadDouble(ATTR_STEEP_CHARGE); }
            set { Write(ATTR_STEEP_CHARGE, value); }
        }

        public bool HasSteepChargeFee
        {
            get { return SysMath.CompareDoubles(SteepCharge, 0) >= 0; }
        }

        public double AddlSteepCharge
        {
            get { return ReadDouble(ATTR_ADDL_STEEP_CHARGE); }
            set { Write(ATTR_ADDL_STEEP_CHARGE, value); }
        }

        public bool HasAddlSteepChargeFee
        {
            get { return SysMath.CompareDoubles(AddlSteepCharge, 0) >= 0; }
        }

        public double WoodRoof
        {
            get { return ReadDouble(ATTR_WOOD_ROOF); }
            set { Write(ATTR_WOOD_ROOF, value); }
        }

        public bool HasWoodRoofFee
        {
            get { return SysMath.CompareDoubles(WoodRoof, 0) >= 0; }
        }

        public double ResidentialOutbuilding
        {
            get { return ReadDouble(ATTR_RES_OUTBUILDING); }
            set { Write(ATTR_RES_OUTBUILDING, value); }
        }

        public bool HasResidentialOutbuildingFee
        {
            get { return SysMath.CompareDoubles(ResidentialOutbuilding, 0) >= 0; }
        }

        public double FarmOutbuilding
        {
            get { return ReadDouble(ATTR_FARM_OUTBUILDING); }
            set { Write(ATTR_FARM_OUTBUILDING, value); }
        }

        public bool HasFarmOutbuildingFee
        {
            get { return SysMath.CompareDoubles(FarmOutbuilding, 0) >= 0; }
        }

        public double MultFarms
        {
            get { return ReadDouble(ATTR_MULT_FARMS); }
            set { Write(ATTR_MULT_FARMS, value); }
        }

        public bool HasMultFarmsFee
        {
            get { return SysMath.CompareDoubles(MultFarms, 0) >= 0; }
        }

        public double Mileage
        {
            get { return ReadDouble(ATTR_MILEAGE); }
            set { Write(ATTR_MILEAGE, value); }
        }

        public bool HasMileageFee
        {
            get { return SysMath.CompareDoubles(Mileage, 0) >= 0; }
        }

        /// <summary>
        /// Unlike the charges, this value is read as an int and has no setter and no paired flag.
        /// </summary>
        public int BaseMileage
        {
            get { return ReadInt(ATTR_BASE_MILEAGE); }
        }

        public double SiteManaged
        {
            get { return ReadDouble(ATTR_SITE_MANAGED); }
            set { Write(ATTR_SITE_MANAGED, value); }
        }

        public bool HasSiteManagedFee
        {
            get { return SysMath.CompareDoubles(SiteManaged, 0) >= 0; }
        }

        public double RemoteManaged
        {
            get { return ReadDouble(ATTR_REMOTE_MANAGED); }
            set { Write(ATTR_REMOTE_MANAGED, value); }
        }

        public bool HasRemoteManagedFee
        {
            get { return SysMath.CompareDoubles(RemoteManaged, 0) >= 0; }
        }

        public double JalterelUpload
        {
            get { return ReadDouble(ATTR_JALTEREL_UPLOAD); }
            set { Write(ATTR_JALTEREL_UPLOAD, value); }
        }

        public bool HasJalterelUploadFee
        {
            get { return SysMath.CompareDoubles(JalterelUpload, 0) >= 0; }
        }

        public double DenialLetter
        {
            get { return ReadDouble(ATTR_DENIAL_LETTER); }
            set { Write(ATTR_DENIAL_LETTER, value); }
        }

        public bool HasDenialLetterFee
        {
            get { return SysMath.CompareDoubles(DenialLetter, 0) >= 0; }
        }

        public double PhoneCharge
        {
            get { return ReadDouble(ATTR_PHONE_ADJUSTMENT_CHARGE); }
            set { Write(ATTR_PHONE_ADJUSTMENT_CHARGE, value); }
        }

        public bool HasPhoneChargeFee
        {
            get { return SysMath.CompareDoubles(PhoneCharge, 0) >= 0; }
        }

        public double ReinspectionCharge
        {
            get { return ReadDouble(ATTR_REINSPECTION_CHARGE); }
            set { Write(ATTR_REINSPECTION_CHARGE, value); }
        }

        public bool HasReinspectionChargeFee
        {
            get { return SysMath.CompareDoubles(ReinspectionCharge, 0) >= 0; }
        }
    }
}
