/*
 * Holds the stored data for one secondary occupancy and derives its square footage figures from
 * it. The data lives as an XML element: each scalar property reads or writes one attribute through
 * a static XMLTag key. Each group of items is a child document wrapper that is built on first
 * access and cached in a field until DestroySubElements drops the cache. The calculation methods
 * combine stored areas with item percentages from the foundation group and story counts from the P
 * group. The result depends on whether the occupancy is commercial and whether it is Attached.
 * GetSecondaryOccupancyIsBuiltInToAttachedOccupancy looks for an ancestor element with this same
 * tag and reports whether that ancestor's interior partition wall rule applies.
 */
using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Info;
using Jalterel.Core.Calculations;

namespace Ixrerio.Data.XV.XVDocs
{
    /// <summary>
    /// The fields of this class hold no data of their own. They only cache child wrappers, while
    /// every value read or written by the properties goes through the base XactDoc element.
    /// </summary>
    public class XVSecondaryOccupancyDoc : XactDoc
    {
        /// <summary>
        /// The element tag for this document type. The default and parent constructors pass it to
        /// the base, and EleTag returns it. GetSecondaryOccupancyIsBuiltInToAttachedOccupancy
        /// compares an ancestor's DocTag against it.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_SECONDARY_OCCUPANCY");

        /// <summary>
        /// Each cache field below stays null until its property is first read, and is then reused
        /// for later reads. Any new cached child added here must also be set to null in
        /// DestroySubElements, or a stale wrapper would survive a rebuild of the sub-elements.
        /// </summary>
        private XVSecondaryOccupanciesDoc _additionalOccupanciesUses;
        private XVFoundationItemsInfoDoc _foundationItemsInfoDoc;
        private XVIwsItemsInfoDoc _iwsItemsInfoDoc;
        private XVSupportingWallsItemsInfoDoc _supportingWallsItemsInfoDoc;
        private XVEwfItemsInfoDoc _ewfItemsInfoDoc;
        private XVEsoItemsInfoDoc _esoItemsInfoDoc;
        private XVFmItemsInfoDoc _fmItemsInfoDoc;
        private XVWdItemsInfoDoc _wdItemsInfoDoc;
        private XVRoItemsInfoDoc _roItemsInfoDoc;
        private XVRfsItemsInfoDoc _rfsItemsInfoDoc;
        private XVRcItemsInfoDoc _rcItemsInfoDoc;
        private XVFsItemsInfoDoc _fsItemsInfoDoc;
        private XVCSFItemsInfoDoc _csfItemsInfoDoc;
        private XVSTFItemsInfoDoc _stfItemsInfoDoc;
        private XVFEItemsInfoDoc _feItemsInfoDoc;
        private XVHAItemsInfoDoc _haItemsInfoDoc;
        private XVACItemsInfoDoc _acItemsInfoDoc;
        private XVHCItemsInfoDoc _hcItemsInfoDoc;
        private XVFPItemsInfoDoc _fpItemsInfoDoc;
        private XVPItemsInfoDoc _pItemsInfoDoc;
        private XVBalconiesDoc _balconies;

        private XVGBLItemsInfoDoc _gblItemsInfoDoc;
        private XVUsItemsInfoDoc _usItemsInfoDoc;
        private XVKitItemsInfoDoc _kitItemsInfoDoc;
        private XVBthItemsInfoDoc _bthItemsInfoDoc;
        private XVBelrinexItemsInfoDoc _belrinexItemsInfoDoc;
        private XVCCItemsInfoDoc _ccItemsInfoDoc;
        private XVSqFtDetailsDoc _sqFtDetailsDoc;

        /// <summary>
        /// Creates a free-standing element with this type's tag and no parent.
        /// GetSecondaryOccupancyIsBuiltInToAttachedOccupancy uses such an instance as an empty
        /// target for GetParent to fill.
        /// </summary>
        public XVSecondaryOccupancyDoc() : base(TAG_NAME) {}

        /// <summary>
        /// Builds a new document from an existing one of the same type through the base peer
        /// constructor. Unlike the other two constructors, it passes no tag.
        /// </summary>
        public XVSecondaryOccupancyDoc([NotNull] XVSecondaryOccupancyDoc peer) : base(peer) {}

        /// <summary>
        /// Creates this occupancy as a child element of parent, tagged with TAG_NAME.
        /// </summary>
        public XVSecondaryOccupancyDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) {}

        /// <summary>
        /// Takes its content from peer through the base Assign. Typing the parameter to this class
        /// restricts the source to another secondary occupancy.
        /// </summary>
        public void Assign([NotNull] XVSecondaryOccupancyDoc peer) => base.Assign(peer);

