/*
 * Holds the dimensions, use and cost settings of an agricultural building valuation, stores them
 * in the estimate's symbol tree, and prices the building. Each Put method assigns a value and
 * raises a change notice only when the value differs. ReadFromEstData and WriteToEstData first
 * defer to the base class, then move the same tags in the same order through one shared filter.
 * Settings are copied between the valuation and the document's XTSettings, and CompareSettings may
 * reload the program's settings through GetNewSettings. CalculateTotalValuation gathers input,
 * quantifies price list items through AgrEvalHandler, then builds subtotals, fees and the
 * replacement and ACV totals.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

namespace XV
{
    /// <summary>
    /// The agricultural valuation data (barns, sheds and grain bins). Written from its callers:
    /// AgrEvalHandler reads the building's dimensions, the estimate manager (227) and the writer
    /// window (149) open it over an estimate. The agricultural pages share the commercial page
    /// layout (074 treats both alike), so the UI sections are the commercial ones; the tree holds no
    /// agricultural question sections, so none are listed here.
    /// </summary>
    public class XVDataAgr : XVData
    {
        /// <summary>
        /// Each tag is the key a value is stored under in the estimate's symbol tree, and both
        /// reading and writing use it. Renaming one means values saved under the old key are no
        /// longer read back.
        /// </summary>
        private const string TAG_PURPOSE_OR_USE = "PURPOSE_OR_USE";
        private const string TAG_LENGTH = "LENGTH";
        private const string TAG_WIDTH = "WIDTH";
        private const string TAG_DIAMETER = "DIAMETER";
        private const string TAG_HEIGHT = "HEIGHT";
        private const string TAG_BUSHEL_CAPACITY = "BUSHEL_CAPACITY";
        private const string TAG_NUMBER_STORIES = "NUMBER_STORIES";
        private const string TAG_NUMBER_STORIES_TAG = "NUMBER_STORIES_TAG";
        private const string TAG_STORY_HEIGHT = "STORY_HEIGHT";
        private const string TAG_DIMENSIONED_BY = "DIMENSIONED_BY";
        private const string TAG_DISABLED_CONTROL = "DISABLED_CONTROL";

        /// <summary>
        /// Static, so all agricultural valuations share one table built from the commercial UI
        /// section tags and the commercial Owner and Count values. UISectionValues returns it.
        /// </summary>
        private static readonly XVValues _uiSectionValues = new XVValues(XVDataCmc.xvDataUISectionTags,
            (int)XVDataCmc.CmcUiSection.Owner, (int)XVDataCmc.CmcUiSection.Count);

        /// <summary>
        /// ReadFromEstData fills these fields through ref arguments rather than through the Put
        /// methods, so loading an estimate raises no change notice.
        /// </summary>
        private int _length;
        private int _width;
        private int _diameter;
        private int _height;
        private int _bushelCapacity;
        /// <summary>
        /// Held as a double, so a fractional count such as 1.5 is kept as it is, unlike the integer
        /// dimensions.
        /// </summary>
        private double _numberOfStories;
        private int _storyHeight;
        /// <summary>
        /// Starts as an empty string, so DimensionedBy is not null before the first read.
        /// </summary>
        private string _dimensionedBy = "";

        /// <summary>
        /// Creates a non-temporary instance.
        /// </summary>
        public XVDataAgr(EstData estData2)
            : this(estData2, false)
        {
        }

        /// <summary>
        /// Passes "AGRICULTURAL" to the base class. Of the six kind flags set here, only
        /// IsAgricultural is true, and the question arrays are allocated after the flags are set.
        /// </summary>
        public XVDataAgr(EstData estData2, bool temporary)
            : base(estData2, "AGRICULTURAL", temporary)
        {
            IsResidential = false;
            IsCommercial = false;
            IsAgricultural = true;
            IsCondoBWI = false;
            IsCondoAB = false;
            IsManHome = false;
            AllocateQuestionArrays();
        }

        #region Dimensions

        /// <summary>
        /// These dimensions are read-only from outside; a caller changes them only through the Put
        /// methods below.
        /// </summary>
        public override int Length { get { return _length; } }
        public override int Width { get { return _width; } }
        public override int Diameter { get { return _diameter; } }
        public override int Height { get { return _height; } }
        public override int BushelCapacity { get { return _bushelCapacity; } }
        public override double NumberOfStories { get { return _numberOfStories; } }

        /// <summary>
        /// "LWP" (length, width and perimeter) makes the eave height the story height.
        /// </summary>
        public override string DimensionedBy { get { return _dimensionedBy; } }

        /// <summary>
        /// The private setters leave the Put methods as the only outside way to change these
        /// values, so a change from outside always goes through the check that raises the notice.
        /// </summary>
        public string NumberOfStoriesTag { get; private set; } = "";
        public int StoryHeight { get { return _storyHeight; } }
        public int NumberOfUnits { get; private set; }
        public int DisabledControl { get; private set; }

        /// <summary>
        /// Each Put compares the new value with the current one first. For example, PutLength(40)
        /// when the length is already 40 does nothing, so rewriting an unchanged value raises no
        /// change notice.
        /// </summary>
        public void PutLength(int value) { if (value != _length) { _length = value; CommunicationInstance.Changed(); } }
        public void PutWidth(int value) { if (value != _width) { _width = value; CommunicationInstance.Changed(); } }
        public void PutDiameter(int value) { if (value != _diameter) { _diameter = value; CommunicationInstance.Changed(); } }
        public void PutHeight(int value) { if (value != _height) { _height = value; CommunicationInstance.Changed(); } }
        public void PutBushelCapacity(int value) { if (value != _bushelCapacity) { _bushelCapacity = value; CommunicationInstance.Changed(); } }
        /// <summary>
        /// Compares the doubles exactly: 1.5 against 1.5 is no change, but 1.5 against 1.50001 is.
        /// </summary>
        public void PutNumberOfStories(double value) { if (value != _numberOfStories) { _numberOfStories = value; CommunicationInstance.Changed(); } }
        /// <summary>
        /// The string != operator compares contents, so passing an equal string held in a different
        /// instance is no change.
        /// </summary>
        public void PutNumberOfStoriesTag(string value) { if (value != NumberOfStoriesTag) { NumberOfStoriesTag = value; CommunicationInstance.Changed(); } }
        public void PutStoryHeight(int value) { if (value != _storyHeight) { _storyHeight = value; CommunicationInstance.Changed(); } }
        public void PutNumberOfUnits(int value) { if (value != NumberOfUnits) { NumberOfUnits = value; CommunicationInstance.Changed(); } }
        public void PutDimensionedBy(string value) { if (value != _dimensionedBy) { _dimensionedBy = value; CommunicationInstance.Changed(); } }
        public void PutDisabledControl(int value) { if (value != DisabledControl) { DisabledControl = value; CommunicationInstance.Changed(); } }

        #endregion

        #region Reading and writing the estimate

        /// <summary>
        /// If the base read fails, this returns false before any agricultural tag is read.
        /// </summary>
        public override bool ReadFromEstData()
        {
            if (!base.ReadFromEstData())
                return false;

            // Every read goes to XpertVars through the one filter from GetStandardFilter, the same
            // pairing that WriteToEstData uses, so each value is read from the key it was written
            // under.
            ABSymbolTree3Doc data = EstData.Info.XpertVars;
            ABPairSet filter = GetStandardFilter();
            // Values kept by the base class are loaded into locals and passed to their Put methods
            // with false as the second argument. Values owned here go straight into fields or
            // private setters.
            int yearBuilt = 0;
            ReadInt(data, filter, TAG_YEAR_BUILT, ref yearBuilt);
            PutYearBuilt(yearBuilt, false);
            string purposeOrUse = "";
            ReadString(data, filter, TAG_PURPOSE_OR_USE, ref purposeOrUse);
            PutPurposeOrUse(purposeOrUse, false);
            string purposeOrUseDesc = "";
            // The description uses the commercial tag, so commercial and agricultural valuations
            // store it under the same key.
            ReadString(data, filter, XVDataCmc.TAG_PURPOSE_OR_USE_DESC, ref purposeOrUseDesc);
            PurposeOrUseDesc = purposeOrUseDesc;
            double totalSF = 0;
            ReadDouble(data, filter, TAG_TOTAL_SF, ref totalSF);
            PutTotalSF(totalSF, false);
            double perimeter = 0;
            ReadDouble(data, filter, TAG_PERIMETER, ref perimeter);
            PutPerimeter(perimeter, false);
            // These read straight into the backing fields by reference.
            ReadInt(data, filter, TAG_LENGTH, ref _length);
            ReadInt(data, filter, TAG_WIDTH, ref _width);
            ReadInt(data, filter, TAG_DIAMETER, ref _diameter);
            ReadInt(data, filter, TAG_HEIGHT, ref _height);
            ReadInt(data, filter, TAG_BUSHEL_CAPACITY, ref _bushelCapacity);
            ReadDouble(data, filter, TAG_NUMBER_STORIES, ref _numberOfStories);
            string storiesTag = "";
            ReadString(data, filter, TAG_NUMBER_STORIES_TAG, ref storiesTag);
            NumberOfStoriesTag = storiesTag;
            ReadInt(data, filter, TAG_STORY_HEIGHT, ref _storyHeight);
            int units = 0;
            // The unit count also uses the commercial tag.
            ReadInt(data, filter, XVDataCmc.TAG_NUMBER_UNITS, ref units);
            NumberOfUnits = units;
            ReadString(data, filter, TAG_DIMENSIONED_BY, ref _dimensionedBy);
            int disabled = 0;
            ReadInt(data, filter, TAG_DISABLED_CONTROL, ref disabled);
            DisabledControl = disabled;
            // The page last shown is stored with the other values and restored here.
            int currentPage = 0;
            ReadInt(data, filter, TAG_CURRENT_PAGE, ref currentPage);
            CurrentPage = currentPage;
            return true;
        }

        /// <summary>
        /// Writes the base data first, then the same tags in the same order that ReadFromEstData
        /// reads them. A new stored value needs a matching read and write, or it is lost on the
        /// next load.
        /// </summary>
        public override void WriteToEstData()
        {
            base.WriteToEstData();

            ABSymbolTree3Doc data = EstData.Info.XpertVars;
            ABPairSet filter = GetStandardFilter();
            WriteInt(data, filter, TAG_YEAR_BUILT, YearBuilt);
            WriteString(data, filter, TAG_PURPOSE_OR_USE, PurposeOrUse);
            WriteString(data, filter, XVDataCmc.TAG_PURPOSE_OR_USE_DESC, PurposeOrUseDesc);
            WriteDouble(data, filter, TAG_TOTAL_SF, TotalSF);
            WriteDouble(data, filter, TAG_PERIMETER, Perimeter);
            WriteInt(data, filter, TAG_LENGTH, _length);
            WriteInt(data, filter, TAG_WIDTH, _width);
            WriteInt(data, filter, TAG_DIAMETER, _diameter);
            WriteInt(data, filter, TAG_HEIGHT, _height);
            WriteInt(data, filter, TAG_BUSHEL_CAPACITY, _bushelCapacity);
            WriteDouble(data, filter, TAG_NUMBER_STORIES, _numberOfStories);
            WriteString(data, filter, TAG_NUMBER_STORIES_TAG, NumberOfStoriesTag);
            WriteInt(data, filter, TAG_STORY_HEIGHT, _storyHeight);
            WriteInt(data, filter, XVDataCmc.TAG_NUMBER_UNITS, NumberOfUnits);
            WriteString(data, filter, TAG_DIMENSIONED_BY, _dimensionedBy);
            WriteInt(data, filter, TAG_DISABLED_CONTROL, DisabledControl);
            WriteInt(data, filter, TAG_CURRENT_PAGE, CurrentPage);
        }

        #endregion

        #region Sections

        /// <summary>
        /// This valuation has no question sections. The members below give neutral answers: a count
        /// of 0, an index of -1, empty tags and descriptions, false for edited, and
        /// PutQuestionSectionEdited ignores its arguments.
        /// </summary>
        public override int QuestionSectionCount { get { return 0; } }
        /// <summary>
        /// The UI section count and IDs come from the commercial section enum, matching the shared
        /// table in _uiSectionValues.
        /// </summary>
        public override int UISectionCount { get { return (int)XVDataCmc.CmcUiSection.Count; } }
        protected override XVValues UISectionValues { get { return _uiSectionValues; } }
        public override int OwnerInfoSectID { get { return (int)XVDataCmc.CmcUiSection.Owner; } }
        public override int InterviewInfoSectID { get { return (int)XVDataCmc.CmcUiSection.InterviewInfo; } }
        /// <summary>
        /// Returns 0 for the year-built structure variable.
        /// </summary>
        public override int StructVarYearBuilt { get { return 0; } }

        public override bool IsQuestionSectionCount(int qs) { return false; }

        public override int GetQuestionSectionIndex(string tag) { return -1; }

        public override string GetQuestionSectionTag(int index) { return ""; }

        public override string GetQuestionSectionDesc(int index) { return ""; }

        public override bool GetQuestionSectionEdited(int index) { return false; }

        public override void PutQuestionSectionEdited(int qs, bool value) { }

        /// <summary>
        /// Marks the commercial UserFeatures section as seen or not seen.
        /// </summary>
        public override void PutUserDefinedFeaturesSectionSeen(bool value)
        {
            PutUISectionSeen((int)XVDataCmc.CmcUiSection.UserFeatures, value);
        }

        /// <summary>
        /// Validation always succeeds, whatever the section number or occupancy document.
        /// </summary>
        public override bool ValidateQuestionSection(int questionSection, XVSecondaryOccupancyDoc occDoc) { return true; }

        /// <summary>
        /// No section has to be seen, whatever number is passed.
        /// </summary>
        protected override bool RequiredToSeeSection(int section) { return false; }

        /// <summary>
        /// No roof type section is held for an agricultural building; the setter ignores values.
        /// </summary>
        public override string RoofType { get { return ""; } set { } }

        /// <summary>
        /// Fills no structure defaults; both flags are ignored.
        /// </summary>
        public override void FillStructureDefaultInputData(bool doSecondaryOccupancies, bool reset) { }

        #endregion

        #region Settings

        /// <summary>
        /// Copies the agricultural settings from the document's XTSettings into the given settings
        /// object. WriteSettings copies in the other direction.
        /// </summary>
        protected override void ReadSettings(XTSettingsDoc settings)
        {
            XTSettingsDoc docSettings = NewXVDoc.XTSettings;
            settings.AgrUseArchitectFees = docSettings.AgrUseArchitectFees;
            settings.AgrUseArchitectFeesDefaults = docSettings.AgrUseArchitectFeesDefaults;
            settings.AgrIncludeOP = docSettings.AgrIncludeOP;
            settings.AgrIncludePermits = docSettings.AgrIncludePermits;
            settings.AgrIncludeAdditionalFeatures = docSettings.AgrIncludeAdditionalFeatures;
            settings.AgrArchitectFeesSchedule = docSettings.AgrArchitectFeesSchedule;
            settings.AgrArchitectFeesPercent = docSettings.AgrArchitectFeesPercent;
            settings.AgrUseOverheadAndProfit = docSettings.AgrUseOverheadAndProfit;
            settings.AgrUseOverheadAndProfitDefaults = docSettings.AgrUseOverheadAndProfitDefaults;
            settings.AgrOverheadAndProfitsSchedule = docSettings.AgrOverheadAndProfitsSchedule;
            settings.AgrOverheadAndProfitPercent = docSettings.AgrOverheadAndProfitPercent;
            settings.AgrUsePermits = docSettings.AgrUsePermits;
            settings.AgrUsePermitDefaults = docSettings.AgrUsePermitDefaults;
            settings.AgrPermitsSchedule = docSettings.AgrPermitsSchedule;
            settings.AgrPermitPercent = docSettings.AgrPermitPercent;
            settings.AgrArchitectFeesFlatDollarAmount = docSettings.AgrArchitectFeesFlatDollarAmount;
            settings.AgrArchitectFeesPercentageRate = docSettings.AgrArchitectFeesPercentageRate;
            settings.AgrOverheadAndProfitFlatDollarAmount = docSettings.AgrOverheadAndProfitFlatDollarAmount;
            settings.AgrOverheadAndProfitPercentageRate = docSettings.AgrOverheadAndProfitPercentageRate;
            settings.AgrPermitsFlatDollarAmount = docSettings.AgrPermitsFlatDollarAmount;
            settings.AgrPermitsPercentageRate = docSettings.AgrPermitsPercentageRate;
            settings.AgrAllowNegativeUserDefinedFeatures = docSettings.AgrAllowNegativeUserDefinedFeatures;
            settings.AgrUseDefaults = docSettings.AgrUseDefaults;
            settings.AgrMaximumDepreciationPercentage = docSettings.AgrMaximumDepreciationPercentage;
            settings.AgrUseACV = docSettings.AgrUseACV;
            settings.AgrUseCondition = docSettings.AgrUseCondition;
            settings.AgrUseComponentBased = docSettings.AgrUseComponentBased;
            settings.AgrUseStraightLine = docSettings.AgrUseStraightLine;
            settings.AgrUseEffectiveAge = docSettings.AgrUseEffectiveAge;
            settings.AgrUsePercentageACV = docSettings.AgrUsePercentageACV;
            settings.AgrUseDebrisRemoval = docSettings.AgrUseDebrisRemoval;
            settings.AgrDebrisRemovalPct = docSettings.AgrDebrisRemovalPct;
            // Only in the EldaVio build is the maximum depreciation percentage also pushed into
            // the estimate parameters.
            if (BuildType.IsEldaVio)
            {
                EstData.Prm.MaxDepPercent = settings.AgrMaximumDepreciationPercentage;
            }
        }

        /// <summary>
        /// Copies the given settings back into the document's XTSettings.
        /// </summary>
        protected override void WriteSettings(XTSettingsDoc settings)
        {
            XTSettingsDoc docSettings = NewXVDoc.XTSettings;
            docSettings.AgrArchitectFeesSchedule = settings.AgrArchitectFeesSchedule;
            docSettings.AgrUseArchitectFeesDefaults = settings.AgrUseArchitectFeesDefaults;
            docSettings.AgrUseArchitectFees = settings.AgrUseArchitectFees;
            docSettings.AgrIncludeOP = settings.AgrIncludeOP;
            docSettings.AgrIncludePermits = settings.AgrIncludePermits;
            docSettings.AgrIncludeAdditionalFeatures = settings.AgrIncludeAdditionalFeatures;
            docSettings.AgrArchitectFeesPercent = settings.AgrArchitectFeesPercent;
            docSettings.AgrUseOverheadAndProfit = settings.AgrUseOverheadAndProfit;
            docSettings.AgrUseOverheadAndProfitDefaults = settings.AgrUseOverheadAndProfitDefaults;
            docSettings.AgrOverheadAndProfitsSchedule = settings.AgrOverheadAndProfitsSchedule;
            docSettings.AgrOverheadAndProfitPercent = settings.AgrOverheadAndProfitPercent;
            docSettings.AgrUsePermits = settings.AgrUsePermits;
            docSettings.AgrUsePermitDefaults = settings.AgrUsePermitDefaults;
            docSettings.AgrPermitsSchedule = settings.AgrPermitsSchedule;
            docSettings.AgrPermitPercent = settings.AgrPermitPercent;
            docSettings.AgrAllowNegativeUserDefinedFeatures = settings.AgrAllowNegativeUserDefinedFeatures;
            docSettings.AgrUseDefaults = settings.AgrUseDefaults;
            docSettings.AgrMaximumDepreciationPercentage = settings.AgrMaximumDepreciationPercentage;
            docSettings.AgrUseACV = settings.AgrUseACV;
            docSettings.AgrUseComponentBased = settings.AgrUseComponentBased;
            docSettings.AgrUseStraightLine = settings.AgrUseStraightLine;
            docSettings.AgrUseCondition = settings.AgrUseCondition;
            docSettings.AgrUseEffectiveAge = settings.AgrUseEffectiveAge;
            docSettings.AgrUsePercentageACV = settings.AgrUsePercentageACV;
            docSettings.AgrUseDebrisRemoval = settings.AgrUseDebrisRemoval;
            docSettings.AgrDebrisRemovalPct = settings.AgrDebrisRemovalPct;
        }

        /// <summary>
        /// Not supported in the EldaVio build. Otherwise it takes the program's current settings as
        /// both the valuation's settings and its original settings, then raises a change notice.
        /// </summary>
        public override void GetNewSettings(bool newValuation)
        {
            if (BuildType.IsEldaVio)
            {
                throw new InvalidOperationException();
            }

            // Read before PutSettings replaces Settings. When newValuation is false, the
            // valuation's own Use Defaults choice overrides the program's value.
            bool useDefaults = Settings.AgrUseDefaults;
            XTSettingsDoc newSettings = EstData.Xm8State.XTSettings;
            if (!newValuation)
            {
                newSettings.AgrUseDefaults = useDefaults;
            }
            // The original settings are recorded too; CompareSettings checks AgrUseDefaults
            // against them to see whether the user changed it.
            PutSettings(newSettings);
            PutOrigSettings(EstData.Xm8State.XTSettings);
            CommunicationInstance.Changed();
        }

        /// <summary>
        /// As the commercial valuation does, lists the agricultural settings that differ from the
        /// program's and lets the user take the new ones.
        /// </summary>
        public override bool CompareSettings(IWindowHandle parentWin, out bool cancelled,
            ref bool startupModeChanged, ref bool startupModeIsNowInterview)
        {
            // Not supported in the EldaVio build.
            if (BuildType.IsEldaVio)
            {
                throw new InvalidOperationException("");
            }

            // Assigned at once because it is an out parameter; only a dismissed form sets it to
            // true.
            cancelled = false;
            XTSettingsDoc current = EstData.Xm8State.XTSettings;
            string message = "";
            // Each Difference call adds a line or nothing. For example, with permits used in the
            // valuation but not in the program, this adds "Use Permits and Fees was included and
            // now is not included".
            message += Difference("Use Overhead and Profit", Settings.AgrUseOverheadAndProfit, current.AgrUseOverheadAndProfit);
            message += Difference("Use Permits and Fees", Settings.AgrUsePermits, current.AgrUsePermits);
            message += Difference("Use Architect Fees", Settings.AgrUseArchitectFees, current.AgrUseArchitectFees);
            message += Difference("Allow Negative Features", Settings.AgrAllowNegativeUserDefinedFeatures, current.AgrAllowNegativeUserDefinedFeatures);
            // Use Defaults is compared only when the valuation's value still equals its original
            // value. If the user changed it, the change is kept and not reported.
            if (Settings.AgrUseDefaults == OrigSettings.AgrUseDefaults)
            {
                message += Difference("Use Defaults", Settings.AgrUseDefaults, current.AgrUseDefaults);
            }

            // With no differences, this returns true without showing the form.
            if (message.Length > 0)
            {
                bool bCancel;
                // The form returns true with bCancel true: the program's settings are taken and
                // this returns true. The form returns true with bCancel false: this returns false.
                // The form returns false: cancelled is set and this returns false.
                if (OnShowSettingsChangeForm(EstData.Info.ProjCode, message, out bCancel))
                {
                    if (bCancel)
                    {
                        // Passing true means the program's Use Defaults value is taken as well,
                        // rather than the valuation's.
                        GetNewSettings(true);
                        return true;
                    }
                }
                else
                {
                    cancelled = true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns "" when the two values match. Otherwise it returns one line, ending in a
        /// newline, that says whether the setting was dropped or added.
        /// </summary>
        private static string Difference(string name, bool was, bool now)
        {
            if (was == now)
                return "";
            return was ? name + " was included and now is not included\n"
                       : name + " was not included and now is included\n";
        }

        #endregion

        #region Valuation

        /// <summary>
        /// Only the presence of a price list code is checked. With an empty code this returns
        /// false, and it appends the message only when pInfoStr is not null.
        /// </summary>
        public override bool FinalValuationIsLegal(PriceList pl, ref string pInfoStr)
        {
            if (EstData.PLCode.Length == 0)
            {
                if (pInfoStr != null)
                    pInfoStr = pInfoStr + XVRS.NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT + "\n";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh input tree on every call and evaluates the expression through
        /// AgrEvalHandler against it, casting the result to double.
        /// </summary>
        protected override double EvaluateValueExpression(string value)
        {
            ABSymbolTree3Doc input = new ABSymbolTree3Doc();
            GetCalculationInputData(input);
            return (double)Evaluator.Calculate(value, new AgrEvalHandler(this, input));
        }

        /// <summary>
        /// Prices the building as the commercial valuation prices one occupancy: the item
        /// hierarchy's items for the answers, their quantities from AgrEvalHandler, then the
        /// subtotals, fees and total with the agricultural settings.
        /// </summary>
        protected override bool CalculateTotalValuation(PriceList pl, ref double grandTotal,
            ref double acvGrandTotal, bool writeItems, ref string pErrStr)
        {
            PLRoomItemsInfoArray roomItemsInfo = new PLRoomItemsInfoArray();
            PLItemArray plItems = new PLItemArray();
            Subtotals subTotals = new Subtotals(EstData);
            Subtotals acvSubtotals = new Subtotals(EstData);
            string missingItems = "";
            double total = 0;
            double acvTotal = 0;
            // Read once so that every later step prices with the same component-based choice.
            bool isComponentBased = Settings.AgrUseComponentBased;

            // Clears the log, line items and quick lookup totals before pricing, so a rerun does
            // not add to the results of the previous run.
            ClearCalcLogResults();
            EstData.RemoveAllLineItems();
            EstData.QuickLookup.SetTotalToZero();

            ABSymbolTree3Doc input = new ABSymbolTree3Doc();
            OnCalcProgressSetLine1Text(XVRS.GATHERING_USER_INPUT);
            GetCalculationInputData(input);
            // ACV values are set from the straight-line and effective-age settings before any
            // items are gathered.
            SetACVValues(Settings.AgrUseStraightLine, Settings.AgrUseEffectiveAge, null);
            // If no items can be built from the input, this stops and returns false.
            if (!GetPLItemsFromInfo(plItems, input))
                return false;

            OnCalcProgressSetLine1Text(XVRS.CALCULATING_THE_QUANTITIES);
            // The quantities use a handler over the same input tree the items were built from.
            if (!CalculateQuantities(plItems, new AgrEvalHandler(this, input), ref pErrStr))
                return false;

            CollapsePLItems(ref plItems);
            StraightLineDepreciationInfoArray sldInfos = new StraightLineDepreciationInfoArray();
            CalculateTotalFromPLItems(plItems, pl, ref total, ref acvTotal, roomItemsInfo, ref missingItems,
                sldInfos, isComponentBased);
            // User-defined features are added after the priced items and before the subtotals, so
            // they are counted in the subtotals and fees.
            AddUserDefinedAdditionalFeatures(pl, NewXVDoc.AddFeatures, roomItemsInfo, isComponentBased);
            CalculateSubTotals(subTotals, acvSubtotals, roomItemsInfo, isComponentBased);
            // Architect fees are worked out from the subtotals already built, then CalculateTotal
            // forms the grand total, passing the debris removal setting and percentage.
            CalculateArchitectFees(pl, roomItemsInfo, subTotals, acvSubtotals, isComponentBased);
            CalculateTotal(ref grandTotal, subTotals, acvSubtotals, isComponentBased,
                Settings.AgrUseDebrisRemoval, Settings.AgrDebrisRemovalPct);

            // Items are written before debris removal is worked out from the rounded-in subtotal
            // price, and the results are written after it.
            if (writeItems)
                WriteItemsToEstimate(roomItemsInfo, "XV_ITEMS", "Valuation Items");
            if (Settings.AgrUseDebrisRemoval)
                CalculateDebrisRemoval(subTotals.TotalEPD.TotalPrice, Settings.AgrDebrisRemovalPct);
            if (writeItems)
                WriteResults(subTotals);

            // With component-based pricing, the ACV grand total is the rounded ACV subtotal.
            // Otherwise it comes from straight-line depreciation over the collected infos.
            subTotals.TotalEPD.Round();
            if (isComponentBased)
            {
                acvSubtotals.TotalEPD.Round();
                acvGrandTotal = acvSubtotals.TotalEPD.TotalPrice;
            }
            else
            {
                CalculateStraightLineDepreciation(sldInfos, subTotals, ref acvGrandTotal);
            }

            OnCalcProgressSetLine1Text(XVRS.DONE);
            OnCalcProgressClose();
            // Missing items are reported through pErrStr, but the valuation still returns true.
            if (!string.IsNullOrEmpty(missingItems))
                NotifyMissingItems(missingItems, ref pErrStr);
            return true;
        }

        #endregion
    }
}
