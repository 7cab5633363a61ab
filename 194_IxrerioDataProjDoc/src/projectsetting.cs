/*
 * Represents a project settings element, with the tag PROJECT_SETTING, stored in an XML-backed
 * document tree. Nine child setting objects are built lazily on first read, each with this element
 * as its parent, and are cached in private fields. Each child's setter copies into the existing
 * child instead of replacing it. Four boolean flags live as attributes on this element, and three
 * of them read as true while their attribute is absent. DestroySubElements clears the cached
 * children so that the next property read builds fresh ones.
 */
using System;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class ProjectSetting : XactDoc
    {
        /// <summary>
        /// Tags are resolved once per type. TAG_NAME is passed to the base constructors and
        /// returned by EleTag, so it names the element itself, while the other four name attributes
        /// on it.
        /// </summary>
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PROJECT_SETTING");
        static readonly XMLTag ATTR_FILTER_SHOW_ATTACHMENTS = XMLTagStrings.GetTag("showAttachments");
        static readonly XMLTag ATTR_ACCUM_REMOVAL_WITH_CAT = XMLTagStrings.GetTag("accumRemovalWithCat");
        static readonly XMLTag ATTR_SHOW_INSPECTION_LINK = XMLTagStrings.GetTag("showInspectionLink");
        static readonly XMLTag ATTR_SHOW_REAL_TIME_INSPECTION_TOOL_TIP = XMLTagStrings.GetTag("showRealTimeInspectionToolTip");

        /// <summary>
        /// Cached child wrappers. Each stays null until its property is first read, and
        /// DestroySubElements resets all nine to null.
        /// </summary>
        private PrintOptionSettings _printOpts;
        private SketchOptSettings _sktOpts;
        private ImageOptsSetting _imgOpts;
        private LINPrefixSetting _linPrefixOpts;
        private CoverageTypeSetting _coverageTypes;
        private PrintCategoriesSetting _printCategories;
        private PrintActivitySettings _printActivities;
        private PrintFilterSettings _printFilters;
        private DocumentMergeListsDoc _mergeLists;
        
        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public PrintOptionSettings PrintOpts
        {
            // The getter never returns null: on the first read it builds the child with this as
            // parent and caches it. The setter reads through the getter, so it may create the
            // child first, then calls Assign on it with value. References callers already hold
            // stay the same object.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _printOpts ?? (_printOpts = new PrintOptionSettings(this)); }
            set { PrintOpts.Assign(value); }
        }

        public SketchOptSettings SktOpts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _sktOpts ?? (_sktOpts = new SketchOptSettings(this)); }
            set { SktOpts.Assign(value); }
        }

        public ImageOptsSetting ImageOpts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _imgOpts ?? (_imgOpts = new ImageOptsSetting(this)); }
            set { ImageOpts.Assign(value); }
        }

        public LINPrefixSetting LinPrefixOpts
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _linPrefixOpts ?? (_linPrefixOpts = new LINPrefixSetting(this)); }
            set { LinPrefixOpts.Assign(value); }
        }

        public CoverageTypeSetting CoverageTypes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _coverageTypes ?? (_coverageTypes = new CoverageTypeSetting(this)); }
            set { CoverageTypes.Assign(value); }
        }

        public PrintCategoriesSetting PrintCategories
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _printCategories ?? (_printCategories = new PrintCategoriesSetting(this)); }
            set { PrintCategories.Assign(value); }
        }

        /// <summary>
        /// Same lazy-create and copy-on-set pattern as PrintOpts, so the getter always yields an
        /// instance.
        /// </summary>
        [NotNull]
        public PrintActivitySettings PrintActivities
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _printActivities ?? (_printActivities = new PrintActivitySettings(this)); }
            set { PrintActivities.Assign(value); }
        }

        public PrintFilterSettings PrintFilters
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _printFilters ?? (_printFilters = new PrintFilterSettings(this)); }
            set { PrintFilters.Assign(value); }
        }

        /// <summary>
        /// Same pattern as the other children; the cached instance lives until DestroySubElements
        /// clears _mergeLists.
        /// </summary>
        [NotNull]
        public DocumentMergeListsDoc MergeLists
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return _mergeLists ?? (_mergeLists = new DocumentMergeListsDoc(this)); }
            set { MergeLists.Assign(value); }
        }

        public bool ShowAttachments 
        {
            // For example, an element with no showAttachments attribute reads true, and after the
            // setter writes false it reads false. The true default only covers the absent case.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get 
            {
                //The absence of the attribute implies that attachments are shown (default). 
                //This is in lieu of creating a new label bar and upgrade process to populate it on legacy projects. 
                //Legacy projects will not indicate attachments visibility explicitely since this attribute is new.
                if (!AttributeExists(ATTR_FILTER_SHOW_ATTACHMENTS))
                    return true;    
                else
                    return ReadBool(ATTR_FILTER_SHOW_ATTACHMENTS); 
            }
            // This uses WriteEmptyIsSig, as the other two default-true flags do, whereas
            // AccumulateRemovalWithCategory uses plain Write.
            set { WriteEmptyIsSig(ATTR_FILTER_SHOW_ATTACHMENTS, value); }
        }

        public bool ShowInspectionLink
        {
            // Same absent-means-true rule as ShowAttachments, applied to the showInspectionLink
            // attribute.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                // Legacy projects do not have the new attribute and will default to show the inspection link
                if (!AttributeExists(ATTR_SHOW_INSPECTION_LINK))
                    return true;
                else
                    return ReadBool(ATTR_SHOW_INSPECTION_LINK);
            }
            set { WriteEmptyIsSig(ATTR_SHOW_INSPECTION_LINK, value); }
        }

        public bool ShowRealTimeInspectionToolTip
        {
            // Same absent-means-true rule, applied to the showRealTimeInspectionToolTip attribute.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                //The absence of the attribute implies that the tooltip should be shown in external clients (default). 
                // This is in lieu of creating a new label bar and upgrade process to populate it on legacy projects. 
                // Legacy projects will not indicate the show real time inspection tooltip since this attribute is new.
                if (!AttributeExists(ATTR_SHOW_REAL_TIME_INSPECTION_TOOL_TIP))
                    return true;
                else
                    return ReadBool(ATTR_SHOW_REAL_TIME_INSPECTION_TOOL_TIP);
            }
            set { WriteEmptyIsSig(ATTR_SHOW_REAL_TIME_INSPECTION_TOOL_TIP, value); }
        }

        public bool AccumulateRemovalWithCategory
        {
            // There is no AttributeExists check here, unlike the three flags above. A missing
            // attribute yields whatever ReadBool returns, not a forced true.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_ACCUM_REMOVAL_WITH_CAT); }
            set { Write(ATTR_ACCUM_REMOVAL_WITH_CAT, value); }
        }

        /// <summary>
        /// Builds a standalone element with this tag and no parent.
        /// </summary>
        public ProjectSetting()
            : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Delegates entirely to the base copy constructor. None of the nine child caches are set
        /// here, so children are created lazily on first access.
        /// </summary>
        public ProjectSetting(ProjectSetting peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Attaches the new element under parent, using this tag.
        /// </summary>
        public ProjectSetting(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// After this runs, every child property rebuilds its wrapper on next access, so stale
        /// wrappers are not reused.
        /// </summary>
        protected override void DestroySubElements()
        {
            _printOpts = null;
            _sktOpts = null;
            _imgOpts = null;
            _linPrefixOpts = null;
            _coverageTypes = null;
            _printCategories = null;
            _printActivities = null;
            _printFilters = null;
            _mergeLists = null;
        }

        /// <summary>
        /// Only the base Assign runs. This method does not touch the cached child fields.
        /// </summary>
        public void Assign(ProjectSetting peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Writes a boolean attribute named by desc on this ProjectSetting element itself, not on
        /// PrintOpts. It applies no default handling.
        /// </summary>
        public void WritePrintOptAttrib(XMLTag desc, bool value)
        {
            Write(desc, value);
        }

        /// <summary>
        /// Mirrors WritePrintOptAttrib. It reads with ReadBool directly, so an absent attribute
        /// does not get the true default the Show* properties apply.
        /// </summary>
        public bool ReadPrintOptAttrib(XMLTag desc)
        {
            return ReadBool(desc);
        }
    }
}
