/*
 * Models one rectangular report section: a node holding child tokens and nested sections, a packed
 * set of layout flags, separate portrait and landscape widths, and an optional header template.
 * Before printing, FixForPrinting walks the tree depth-first. It inserts copies of section
 * headers, formats token values for a culture, and replaces wrapping text tokens with per-line
 * tokens or border tokens, pushing later children down. FixSizeToContents then shrinks sections to
 * their content and moves later siblings up. It also drops empty sections and cuts fill lines into
 * short segments, using the _needToFixFillLines flag that it sets and SplitFillLines clears. Copy
 * clones the tree, but the clone shares events, PrintOnlyIf, fonts and the ExternalPdf array with
 * the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;

using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist.Busi;

using PaperOrientation = Jalterel.Core.Project.Report.PaperOrientation;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Report
{
    /// <summary>
    /// Most boolean settings live as bits of one _flags field, while strings use lazily defaulted
    /// backing fields. The section owns its children through the base-class _children list and sets
    /// itself as their Parent when they are added.
    /// </summary>
    public class Section : TokenBase
    {
        /// <summary>
        /// These default widths are public static fields rather than constants, so assigning one
        /// changes it for every section in the process.
        /// </summary>
        public static float DEFAULT_PORTRAIT_WIDTH = 8f;
        public static float DEFAULT_LANDSCAPE_WIDTH = 10.5f;

        /// <summary>
        /// Category name that groups the page-break properties when they are shown in a property
        /// grid.
        /// </summary>
        public const string PROPERTY_CAT_PAGEBREAK = "Page Break";

        /// <summary>
        /// Category name used for the read-only Include property.
        /// </summary>
        public const string PROPERTY_CAT_PROFILE = "profile";

        /// <summary>
        /// Localized progress text, read from the resource strings once for each instance when it
        /// is constructed.
        /// </summary>
        private readonly string _preparingToRenderTxt = RS.SECTION_PREPARING_TO_RENDER;

        /// <summary>
        /// Null means no font of its own; DefaultFont then falls back to the shared static font.
        /// </summary>
        private Font _defaultFont = null;
        private MultiLangString _desc = null;
        private String _nodePath = null;
        private String _valueKey = null;
        private MultiLangString _printOnlyIf = null;
        private String _yourHelp = null;
        private String _contentsEntry = null;
        private String _dataOptions = null;
        private String _dataPath = null;
        private String _currentValue = null;
        private String _mainProgress = null;
        /// <summary>
        /// Set by FixSizeToContents when a direct child is a fill-section line, and cleared again
        /// by SplitFillLines, which only splits lines while the flag is set.
        /// </summary>
        private bool _needToFixFillLines = false;
        private String _pageFooter = null;
        private String _pageHeader = null;
        /// <summary>
        /// Stays null until Include is first read; that read turns it into "All".
        /// </summary>
        private String _includeProfile = null;
        /// <summary>
        /// Progress counters, carried over by Copy and CopyProgressValuesTo.
        /// </summary>
        private short _mainProgressCount = 0;
        private short _mainProgressTotalCount = 0;

        /// <summary>
        /// A new section starts with only the suppress-if-empty bit set, so it is hidden when empty
        /// until SuppressIfEmpty is cleared.
        /// </summary>
        private uint _flags = SUPPRESS_IF_EMPTY;

        /// <summary>
        /// Each constant is a single bit of _flags and backs one boolean property. The highest one,
        /// 0x80000000, is the top bit, which is why _flags and these constants are uint.
        /// </summary>
        private const uint PAGE_BREAK_BEFORE = 0x1;
        private const uint PAGE_BREAK_AFTER = 0x2;
        private const uint KEEP_TOGETHER = 0x4;
        private const uint NOT_SHOW_ON_UI = 0x10;
        private const uint IS_ON_DEFINITION = 0x20;
        private const uint IS_LOGICAL_SECTION = 0x40;
        private const uint SUPPRESS_HEADER = 0x80;
        private const uint SUPPRESS_FOOTER = 0x100;
        private const uint IS_VARIATION = 0x200;
        private const uint TABLE_CONTENT = 0x400;
        private const uint IS_XV_SECTION_ONLY = 0x800;
        private const uint IS_EST_SECTION_ONLY = 0x1000;
        private const uint NOT_VISIBLE_ON_DEF = 0x2000;
        private const uint BROKEN_ACROSS_PAGES = 0x4000;
        private const uint IS_TOP_LEVEL = 0x8000;
        private const uint PLACE_HOLDER = 0x10000;
        private const uint ITERATIVE = 0x20000;
        private const uint SUPPRESS_IF_EMPTY = 0x40000;
        private const uint PROPERTY_READ_ONLY = 0x80000;
        private const uint SIZE_TO_CONTENTS = 0x100000;
        private const uint IS_FILL_PAGE = 0x200000;
        private const uint LAST_ITERATIVE_SEC = 0x400000;
        private const uint HORIZONTAL_ITERATION = 0x800000;
        private const uint PRINT_SEC_HEADER_EACH_ITER = 0x1000000;
        private const uint PRINT_SEC_HEADER_FIRST_TIME = 0x2000000;
        private const uint HAS_A_TOKEN_PRINTED = 0x4000000;
        private const uint CUSTOM_SECTION = 0x8000000;
        private const uint DOCK_TO_RIGHT = 0x10000000;
        private const uint IS_EBRCB = 0x20000000;
        private const uint SUPPRESS_W_LETTERHEAD = 0x40000000;
        private const uint PUZZLE_ITERATION = 0x80000000;

        /// <summary>
        /// A new section starts one unit tall; the other geometry comes from the base constructor.
        /// </summary>
        public Section(OrientationData orientationData) : base(orientationData)
        {
            _height = 1f;
        }

        /// <summary>
        /// Copy and CopyProgressEventsTo hand these same delegate lists to other sections, so one
        /// subscriber receives progress from the whole copied tree.
        /// </summary>
        public event PrintProgressInit ProgressInit;
        public event PrintProgressHandler ProgressStep;

        /// <summary>
        /// Raises ProgressInit; the null-conditional call makes this a no-op when nothing is
        /// subscribed.
        /// </summary>
        public void ProgressInitEvent(object sender, PrintProgress e)
        {
            ProgressInit?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises ProgressStep with a text describing the current action, doing nothing when there
        /// is no handler.
        /// </summary>
        public void ProgressStepEvent(String action)
        {
            ProgressStep?.Invoke(action);
        }

        /// <summary>
        /// Outside code cannot compare an event to null, so these two properties report whether any
        /// handler is attached.
        /// </summary>
        public bool IsProgressStepNull { get { return this.ProgressStep == null; } }

        public bool IsProgressInitNull { get { return this.ProgressInit == null; } }

        public short MainProgressTotalCount
        {
            get { return _mainProgressTotalCount; }
            set { _mainProgressTotalCount = value; }
        }

        public short MainProgressCount
        {
            get { return _mainProgressCount; }
            set { _mainProgressCount = value; }
        }

        /// <summary>
        /// Returns true when any bit of the mask is set; every caller here passes a single bit.
        /// </summary>
        private bool TestFlag(uint flag)
        {
            return (_flags & flag) != 0;
        }

        /// <summary>
        /// ORs the bit in to set it and ANDs with its complement to clear it. Example: clearing 0x4
        /// on flags 0x40005 leaves 0x40001.
        /// </summary>
        private void SetFlag(uint flag, bool state)
        {
            if (state)
                _flags |= flag;
            else
                _flags &= ~flag;
        }

        /// <summary>
        /// Header template for this section, built by CreateSectionHeader. At print time
        /// InsertSectionHeader inserts copies of it into the section's children; the template
        /// itself is never inserted.
        /// </summary>
        public Section SectionHeader { get; set; }

        public bool SizeToContents
        {
            get { return TestFlag(SIZE_TO_CONTENTS); }
            set { SetFlag(SIZE_TO_CONTENTS, value); }
        }

        /// <summary>
        /// Kept as a plain auto-property outside _flags, so Copy transfers it separately.
        /// </summary>
        public bool ExcludeFromParentSelectionList { get; set; }

        public bool PuzzleIteration
        {
            get { return this.TestFlag(PUZZLE_ITERATION); }
            set { this.SetFlag(PUZZLE_ITERATION, value); }
        }

        public bool PropertyReadOnly
        {
            get { return TestFlag(PROPERTY_READ_ONLY); }
            set { SetFlag(PROPERTY_READ_ONLY, value); }
        }

        /// <summary>
        /// Shown in the property grid under the page-break category, together with PageBreakAfter.
        /// </summary>
        [CategoryAttribute(PROPERTY_CAT_PAGEBREAK)]
        public bool PageBreakBefore
        {
            get { return TestFlag(PAGE_BREAK_BEFORE); }
            set { SetFlag(PAGE_BREAK_BEFORE, value); }
        }

        [CategoryAttribute(PROPERTY_CAT_PAGEBREAK)]
        public bool PageBreakAfter
        {
            get { return TestFlag(PAGE_BREAK_AFTER); }
            set { SetFlag(PAGE_BREAK_AFTER, value); }
        }

        /// <summary>
        /// Drops the reference to the child list instead of emptying it. RemoveChildren, by
        /// contrast, clears the existing list in place.
        /// </summary>
        public void ClearChildren()
        {
            _children = null;
        }

        /// <summary>
        /// The getter falls back to the shared static font. The setter stores null when given that
        /// same static font, so HasFont stays false for it.
        /// </summary>
        public Font DefaultFont
        {
            get { return _defaultFont != null ? _defaultFont : _defaultStaticFont; }
            set { _defaultFont = value == _defaultStaticFont ? null : value; }
        }

        public string FontFileName { get; set; }

        /// <summary>
        /// True only when a font other than the shared static default has been assigned.
        /// </summary>
        public bool HasFont
        {
            get { return _defaultFont != null; }
        }

        /// <summary>
        /// Created on first read, so the getter never returns null even when nothing was set.
        /// </summary>
        public MultiLangString Description
        {
            get { if (_desc == null) _desc = new MultiLangString(); return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// Resolves the description text for the given culture through Report.GetDisplayString.
        /// </summary>
        public string GetDescription(string cultureName)
        {
            return Report.GetDisplayString(Description, cultureName);
        }

        public void SetDescription(string cultureName, string languageDesc)
        {
            Description.SetString(cultureName, languageDesc);
        }

        /// <summary>
        /// True by default because of the initial value of _flags.
        /// </summary>
        public bool SuppressIfEmpty
        {
            get { return TestFlag(SUPPRESS_IF_EMPTY); }
            set { SetFlag(SUPPRESS_IF_EMPTY, value); }
        }

        /// <summary>
        /// Browsable(false) hides this flag from property grids.
        /// </summary>
        [Browsable(false)]
        public bool IsTopLevel
        {
            get { return TestFlag(IS_TOP_LEVEL); }
            set { SetFlag(IS_TOP_LEVEL, value); }
        }

        /// <summary>
        /// Serialized form of the two widths, whose shape depends on which orientations are being
        /// loaded.
        /// </summary>
        public string WidthOrientations
        {
            get
            {
                string widthString;

                // Portrait width written with the English number format without group separators,
                // so the text reads the same in every culture.
                string pWidth = _pWidth.ToString(NumberFormats.EngNumFmtNoSep);

                // When all orientations are loaded, a landscape width of zero is left out and only
                // the portrait number is written. Otherwise both are written, separated by a bar.
                if (OrientationData.OrientationToLoad == OrientationToLoad.All)
                {
                    if (_lWidth == 0.0f)
                        widthString = pWidth;
                    else
                        widthString = pWidth + "|" + _lWidth.ToString(NumberFormats.EngNumFmtNoSep);
                }
                else if (OrientationData.OrientationToLoad == OrientationToLoad.Portrait)
                {
                    widthString = pWidth;
                }
                else
                {
                    // Reached only when loading landscape, so only the landscape width is written.
                    widthString = _lWidth.ToString(NumberFormats.EngNumFmtNoSep);
                }

                return widthString;
            }

            set
            {
                // Splits at the first bar when there is one: "8|10.5" gives "8" to the portrait
                // width and "10.5" to the landscape width.
                if (OrientationData.OrientationToLoad == OrientationToLoad.All)
                {
                    int pos = value.IndexOf(Convert.ToChar('|'));

                    if (pos != -1)
                    {
                        StringToFloat(value.Substring(0, pos), out _pWidth);
                        StringToFloat(value.Substring(pos + 1), out _lWidth);
                    }
                    else
                    {
                        // A single value with no bar goes to the width of the current paper
                        // orientation.
                        if (OrientationData.Orientation == PaperOrientation.Portrait)
                            StringToFloat(value, out _pWidth);
                        else
                            StringToFloat(value, out _lWidth);
                    }
                }
                else
                {
                    // When only one orientation is loaded, the value goes to that orientation's
                    // width.
                    if (OrientationData.OrientationToLoad == OrientationToLoad.Landscape)
                        StringToFloat(value, out _lWidth);
                    else
                        StringToFloat(value, out _pWidth);
                }
            }
        }

        public bool KeepTogether
        {
            get { return TestFlag(KEEP_TOGETHER); }
            set { SetFlag(KEEP_TOGETHER, value); }
        }

        /// <summary>
        /// A null path reads as an empty string, so appending to it (as CreateSectionHeader does)
        /// works even when none was set.
        /// </summary>
        [Browsable(false)]
        public string NodePath
        {
            get { return _nodePath == null ? "" : _nodePath; }
            set { _nodePath = value; }
        }

        public string ValueKey
        {
            get { return _valueKey == null ? "" : _valueKey; }
            set { _valueKey = value; }
        }

        /// <summary>
        /// Read-only in the property grid and grouped under the profile category.
        /// </summary>
        [ReadOnlyAttribute(true)]
        [CategoryAttribute(PROPERTY_CAT_PROFILE)]
        public String Include
        {
            get
            {
                // Unset profiles default to "All" on first read, and that value is then stored.
                if (_includeProfile == null)
                {
                    _includeProfile = "All";
                }
                return _includeProfile;
            }
            set { _includeProfile = value; }
        }

        public bool PlaceHolder
        {
            get { return TestFlag(PLACE_HOLDER); }
            set { SetFlag(PLACE_HOLDER, value); }
        }

        /// <summary>
        /// Like the other string properties here, a null backing field reads as an empty string, so
        /// callers can test Length without a null check.
        /// </summary>
        public String DataOptions
        {
            get { return _dataOptions == null ? "" : _dataOptions; }
            set { _dataOptions = value; }
        }

        public String DataPath
        {
            get { return _dataPath == null ? "" : _dataPath; }
            set { _dataPath = value; }
        }

        /// <summary>
        /// CreateSectionHeader clears this on the header it builds, so the header is not itself
        /// iterative.
        /// </summary>
        public bool IsIterative
        {
            get { return TestFlag(ITERATIVE); }
            set { SetFlag(ITERATIVE, value); }
        }

        /// <summary>
        /// Transferred both by Copy and by PopulateFromLookup.
        /// </summary>
        public int GroupID { get; set; }

        public bool IsFillPage
        {
            get { return TestFlag(IS_FILL_PAGE); }
            set { SetFlag(IS_FILL_PAGE, value); }
        }

        public bool LastIterativeSec
        {
            get { return TestFlag(LAST_ITERATIVE_SEC); }
            set { SetFlag(LAST_ITERATIVE_SEC, value); }
        }

        /// <summary>
        /// Created on first read. Copy gives the clone this same instance instead of a new one.
        /// </summary>
        public MultiLangString PrintOnlyIf
        {
            get { if (_printOnlyIf == null) _printOnlyIf = new MultiLangString();  return _printOnlyIf; }
            set { _printOnlyIf = value; }
        }

        public bool NotShowOnUI
        {
            get { return TestFlag(NOT_SHOW_ON_UI); }
            set { SetFlag(NOT_SHOW_ON_UI, value); }
        }

        public String CurrentValue
        {
            get { return _currentValue == null ? "" : _currentValue; }
            set { _currentValue = value; }
        }

        public bool NotVisibleOnDef
        {
            get { return TestFlag(NOT_VISIBLE_ON_DEF); }
            set { SetFlag(NOT_VISIBLE_ON_DEF, value); }
        }

        public bool IsOnDefinition
        {
            get { return TestFlag(IS_ON_DEFINITION); }
            set { SetFlag(IS_ON_DEFINITION, value); }
        }

        public bool IsLogicalSection
        {
            get { return TestFlag(IS_LOGICAL_SECTION); }
            set { SetFlag(IS_LOGICAL_SECTION, value); }
        }

        public bool HorizontalIteration
        {
            get { return TestFlag(HORIZONTAL_ITERATION); }
            set { SetFlag(HORIZONTAL_ITERATION, value); }
        }

        public String YourHelp
        {
            get { return _yourHelp == null ? "" : _yourHelp; }
            set { _yourHelp = value; }
        }

        public bool BrokenAcrossPages
        {
            get { return TestFlag(BROKEN_ACROSS_PAGES); }
            set { SetFlag(BROKEN_ACROSS_PAGES, value); }
        }

        public bool SuppressHeader
        {
            get { return TestFlag(SUPPRESS_HEADER); }
            set { SetFlag(SUPPRESS_HEADER, value); }
        }

        public bool SuppressFooter
        {
            get { return TestFlag(SUPPRESS_FOOTER); }
            set { SetFlag(SUPPRESS_FOOTER, value); }
        }

        public bool IsVariation
        {
            get { return TestFlag(IS_VARIATION); }
            set { SetFlag(IS_VARIATION, value); }
        }

        public bool IsEBRCB
        {
            get { return TestFlag(IS_EBRCB); }
            set { SetFlag(IS_EBRCB, value); }
        }


        public bool TableContent
        {
            get { return TestFlag(TABLE_CONTENT); }
            set { SetFlag(TABLE_CONTENT, value); }
        }

        public bool IsXVSectionOnly
        {
            get { return TestFlag(IS_XV_SECTION_ONLY); }
            set { SetFlag(IS_XV_SECTION_ONLY, value); }
        }

        public bool IsEstSectionOnly
        {
            get { return TestFlag(IS_EST_SECTION_ONLY); }
            set { SetFlag(IS_EST_SECTION_ONLY, value); }
        }

        public String ContentsEntry
        {
            get { return _contentsEntry == null ? "" : _contentsEntry; }
            set { _contentsEntry = value; }
        }

        /// <summary>
        /// Acts as the lower limit when FixSizeToContents shrinks a section that is not
        /// size-to-contents. A value of zero turns that shrinking off.
        /// </summary>
        public float OriginalHeight { get; set; }

        /// <summary>
        /// InsertSectionHeader reads this flag to insert a header copy into every such section,
        /// then clears it. Copy keeps the flag only on sections that have a SectionHeader.
        /// </summary>
        public bool PrintSecHeaderEachIteration
        {
            get { return TestFlag(PRINT_SEC_HEADER_EACH_ITER); }
            set { SetFlag(PRINT_SEC_HEADER_EACH_ITER, value); }
        }

        /// <summary>
        /// InsertSectionHeader inserts a header only into the first same-named section under a
        /// parent and then clears this flag.
        /// </summary>
        public bool PrintSecHeaderFirstTime
        {
            get { return TestFlag(PRINT_SEC_HEADER_FIRST_TIME); }
            set { SetFlag(PRINT_SEC_HEADER_FIRST_TIME, value); }
        }

        public bool HasATokenPrinted
        {
            get { return TestFlag(HAS_A_TOKEN_PRINTED); }
            set { SetFlag(HAS_A_TOKEN_PRINTED, value); }
        }

        public bool CustomSection
        {
            get { return TestFlag(CUSTOM_SECTION); }
            set { SetFlag(CUSTOM_SECTION, value); }
        }

        public String MainProgress
        {
            get { return _mainProgress == null ? "" : _mainProgress; }
            set { _mainProgress = value; }
        }

        /// <summary>
        /// Virtual, so derived sections can give docking their own meaning while the base stores it
        /// in _flags.
        /// </summary>
        public virtual bool DockToRight
        {
            get { return TestFlag(DOCK_TO_RIGHT); }
            set { SetFlag(DOCK_TO_RIGHT, value); }
        }

        /// <summary>
        /// HasSectionPageHeader reads this value, falling back to ancestors when it is empty.
        /// </summary>
        public String PageHeader
        {
            get { return _pageHeader == null ? "" : _pageHeader; }
            set { _pageHeader = value; }
        }

        public bool IsSketchSection { get; set; }

        public String PageFooter
        {
            get { return _pageFooter == null ? "" : _pageFooter; }
            set { _pageFooter = value; }
        }

        public bool SuppressWLetterhead
        {
            get { return TestFlag(SUPPRESS_W_LETTERHEAD); }
            set { SetFlag(SUPPRESS_W_LETTERHEAD, value); }
        }

        /// <summary>
        /// A non-empty array makes HasEmbeddedPdf true. That keeps an otherwise empty section from
        /// being removed and makes IsSectionEmpty return false.
        /// </summary>
        public byte[] ExternalPdf { get; set; }
        public string FeatureFlag { get; set; }

        /// <summary>
        /// Three-state setting; CreateSectionHeader resets it to null on the header.
        /// </summary>
        public bool? ShowIfFeatureFlagIsAvailable { get; set; }

        /// <summary>
        /// Builds the header from a full Copy of this section (children included) and then drops
        /// the children. Because Copy carries every flag, settings not reset here, such as the
        /// page-break flags, are inherited from this section. The header's node path is this
        /// section's path followed by the SECTION_HEADER step, and its PDF and feature flag are
        /// cleared so the header does not repeat them.
        /// </summary>
        public void CreateSectionHeader()
        {
            SectionHeader = (Section)Copy();
            SectionHeader.ClearChildren();
            SectionHeader.Height = 1f;
            SectionHeader.IsLogicalSection = true;
            SectionHeader.IsIterative = false;
            SectionHeader.SuppressIfEmpty = true;
            SectionHeader.KeepTogether = true;
            SectionHeader.Top = 0f;
            SectionHeader.Name = "SECTION_HEADER";
            SectionHeader.DataPath = "";
            SectionHeader.Parent = this;
            SectionHeader.NodePath += @"/S[@Name=""SECTION_HEADER""]";
            SectionHeader.ExternalPdf = null;
            SectionHeader.FeatureFlag = string.Empty;
            SectionHeader.ShowIfFeatureFlagIsAvailable = null;
        }

        /// <summary>
        /// Linear search of the direct children only, returning the first section whose name
        /// matches exactly, or null. Nested sections are not searched; FindSection does that.
        /// </summary>
        public Section GetSection(string sectionName)
        {
            for (int i = 0, cc = ChildrenCount; i < cc; i++)
            {
                Section sec = _children[i] as Section;

                if (sec != null && sec.Name == sectionName)
                {
                    return sec;
                }
            }

            return null;
        }

        /// <summary>
        /// Reports the first child that is a section, skipping tokens. With no section children the
        /// out value is null and the result false.
        /// </summary>
        public bool GetFirstSection(out Section firstSection)
        {
            for (int i = 0, cc = ChildrenCount; i < cc; i++)
            {
                Section sec = _children[i] as Section;

                if (sec != null)
                {
                    firstSection = sec;
                    return true;
                }
            }

            firstSection = null;
            return false;
        }

        /// <summary>
        /// Same direct-child name match as GetSection, returning only whether a match exists.
        /// </summary>
        public bool HasSection(string sectionName)
        {
            for (int i = 0, cc = ChildrenCount; i < cc; i++)
            {
                Section sec = _children[i] as Section;
                if (sec != null && sec.Name == sectionName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks only at direct children that are tokens and returns the first with the given name,
        /// or null.
        /// </summary>
        public Token GetToken(string tokenName)
        {
            for (int i = 0, cc = ChildrenCount; i < cc; i++)
            {
                Token tok = _children[i] as Token;

                if (tok != null && tok.Name == tokenName)
                {
                    return tok;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the child's Parent before adding it. A child already in the list is neither added
        /// again nor re-parented.
        /// </summary>
        public void Add(TokenBase t)
        {
            List<TokenBase> children = this.Children;
            if (children.Contains(t) == false)
            {
                t.Parent = this;
                children.Add(t);
            }
        }

        /// <summary>
        /// Inserts at the given position with the same duplicate check; the index must be valid for
        /// the current list.
        /// </summary>
        public void Add(int index, TokenBase t)
        {
            if (Children.Contains(t) == false)
            {
                t.Parent = this;
                _children.Insert(index, t);
            }
        }

        /// <summary>
        /// Only takes the child out of the list; its Parent reference is left unchanged.
        /// </summary>
        public void Remove(TokenBase o)
        {
            _children.Remove(o);
        }

        /// <summary>
        /// The index counts all direct children, tokens and sections alike.
        /// </summary>
        public void RemoveAt(int x)
        {
            Remove(Children[x]);
        }

        /// <summary>
        /// Removes only the first direct token with that name and reports whether one was found.
        /// </summary>
        public bool RemoveToken(string tokenName)
        {
            Token tok = GetToken(tokenName);

            if (tok != null)
            {
                _children.Remove(tok);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes only the first direct child section with that name and reports whether one was
        /// found.
        /// </summary>
        public bool RemoveSection(string sectionName)
        {
            Section sec = GetSection(sectionName);

            if (sec != null)
            {
                _children.Remove(sec);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Empties the list in place and does nothing when no list exists.
        /// </summary>
        public void RemoveChildren()
        {
            if (_children != null)
            {
                _children.Clear();
            }
        }

        /// <summary>
        /// Clones the section. Child tokens and sections are copied recursively through their own
        /// Copy. Events, fonts, PrintOnlyIf and ExternalPdf end up as the same objects on both
        /// sections.
        /// </summary>
        public override TokenBase Copy()
        {
            Section cp = new Section(OrientationData);

            // Base-class values are copied first, then the section-specific ones below.
            CopyValues(cp);

            cp.DefaultFont = DefaultFont;
            cp.Description = new MultiLangString(this.Description);
            cp.NodePath = NodePath;
            cp.DataOptions = DataOptions;
            cp.DataPath = DataPath;
            cp.ValueKey = ValueKey;
            cp.GroupID = GroupID;
            cp.PrintOnlyIf = PrintOnlyIf;
            cp.CurrentValue = CurrentValue;
            cp.CustomSection = CustomSection;
            // The header template is copied as well. The two print-header flags set here are also
            // carried by the _flags copy further down.
            if (SectionHeader != null)
            {
                cp.SectionHeader = (Section)SectionHeader.Copy();
                cp.PrintSecHeaderEachIteration = PrintSecHeaderEachIteration;
                cp.PrintSecHeaderFirstTime = PrintSecHeaderFirstTime;
            }
            cp.YourHelp = YourHelp;
            cp.OriginalHeight = OriginalHeight;

            cp._mainProgressCount = this._mainProgressCount;
            cp._mainProgressTotalCount = this._mainProgressTotalCount;
            cp.ContentsEntry = ContentsEntry;
            cp.MainProgress = MainProgress;
            cp.ProgressInit = ProgressInit;
            cp.ProgressStep = ProgressStep;
            cp.PageHeader = PageHeader;
            cp.PageFooter = PageFooter;

            // Copies every flag bit at once, including those already assigned above.
            cp._flags = _flags;
            cp.ExcludeFromParentSelectionList = ExcludeFromParentSelectionList;
            cp.ExternalPdf = ExternalPdf;
            cp.IsSketchSection = IsSketchSection;

            // With no children, the clone's child list is left as the constructor created it.
            int cc = ChildrenCount;
            if (cc > 0)
            {
                cp._children = new List<TokenBase>(cc);

                foreach (TokenBase tok in _children)
                {
                    cp._children.Add(tok.Copy());
                }
            }

            // The clone is always editable, whatever the source's read-only setting.
            cp.PropertyReadOnly = false;
            return cp;
        }

        /// <summary>
        /// Static wrappers that measure a child list using the list extension methods.
        /// </summary>
        public static float TotalHeight(List<TokenBase> objects)
        {
            return objects.TotalHeight();
        }

        public static float TotalWidth(List<TokenBase> objects)
        {
            return objects.TotalWidth();
        }

        /// <summary>
        /// Sets the width to the right-most child edge. Example: children at Left 0 width 3 and
        /// Left 2 width 4 give 6. With a parent 8 wide the width becomes 6; with a parent 5 wide it
        /// stays unchanged. With no children the width drops to 0 whenever the parent allows it.
        /// </summary>
        public void AdjustWidth()
        {
            float maxWidth = 0.0f;

            foreach (TokenBase t in Children)
            {
                float l = t.Left;
                float w = t.Width;

                if (l + w > maxWidth)
                {
                    maxWidth = l + w;
                }
            }

            if (Parent == null || maxWidth < Parent.Width)
            {
                Width = maxWidth;
            }
        }

        /// <summary>
        /// Passes the event subscriptions and both progress counters to another section, so its
        /// progress reports continue the same sequence.
        /// </summary>
        public void CopyProgressValuesTo(Section section)
        {
            CopyProgressEventsTo(section);
            section._mainProgressCount = this._mainProgressCount;
            section._mainProgressTotalCount = this._mainProgressTotalCount;
        }

        public void CopyProgressEventsTo(Section section)
        {
            section.ProgressInit = ProgressInit;
            section.ProgressStep = ProgressStep;
        }

        /// <summary>
        /// Entry point for print preparation. Only this top-level call inserts section headers; the
        /// recursive calls pass false because InsertSectionHeader already walks the whole tree.
        /// Returns true when any height changed.
        /// </summary>
        public bool FixForPrinting(Jalterel.Core.Project.Report.PrintFormat format, String cultureName, System.Drawing.Font reportFont = null)
        {
            return FixForPrinting(true, format, cultureName, reportFont);
        }

        /// <summary>
        /// Handles direct children in place. Text tokens are formatted, and those that wrap or chop
        /// are replaced; nested sections are handled recursively. At the end, children are
        /// repositioned if anything grew.
        /// </summary>
        bool FixForPrinting(bool insertSectionHeader, Jalterel.Core.Project.Report.PrintFormat format, String cultureName, System.Drawing.Font reportFont = null)
        {
            // Sections with these names are left untouched and report true.
            if (Name == "LOOKUP" || Name == "CONFIG")
                return true;

            if (insertSectionHeader)
                InsertSectionHeader();

            bool fixH = false;

            // ChildrenCount is read on every pass because wrapping replaces a token with zero, one
            // or several tokens.
            for (int i = 0; i < ChildrenCount; i++)
            {
                TokenBase t = Children[i];
                TextToken tt = t as TextToken;

                if (tt != null)
                {
                    float oldH = tt.Height;

                    // Tokens with this data path are forced onto a single line.
                    if (tt.DataPath == "@#")
                    {
                        tt.WrappingStyle = WrapStyle.NoWrapping;
                    }

                    // Formats the displayed value for the culture, based on the token's type.
                    // Numeric tokens also go through FixLongNumeric.
                    switch (tt.Type)
                    {
                        case TokenType.Date:
                            PrintHelper.FormatCurrentValue((DateToken)tt, cultureName);
                            break;

                        case TokenType.DateTime:
                            PrintHelper.FormatCurrentValue((DateTimeToken)tt, cultureName);
                            break;

                        case TokenType.Label:
                            PrintHelper.FormatCurrentValue((LabelToken)tt, cultureName);
                            break;

                        case TokenType.Numeric:
                            PrintHelper.FormatCurrentValue(tt as NumericToken, cultureName);
                            PrintHelper.FixLongNumeric(tt as NumericToken);
                            break;

                        case TokenType.Time:
                            PrintHelper.FormatCurrentValue((TimeToken)tt, cultureName);
                            break;

                        case TokenType.Text:
                            PrintHelper.FormatCurrentValue(tt, cultureName);
                            break;
                    }

                    if (tt.WrappingStyle == Jalterel.Core.Project.Report.WrapStyle.Wrap ||
                        tt.WrappingStyle == Jalterel.Core.Project.Report.WrapStyle.Chop)
                    {
                        // Splits the text into one token per line, using the coded-token wrapper
                        // when the token uses codes.
                        List<TokenBase> wraps = tt.UseCodes ?
                            PrintHelper.GetCodedTokenWrapInfo(tt, format) :
                            PrintHelper.GetWrapInfo(tt, format, reportFont);

                        // For chopping, lines whose bottom goes past the token's own bottom are
                        // dropped. Indexes are removed from highest to lowest so the earlier ones
                        // stay valid.
                        if (tt.WrappingStyle == WrapStyle.Chop && wraps.Count > 1)
                        {
                            List<int> toRemoveIds = new List<int>();
                            for (int wId = wraps.Count, w = 0; w < wId; w++)
                            {
                                Token wt = (Token)wraps[w];
                                if (wt.Top + wt.Height > tt.Top + tt.Height)
                                {
                                    toRemoveIds.Add(w);
                                }
                            }
                            toRemoveIds.Reverse();
                            foreach (int toRemove in toRemoveIds)
                            {
                                wraps.RemoveAt(toRemove);
                            }
                        }

                        // maxH is the lowest bottom edge among the wrapped lines, and adjY is how
                        // far that reaches past the original token.
                        float maxH = 0.0f;
                        for (int j = 0, wc = wraps.Count; j < wc; j++)
                        {
                            Token wt = (Token)wraps[j];
                            float wH = wt.Height + wt.Top;

                            if (maxH < wH)
                            {
                                maxH = wH;
                            }
                        }

                        float adjY = maxH - tt.Top - tt.Height;

                        // Example: token Top 1 and Height 0.2, with line bottoms 1.2, 1.4 and 1.6,
                        // gives adjY 0.4. A later child at Top 1.3 moves to 1.7, and the section
                        // grows to 1.6 if it was shorter.
                        if (adjY > 0.0f)
                        {
                            fixH = true;
                            //move all objects after tt to prevent inadvertent overlap
                            for (int j = ChildrenCount, x = i; x < j; x++)
                            {
                                if (Children[x].Top >= tt.Top + tt.Height)
                                {
                                    Children[x].Top += adjY;
                                }
                            }

                            if (maxH > Height)
                            {
                                Height = maxH;
                            }
                        }

                        // The token never ends up shorter than it was before wrapping.
                        if (tt.Height < oldH)
                        {
                            tt.Height = oldH;
                        }
                        // A bordered token becomes a BorderToken with the same rectangle and
                        // styling, which holds the lines as sub-tokens. The lines lose their own
                        // background and border, so the frame and fill are painted only once.
                        if (tt.DrawBorder)
                        {
                            BorderToken b = new BorderToken(OrientationData);
                            b.Width = tt.Width;
                            b.Height = tt.Height;
                            b.Top = tt.Top;
                            b.Left = tt.Left;
                            b.DrawBorder = tt.DrawBorder;
                            b.BorderStyle = tt.BorderStyle;
                            b.BorderWidth = tt.BorderWidth;
                            b.BorderColor = tt.BorderColor;
                            b.BorderRadius = tt.BorderRadius;
                            b.BackGroundColor = tt.BackGroundColor;
                            b.CurrentValue = "BORDER";

                            // A single line takes the PDF height of its font rather than the
                            // wrapped height.
                            if (wraps.Count == 1)
                            {
                                TextToken wtk0 = (TextToken)wraps[0];
                                wtk0.Height = PrintHelper.GetPDFFontHeight(wtk0.Font);
                            }
                            foreach (TextToken wtk in wraps)
                            {
                                wtk.BackGroundColor = System.Drawing.Color.Transparent;
                                wtk.BorderParent = b;
                                wtk.DrawBorder = false;
                            }

                            b.SubTokens.AddRange(wraps);
                            b.FixSubTokens();
                            b.Parent = this;
                            //expand
                            Token[] newToks = new Token[1]{b};
                            // Swaps the border token in at the same index. Decrementing i makes
                            // the loop visit that index again, now holding the border token.
                            _children.RemoveAt(i);
                            _children.InsertRange(i, newToks);
                            i--;
                        }
                        else
                        {
                            // A single line takes the token's full width and original height, and
                            // is no longer wrapped.
                            if (wraps.Count == 1)
                            {
                                TextToken wtk0 = (TextToken)wraps[0];
                                wtk0.Width = tt.Width;
                                wtk0.Height = oldH;
                                wtk0.WrappingStyle = WrapStyle.NoWrapping;
                            }
                            // With a background color, every line is nudged 0.005 down and right
                            // and made 0.005 taller.
                            if (tt.BackGroundColor != System.Drawing.Color.Transparent)
                            {
                                foreach (TextToken wtk in wraps)
                                {
                                    //if there's a bk color, we need to shift things down and right a bit
                                    wtk.Top = wtk.Top + 0.005F;
                                    wtk.Left = wtk.Left + 0.005F;
                                    wtk.Height = wtk.Height + 0.005F;
                                }
                            }
                            //contract
                            _children.RemoveAt(i);
                            // Replaces the token with its lines and moves i to the last inserted
                            // one. With no lines at all, i steps back, so the child that slid into
                            // this index is still visited.
                            _children.InsertRange(i, wraps);
                            i += wraps.Count - 1;
                        }
                    }
                }
                else if (t is Section)
                {
                    // The recursive call is written first so it runs even when fixH is already
                    // true.
                    fixH = ((Section)t).FixForPrinting(false, format, cultureName, reportFont) || fixH;
                }
                else if (t is CheckToken)
                {
                    PrintHelper.FormatCurrentValue((CheckToken)t);
                }

            }

            // The header template is prepared too, without the report font, so later copies of it
            // start out already formatted.
            if (SectionHeader != null)
            {
                SectionHeader.FixForPrinting(false, format, cultureName, null);
            }

            // Children are laid out again only when some height changed.
            if (fixH)
            {
                this.RepositionChildren(true);
            }

            return fixH;
        }

        /// <summary>
        /// Works bottom-up: each child section is fixed first, then measured. Sections are shrunk
        /// to their content, later siblings move up into the freed space, and sections left empty
        /// are removed. Fill lines found among this section's own children only mark
        /// _needToFixFillLines; they are split when this section's parent calls SplitFillLines on
        /// it.
        /// </summary>
        public void FixSizeToContents(bool stripEmbeddedPdfs)
        {
            if (Name == "LOOKUP")
                return;

            for (int i = 0; i < ChildrenCount; i++)
            {
                Section sec = _children[i] as Section;

                if (sec != null)
                {
                    sec.FixSizeToContents(stripEmbeddedPdfs);

                    // totalSecH is measured before any empty sub-sections are removed below.
                    float totalSecH = TotalHeight(sec._children);
                    // Shrinks when a size-to-contents section is taller than its content. It also
                    // shrinks a section that has children, has grown past OriginalHeight and is
                    // taller than its content.
                    if (
                        (sec.SizeToContents && sec.Height > totalSecH) ||
                        ((sec.ChildrenCount > 0)
                        && (sec.Height > sec.OriginalHeight)
                        && (totalSecH < sec.Height)
                        && !sec.SizeToContents)
                        )
                    {
                        float oldH = sec.Height;
                        float sizeDiff = 0.0f;

                        // Size-to-contents sections fit their content exactly. Others never go
                        // below OriginalHeight. Example: height 5, original 2, content 3 gives 3,
                        // a difference of 2.
                        if (sec.SizeToContents)
                        {
                            sec.RemoveEmptySections();

                            sec.Height = totalSecH;
                            sizeDiff = oldH - sec.Height;
                        }
                        else if (sec.OriginalHeight > 0.0f)
                        {
                            sec.Height = (totalSecH > sec.OriginalHeight) ? totalSecH : sec.OriginalHeight;
                            sizeDiff = oldH - sec.Height;
                        }
                        if (sizeDiff > 0.0f)
                        {
                            // A section as wide as its parent moves every later sibling up by the
                            // difference. A narrower one moves only the children stacked under it,
                            // through MoveMovedObjects.
                            if (sec.Parent != null && SysMath.CompareFloats(sec.Width, sec.Parent.Width) == 0)
                            {
                                for (int j = ChildrenCount, x = i + 1; x < j; x++)
                                {
                                    _children[x].Top -= sizeDiff;
                                }
                            }
                            else
                            {
                                this.MoveMovedObjects(sec, i + 1, sizeDiff);
                            }
                        }
                        else
                        {
                            // When nothing shrank, the fill lines are split and the empty-section
                            // check below is skipped.
                            sec.SplitFillLines();
                            continue;
                        }
                    }

                    // A section left with no children is dropped unless it is special, or unless
                    // it has its own PDF and PDFs are not being stripped. Decrementing i keeps the
                    // loop at the same index.
                    if (sec.ChildrenCount < 1 && !SpecialSectionNames.IsSpecialSection(sec))
                    {
                        if (stripEmbeddedPdfs || !sec.HasEmbeddedPdf(false))
                        {
                            _children.RemoveAt(i);
                            i--;
                        }
                    }

                    sec.SplitFillLines();
                }
                else if (!_needToFixFillLines)
                {
                    // The search for fill lines stops once one has been found.
                    LineToken line = _children[i] as LineToken;

                    if (line != null && line.FillSection)
                    {
                        _needToFixFillLines = true;
                    }
                }
            }

            // The header template gets the same pass, and its fill lines are split at once.
            if (SectionHeader != null)
            {
                SectionHeader.FixSizeToContents(stripEmbeddedPdfs);
                SectionHeader.SplitFillLines();
            }
        }

        /// <summary>
        /// Each fill line is first extended downward, then cut into 0.05-tall copies. Example: Top
        /// 1 and Height 0.12 give pieces starting at 1, 1.05 and 1.1, the last one 0.02 tall. The
        /// copies are not fill lines, so they are never split again.
        /// </summary>
        private void SplitFillLines()
        {
            if (_needToFixFillLines)
            {
                List<Token> toInsert = new List<Token>(1);

                // Shared across all lines: once one line finds no sections after it, the later
                // lines skip that search.
                bool processChildSections = true;
                for (int j = this.Children.Count, i = 0; i < j; i++)
                {
                    LineToken t = this.Children[i] as LineToken;

                    if (t != null && t.FillSection)
                    {
                        this.FixLineTokenHeight(i, t, ref processChildSections);

                        // The bottom edge is rounded to four decimals before slicing.
                        float y = (float)Math.Round(t.Top + t.Height, 4);
                        float top = t.Top;
                        while (top < y)
                        {
                            LineToken newVertLine = (LineToken)t.Copy();
                            newVertLine.FillSection = false;
                            newVertLine.Top = top;
                            if (top + 0.05f < y)
                            {
                                newVertLine.Height = 0.05f;
                                top += 0.05f;
                            }
                            else
                            {
                                newVertLine.Height = y - top;

                                top = y;
                            }

                            toInsert.Add(newVertLine);
                        }

                        // The original line is removed, and the index and count step back so the
                        // next child is not skipped.
                        this.Children.RemoveAt(i);
                        i--;
                        j--;
                    }
                }

                // The pieces are appended after the loop, and the children are then sorted by
                // vertical position to restore top-to-bottom order.
                foreach (Token tok in toInsert)
                {
                    this.Children.Add(tok);
                }

                TokenBaseListExtentions.SortObjectsByY(this._children, true);
            }
            // Cleared even when nothing was split, so each FixSizeToContents pass starts fresh.
            _needToFixFillLines = false;
        }
        //as lines are designed for incomplete sections, they may or may not be continued on a hpt break.
        //We can assume that all lines continue to the end of the page.
        private void FixLineTokenHeight(int lineTokIdx, LineToken lineTok, ref bool processChildSections)
        {
            // Extends the line down to the top of the first later section (in list order) that
            // starts below it and spans the line's Left. Example: line Top 1 and Left 2, section
            // Top 3, Left 0, Width 5 gives height 2. With no such section, the line reaches this
            // section's bottom.
            float diff = 0.0f;

            if (processChildSections)
            {
                bool noSecs = true;
                //0.1 Find one that needs to extend.
                for (int j = ChildrenCount, x = lineTokIdx + 1; x < j; x++)
                {
                    Section sec = _children[x] as Section;

                    if (sec != null)
                    {
                        noSecs = false;

                        if (sec.Top > lineTok.Top && lineTok.Left >= sec.Left && lineTok.Left <= sec.Left + sec.Width)
                        {
                            diff = sec.Top - lineTok.Top;
                            break;
                        }
                    }
                }

                // When no section follows this line in the list, processChildSections is turned
                // off so later lines skip the search.
                if (noSecs)
                    processChildSections = false;
            }

            if (diff == 0.0f)
            {
                diff = this._height - lineTok.Top;
            }

            //0.2 Expand
            lineTok.Height = diff;
        }


        /// <summary>
        /// Tests whether moving child y up by sizeDiff would overlap an earlier child. A moved
        /// token is checked only against sections, since other tokens are skipped; a moved section
        /// is checked against every earlier child.
        /// </summary>
        bool CausesBackwardCollision(int y, float sizeDiff)
        {
            TokenBase t0 = _children[y];
            bool t0IsToken = t0 is Token;
            RectangleF r0 = new RectangleF(t0.Left, t0.Top - sizeDiff, t0.Width, t0.Height);
            y--;
            for (; y >= 0; y--)
            {
                t0 = _children[y];
                if (t0IsToken && t0 is Token)
                    continue;

                RectangleF r1 = new RectangleF(t0.Left, t0.Top, t0.Width, t0.Height);
                // A hit counts only when the moved rectangle's top would sit above the other's
                // bottom, compared with CompareFloats.
                if (r0.IntersectsWith(r1) && SysMath.CompareFloats(r0.Y, r1.Y + r1.Height) < 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search that stops at the first token PrintHelper does not judge empty for
        /// the culture.
        /// </summary>
        public bool HasNonEmptyToken(String cultureName)
        {
            bool retVal = false;

            for (int i = 0, cc = ChildrenCount; i < cc; i++)
            {
                if (Children[i] is Token)
                {
                    if (!PrintHelper.IsTokenEmpty(Children[i] as Token, cultureName))
                    {
                        retVal = true;
                        break;
                    }
                }
                else if (Children[i] is Section && ((Section)Children[i]).HasNonEmptyToken(cultureName))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// A section is non-empty when it has its own PDF, a direct token marked TreatAsData, or a
        /// non-empty nested section. Tokens not treated as data are ignored, and a section with no
        /// children counts as empty.
        /// </summary>
        public bool IsSectionEmpty()
        {
            if (this.HasEmbeddedPdf(false))
                return false;

            bool retVal = true;
            
            for (int i = 0, c = ChildrenCount; i < c; i++)
            {
                if (_children[i] is Token)
                {
                    Token tok = _children[i] as Token;
                    if (!tok.TreatAsData)
                        continue;

                    retVal = false;
                    break;
                }
                else if (_children[i] is Section)
                {
                    Section tmpSec = _children[i] as Section;
                    if (!tmpSec.IsSectionEmpty())
                    {
                        retVal = false;
                        break;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Depth-first search of the whole subtree, this section included. A match needs both the
        /// name and the node path to be equal, and the first match in child order wins.
        /// </summary>
        public Section FindSection(String secName, String secNodePath)
        {
            Section foundSec = null;
            if (Name == secName && NodePath == secNodePath)
            {
                foundSec = this;
            }
            else
            {
                for (int i = ChildrenCount, c = 0; c < i && foundSec == null; c++)
                {
                    Section chSec = _children[c] as Section;
                    if (chSec != null)
                    {
                        if (chSec.Name == secName && chSec.NodePath == secNodePath)
                        {
                            foundSec = chSec;
                        }
                        else
                        {
                            foundSec = chSec.FindSection(secName, secNodePath);
                        }
                    }
                }
            }

            return foundSec;
        }

        /// <summary>
        /// Recurses only into child sections shorter than their content, then sets this section's
        /// height to its content total. This can make the section shorter as well as taller.
        /// </summary>
        public void ResizeToContents()
        {
            if (HasChildren)
            {
                foreach (TokenBase t in _children)
                {
                    Section sec = t as Section;
                    if (sec != null)
                    {
                        float childH = TotalHeight(sec.Children);
                        if (sec.Height < childH)
                        {
                            sec.ResizeToContents();
                        }
                    }
                }
            }
            Height = TotalHeight(_children);
        }

        /// <summary>
        /// A root section, or one placed directly in a Report, is always valid. Otherwise the
        /// section must lie inside its parent, and its content must fit within its own size up to
        /// CompareFloats tolerance.
        /// </summary>
        public override bool IsValidPosition()
        {
            if (Parent == null || Parent is Report)
            {
                return true;
            }

            return
                Left >= 0.0f &&
                Top >= 0.0f &&
                Top + Height <= Parent.Height &&
                Left + Width <= Parent.Width &&
                SysMath.CompareFloats(TotalWidth(_children),Width) < 1 &&
                SysMath.CompareFloats(TotalHeight(_children),Height) < 1;
 
        }

        /// <summary>
        /// Hit test that includes the edges; the comparisons go through CompareFloats rather than
        /// exact equality.
        /// </summary>
        public virtual bool Contains(PointF p)
        {
            if (SysMath.CompareFloats(p.X, Left) > -1 &&
                SysMath.CompareFloats(p.X, (Left + Width)) < 1 &&
                SysMath.CompareFloats(p.Y, Top) > -1 &&
                SysMath.CompareFloats(p.Y, (Top + _height)) < 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only ever grows the section, never shrinks it. Docked children are placed before
        /// measuring, then nested sections are fixed after this one.
        /// </summary>
        public void FixSize()
        {
            _children.FixImmediateDockedChildPosition();
            if (TotalHeight(_children) > _height)
            {
                Height = TotalHeight(_children);
            }
            if (TotalWidth(_children) > Width)
            {
                Width = TotalWidth(_children);
            }
            foreach (TokenBase tb in _children)
            {
                Section sec = tb as Section;
                if (sec != null)
                {
                    sec.FixSize();
                }
            }
        }

        /// <summary>
        /// Clamps this section to maxWidth, then clamps each child recursively to the resulting
        /// width. Example: with width 8, a child at Left 6 and width 3 is cut to width 2.
        /// </summary>
        public void SetMaxWidth(float maxWidth)
        {
            if (Width > maxWidth)
            {
                Width = maxWidth;
            }
            if (HasChildren)
            {
                float w = this.Width;
                foreach (TokenBase tok in _children)
                {

                    Section sec = tok as Section;
                    if (sec != null)
                    {
                        sec.SetMaxWidth(w);
                        float nL = sec.Left;
                        if (nL + sec.Width > w)
                        {
                            sec.Width = w - nL;
                        }
                    }
                    else
                    {
                        Token t = tok as Token;
                        float nL = t.Left;
                        if (nL + t.Width > w)
                        {
                            t.Width = w - nL;
                        }                    
                    }
                }
            }
        }

        /// <summary>
        /// Works depth-first. Names are compared only among siblings of the same parent.
        /// </summary>
        public void RenameDuplicateSections()
        {
            List<String> knownSections = new List<String>(1);
            for (int i = ChildrenCount, c = 0; c < i; c++)
            {
                Section sec = Children[c] as Section;

                if (sec != null)
                {
                    sec.RenameDuplicateSections();
                    String name = sec.Name;

                    // A duplicate's trailing number is incremented, or "1" is appended when it has
                    // none. Decrementing c rechecks the new name until it is unique. Example: with
                    // "Item" and "Item1" already present, a third "Item" becomes "Item1" and then
                    // "Item2".
                    if (knownSections.Contains(name))
                    {
                        Match match = Regex.Match(name, @"[0-9]+$");
                        int index = 1;

                        if (match.Success)
                        {
                            String str = name.Substring(match.Index, match.Length);
                            name = name.Substring(0, match.Index);

                            // When the trailing digits are too long for an int, counting restarts,
                            // so the name ends in 1.
                            if (!int.TryParse(str, out index))
                            {
                                index = 0;
                            }
                            index++;
                        }

                        sec.Name = name + index;
                        c--;
                    }
                    else
                    {
                        knownSections.Add(name);
                    }
                }
            }

        }

        /// <summary>
        /// Collects distinct colors from every token in the subtree and from the header templates,
        /// in order of first appearance.
        /// </summary>
        public List<Color> GetAllColors()
        {
            List<Color> colorList = new List<Color>(1);

            for (int i = ChildrenCount, c = 0; c < i; c++)
            {
                Token t = _children[c] as Token;

                if (t != null)
                {
                    CheckForColor(colorList, t);
                    continue;
                }

                foreach (Color _c in ((Section)_children[c]).GetAllColors())
                {
                    CheckForColor(colorList, _c);
                }
            }

            if (SectionHeader != null)
            {
                foreach (Color _c in SectionHeader.GetAllColors())
                {
                    CheckForColor(colorList, _c);
                }
            }

            return colorList;
        }

        /// <summary>
        /// Every token adds its background and border colors. Text tokens add their font color,
        /// line tokens their line color, and border tokens add the colors of their sub-tokens
        /// recursively.
        /// </summary>
        public void CheckForColor(List<Color> l, Token t)
        {

            CheckForColor(l, t.BackGroundColor);
            CheckForColor(l, t.BorderColor);

            TextToken tt = t as TextToken;
            if (tt != null)
            {
                CheckForColor(l, tt.FontColor);
                return;
            }

            LineToken _lt = t as LineToken;
            BorderToken bt = t as BorderToken;
            if (_lt != null)
            {
                CheckForColor(l, _lt.LineColor);
                return;
            }

            if (bt != null)
            {
                foreach (Token _t in bt.SubTokens)
                {
                    CheckForColor(l, _t);
                }
            }
        }

        /// <summary>
        /// Collects distinct fonts in the same way as GetAllColors, with duplicates judged by
        /// Font.Equals.
        /// </summary>
        public List<Font> GetAllFonts()
        {
            List<Font> fontList = new List<Font>(1);

            for (int i = ChildrenCount, c = 0; c < i; c++)
            {
                Token t = _children[c] as Token;

                if (t != null)
                {
                    CheckForFont(t, fontList);
                    continue;
                }
                foreach (Font f in ((Section)_children[c]).GetAllFonts())
                {
                    CheckForFont(fontList, f);
                }
            }

            if (SectionHeader != null)
            {
                foreach (Font f in SectionHeader.GetAllFonts())
                {
                    CheckForFont(fontList, f);
                }
            }

            return fontList;
        }

        /// <summary>
        /// Text tokens add their font, and border tokens contribute their sub-tokens' fonts
        /// recursively.
        /// </summary>
        private static void CheckForFont(Token t, List<Font> l)
        {
            TextToken tt = t as TextToken;
            if (tt != null)
                if (!l.Contains(tt.Font))
                    l.Add(tt.Font);

            BorderToken bt = t as BorderToken;
            if (bt != null)
                foreach (TokenBase _t in bt.SubTokens)
                    CheckForFont((Token)_t, l);
        }

        /// <summary>
        /// True when any nested section is a table-of-contents section with a non-empty entry. A
        /// section that is not one of these is searched in its own turn.
        /// </summary>
        public bool HasTOCEntry()
        {
            bool retVal = false;
            foreach (TokenBase tok in Children)
            {
                Section sec = tok as Section;
                if (sec != null)
                {
                    if (sec.TableContent && sec.ContentsEntry.Length > 0)
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = sec.HasTOCEntry();
                    }
                }
                if (retVal) break;
            }
            return retVal;
        }

        /// <summary>
        /// Collects entries in tree order. A section that contributes its own entry is not searched
        /// further, so entries nested inside it are left out.
        /// </summary>
        public List<String> GetTOCEntries()
        {
            List<String> TOCEntries = new List<String>();
            foreach (TokenBase tok in Children)
            {
                Section sec = tok as Section;
                if (sec != null)
                {
                    if (sec.TableContent && sec.ContentsEntry.Length > 0)
                    {
                        TOCEntries.Add(sec.ContentsEntry);
                    }
                    else
                    {
                        TOCEntries.AddRange(sec.GetTOCEntries());
                    }
                }
            }
            return TOCEntries;
        }

        /// <summary>
        /// System.Drawing Color equality also compares whether a color is named, so Color.Red and
        /// an ARGB-built red are listed separately.
        /// </summary>
        private static void CheckForColor(List<Color> l, Color c)
        {
           if (!l.Contains(c))
                l.Add(c);
        }

        private static void CheckForFont(List<Font> l, Font f)
        {
            if (!l.Contains(f))
                l.Add(f);
        }

        /// <summary>
        /// An empty array counts as no PDF. Only with searchChildren are descendant sections
        /// checked, stopping at the first one found.
        /// </summary>
        public bool HasEmbeddedPdf(bool searchChildren = false)
        {
            bool retVal = false;

            if (ExternalPdf != null && ExternalPdf.Length > 0)
            {
                retVal = true;
            }
            else
            {
                if (searchChildren)
                {
                    foreach (TokenBase b in Children)
                    {
                        Section sec = b as Section;
                        if (sec != null)
                        {
                            retVal = sec.HasEmbeddedPdf(true);
                            if (retVal)
                                break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Looks only at direct children, removing childless sections that are not special and have
        /// no PDF of their own. Decrementing i keeps the loop on the index that just shifted.
        /// </summary>
        void RemoveEmptySections()
        {
            for (int i = 0; i < ChildrenCount; i++)
            {
                Section sec = Children[i] as Section;

                if (sec != null && sec.ChildrenCount < 1 && !SpecialSectionNames.IsSpecialSection(sec) && !sec.HasEmbeddedPdf(false))
                {
                    Children.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Places a header copy at the top, at this section's full width. A size-to-contents header
        /// has its height fixed to its content. RepositionChildren then lays out all children again
        /// with the header first.
        /// </summary>
        void InsertSectionHeader(Section sectionHeader)
        {
            sectionHeader.Top = 0.0f;

            sectionHeader.Width = Width;

            if (sectionHeader.SizeToContents)
            {
                sectionHeader.Height = TotalHeight(sectionHeader._children);
                sectionHeader.SizeToContents = false;
            }

            _children.Insert(0, sectionHeader);

            this.RepositionChildren(true);
        }

        /// <summary>
        /// Handles nested sections first, so a header inserted here is not itself searched for
        /// headers.
        /// </summary>
        void InsertSectionHeader()
        {
            List<String> printedHeaderSections = null;
            for (int i = this.ChildrenCount, c = 0; c < i; c++)
            {
                Section sec = _children[c] as Section;

                if (sec != null)
                {
                    sec.InsertSectionHeader();

                    if (sec.SectionHeader != null)
                    {
                        // Every section with this flag receives its own header copy. The flag is
                        // then cleared so a later call does not insert another one.
                        if (sec.PrintSecHeaderEachIteration)
                        {
                            sec.InsertSectionHeader((Section)sec.SectionHeader.Copy());
                            sec.PrintSecHeaderEachIteration = false;
                        }
                        else if (sec.PrintSecHeaderFirstTime)
                        {
                            // Names are tracked per parent, so only the first child section with a
                            // given name receives a header; the list is created when first needed.
                            if (printedHeaderSections == null || !printedHeaderSections.Contains(sec.Name))
                            {
                                if (printedHeaderSections == null) printedHeaderSections = new List<string>();
                                printedHeaderSections.Add (sec.Name);
                                sec.InsertSectionHeader((Section)sec.SectionHeader.Copy());
                            }
                        }

                        // Clears the first-time flag on the section that received the header and
                        // on every later section with the same name.
                        if (sec.PrintSecHeaderFirstTime && printedHeaderSections != null && printedHeaderSections.Contains(sec.Name))
                        {
                            sec.PrintSecHeaderFirstTime = false;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Walks the siblings after the shrunk section s. A child moves up when it overlaps any
        /// already-moved object horizontally and lies entirely below s's new bottom. Sections that
        /// move join the set so the children under them follow; the walk stops at the first move
        /// that would cause a collision.
        /// </summary>
        void MoveMovedObjects(Section s, int childStart, float amount)
        {
            List<TokenBase> movedObjects = new List<TokenBase>(1);
            movedObjects.Add(s);
            for (int j = this.ChildrenCount, x = childStart; x < j; x++)
            {
                bool needToMove = false;
                foreach (TokenBase tb in movedObjects)
                {
                    if (ObjectNeedsMoved(tb, _children[x]))
                    {
                        needToMove = true;
                        break;
                    }
                }

                if (needToMove && _children[x].Top > s.Top + s.Height)
                {
                    if (CausesBackwardCollision(x, amount))
                        break;
                    Children[x].Top -= amount;
                    if (_children[x] is Section)
                    {
                        movedObjects.Add(_children[x]);
                    }
                }
            }
        }

        /// <summary>
        /// True when the two objects share a left edge, share a right edge, or overlap
        /// horizontally. The vertical extent of 2 only keeps the rectangles non-empty. Example:
        /// spans 0–4 and 4–6 only touch, so the result is false.
        /// </summary>
        static bool ObjectNeedsMoved(TokenBase s, TokenBase o)
        {
            float sl = s.Left;
            float ol = o.Left;

            if (sl == ol) return true;

            float sw = s.Width;
            float ow = o.Width;

            if (sl + sw == o.Left + ow) return true;

            RectangleF h = new RectangleF(sl, 0, sw, 2);
            RectangleF o1 = new RectangleF(ol, 0, ow, 2);

            if (h.IntersectsWith(o1)) return true;

            return false;
        }

        /// <summary>
        /// Extends every fill line among the direct children without cutting them into pieces.
        /// </summary>
        public void FixLineTokenHeights()
        {
            bool processChildSections = true;
            for (int j = this.ChildrenCount, i = 0; i < j; i++)
            {
                LineToken t = this.Children[i] as LineToken;

                if (t != null && t.FillSection)
                {
                    FixLineTokenHeight(i, t, ref processChildSections);
                }
            }
        }

        /// <summary>
        /// Takes geometry, description and the listed settings from another section. Flags are
        /// copied one by one, so bits not listed keep their current values. Children, paths and the
        /// header template are left unchanged, and Description ends up as the same object.
        /// </summary>
        public void PopulateFromLookup(Section relatedSection)
        {
            Name = relatedSection.Name;
            Description = relatedSection.Description;
            _lTop = relatedSection._lTop;
            _pTop = relatedSection._pTop;
            _lLeft = relatedSection._lLeft;
            _pLeft = relatedSection._pLeft;
            _height = relatedSection._height;
            _lWidth = relatedSection._lWidth;
            _pWidth = relatedSection._pWidth;
            IsIterative = relatedSection.IsIterative;
            IsFillPage = relatedSection.IsFillPage;
            GroupID = relatedSection.GroupID;
            SizeToContents = relatedSection.SizeToContents;
            SuppressIfEmpty = relatedSection.SuppressIfEmpty;
            TableContent = relatedSection.TableContent;
            KeepTogether = relatedSection.KeepTogether;

            PageBreakAfter = relatedSection.PageBreakAfter;
            PageBreakBefore = relatedSection.PageBreakBefore;

            SuppressHeader = relatedSection.SuppressHeader;
            SuppressFooter = relatedSection.SuppressFooter;

            HorizontalIteration = relatedSection.HorizontalIteration;
            PuzzleIteration = relatedSection.PuzzleIteration;

            PrintSecHeaderEachIteration = relatedSection.PrintSecHeaderEachIteration;
            PrintSecHeaderFirstTime = relatedSection.PrintSecHeaderFirstTime;

            MainProgress = relatedSection.MainProgress;
            
            PageHeader = relatedSection.PageHeader;
            PageFooter = relatedSection.PageFooter;

            ExternalPdf = relatedSection.ExternalPdf;

            FeatureFlag = relatedSection.FeatureFlag;
            ShowIfFeatureFlagIsAvailable = relatedSection.ShowIfFeatureFlagIsAvailable;
        }

        /// <summary>
        /// Returns the section's own page header text when there is one. With searchParent, it
        /// tries each ancestor in turn, starting with the parent. The walk stops before moving into
        /// an ancestor named BODY, but a parent named BODY is still checked.
        /// </summary>
        public bool HasSectionPageHeader(out String pgHeaderDesc, Boolean searchParent)
        {
            pgHeaderDesc = PageHeader;
            if (searchParent && pgHeaderDesc.Length == 0 && Parent != null)
            {
                Section rootSec = Parent;
                do
                {
                    if (rootSec.PageHeader.Length > 0)
                    {
                        pgHeaderDesc = rootSec.PageHeader;
                        break;
                    }
                    rootSec = rootSec.Parent;
                } while (rootSec != null && rootSec.Name != "BODY");
            }
            return pgHeaderDesc.Length > 0;
        }

        /// <summary>
        /// Same ancestor walk as HasSectionPageHeader, applied to page footers.
        /// </summary>
        public bool HasSectionPageFooter(out String pgFooterDesc, Boolean searchParent)
        {
            pgFooterDesc = PageFooter;
            if (searchParent && pgFooterDesc.Length == 0 && Parent != null)
            {
                Section rootSec = Parent;
                do
                {
                    if (rootSec.PageFooter.Length > 0)
                    {
                        pgFooterDesc = rootSec.PageFooter;
                        break;
                    }
                    rootSec = rootSec.Parent;
                } while (rootSec != null && rootSec.Name != "BODY");
            }
            return pgFooterDesc.Length > 0;
        }

        /// <summary>
        /// One font object shared by every section that has no font of its own.
        /// </summary>
        private static readonly Font _defaultStaticFont = FontCache.GetFont("Times New Roman", 10);
    }
}
