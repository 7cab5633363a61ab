/*
 * Holds factor option settings as an XML element, storing every scalar setting as an attribute
 * through the inherited Read and Write helpers. Access levels and the override level are enums
 * kept as their integer values, so reading casts whatever integer is stored straight back with no
 * range check. The two child collections, factor types and item filters, are created lazily with
 * this document as their parent and cached in fields. DestroySubElements drops those caches so the
 * next access builds fresh child wrappers.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Data
{
    public class FactorOptionsDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FACTOR_OPTIONS");

        private static readonly XMLTag ATTR_OPTION_ACCESS = XMLTagStrings.GetTag("optionAccess");
        private static readonly XMLTag ATTR_TYPE_ACCESS = XMLTagStrings.GetTag("typeAccess");
        private static readonly XMLTag ATTR_FILTER_ACCESS = XMLTagStrings.GetTag("filterAccess");
        private static readonly XMLTag ATTR_AGE_ACCESS = XMLTagStrings.GetTag("ageAccess");
        private static readonly XMLTag ATTR_ITEM_OVERRIDE = XMLTagStrings.GetTag("itemOverride");
        private static readonly XMLTag ATTR_ITEM_PERCENT_OVERRIDE_LEVEL = XMLTagStrings.GetTag("itemPercentOverrideLevel");
        private static readonly XMLTag ATTR_REMOVE_ITEM_OVERRIDE = XMLTagStrings.GetTag("removeItemOverride");
        private static readonly XMLTag ATTR_SET_COV_FROM_EST = XMLTagStrings.GetTag("setCoverageDataFromEstimate");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// These are lazily filled caches behind FactorTypes and FactorItemFilters, and are null
        /// until first read or after DestroySubElements.
        /// </summary>
        FactorTypesDoc _factorTypes;
        FactorItemFiltersDoc _factorItemFilters;

        public FactorOptionsDoc() : base(TAG_NAME) { }
        public FactorOptionsDoc(XactDoc parent) : base(parent, TAG_NAME) { }
        /// <summary>
        /// This is the copy constructor; the peer must be non-null, and the copying itself is left
        /// to the base class.
        /// </summary>
        public FactorOptionsDoc([NotNull] FactorOptionsDoc peer) : base(peer) { }

        /// <summary>
        /// Runs the base cleanup first, then clears the cached children so the properties recreate
        /// them on next access.
        /// </summary>
        protected override void DestroySubElements()
        {
            base.DestroySubElements();
            _factorTypes = null;
            _factorItemFilters = null;
        }

        /// <summary>
        /// Stored as the enum's integer value, so a value with no named member still round-trips
        /// unchanged.
        /// </summary>
        public Jalterel.Core.Project.FieldAccessEnum OptionAccess
        {
            get => (Jalterel.Core.Project.FieldAccessEnum)ReadInt(ATTR_OPTION_ACCESS);
            set => Write(ATTR_OPTION_ACCESS, (int)value);
        }
        public Jalterel.Core.Project.FieldAccessEnum TypeAccess
        {
            get => (Jalterel.Core.Project.FieldAccessEnum)ReadInt(ATTR_TYPE_ACCESS);
            set => Write(ATTR_TYPE_ACCESS, (int)value);
        }
        public Jalterel.Core.Project.FieldAccessEnum FilterAccess
        {
            get => (Jalterel.Core.Project.FieldAccessEnum)ReadInt(ATTR_FILTER_ACCESS);
            set => Write(ATTR_FILTER_ACCESS, (int)value);
        }
        public Jalterel.Core.Project.FieldAccessEnum AgeAccess
        {
            get => (Jalterel.Core.Project.FieldAccessEnum)ReadInt(ATTR_AGE_ACCESS);
            set => Write(ATTR_AGE_ACCESS, (int)value);
        }

        public string Name
        {
            get => ReadString(ATTR_NAME);
            set => Write(ATTR_NAME, value);
        }

        public bool ItemOverride
        {
            get => ReadBool(ATTR_ITEM_OVERRIDE);
            set => Write(ATTR_ITEM_OVERRIDE, value);
        }

        public ItemPercentOverrideLevel ItemPercentOverrideLevel
        {
            get => (ItemPercentOverrideLevel)ReadInt(ATTR_ITEM_PERCENT_OVERRIDE_LEVEL);
            set => Write(ATTR_ITEM_PERCENT_OVERRIDE_LEVEL, (int)value);
        }

        public bool RemoveItemOverride
        {
            get => ReadBool(ATTR_REMOVE_ITEM_OVERRIDE);
            set => Write(ATTR_REMOVE_ITEM_OVERRIDE, value);
        }

        public bool SetCoverageDataFromEstimate
        {
            get => ReadBool(ATTR_SET_COV_FROM_EST);
            set => Write(ATTR_SET_COV_FROM_EST, value);
        }

        /// <summary>
        /// Setting copies the given document's contents into the existing child via Assign instead
        /// of swapping the reference, so the child stays attached to this parent.
        /// </summary>
        public FactorTypesDoc FactorTypes
        {
            get => _factorTypes ?? (_factorTypes = new FactorTypesDoc(this));
            set => FactorTypes.Assign(value);
        }

        public FactorItemFiltersDoc FactorItemFilters
        {
            get => _factorItemFilters ?? (_factorItemFilters = new FactorItemFiltersDoc(this));
            set => FactorItemFilters.Assign(value);
        }
    }
}