        /// <summary>
        /// Returns true only when an element found through GetParent with the argument 2 carries
        /// this class's tag. In that case, parentIPWApplies receives that element's
        /// GetUnfinishedInteriorPartitionWallsApplies result. On every false return,
        /// parentIPWApplies is left false.
        /// </summary>
        public bool GetSecondaryOccupancyIsBuiltInToAttachedOccupancy(ref bool parentIPWApplies)
        {
            // This instance is only a holder for GetParent to fill. It is never attached to the
            // tree itself.
            var parentDoc = new XVSecondaryOccupancyDoc();
            // Reset first so that both early false returns leave the caller's flag cleared,
            // whatever value it held on entry.
            parentIPWApplies = false;

            // When GetParent reports failure, parentDoc holds nothing usable, so the method stops
            // before reading its tag.
            if (!GetParent(parentDoc, 2))
                return false;
            // An ancestor of a different element type is not an attached occupancy. The method
            // returns false, and the flag stays false.
            if (parentDoc.DocTag == EleTag)
            {
                // The rule is evaluated on the ancestor, so its Unfinished flag and ESO items
                // decide the result, not those of this occupancy.
                parentIPWApplies = parentDoc.GetUnfinishedInteriorPartitionWallsApplies();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Drops every cached child wrapper, covering all 28 cache fields declared above. After
        /// this, the next read of any child property constructs a fresh wrapper on this element
        /// instead of reusing an old one.
        /// </summary>
        protected override void DestroySubElements()
        {
            // The fields are cleared in declaration order so that this list can be checked against
            // the field block line by line.
            _additionalOccupanciesUses = null;
            _foundationItemsInfoDoc = null;
            _iwsItemsInfoDoc = null;
            _supportingWallsItemsInfoDoc = null;
            _ewfItemsInfoDoc = null;
            _esoItemsInfoDoc = null;
            _fmItemsInfoDoc = null;
            _wdItemsInfoDoc = null;
            _roItemsInfoDoc = null;
            _rfsItemsInfoDoc = null;
            _rcItemsInfoDoc = null;
            _fsItemsInfoDoc = null;
            _csfItemsInfoDoc = null;
            _stfItemsInfoDoc = null;
            _feItemsInfoDoc = null;
            _haItemsInfoDoc = null;
            _acItemsInfoDoc = null;
            _hcItemsInfoDoc = null;
            _fpItemsInfoDoc = null;
            _pItemsInfoDoc = null;
            _balconies = null;
            _gblItemsInfoDoc = null;
            _usItemsInfoDoc = null;
            _kitItemsInfoDoc = null;
            _bthItemsInfoDoc = null;
            _belrinexItemsInfoDoc = null;
            _ccItemsInfoDoc = null;
            _sqFtDetailsDoc = null;
    }

    /// <summary>
    /// Returns the tag of the first P item with a positive percent, converted to a double. When the
    /// P group has no items, or none has a percent above zero, it returns 1. For example, items
    /// tagged 1 at 0%, 2 at 60% and 3 at 40% give 2, because the 2 item is the first with a
    /// positive share. Later items are not consulted.
    /// </summary>
    public double GetAgNumberOfStories()
        {
            // The default of 1 story keeps the division in the callers meaningful when no P item
            // is selected.
            double agNumberOfStories = 1;

            // One info object is reused for the whole walk. GetFirst and GetNext load each item
            // into it in turn.
            var info = PItemsInfo.CreateItemInfoDoc();

            // A false result from GetFirst means there are no items, so the loop is skipped and
            // the default stays in place.
            if (PItemsInfo.GetFirst(info))
            {
                do
                {
                    // Items with a percent of zero or less are skipped. Only a positive share
                    // counts as selected.
                    if (info.Percent > 0)
                    {
                        agNumberOfStories = Convert.ToDouble(info.Tag);
                        break;
                    }
                } while (PItemsInfo.GetNext(info, info));
            }

            return agNumberOfStories;
        }

        /// <summary>
        /// A commercial occupancy returns its stored AboveGradeSF directly. A detached one returns
        /// the whole CalculatedSF, which matches GetBelowGradeSquareFootage giving 0 in that case.
        /// An attached one returns CalculatedSF minus the below-grade share. For example,
        /// CalculatedSF 2000 with a below-grade factor of 0.5 and 2 stories gives a below-grade
        /// area of 400 and an above-grade area of 1600.
        /// </summary>
        public double GetAboveGradeSquareFootage(bool isCommercial)
        {
            // The commercial branch is checked before Attached, so a commercial occupancy never
            // looks at the Attached flag here.
            if (isCommercial)
            {
                return AboveGradeSF;
            }
            // Without attachment, no basement share is subtracted.
            if (!Attached)
            {
                return CalculatedSF;
            }

            // CalculatedSF is an Int32. Subtracting the double returned by
            // GetBelowGradeSquareFootage produces a double result.
            var sf = CalculatedSF;
            var beSF = GetBelowGradeSquareFootage(false);

            return (sf - beSF);
        }

        /// <summary>
        /// A commercial occupancy returns its stored BasementSF. A non-attached one returns 0. An
        /// attached one splits CalculatedSF across the rounded above-grade story count plus the
        /// combined B, HB and BB factor, then takes the factor's portion. For example, CalculatedSF
        /// 3000, a factor of 1.0 and 2 stories give 3000 / 3 × 1.0 = 1000.
        /// </summary>
        public double GetBelowGradeSquareFootage(bool isCommercial)
        {
            // As in the above-grade method, the commercial check comes before Attached.
            if (isCommercial)
            {
                return BasementSF;
            }
            // A non-attached occupancy contributes no below-grade area, which lets
            // GetAboveGradeSquareFootage return CalculatedSF whole.
            if (!Attached)
            {
                return 0;
            }

            // Reading FoundationItemsInfo creates and caches the foundation wrapper if it does not
            // exist yet.
            var fDoc = FoundationItemsInfo;
            // The factor is the sum of the B, HB and BB section percents, each divided by 100. It
            // acts as a fraction of a story added alongside the above-grade stories.
            var factor = fDoc.GetSectionItemPercent("B")/100;
            factor += fDoc.GetSectionItemPercent("HB")/100;
            factor += fDoc.GetSectionItemPercent("BB")/100;

            // This return also keeps the division below from becoming 0 / 0. That would happen
            // when the factor is zero and the story count rounds to 0, which would produce NaN
            // instead of 0.
            if (factor == 0) return 0;

            // The above-grade story count comes from the P items and defaults to 1 when none is
            // selected.
            var ags = GetAgNumberOfStories();
            var sf = CalculatedSF;

            // The story count is rounded with SysMath.Round to zero decimals before being added. A
            // count such as 1.5 therefore contributes a whole number of stories to the divisor.
            var divisor = factor + SysMath.Round(ags, 0);
            return (sf / divisor) * factor;
        }

        /// <summary>
        /// Returns 0 for any non-attached occupancy, commercial or not, because Attached is checked
        /// first here, unlike in the two methods above. Otherwise it returns the per-story area
        /// times the CS factor. For example, a residential occupancy with CalculatedSF 2400, 2
        /// stories and a factor of 0.5 gives 2400 / 2 × 0.5 = 600.
        /// </summary>
        public double GetConcreteSlabSquareFootage(bool isCommercial)
        {
            if (!Attached)
            {
                return 0;
            }

            var fDoc = FoundationItemsInfo;
            // The CS section percent is divided by 100 to give the share applied to one story's
            // area.
            var csPercent = fDoc.GetSectionItemPercent("CS");
            var factor = csPercent/100;

            // With no CS share, there is no slab area, and the BGL lookup is skipped.
            if (factor == 0) return 0;

            double s;
            double divisor;
            // The checked conversion throws OverflowException when the BGL percent is outside the
            // int range, instead of wrapping around silently.
            var bgl = checked((int)fDoc.GetSectionItemPercent("BGL"));
            // In the commercial branch, the story count comes from the Stories attribute. The area
            // comes from AboveGradeSF when BGL exceeds 1, and from SF otherwise.
            if (isCommercial)
            {
                s = Stories;
                // A BGL value of 0 or 1 selects SF. Any value of 2 or more selects AboveGradeSF.
                divisor = (bgl > 1) ? AboveGradeSF : SF;
            }
            else
            {
                // In the residential branch, the story count comes from the P items, and the area
                // is the stored CalculatedSF.
                s = GetAgNumberOfStories();
                divisor = CalculatedSF;
            }

            // The value held in divisor is the area being split. It is divided by the story count
            // rounded to zero decimals, and the per-story result is then scaled by the CS factor.
            return (divisor / SysMath.Round(s, 0)) * factor;
        }

        /// <summary>
        /// A finished occupancy always returns true. An unfinished one returns true only when its
        /// ESO group gives the IPW section a percent above zero.
        /// GetSecondaryOccupancyIsBuiltInToAttachedOccupancy calls this method on the ancestor
        /// occupancy.
        /// </summary>
        public bool GetUnfinishedInteriorPartitionWallsApplies()
        {
            // Only the unfinished case consults the ESO items, so the ESO wrapper is created only
            // in that case.
            if (Unfinished)
            {
                if (ESOItemsInfo.GetSectionItemPercent("IPW") > 0)
                {
                    return true;
                }
            }
            else
            {
                // When Unfinished is false, the IPW percent is never read.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tells the base class which tag identifies this element. It is also the value that DocTag
        /// on another instance is compared against.
        /// </summary>
        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Each attribute property below follows the same pattern. A static XMLTag key names the
        /// attribute, the getter reads it with the typed Read method, and the setter writes it back
        /// on this element. The getter returns whatever the typed Read call yields when the
        /// attribute is absent.
        /// </summary>
        private static readonly XMLTag ATTR_ABOVE_GRADE_SF = XMLTagStrings.GetTag("asf");
        public double AboveGradeSF
        {
            get { return ReadDouble(ATTR_ABOVE_GRADE_SF); }
            set { Write(ATTR_ABOVE_GRADE_SF, value); }
        }

        private static readonly XMLTag ATTR_AC_EDITED = XMLTagStrings.GetTag("AC_edited");
        public bool ACEdited
        {
            get { return ReadBool(ATTR_AC_EDITED); }
            set { Write(ATTR_AC_EDITED, value); }
        }

        /// <summary>
        /// Each ItemsInfo property follows the same lazy pattern. The first read constructs the
        /// wrapper with this document as parent and stores it. Later reads return the same instance
        /// until DestroySubElements clears it.
        /// </summary>
        public XVACItemsInfoDoc ACItemsInfo
        {
            get { return _acItemsInfoDoc ?? (_acItemsInfoDoc = new XVACItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_ACV_ACTUAL_AGE = XMLTagStrings.GetTag("acvActualAge");
        public Int32 ACVActualAge
        {
            get { return ReadInt(ATTR_ACV_ACTUAL_AGE); }
            set { Write(ATTR_ACV_ACTUAL_AGE, value); }
        }

        private static readonly XMLTag ATTR_ACV_BASED_ON_AGE = XMLTagStrings.GetTag("acvBasedOnAge");
        public bool ACVBasedOnAge
        {
            get { return ReadBool(ATTR_ACV_BASED_ON_AGE); }
            set { Write(ATTR_ACV_BASED_ON_AGE, value); }
        }

        private static readonly XMLTag ATTR_ACV_CONDITION = XMLTagStrings.GetTag("acvCondition");
        public double ACVCondition
        {
            get { return ReadDouble(ATTR_ACV_CONDITION); }
            set { Write(ATTR_ACV_CONDITION, value); }
        }

        private static readonly XMLTag ATTR_ACV_EFFECTIVE_AGE = XMLTagStrings.GetTag("acvEffectiveAge");
        public Int32 ACVEffectiveAge
        {
            get { return ReadInt(ATTR_ACV_EFFECTIVE_AGE); }
            set { Write(ATTR_ACV_EFFECTIVE_AGE, value); }
        }

        private static readonly XMLTag ATTR_ACV_EFFECTIVE_AGE_EDITED = XMLTagStrings.GetTag("acvEffectiveAgeEdited");
        public bool ACVEffectiveAgeEdited
        {
            get { return ReadBool(ATTR_ACV_EFFECTIVE_AGE_EDITED); }
            set { Write(ATTR_ACV_EFFECTIVE_AGE_EDITED, value); }
        }

        private static readonly XMLTag ATTR_ACV_PERCENTAGE = XMLTagStrings.GetTag("acvPercentage");
        public Int32 ACVPercentage
        {
            get { return ReadInt(ATTR_ACV_PERCENTAGE); }
            set { Write(ATTR_ACV_PERCENTAGE, value); }
        }

        /// <summary>
        /// Created lazily like the item groups. The null-coalescing assignment guarantees a
        /// non-null result, as the NotNull attribute states.
        /// </summary>
        [NotNull]
        public XVSecondaryOccupanciesDoc AdditionalOccupanciesUses => _additionalOccupanciesUses ?? (_additionalOccupanciesUses = new XVSecondaryOccupanciesDoc(this));

        private static readonly XMLTag ATTR_ATTACHED = XMLTagStrings.GetTag("attached");
        /// <summary>
        /// Selects the branch taken by all three square footage methods for non-commercial use. The
        /// slab method also depends on it when commercial.
        /// </summary>
        public bool Attached
        {
            get { return ReadBool(ATTR_ATTACHED); }
            set { Write(ATTR_ATTACHED, value); }
        }

        private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT = XMLTagStrings.GetTag("ash");
        public int AverageStoryHeight
        {
            get { return ReadInt(ATTR_AVERAGE_STORY_HEIGHT); }
            set { Write(ATTR_AVERAGE_STORY_HEIGHT, value); }
        }

        private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT_EDITED = XMLTagStrings.GetTag("ashEdited");
        public bool AverageStoryHeightEdited
        {
            get { return ReadBool(ATTR_AVERAGE_STORY_HEIGHT_EDITED); }
            set { Write(ATTR_AVERAGE_STORY_HEIGHT_EDITED, value); }
        }

        /// <summary>
        /// Created on first read with this document as parent, then cached until
        /// DestroySubElements.
        /// </summary>
        public XVBalconiesDoc Balconies => _balconies ?? (_balconies = new XVBalconiesDoc(this));

        private static readonly XMLTag ATTR_BASEMENT_QUALITY_DESC = XMLTagStrings.GetTag("basementQualityDesc");
        public string BasementQualityDesc
        {
            get { return ReadString(ATTR_BASEMENT_QUALITY_DESC); }
            set { Write(ATTR_BASEMENT_QUALITY_DESC, value); }
        }

        private static readonly XMLTag ATTR_BASEMENT_QUALITY_EDITED = XMLTagStrings.GetTag("basementQualityEdited");
        public bool BasementQualityEdited
        {
            get { return ReadBool(ATTR_BASEMENT_QUALITY_EDITED); }
            set { Write(ATTR_BASEMENT_QUALITY_EDITED, value); }
        }

        private static readonly XMLTag ATTR_BASEMENT_QUALITY_TAG = XMLTagStrings.GetTag("basementQualityTag");
        public string BasementQualityTag
        {
            get { return ReadString(ATTR_BASEMENT_QUALITY_TAG); }
            set { Write(ATTR_BASEMENT_QUALITY_TAG, value); }
        }

        /// <summary>
        /// Returned as-is as the below-grade area when GetBelowGradeSquareFootage is called for a
        /// commercial occupancy.
        /// </summary>
        private static readonly XMLTag ATTR_BASEMENT_SF = XMLTagStrings.GetTag("bsf");
        public double BasementSF
        {
            get { return ReadDouble(ATTR_BASEMENT_SF); }
            set { Write(ATTR_BASEMENT_SF, value); }
        }

        private static readonly XMLTag ATTR_BELOW_GRADE_USE = XMLTagStrings.GetTag("bgu");
        public int BelowGradeUse
        {
            get { return ReadInt(ATTR_BELOW_GRADE_USE); }
            set { Write(ATTR_BELOW_GRADE_USE, value); }
        }

        private static readonly XMLTag ATTR_BUSHEL_CAPACITY = XMLTagStrings.GetTag("bushelCapacity");
        public int BushelCapacity
        {
            get { return ReadInt(ATTR_BUSHEL_CAPACITY); }
            set { Write(ATTR_BUSHEL_CAPACITY, value); }
        }

        /// <summary>
        /// Stored as an integer. It is the starting area for both the residential above-grade and
        /// below-grade splits and for the residential slab calculation.
        /// </summary>
        private static readonly XMLTag ATTR_CALCULATED_SF = XMLTagStrings.GetTag("calcSF");
        public Int32 CalculatedSF
        {
            get { return ReadInt(ATTR_CALCULATED_SF); }
            set { Write(ATTR_CALCULATED_SF, value); }
        }

        private static readonly XMLTag ATTR_COMMON_FIXTURES_NEEDS_RESET = XMLTagStrings.GetTag("commonFixturesNeedReset");
        public bool CommonFixturesDataNeedsReset
        {
            get { return ReadBool(ATTR_COMMON_FIXTURES_NEEDS_RESET); }
            set { Write(ATTR_COMMON_FIXTURES_NEEDS_RESET, value); }
        }

        private static readonly XMLTag ATTR_CONTAINER_SF = XMLTagStrings.GetTag("containerSF");
        public int ContainerSF
        {
            get { return ReadInt(ATTR_CONTAINER_SF); }
            set { Write(ATTR_CONTAINER_SF, value); }
        }

        private static readonly XMLTag ATTR_CONTAINER_SF_EDITED = XMLTagStrings.GetTag("containerSFEdited");
        public bool ContainerSFEdited
        {
            get { return ReadBool(ATTR_CONTAINER_SF_EDITED); }
            set { Write(ATTR_CONTAINER_SF_EDITED, value); }
        }

        private static readonly XMLTag ATTR_CSF_EDITED = XMLTagStrings.GetTag("CSF_edited");
        public bool CSFEdited
        {
            get { return ReadBool(ATTR_CSF_EDITED); }
            set { Write(ATTR_CSF_EDITED, value); }
        }

        public XVCSFItemsInfoDoc CSFItemsInfo
        {
            get { return _csfItemsInfoDoc ?? (_csfItemsInfoDoc = new XVCSFItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_DBCH_DISABLED_CONTROL = XMLTagStrings.GetTag("DBCHDisabledControl");
        public int DBCHDisabledControl
        {
            get { return ReadInt(ATTR_DBCH_DISABLED_CONTROL); }
            set { Write(ATTR_DBCH_DISABLED_CONTROL, value); }
        }

        private static readonly XMLTag ATTR_DIAMETER = XMLTagStrings.GetTag("diameter");
        public int Diameter
        {
            get { return ReadInt(ATTR_DIAMETER); }
            set { Write(ATTR_DIAMETER, value); }
        }

        private static readonly XMLTag ATTR_DIMENSIONED_BY = XMLTagStrings.GetTag("dimensionedBy");
        public string DimensionedBy
        {
            get { return ReadString(ATTR_DIMENSIONED_BY); }
            set { Write(ATTR_DIMENSIONED_BY, value); }
        }

        /// <summary>
        /// This flag is stored under the heightEdited attribute. It is a separate attribute from
        /// the one behind Height.
        /// </summary>
        private static readonly XMLTag ATTR_HEIGHT_EDITED = XMLTagStrings.GetTag("heightEdited");
        public bool EVHEdited
        {
            get { return ReadBool(ATTR_HEIGHT_EDITED); }
            set { Write(ATTR_HEIGHT_EDITED, value); }
        }

        private static readonly XMLTag ATTR_FE_EDITED = XMLTagStrings.GetTag("FE_edited");
        public bool FEEdited
        {
            get { return ReadBool(ATTR_FE_EDITED); }
            set { Write(ATTR_FE_EDITED, value); }
        }

        public XVFEItemsInfoDoc FEItemsInfo
        {
            get { return _feItemsInfoDoc ?? (_feItemsInfoDoc = new XVFEItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_FOUNDATION_EDITED = XMLTagStrings.GetTag("foundationEdited");
        public bool FoundationEdited
        {
            get { return ReadBool(ATTR_FOUNDATION_EDITED); }
            set { Write(ATTR_FOUNDATION_EDITED, value); }
        }


        /// <summary>
        /// Supplies the B, HB, BB, CS and BGL section percents read by the below-grade and slab
        /// calculations.
        /// </summary>
        public XVFoundationItemsInfoDoc FoundationItemsInfo
        {
            get { return _foundationItemsInfoDoc ?? (_foundationItemsInfoDoc = new XVFoundationItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_FOUNDATION_SHAPE = XMLTagStrings.GetTag("foundationShape");
        public string FoundationShapeTag
        {
            get { return ReadString(ATTR_FOUNDATION_SHAPE); }
            set { Write(ATTR_FOUNDATION_SHAPE, value); }
        }

        private static readonly XMLTag ATTR_FOUNDATION_SHAPE_DESC = XMLTagStrings.GetTag("foundationShapeDesc");
        public string FoundationShapeDesc
        {
            get { return ReadString(ATTR_FOUNDATION_SHAPE_DESC); }
            set { Write(ATTR_FOUNDATION_SHAPE_DESC, value); }
        }

        private static readonly XMLTag ATTR_FP_EDITED = XMLTagStrings.GetTag("FP_edited");
        public bool FPEdited
        {
            get { return ReadBool(ATTR_FP_EDITED); }
            set { Write(ATTR_FP_EDITED, value); }
        }

        public XVFPItemsInfoDoc FPItemsInfo
        {
            get { return _fpItemsInfoDoc ?? (_fpItemsInfoDoc = new XVFPItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_HA_EDITED = XMLTagStrings.GetTag("HA_edited");
        public bool HAEdited
        {
            get { return ReadBool(ATTR_HA_EDITED); }
            set { Write(ATTR_HA_EDITED, value); }
        }

        public XVHAItemsInfoDoc HAItemsInfo
        {
            get { return _haItemsInfoDoc ?? (_haItemsInfoDoc = new XVHAItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_HC_EDITED = XMLTagStrings.GetTag("HC_edited");
        public bool HCEdited
        {
            get { return ReadBool(ATTR_HC_EDITED); }
            set { Write(ATTR_HC_EDITED, value); }
        }

        public XVHCItemsInfoDoc HCItemsInfo
        {
            get { return _hcItemsInfoDoc ?? (_hcItemsInfoDoc = new XVHCItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_HEIGHT = XMLTagStrings.GetTag("height");
        public int Height
        {
            get { return ReadInt(ATTR_HEIGHT); }
            set { Write(ATTR_HEIGHT, value); }
        }

        private static readonly XMLTag ATTR_IWS_EDITED = XMLTagStrings.GetTag("IWS_edited");
        public bool IWSEdited
        {
            get { return ReadBool(ATTR_IWS_EDITED); }
            set { Write(ATTR_IWS_EDITED, value); }
        }

        public XVIwsItemsInfoDoc IWSItemsInfo
        {
            get { return _iwsItemsInfoDoc ?? (_iwsItemsInfoDoc = new XVIwsItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_LOFT = XMLTagStrings.GetTag("loft");
        public int Loft
        {
            get { return ReadInt(ATTR_LOFT); }
            set { Write(ATTR_LOFT, value); }
        }

        private static readonly XMLTag ATTR_LOFT_FINISHED = XMLTagStrings.GetTag("loftFinished");
        public bool LoftFinished
        {
            get { return ReadBool(ATTR_LOFT_FINISHED); }
            set { Write(ATTR_LOFT_FINISHED, value); }
        }

        private static readonly XMLTag ATTR_FM_EDITED = XMLTagStrings.GetTag("FM_edited");
        public bool FMEdited
        {
            get { return ReadBool(ATTR_FM_EDITED); }
            set { Write(ATTR_FM_EDITED, value); }
        }

        public XVFmItemsInfoDoc FMItemsInfo
        {
            get { return _fmItemsInfoDoc ?? (_fmItemsInfoDoc = new XVFmItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_WD_EDITED = XMLTagStrings.GetTag("WD_edited");
        public bool WDEdited
        {
            get { return ReadBool(ATTR_WD_EDITED); }
            set { Write(ATTR_WD_EDITED, value); }
        }

        public XVWdItemsInfoDoc WDItemsInfo
        {
            get { return _wdItemsInfoDoc ?? (_wdItemsInfoDoc = new XVWdItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_EWF_EDITED = XMLTagStrings.GetTag("EWF_edited");
        public bool EWFEdited
        {
            get { return ReadBool(ATTR_EWF_EDITED); }
            set { Write(ATTR_EWF_EDITED, value); }
        }

        public XVEwfItemsInfoDoc EWFItemsInfo
        {
            get { return _ewfItemsInfoDoc ?? (_ewfItemsInfoDoc = new XVEwfItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_ESO_EDITED = XMLTagStrings.GetTag("ESO_edited");
        public bool ESOEdited
        {
            get { return ReadBool(ATTR_ESO_EDITED); }
            set { Write(ATTR_ESO_EDITED, value); }
        }

        /// <summary>
        /// GetUnfinishedInteriorPartitionWallsApplies reads its IPW section percent, but only for
        /// unfinished occupancies.
        /// </summary>
        public XVEsoItemsInfoDoc ESOItemsInfo
        {
            get { return _esoItemsInfoDoc ?? (_esoItemsInfoDoc = new XVEsoItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_P_EDITED = XMLTagStrings.GetTag("P_edited");
        public bool PEdited
        {
            get { return ReadBool(ATTR_P_EDITED); }
            set { Write(ATTR_P_EDITED, value); }
        }

        /// <summary>
        /// Its items are walked by GetAgNumberOfStories. The first item with a positive percent
        /// supplies the story count through its tag.
        /// </summary>
        public XVPItemsInfoDoc PItemsInfo
        {
            get { return _pItemsInfoDoc ?? (_pItemsInfoDoc = new XVPItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_GBL_EDITED = XMLTagStrings.GetTag("GBL_edited");
        public bool GBLEdited
        {
            get { return ReadBool(ATTR_GBL_EDITED); }
            set { Write(ATTR_GBL_EDITED, value); }
        }

        /// <summary>
        /// A non-null value is handed to Assign on the cached wrapper, which is created first if
        /// needed, and the passed object itself is never stored. A null value only drops the cached
        /// reference, so the next read builds a new wrapper.
        /// </summary>
        public XVGBLItemsInfoDoc GBLItemsInfo
        {
            get { return _gblItemsInfoDoc ?? (_gblItemsInfoDoc = new XVGBLItemsInfoDoc(this)); }
            set
            {
                if (value != null)
                    GBLItemsInfo.Assign(value);
                else
                    _gblItemsInfoDoc = value;
            }
        }

        private static readonly XMLTag ATTR_US_EDITED = XMLTagStrings.GetTag("US_edited");
        public bool USEdited
        {
            get { return ReadBool(ATTR_US_EDITED); }
            set { Write(ATTR_US_EDITED, value); }
        }

        /// <summary>
        /// Setter works as for GBLItemsInfo: a non-null value goes through Assign on the held
        /// instance, and null clears the cache.
        /// </summary>
        public XVUsItemsInfoDoc USItemsInfo
        {
            get { return _usItemsInfoDoc ?? (_usItemsInfoDoc = new XVUsItemsInfoDoc(this)); }
            set
            {
                if (value != null)
                    USItemsInfo.Assign(value);
                else
                    _usItemsInfoDoc = value;
            }
        }

        private static readonly XMLTag ATTR_KIT_EDITED = XMLTagStrings.GetTag("KIT_edited");
        public bool KITEdited
        {
            get { return ReadBool(ATTR_KIT_EDITED); }
            set { Write(ATTR_KIT_EDITED, value); }
        }

        /// <summary>
        /// Same setter behavior as GBLItemsInfo: the cached KIT wrapper is kept and given the value
        /// through Assign.
        /// </summary>
        public XVKitItemsInfoDoc KITItemsInfo
        {
            get { return _kitItemsInfoDoc ?? (_kitItemsInfoDoc = new XVKitItemsInfoDoc(this)); }
            set
            {
                if (value != null)
                    KITItemsInfo.Assign(value);
                else
                    _kitItemsInfoDoc = value;
            }
        }


        private static readonly XMLTag ATTR_BTH_EDITED = XMLTagStrings.GetTag("BTH_edited");
        public bool BTHEdited
        {
            get { return ReadBool(ATTR_BTH_EDITED); }
            set { Write(ATTR_BTH_EDITED, value); }
        }

        /// <summary>
        /// Same setter behavior as GBLItemsInfo: non-null goes through Assign, and null resets the
        /// cache.
        /// </summary>
        public XVBthItemsInfoDoc BTHItemsInfo
        {
            get { return _bthItemsInfoDoc ?? (_bthItemsInfoDoc = new XVBthItemsInfoDoc(this)); }
            set
            {
                if (value != null)
                    BTHItemsInfo.Assign(value);
                else
                    _bthItemsInfoDoc = value;
            }
        }


        private static readonly XMLTag ATTR_BELRINEX_EDITED = XMLTagStrings.GetTag("BELRINEX_edited");
        public bool BELRINEXEdited
        {
            get { return ReadBool(ATTR_BELRINEX_EDITED); }
            set { Write(ATTR_BELRINEX_EDITED, value); }
        }

        /// <summary>
        /// Same setter behavior as GBLItemsInfo: non-null goes through Assign on the cached
        /// instance.
        /// </summary>
        public XVBelrinexItemsInfoDoc BELRINEXItemsInfo
        {
            get { return _belrinexItemsInfoDoc ?? (_belrinexItemsInfoDoc = new XVBelrinexItemsInfoDoc(this)); }
            set
            {
                if (value != null)
                    BELRINEXItemsInfo.Assign(value);
                else
                    _belrinexItemsInfoDoc = value;
            }
        }

        private static readonly XMLTag ATTR_CC_EDITED = XMLTagStrings.GetTag("CC_edited");
        public bool CCEdited
        {
            get { return ReadBool(ATTR_CC_EDITED); }
            set { Write(ATTR_CC_EDITED, value); }
        }

        /// <summary>
        /// Same setter behavior as GBLItemsInfo: non-null goes through Assign, and null clears the
        /// cached CC wrapper.
        /// </summary>
        public XVCCItemsInfoDoc CCItemsInfo
        {
            get { return _ccItemsInfoDoc ?? (_ccItemsInfoDoc = new XVCCItemsInfoDoc(this)); }
            set
            {
                if (value != null)
                    CCItemsInfo.Assign(value);
                else
                    _ccItemsInfoDoc = value;
            }
        }

        /// <summary>
        /// Created on first read with this document as parent, then cached until
        /// DestroySubElements.
        /// </summary>
        public XVSqFtDetailsDoc SqFtDetails => _sqFtDetailsDoc ?? (_sqFtDetailsDoc= new XVSqFtDetailsDoc(this));

        private static readonly XMLTag ATTR_RO_EDITED = XMLTagStrings.GetTag("RO_edited");
        public bool ROEdited
        {
            get { return ReadBool(ATTR_RO_EDITED); }
            set { Write(ATTR_RO_EDITED, value); }
        }

        public XVRoItemsInfoDoc ROItemsInfo
        {
            get { return _roItemsInfoDoc ?? (_roItemsInfoDoc = new XVRoItemsInfoDoc(this)); }
        }

        /// <summary>
        /// Returns the tag of the first RO item whose percent equals exactly 100, or an empty
        /// string when none does. For example, two items at 60% and 40% give an empty result,
        /// because the test is equality and not a majority.
        /// </summary>
        public string RoofTypeTag
        {
            get
            {
                var tag = "";
                var roDoc = ROItemsInfo;
                // A single info object is reloaded for each item, as in GetAgNumberOfStories.
                var info = roDoc.CreateItemInfoDoc();

                if (roDoc.GetFirst(info))
                {
                    do
                    {
                        // Exact equality means a split roof never yields a tag. The break stops at
                        // the first full item.
                        if (info.Percent == 100)
                        {
                            tag = info.Tag;
                            break;
                        }
                    } while (roDoc.GetNext(info, info));
                }

                return tag;
            }
        }

        private static readonly XMLTag ATTR_RFS_EDITED = XMLTagStrings.GetTag("RFS_edited");
        public bool RFSEdited
        {
            get { return ReadBool(ATTR_RFS_EDITED); }
            set { Write(ATTR_RFS_EDITED, value); }
        }

        public XVRfsItemsInfoDoc RFSItemsInfo
        {
            get { return _rfsItemsInfoDoc ?? (_rfsItemsInfoDoc = new XVRfsItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_RC_EDITED = XMLTagStrings.GetTag("RC_edited");
        public bool RCEdited
        {
            get { return ReadBool(ATTR_RC_EDITED); }
            set { Write(ATTR_RC_EDITED, value); }
        }

        public XVRcItemsInfoDoc RCItemsInfo
        {
            get { return _rcItemsInfoDoc ?? (_rcItemsInfoDoc = new XVRcItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_FS_EDITED = XMLTagStrings.GetTag("FS_edited");
        public bool FSEdited
        {
            get { return ReadBool(ATTR_FS_EDITED); }
            set { Write(ATTR_FS_EDITED, value); }
        }

        public XVFsItemsInfoDoc FSItemsInfo
        {
            get { return _fsItemsInfoDoc ?? (_fsItemsInfoDoc = new XVFsItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_LENGTH = XMLTagStrings.GetTag("length");
        public int Length
        {
            get { return ReadInt(ATTR_LENGTH); }
            set { Write(ATTR_LENGTH, value); }
        }

        private static readonly XMLTag ATTR_NUMBER = XMLTagStrings.GetTag("number");
        public Int32 Number
        {
            get { return ReadInt(ATTR_NUMBER); }
            set { Write(ATTR_NUMBER, value); }
        }

        private static readonly XMLTag ATTR_NUMBER_OF_UNITS = XMLTagStrings.GetTag("numberOfUnits");
        public Int32 NumberOfUnits
        {
            get { return ReadInt(ATTR_NUMBER_OF_UNITS); }
            set { Write(ATTR_NUMBER_OF_UNITS, value); }
        }

        private static readonly XMLTag ATTR_NUMBER_OF_WALLS = XMLTagStrings.GetTag("numberOfWalls");
        public Int32 NumberOfWalls
        {
            get { return ReadInt(ATTR_NUMBER_OF_WALLS); }
            set { Write(ATTR_NUMBER_OF_WALLS, value); }
        }

        private static readonly XMLTag ATTR_PERIMETER = XMLTagStrings.GetTag("perimeter");
        public int Perimeter
        {
            get { return ReadInt(ATTR_PERIMETER); }
            set { Write(ATTR_PERIMETER, value); }
        }

        private static readonly XMLTag ATTR_PURPOSE_DESC = XMLTagStrings.GetTag("purposeDesc");
        public string PurposeDesc
        {
            get { return ReadString(ATTR_PURPOSE_DESC); }
            set { Write(ATTR_PURPOSE_DESC, value); }
        }

        private static readonly XMLTag ATTR_PURPOSE_TAG = XMLTagStrings.GetTag("purposeTag");
        public string PurposeTag
        {
            get { return ReadString(ATTR_PURPOSE_TAG); }
            set { Write(ATTR_PURPOSE_TAG, value); }
        }

        private static readonly XMLTag ATTR_QUALITY_DESC = XMLTagStrings.GetTag("qualityDesc");
        public string QualityDesc
        {
            get { return ReadString(ATTR_QUALITY_DESC); }
            set { Write(ATTR_QUALITY_DESC, value); }
        }

        private static readonly XMLTag ATTR_QUALITY_EDITED = XMLTagStrings.GetTag("qualityEdited");
        public bool QualityEdited
        {
            get { return ReadBool(ATTR_QUALITY_EDITED); }
            set { Write(ATTR_QUALITY_EDITED, value); }
        }

        private static readonly XMLTag ATTR_QUALITY_TAG = XMLTagStrings.GetTag("qualityTag");
        public string QualityTag
        {
            get { return ReadString(ATTR_QUALITY_TAG); }
            set { Write(ATTR_QUALITY_TAG, value); }
        }

        /// <summary>
        /// Used by the commercial slab calculation as the area when BGL is 0 or 1.
        /// </summary>
        private static readonly XMLTag ATTR_SF = XMLTagStrings.GetTag("sf");
        public Int32 SF
        {
            get { return ReadInt(ATTR_SF); }
            set { Write(ATTR_SF, value); }
        }

        private static readonly XMLTag ATTR_SF_EDITED = XMLTagStrings.GetTag("sfEdited");
        public bool SFEdited
        {
            get { return ReadBool(ATTR_SF_EDITED); }
            set { Write(ATTR_SF_EDITED, value); }
        }

        private static readonly XMLTag ATTR_SF_IS_IN_ADDITION = XMLTagStrings.GetTag("sfIsInAddition");
        public bool SFIsInAddition
        {
            get { return ReadBool(ATTR_SF_IS_IN_ADDITION); }
            set { Write(ATTR_SF_IS_IN_ADDITION, value); }
        }

        private static readonly XMLTag ATTR_SHOWING_MORE_DETAIL = XMLTagStrings.GetTag("showingMoreDetail");
        public bool ShowingMoreDetail
        {
            get { return ReadBool(ATTR_SHOWING_MORE_DETAIL); }
            set { Write(ATTR_SHOWING_MORE_DETAIL, value); }
        }

        private static readonly XMLTag ATTR_STF_EDITED = XMLTagStrings.GetTag("STF_edited");
        public bool STFEdited
        {
            get { return ReadBool(ATTR_STF_EDITED); }
            set { Write(ATTR_STF_EDITED, value); }
        }

        public XVSTFItemsInfoDoc STFItemsInfo
        {
            get { return _stfItemsInfoDoc ?? (_stfItemsInfoDoc = new XVSTFItemsInfoDoc(this)); }
        }

        /// <summary>
        /// Read as a double. Only the commercial slab calculation uses it, and it is rounded to
        /// zero decimals there. Residential calculations take the story count from the P items
        /// instead.
        /// </summary>
        private static readonly XMLTag ATTR_STORIES = XMLTagStrings.GetTag("stories");
        public Double Stories
        {
            get { return ReadDouble(ATTR_STORIES); }
            set { Write(ATTR_STORIES, value); }
        }

        private static readonly XMLTag ATTR_SUBTOTAL = XMLTagStrings.GetTag("subTotal");
        public double Subtotal
        {
            get { return ReadDouble(ATTR_SUBTOTAL); }
            set { Write(ATTR_SUBTOTAL, value); }
        }

        private static readonly XMLTag ATTR_SUBTOTAL_ACV = XMLTagStrings.GetTag("subTotalACV");
        public double SubtotalACV
        {
            get { return ReadDouble(ATTR_SUBTOTAL_ACV); }
            set { Write(ATTR_SUBTOTAL_ACV, value); }
        }

        /// <summary>
        /// Controls whether GetUnfinishedInteriorPartitionWallsApplies has to check the ESO IPW
        /// percent before returning true.
        /// </summary>
        private static readonly XMLTag ATTR_UNFINISHED = XMLTagStrings.GetTag("unfinished");
        public bool Unfinished
        {
            get { return ReadBool(ATTR_UNFINISHED); }
            set { Write(ATTR_UNFINISHED, value); }
        }

        private static readonly XMLTag ATTR_STRUCT_OPTIONS_NEEDS_RESET = XMLTagStrings.GetTag("structOptionsNeedReset");
        public bool StructuralOptionsDataNeedsReset
        {
            get { return ReadBool(ATTR_STRUCT_OPTIONS_NEEDS_RESET); }
            set { Write(ATTR_STRUCT_OPTIONS_NEEDS_RESET, value); }
        }

        private static readonly XMLTag ATTR_STRUCTURE_NEEDS_RESET = XMLTagStrings.GetTag("structureNeedReset");
        public bool StructureDataNeedsReset
        {
            get { return ReadBool(ATTR_STRUCTURE_NEEDS_RESET); }
            set { Write(ATTR_STRUCTURE_NEEDS_RESET, value); }
        }

        private static readonly XMLTag ATTR_SUPPORTING_WALLS_EDITED = XMLTagStrings.GetTag("supportingWallsEdited");
        public bool SupportingWallsEdited
        {
            get { return ReadBool(ATTR_SUPPORTING_WALLS_EDITED); }
            set { Write(ATTR_SUPPORTING_WALLS_EDITED, value); }
        }

        /// <summary>
        /// Created lazily and cached like the other item groups, and cleared with them in
        /// DestroySubElements.
        /// </summary>
        public XVSupportingWallsItemsInfoDoc SupportingWallsItemsInfo
        {
            get { return _supportingWallsItemsInfoDoc ?? (_supportingWallsItemsInfoDoc = new XVSupportingWallsItemsInfoDoc(this)); }
        }

        private static readonly XMLTag ATTR_WIDTH = XMLTagStrings.GetTag("width");
        public int Width
        {
            get { return ReadInt(ATTR_WIDTH); }
            set { Write(ATTR_WIDTH, value); }
        }

        private static readonly XMLTag ATTR_YEAR_BUILT = XMLTagStrings.GetTag("yearBuilt");
        public int YearBuilt
        {
            get { return ReadInt(ATTR_YEAR_BUILT); }
            set { Write(ATTR_YEAR_BUILT, value); }
        }

        private static readonly XMLTag ATTR_YEAR_BUILT_EDITED = XMLTagStrings.GetTag("yearBuiltEdited");
        public bool YearBuiltEdited
        {
            get { return ReadBool(ATTR_YEAR_BUILT_EDITED); }
            set { Write(ATTR_YEAR_BUILT_EDITED, value); }
        }

        /// <summary>
        /// Stored under its own storyHeight attribute, independent of AverageStoryHeight. Neither
        /// is used by the calculations in this class.
        /// </summary>
        private static readonly XMLTag ATTR_STORY_HEIGHT = XMLTagStrings.GetTag("storyHeight");
        public int StoryHeight
        {
            get { return ReadInt(ATTR_STORY_HEIGHT); }
            set { Write(ATTR_STORY_HEIGHT, value); }
        }
    }
}
