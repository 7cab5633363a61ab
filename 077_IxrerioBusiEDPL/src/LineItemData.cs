#region Imports

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Sys;

#endregion

namespace Ixrerio.Busi.EDPL
{
    /// <summary>
    ///     Controls LineItemData
    /// </summary>
    public class LineItemData
    {
        #region Constants and Fields

        const int GRP_DEFAULT_COV_ID = -1;

        EditMode _itemEditMode;

        LinFlags _flags;
        bool _summaryOn;

        GroupMarks _groupMarks;

        #endregion

        #region Events

        /// <summary>
        ///     Fires when GetRetainingDescriptionAsync occurs.
        /// </summary>
        public event Action<Action<bool>> GetRetainingDescriptionAsync;

        /// <summary>
        ///     Handling on and off for check item in priceListAsyncDelegate
        /// </summary>
        public event CheckItemInPriceListAsyncDelegate CheckItemInPriceListAsync;

        /// <summary>
        ///     Fires when warning occurs.
        /// </summary>
        public event Action<string> Warning;

        /// <summary>
        ///     Handling on and off for show duplicate checker
        /// </summary>
        public event Action<EDPL, EDPL.DuplicateCheckObject, EDPL.DuplicateCheck> ShowDuplicateChecker;

        /// <summary>
        ///     Handling on and off for edit mode changed
        /// </summary>
        public event Action<EditMode> EditModeChanged;

        /// <summary>
        ///     Handling on and off for is summary changed
        /// </summary>
        public event Action<bool> IsSummaryChanged;

        #endregion

        #region Event Invocators

        /// <summary>
        ///     Sends the warning.
        /// </summary>
        /// <param name="warningMessage">
        ///     The warning message.
        /// </param>
        void SendWarning(string warningMessage)
        {
            var warning = Warning;
            if (warning != null)
            {
                warning(warningMessage);
            }
        }

        /// <summary>
        /// The on edit mode changed.
        /// </summary>
        /// <param name="editMode">
        /// The edit mode.
        /// </param>
        void OnEditModeChanged(EditMode editMode)
        {
            var editModeChanged = EditModeChanged;
            if (editModeChanged != null)
            {
                editModeChanged(editMode);
            }
        }

        /// <summary>
        ///     Raises on is summary changed.
        /// </summary>
        /// <param name="isSummary">
        ///     is summary
        /// </param>
        void OnIsSummaryChanged(bool isSummary)
        {
            Action<bool> isSummaryChanged = IsSummaryChanged;
            if (isSummaryChanged != null)
            {
                isSummaryChanged(isSummary);
            }
        }

        /// <summary>
        /// The on get retain description async.
        /// </summary>
        /// <param name="skipWithTrue">
        /// The skip with true.
        /// </param>
        /// <param name="action">
        /// The action.
        /// </param>
        void OnGetRetainDescriptionAsync(bool skipWithTrue, Action<bool> action)
        {
            // When the question is skipped the callback runs with true, meaning the old
            // description is kept.
            if (skipWithTrue)
            {
                SysAction.RunAction(action, true);
                return;
            }

            var getRetainingDescriptionAsync = GetRetainingDescriptionAsync;
            // The retain question is only asked for a contents item whose act is "+". In every
            // other case the callback gets false and the price list description is used.
            if (getRetainingDescriptionAsync != null
                &&
                TransferItem.CatDoc.IsContents && TransferItem.Act == "+")
            {
                getRetainingDescriptionAsync(action);
                return;
            }

            SysAction.RunAction(action, false);
        }

        /// <summary>
        /// The on check item in priceList async.
        /// </summary>
        /// <param name="promptForPLActPriceChange">
        /// The prompt for pl act price change.
        /// </param>
        /// <param name="action">
        /// The action.
        /// </param>
        void OnCheckItemInPriceListAsync(bool promptForPLActPriceChange, Action<bool, PriceList> action)
        {
            CheckItemInPriceListAsyncDelegate checkItemInPriceListAsyncDelegate = CheckItemInPriceListAsync;
            // With no handler or no price list the item counts as found (true) with no modified
            // list, so accepting goes on without a check.
            if (checkItemInPriceListAsyncDelegate != null && EstDataPriceList.PL != null)
            {
                checkItemInPriceListAsyncDelegate(TransferItem, EstDataPriceList.PL.PLDoc.PLInfo.Name,
                                                  promptForPLActPriceChange, action);
                return;
            }

            SysAction.RunAction(action, true, (PriceList) null);
        }

        #endregion

        /// <summary>
        /// Gets or sets flags.
        /// </summary>
        public LinFlags Flags
        {
            get { return _flags; }
            set
            {
                // IsSummary is read before and after the assignment so the event fires only on a
                // real change. A flag change that leaves _summaryOn true raises nothing.
                bool oldIsSummary = IsSummary;
                _flags = value;
                if (oldIsSummary != IsSummary)
                {
                    OnIsSummaryChanged(IsSummary);
                }
            }
        }

        /// <summary>
        /// Gets or sets item EditMode.
        /// </summary>
        public EditMode ItemEditMode
        {
            get { return _itemEditMode; }
            set
            {
                // The event fires only when the mode actually changes, so assigning the current
                // mode raises nothing.
                bool fireEvent = (value != _itemEditMode);
                _itemEditMode = value;
                if (fireEvent)
                {
                    OnEditModeChanged(_itemEditMode);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSummaryDisabled.
        /// </summary>
        public bool IsSummaryDisabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SketchAlgorithmCreated.
        /// </summary>
        public bool SketchAlgorithmCreated { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AllDeprSame.
        /// </summary>
        public bool AllDeprSame { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AllCalcSame.
        /// </summary>
        public bool AllCalcSame { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AllAgeSame.
        /// </summary>
        public bool AllAgeSame { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether SummarySaveAnyway.
        /// </summary>
        public bool SummarySaveAnyway { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ChangedSketchOptions.
        /// </summary>
        public bool ChangedSketchOptions { get; set; }

        /// <summary>
        /// Gets CreatedFromSketch.
        /// </summary>
        public bool CreatedFromSketch
        {
            get { return (Flags & LinFlags.SKETCH) > 0; }
        }

        /// <summary>
        /// Gets SketchNoSave.
        /// </summary>
        public bool SketchNoSave
        {
            get { return (Flags & LinFlags.SKETCH_NO_SAVE) > 0; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSummary.
        /// </summary>
        public bool IsSummary
        {
            // Summary mode is on when either the local switch or the SUM flag is set. Clearing one
            // of them does not turn summary mode off if the other is still set.
            get { return _summaryOn || (Flags & LinFlags.SUM) != 0; }
            set
            {
                // Only _summaryOn is compared here, so setting false while the SUM flag is on
                // raises IsSummaryChanged(false) even though IsSummary still reads true.
                if (value != _summaryOn)
                {
                    _summaryOn = value;
                    OnIsSummaryChanged(value);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsReadOnly.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (Flags & LinFlags.READONLY) != 0; }
        }

        /// <summary>
        /// Gets a value indicating whether UseCoverageDefaults.
        /// </summary>
        public bool UseCoverageDefaults
        {
            // A KnownCoverageID of -1 means "take each group's default coverage".
            // SetCommonValuesOnSumInsert then replaces it per group before saving.
            get { return (TransferItem.KnownCoverageID == GRP_DEFAULT_COV_ID); }
        }

        /// <summary>
        /// Gets or sets ItemID.
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// Gets or sets PreviousItemID.
        /// </summary>
        public int PreviousItemID { get; set; }

        /// <summary>
        /// Gets or sets PreviousAttachmentID.
        /// </summary>
        public int PreviousAttachmentID { get; set; }

        /// <summary>
        /// Gets or sets OldTransferItem.
        /// </summary>
        public TransferItemDoc OldTransferItem { get; set; }

        /// <summary>
        /// Gets or sets TransferItem.
        /// </summary>
        public TransferItemDoc TransferItem { get; set; }

        /// <summary>
        /// Gets or sets StartingTransferItem.
        /// </summary>
        public TransferItemDoc StartingTransferItem { get; set; }

        /// <summary>
        /// Gets or sets GroupMarks.
        /// </summary>
        public GroupMarks GroupMarks
        {
            get { return _groupMarks; }
            set
            {
                // Setting the marks also sets or clears the SUM flag: more than one marked group
                // turns summary mode on unless IsSummaryDisabled is set. So assigning GroupMarks
                // can change IsSummary and raise IsSummaryChanged through the Flags setter.
                _groupMarks = value;
                if (_groupMarks.Count > 1 && !IsSummaryDisabled)
                {
                    Flags |= LinFlags.SUM;
                }
                else
                {
                    Flags &= ~LinFlags.SUM;
                }
            }
        }

        /// <summary>
        /// Gets or sets SummaryReplacesSortedList.
        /// </summary>
        public SysSortedList<int, IDRefList> SummaryReplacesSortedList { get; set; }

        /// <summary>
        /// Gets EstDataPriceList.
        /// </summary>
        public EDPL EstDataPriceList { get; private set; }

        /// <summary>
        /// Gets EstData.
        /// </summary>
        EstData EstData
        {
            get { return EstDataPriceList.ED; }
        }

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LineItemData"/> class.
        /// </summary>
        /// <param name="estDataPriceList">
        /// The estimate data price list.
        /// </param>
        public LineItemData(EDPL estDataPriceList)
        {
            EstDataPriceList = estDataPriceList;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineItemData"/> class.
        /// </summary>
        /// <param name="lineItemData">
        /// The line item data.
        /// </param>
        public LineItemData(LineItemData lineItemData)
        {
            EstDataPriceList = lineItemData.EstDataPriceList;
            if (lineItemData.GroupMarks != null)
            {
                GroupMarks = new GroupMarks(lineItemData.GroupMarks);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the group ID for coverage default.
        /// </summary>
        /// <returns>
        /// The group ID for coverage default.
        /// </returns>
        public int GetGroupIDForCoverageDefault()
        {
            // In summary mode the item's own marks decide the group. Otherwise the estimate-wide
            // marks do. Only the first marked group counts, and 0 is returned when none is marked.
            var ids = ((Flags & LinFlags.SUM) > 0)
                          ? GroupMarks.GetMarkedGrpIDs()
                          : EstData.EstItemsGroupMarks.GetMarkedGrpIDs();

            if (ids.Length < 1)
            {
                return 0;
            }

            return ids[0];
        }

        /// <summary>
        /// Resets the transfer item doc.
        /// </summary>
        public void ResetTransferItemDoc()
        {
            PrmDoc prm = EstData.Prm;
            TransferItemDoc itemDoc = TransferItemDoc.Create();
            itemDoc.Recoverable = prm.DefaultRecoverable;
            itemDoc.DeprecType = prm.DefaultDepreciateByValue;
            itemDoc.TaxJobType = prm.DefaultJobTaxType;
            itemDoc.AddDefaultTags(prm.Tags);
            // The cached summary replaces list belongs to the previous item and has to be dropped.
            // Otherwise GetSummaryReplacesIDs would return stale ids.
            SummaryReplacesSortedList = null;
            TransferItem = itemDoc;
        }

        /// <summary>
        /// Gets the replaces I ds.
        /// </summary>
        /// <param name="estData">
        /// The estimate data.
        /// </param>
        /// <returns>
        /// The replaces I ds.
        /// </returns>
        public IDRefList GetReplacesIDs([NotNull] EstData estData)
        {
            return GetReplacesIDs(estData, IsSummary);
        }

        /// <summary>
        /// Gets the replaces I ds.
        /// </summary>
        /// <param name="estData">
        /// The estimate data.
        /// </param>
        /// <param name="isSummary">
        /// The is Summary.
        /// </param>
        /// <returns>
        /// The replaces I ds.
        /// </returns>
        internal IDRefList GetReplacesIDs([NotNull] EstData estData, bool isSummary)
        {
            if (!isSummary)
            {
                return TransferItem.Replaces;
            }
            // In summary mode the per-group replaces lists are mapped to item ids. Otherwise the
            // item's own Replaces list is returned as is.
            return estData.SUM_GetItemIDListFromReplacesIDs(GetSummaryReplacesIDs());
        }

        /// <summary>
        /// Gets the summary replaces I ds.
        /// </summary>
        /// <returns>
        /// The summary replaces I ds.
        /// </returns>
        public SysSortedList<int, IDRefList> GetSummaryReplacesIDs()
        {
            // The list is built lazily and cached until ResetTransferItemDoc clears it. Later
            // changes to GroupMarks do not rebuild it.
            if (SummaryReplacesSortedList == null)
            {
                SummaryReplacesSortedList = EstData.SUM_GetReplacesIDs(GroupMarks, TransferItem.RefSumItemID);
            }
            return SummaryReplacesSortedList;
        }

        /// <summary>
        /// The accept item using uIE xchange.
        /// </summary>
        public void AcceptItemUsingUIExchange(bool acceptAnyway)
        {
            AcceptItem(acceptAnyway, null, true);
        }

        /// <summary>
        /// The prepare and update trItemDoc.
        /// </summary>
        /// <param name="resDoc">
        /// The res doc.
        /// </param>
        /// <param name="inDoc">
        /// The in doc.
        /// </param>
        /// <param name="activityCollection">
        /// The activity collection.
        /// </param>
        /// <param name="xm8Translator">
        /// The ixrerio translator.
        /// </param>
        /// <param name="projEPD">
        /// The proj EPD.
        /// </param>
        public void PrepareAndUpdateTrItemDoc(ref TransferItemDoc resDoc,
                                              TransferItemDoc inDoc,
                                              ObservableCollection<LegalActivity> activityCollection,
                                              Translator xm8Translator, ProjExtendedPriceData projEPD)
        {
            // Null input leaves everything unchanged, including TransferItem.
            if (resDoc == null || inDoc == null) return;

            // ModifyItem works on TransferItem, so resDoc is installed first and read back
            // afterwards. ModifyItem may load a fresh document from the estimate for this item id.
            TransferItem = resDoc;
            ModifyItem(resDoc.RefItemID);
            resDoc = TransferItem;

            // The stored item's identity, depreciation, coverage and formatting values are copied
            // onto the incoming document. The incoming document then replaces resDoc, so only the
            // fields listed here survive from the stored item.
            inDoc.SalvageAmount = resDoc.SalvageAmount;
            inDoc.SalvageType = resDoc.SalvageType;
            inDoc.RefItemID = resDoc.RefItemID;

            if (EstData != null && EstData.Info != null)
            {
                inDoc.Owner = EstData.Info.User;
            }
            inDoc.DateTimeStamp = resDoc.DateTimeStamp;
            inDoc.LineNumber = resDoc.LineNumber;
            inDoc.Deprec = resDoc.Deprec;
            inDoc.DeprecType = resDoc.DeprecType;
            inDoc.DeprecUse = resDoc.DeprecUse;
            inDoc.Age = resDoc.Age;
            inDoc.Recoverable = resDoc.Recoverable;
            inDoc.ReportedCost = resDoc.ReportedCost;
            inDoc.Qty = resDoc.Qty;
            inDoc.Replaces = resDoc.Replaces;
            inDoc.CoverageName = resDoc.CoverageName;
            inDoc.CoverageIsDefault = resDoc.CoverageIsDefault;
            inDoc.KnownCoverageID = resDoc.KnownCoverageID;
            inDoc.SubLimitCoverageName = resDoc.SubLimitCoverageName;
            inDoc.Availability = resDoc.Availability;
            inDoc.PaidIfIncurred = resDoc.PaidIfIncurred;
            inDoc.TaskProjectGUID = resDoc.TaskProjectGUID;
            inDoc.Underline = resDoc.Underline;
            inDoc.Bold = resDoc.Bold;
            inDoc.Skipped = resDoc.Skipped;

            string errorMessage;

            // map extended data. These values are calced by EDT or Engines when saved
            var newProjExtendedPriceData = new ProjExtendedPriceData();

            // Any error message from this step is ignored. Extended data is taken from the
            // incoming document and then overwritten by projEPD.
            newProjExtendedPriceData.GetFromTransferItem(
                new ProjExtendedPriceCalculator(EstData),
                inDoc, out errorMessage);


            newProjExtendedPriceData.Assign(projEPD);

            resDoc = inDoc;

            // A null collection is replaced only locally, so the caller does not see the
            // activities that are filled into it.
            if (activityCollection == null)
            {
                activityCollection = new ObservableCollection<LegalActivity>();
            }
            if (EstDataPriceList != null)
            {
                string actListStr = EstDataPriceList.GetLegalActivities(resDoc.Cat, resDoc.Sel, false);
                LinActions.SetActivityCollection(activityCollection, actListStr, xm8Translator);
            }
            resDoc.SetActList();

            TransferItem = resDoc;
        }

        /// <summary>
        /// Accepts a line item and does the nessesary operations to the lines in the work flow.
        /// </summary>
        /// <param name="acceptAnyway">
        /// If true, then the operation is applied to the lines in the work flow; else they're not
        /// </param>
        /// <param name="onItemSaved">
        /// The on Item Saved.
        /// </param>
        /// <param name="useUIEXchange">
        /// The use u i e xchange.
        /// </param>
        /// <param name="skipRetainQuestion">
        /// The skip Retain Question.
        /// </param>
        /// <param name="promptForPLActPriceChange">
        /// The prompt For PL Act Price Change.
        /// </param>
        /// <param name="skipPromptForDuplicate">
        /// The skip Prompt For Duplicate.
        /// </param>
        public void AcceptItem(bool acceptAnyway, Action<List<int>> onItemSaved, bool useUIEXchange = false,
                               bool skipRetainQuestion = false, bool promptForPLActPriceChange = false,
                               bool skipPromptForDuplicate = false)
        {
            // Accepting is asynchronous. Every step after the price list check runs inside
            // callbacks, and the save happens only in FinishAcceptingItem.
            OnCheckItemInPriceListAsync(promptForPLActPriceChange,
                                        (isInPriceList, modifiedPL) =>
                                            {
                                                // An item that is not in the price list is dropped
                                                // silently: onItemSaved is never called on this
                                                // path.
                                                if (!isInPriceList) return;

                                                #region if edit mode is nothing same, check if act is differen t and retain act as we

                                                if (modifiedPL != null)
                                                {
                                                    EstDataPriceList.PL = modifiedPL;
                                                }

                                                // A modified item whose cat or sel changed is
                                                // reloaded from the price list before it is saved.
                                                // This keeps the new code's description, coverage,
                                                // life expectancy and tax values consistent.
                                                if (ItemEditMode != EditMode.Insert && OldTransferItem != null &&
                                                    TransferItem != null)
                                                {
                                                    if (TransferItem.Sel != OldTransferItem.Sel ||
                                                        TransferItem.Cat != OldTransferItem.Cat)
                                                    {
                                                        #region Don't exchange, because it changes act slightly

                                                        // Store EST for later reinsertion
                                                        CSEstUIExchange exchange = null;
                                                        // The exchange is detached so the lookup below does
                                                        // not push updates to the grid. It is restored
                                                        // before FinishAcceptingItem runs.
                                                        if (useUIEXchange == false)
                                                        {
                                                            exchange = EstData.UIExchange;
                                                            EstData.UIExchange = null;
                                                        }
                                                        #region Store some values

                                                        // These values are captured before the price list
                                                        // lookup so they can be written back after it. The
                                                        // lookup must not change the user's code or
                                                        // formatting.
                                                        string cat = TransferItem.Cat;
                                                        string sel = TransferItem.Sel;
                                                        string act = TransferItem.Act;

                                                        bool bold = TransferItem.Bold;
                                                        bool skipped = TransferItem.Skipped;
                                                        bool underline = TransferItem.Underline;

                                                        #endregion

                                                        // MISC items never ask about keeping the
                                                        // description.
                                                        skipRetainQuestion = skipRetainQuestion ||
                                                                             TransferItem.Sel == "MISC";

                                                        #endregion

                                                        #region Can still check if skip removal desription

                                                        OnGetRetainDescriptionAsync(skipRetainQuestion,
                                                                                    (retain) =>
                                                                                        {
                                                                                            EstData estData = EstData;
                                                                                            #region  Get item from PL

                                                                                            var sourceDocSelected =
                                                                                                TransferItemDoc.Create();

                                                                                            // An act of "&" on a contents item, or a move into
                                                                                            // contents, becomes "+".
                                                                                            if (TransferItem.CatDoc.IsContents)
                                                                                            {
                                                                                                // if act changed from "&" to "+"
                                                                                                if (OldTransferItem.CatDoc.IsContents == false
                                                                                                    || act == "&")
                                                                                                {
                                                                                                    // This means that act is on now vs. off originally.
                                                                                                    act = "+";
                                                                                                }
                                                                                            }

                                                                                            var retVal =
                                                                                                estData.
                                                                                                    GetFromPLAsUsedInEstimate(
                                                                                                    sourceDocSelected
                                                                                                    ,
                                                                                                    EstDataPriceList.PL , estData.EstItemsGroupMarks[0],
                                                                                                    TransferItem.Cat,
                                                                                                    TransferItem.Sel,
                                                                                                    act,
                                                                                                    ItemFlags.Attributes | ItemFlags.Item);

                                                                                            #endregion

                                                                                            #region if retval is for error is for bad key then instert it as a new misc item

                                                                                            // A MISC code that is missing from the price list
                                                                                            // still goes through: a misc item is built in its
                                                                                            // place and the lookup is treated as a success.
                                                                                            if (retVal != ErrorStatus.Success &&
                                                                                                TransferItem.Sel == "MISC")
                                                                                            {
                                                                                                var lastModUser =
                                                                                                    EstData.Info.
                                                                                                        LastModifiedUser;
                                                                                                var creationUser =
                                                                                                    EstData.Info.User;
                                                                                                TransferItemDoc.MiscItem(
                                                                                                    lastModUser,
                                                                                                    creationUser,
                                                                                                    sourceDocSelected,
                                                                                                    doc =>
                                                                                                    EstData.
                                                                                                        FillMiscTransferItem
                                                                                                        (doc,
                                                                                                         EstData.
                                                                                                             EstItemsGroupMarks
                                                                                                             [0], false),
                                                                                                    EstDataPriceList.PL,
                                                                                                    TransferItem.Cat,
                                                                                                    "MISC");

                                                                                                if (sourceDocSelected.
                                                                                                    CatDoc.IsContents &&
                                                                                                    TransferItem.CatDoc
                                                                                                    .IsContents == false)
                                                                                                {
                                                                                                    // This means that act is on now vs. off originally.
                                                                                                    act = "+";
                                                                                                }

                                                                                                estData.
                                                                                                    SetLifeExpectancy(
                                                                                                    estData.Xm8State,
                                                                                                    sourceDocSelected);

                                                                                                TransferItem.
                                                                                                    Container.
                                                                                                    Components.ZapEmpty();

                                                                                                retVal = ErrorStatus.Success;
                                                                                            }

                                                                                            #endregion

                                                                                            #region if all set then configure things
                                                                                            if (retVal == ErrorStatus.Success)
                                                                                            {
                                                                                                // Keeping the description also keeps the old unit
                                                                                                // price, taken from the old item's act.
                                                                                                if (retain)
                                                                                                {
                                                                                                    TransferItem.Desc = OldTransferItem.Desc;
                                                                                                    estData.ChangeUnitCost(TransferItem, OldTransferItem.GetUnitPrice(OldTransferItem.Act, 2));
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // value has been retrieved from PL
                                                                                                    TransferItem.Desc = sourceDocSelected.Desc;
                                                                                                }

                                                                                                TransferItem.CoverageName = sourceDocSelected.CoverageName;
                                                                                                TransferItem.LifeExpectancy = sourceDocSelected.LifeExpectancy;
                                                                                                TransferItem.MaxDeprecPercent = sourceDocSelected.MaxDeprecPercent;

                                                                                                // Don't turn taxable off on the contents.
                                                                                                if (sourceDocSelected.CatDoc.IsContents == false ||

                                                                                                    // ... however, if the item is currently taxable, take the price list value
                                                                                                    TransferItem.Taxable)
                                                                                                {
                                                                                                    TransferItem.Taxable = sourceDocSelected.Taxable;
                                                                                                }

                                                                                                TransferItem.TaxableIsDefault = sourceDocSelected.TaxableIsDefault;
                                                                                            }
                                                                                            #endregion

                                                                                            #region Reset stuff

                                                                                            if (exchange != null)
                                                                                            {
                                                                                                estData.UIExchange = exchange;
                                                                                            }

                                                                                            // The captured code, act and formatting are restored
                                                                                            // whether or not the lookup succeeded.
                                                                                            TransferItem.Cat = cat;
                                                                                            TransferItem.Sel = sel;
                                                                                            TransferItem.Act = act;

                                                                                            TransferItem.Bold = bold;
                                                                                            TransferItem.Skipped = skipped;
                                                                                            TransferItem.Underline = underline;

                                                                                            FinishAcceptingItem(acceptAnyway, onItemSaved, useUIEXchange, skipPromptForDuplicate);
                                                                                            #endregion
                                                                                        });

                                                        #endregion

                                                        // Returning here keeps FinishAcceptingItem from
                                                        // running twice, because the callback above already
                                                        // calls it.
                                                        return;
                                                    }
                                                }

                                                #endregion

                                                FinishAcceptingItem(acceptAnyway, onItemSaved, useUIEXchange,
                                                                    skipPromptForDuplicate);
                                            });
        }

        /// <summary>
        /// The finish accepting item (via workflow).
        /// </summary>
        /// <param name="acceptAnyway">
        /// The accept Anyway.
        /// </param>
        /// <param name="onItemSaved">
        /// The on Item Saved.
        /// </param>
        /// <param name="useUIExchange">
        /// The use UI Exchange.
        /// </param>
        /// <param name="skipPromptForDuplicate">
        /// The skip Prompt For Duplicate.
        /// </param>
        void FinishAcceptingItem(bool acceptAnyway, Action<List<int>> onItemSaved, bool useUIExchange,
                                 bool skipPromptForDuplicate)
        {
            // Store est for possible later reinsertion
            //   because TransferItem is not valid while duplicate checker is showing and is needed in the Save method.
            CSEstUIExchange exchange = EstData.UIExchange;
            EstData.UIExchange = null;

            // A copy of the marks is handed to the duplicate check. The marks the checker ends
            // with, possibly added to by OpenPLAskUserView, are what the save uses.
            var curGrpMarks = new GroupMarks(GroupMarks);
            EstDataPriceList.TestNotDuplicateItem(TransferItem.Cat, TransferItem.Sel, TransferItem.Act,
                                                  Flags, StartingTransferItem.Cat,
                                                  StartingTransferItem.Sel,
                                                  curGrpMarks, TransferItem,
                                                  notDuplicate =>
                                                      {
                                                          if (notDuplicate)
                                                          {
                                                              GroupMarks =
                                                                  new GroupMarks(
                                                                      EstDataPriceList.DuplicateChecker.GroupMarks);
                                                              List<int> resultingIDList = SaveItem(acceptAnyway);
                                                              // An empty result means nothing was written, for
                                                              // example no changes or sketch no-save. The estimate
                                                              // is still flagged changed and the callback gets
                                                              // null, not an empty list.
                                                              if (resultingIDList.Count == 0)
                                                              {
                                                                  EstData.Changed = true;
                                                                  EstData.UIExchange = exchange;
                                                                  SysAction.RunAction(onItemSaved, null);
                                                              }
                                                              else
                                                              {
                                                                  if (ItemEditMode == EditMode.Insert)
                                                                  {
                                                                      PreviousItemID = resultingIDList[0];
                                                                      // Sketch inserts get a fresh id and a blank document
                                                                      // straight away, ready for the next line.
                                                                      if ((Flags & LinFlags.SKETCH) != 0)
                                                                      {
                                                                          ItemID = EstDataPriceList.ED.NextAvailLinID;
                                                                          ResetTransferItemDoc();
                                                                      }
                                                                     

                                                                      // update lifeexpectancy for misc items from the Est Prm Misc only,
                                                                      // never from the PL Misc, since that one doesn't have the custom (edited) value.
                                                                      if (TransferItem != null && TransferItem.Sel == "MISC")
                                                                      {
                                                                          if (TransferItem.Cat != MiscStrings.MILCategoryCode)
                                                                          {
                                                                              var estData = EstData;
                                                                              estData.SetLifeExpectancy(estData.Xm8State, TransferItem);
                                                                          }
                                                                      }
                                                                  }

                                                                  // update underlying matching items into grids.
                                                                  if (useUIExchange && exchange != null)
                                                                  {
                                                                      exchange.Refresh(CommunicateMessage.RefreshLineItems,
                                                                                       resultingIDList.ConvertAll(id => (object)id).ToArray());
                                                                  }

                                                                  EstData.Changed = true;

                                                                  SysAction.RunAction(onItemSaved, resultingIDList);
                                                              }
                                                          }
                                                          else
                                                          {
                                                              SysAction.RunAction(onItemSaved, null);
                                                          }
                                                          // The exchange is restored on every path, including
                                                          // when a duplicate is rejected.
                                                          EstData.UIExchange = exchange;
                                                      }, OpenPLAskUserView, skipPromptForDuplicate);
        }

        /// <summary>
        /// Shows the duplicate checker, or accepts the duplicate when nobody handles it.
        /// </summary>
        /// <param name="edpl">
        /// The edpl.
        /// </param>
        /// <param name="duplicateObj">
        /// The duplicate object.
        /// </param>
        /// <param name="edplCheck">
        /// The duplicate check.
        /// </param>
        void OpenPLAskUserView(EDPL edpl, EDPL.DuplicateCheckObject duplicateObj, EDPL.DuplicateCheck edplCheck)
        {
            // With no duplicate checker handler the duplicate's group is marked and accepted
            // without asking.
            if (ShowDuplicateChecker == null)
            {
                edplCheck.GroupMarks.Mark(duplicateObj.GrpID);
                edplCheck.OnComplete(true);
            }
            else
            {
                SysAction.RunAction(ShowDuplicateChecker, edpl, duplicateObj, edplCheck);
            }
        }

        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="grpMarks">
        /// The group marks.
        /// </param>
        /// <param name="prevItemID">
        /// The previous item I d.
        /// </param>
        /// <param name="trItem">
        /// The transfer item.
        /// </param>
        /// <returns>
        /// The insert item.
        /// </returns>
        public bool InsertItem(GroupMarks grpMarks, int prevItemID, TransferItemDoc trItem)
        {
            ResetChangedFlags();
            ItemEditMode = EditMode.Insert;
            GroupMarks = new GroupMarks(grpMarks);
            ItemID = EstDataPriceList.ED.NextAvailLinID;
            // A known attachment id takes priority over the position the caller passed in.
            if (PreviousAttachmentID > 0)
            {
                prevItemID = PreviousAttachmentID;
            }
            ItemDoc itemDoc;
            // PreviousItemID is updated only when the item exists. Otherwise the earlier value
            // stays.
            if (EstDataPriceList.ED.Get(prevItemID, out itemDoc))
            {
                PreviousItemID = prevItemID;
            }
            ResetTransferItemDoc();
            // The starting snapshot is taken before trItem is applied. Any values trItem brings in
            // therefore count as changes, so the save is not skipped.
            StartingTransferItem = TransferItem.Clone();
            if (trItem != null)
            {
                TransferItem.Assign(trItem);
            }
            OldTransferItem = TransferItem.Clone();
            SketchAlgorithmCreated = false;
            return true;
        }

        /// <summary>
        /// Modifies the item.
        /// </summary>
        /// <param name="itemID">
        /// The item I d.
        /// </param>
        /// <returns>
        /// The modify item.
        /// </returns>
        public bool ModifyItem(int itemID)
        {
            return ModifyItem(itemID, GroupMarks, false);
        }

        /// <summary>
        /// Modifies the item.
        /// </summary>
        /// <param name="itemID">
        /// The item I d.
        /// </param>
        /// <param name="grpMarks">
        /// The group marks.
        /// </param>
        /// <param name="force">
        /// The force.
        /// </param>
        /// <returns>
        /// The modify item.
        /// </returns>
        public bool ModifyItem(int itemID, GroupMarks grpMarks, bool force)
        {
            if (TransferItem == null)
            {
                TransferItem = TransferItemDoc.Create();
            }
            ItemEditMode = EditMode.Modify;

            // Re-selecting the current item only refreshes the starting snapshot and keeps the
            // edits. OldTransferItem is not reset, and force makes it reload.
            if (ItemID == itemID && !force)
            {
                StartingTransferItem = TransferItem.Clone();
                return true;
            }
            ResetChangedFlags();
            ResetTransferItemDoc();
            GroupMarks = new GroupMarks(grpMarks);
            PreviousItemID = itemID;
            ItemID = itemID;
            FillGenItemFromItemID(itemID);
            OldTransferItem = TransferItem.Clone();
            StartingTransferItem = TransferItem.Clone();
            return true;
        }

        /// <summary>
        /// Checks the cat sel before replace.
        /// </summary>
        /// <param name="newItem">
        /// The new item.
        /// </param>
        public void CheckCatSelBeforeReplace([NotNull] ref TransferItemDoc newItem)
        {
            TransferItemDoc prevItem = TransferItem;
            // A MISC replacement keeps the previous item's code, category document and life
            // expectancy unless the previous item is in the MILCategoryCode category.
            if (prevItem != null && prevItem.Cat != MiscStrings.MILCategoryCode && newItem.Sel == "MISC")
            {
                newItem.Cat = prevItem.Cat;
                newItem.Sel = prevItem.Sel;
                newItem.CatDoc = prevItem.CatDoc;
                newItem.LifeExpectancy = prevItem.LifeExpectancy;
            }
        }

         /// <summary>
        /// Fills the generic item from item I d.
        /// </summary>
        /// <param name="itemID">
        /// The item I d.
        /// </param>
        /// <returns>
        /// The fill gen item from item I d.
        /// </returns>
        bool FillGenItemFromItemID(int itemID)
        {
            // Loading as a single item happens when summary is disabled, or when summary is off
            // and exactly one group is marked. Every other case loads the summary.
            if (IsSummaryDisabled || (!IsSummary && GroupMarks.Count == 1))
            {
                return FillGenItemFromItemIDForItem(itemID);
            }
            else
            {
                return FillGenItemFromItemIDForSummary(itemID);
            }
        }

        /// <summary>
        /// The reset changed flags.
        /// </summary>
        void ResetChangedFlags()
        {
            AllDeprSame = true;
            AllCalcSame = true;
            AllAgeSame = true;
        }

         /// <summary>
        /// Fills the generic item from item I d for summary.
        /// </summary>
        /// <param name="itemID">
        /// The item ID.
        /// </param>
        /// <returns>
        /// The fill gen item from item ID for summary.
        /// </returns>
        bool FillGenItemFromItemIDForSummary(int itemID)
        {
            SumItemDoc sum;
            if (!EstData.Get(itemID, out sum))
                return false;

            TransferItem.GetFromSum(EstData, sum);

            GetSumCalcAndDeprValues(TransferItem, itemID);

            TransferItem.SetAvailabiltyFlag(EstData,
                                            (GetSummaryReplacesIDs().Count > 0));

            SketchAlgorithmCreated = (Sketch.Interface.EnumMethods.CanDeleteItem(
                (Sketch.Interface.AlgorithmType)
                sum.SketchAlgorithmType) == false);

            return true;
        }

        /// <summary>
        /// Fills the generic item from item I d for item.
        /// </summary>
        /// <param name="itemID">
        /// The item I d.
        /// </param>
        /// <returns>
        /// The fill gen item from item I d for item.
        /// </returns>
        bool FillGenItemFromItemIDForItem(int itemID)
        {
            ItemDoc lin;
            if (!EstDataPriceList.ED.Get(itemID, out lin))
                return false;

            TransferItem.GetFromLinObj(EstData, lin);

            SketchAlgorithmCreated = (Sketch.Interface.EnumMethods.CanDeleteItem(
                (Sketch.Interface.AlgorithmType)
                lin.SketchAlgorithmType) == false);

            return true;
        }

        /// <summary>
        /// The get sum calc and depr values.
        /// </summary>
        /// <param name="trItem">
        /// The tr item.
        /// </param>
        /// <param name="sumID">
        /// The sum I d.
        /// </param>
        void GetSumCalcAndDeprValues([NotNull] TransferItemDoc trItem, int sumID)
        {
            AllDeprSame = true;
            AllCalcSame = true;
            AllAgeSame = true;
            int separateLinID = -1;
            // Across the marked groups' links, each All*Same flag drops to false as soon as a link
            // differs from the previous one. The first link only seeds the values.
            int linIDsCount = EstData.QuickLookup.GetSumNumLinLinks(sumID);
            if (linIDsCount > 0)
            {
                bool first = true;
                for (int i = 0; i < linIDsCount; i++)
                {
                    QLLinItem link = EstData.QuickLookup.GetSumNthLinLink(sumID, i);
                    if (link != null && GroupMarks.IsMarked(link.GrpID))
                    {
                        bool mfr = false;
                        ItemDoc linDoc;
                        if (EstData.Get(link.LinID, out linDoc))
                        {
                            mfr = linDoc.MarkedForReplacement;
                        }

                        if (!first)
                        {
                            // Age also counts toward AllDeprSame, so an age difference clears both
                            // AllDeprSame and AllAgeSame.
                            if (trItem.DeprecType != link.DeprecType
                                || SysMath.CompareDoubles(trItem.Deprec, link.Deprec) != 0
                                || SysMath.CompareDoubles(trItem.Age, link.Age) != 0
                                || trItem.Recoverable != link.Recoverable
                                || trItem.DeprecUse != link.DeprecUse || trItem.MarkedForReplacement != mfr
                                )
                            {
                                AllDeprSame = false;
                            }
                            if (trItem.Calc != link.Calc)
                            {
                                AllCalcSame = false;
                            }
                            if (SysMath.CompareDoubles(trItem.Age, link.Age) != 0)
                            {
                                AllAgeSame = false;
                            }
                        }
                        else
                        {
                            separateLinID = link.LinID;
                        }
                        trItem.DeprecType = link.DeprecType;
                        trItem.Deprec = link.Deprec;
                        trItem.DeprecUse = link.DeprecUse;
                        trItem.Age = link.Age;
                        trItem.Recoverable = link.Recoverable;
                        trItem.Calc = link.Calc;
                        trItem.MarkedForReplacement = mfr;
                        first = false;
                    }
                }
                // After the comparison the values are reloaded from the first matching item. For
                // example, with links aged 2 and 5 the result shows age 2 with AllAgeSame false.
                if (separateLinID >= 0)
                {
                    var templateItem = TransferItemDoc.Create();
                    templateItem.GetFromLinObj(EstData, separateLinID);
                    trItem.DeprecType = templateItem.DeprecType;
                    trItem.Deprec = templateItem.Deprec;
                    trItem.DeprecUse = templateItem.DeprecUse;
                    trItem.Age = templateItem.Age;
                    trItem.Recoverable = templateItem.Recoverable;
                    trItem.Calc = templateItem.Calc;
                    trItem.Calc = templateItem.Calc;
                    trItem.Qty = templateItem.Qty;
                    trItem.LinXpertVars = templateItem.LinXpertVars;
                    trItem.SketchOptions = templateItem.SketchOptions;
                    trItem.SKU = templateItem.SKU;
                }
            }
        }

        /// <summary>
        /// The get note for insertion.
        /// </summary>
        /// <param name="previousID">
        /// The previous I d.
        /// </param>
        /// <returns>
        /// The get note for insertion.
        /// </returns>
        public Note GetNoteForInsertion(int previousID)
        {
            ItemDoc selItem;
            // The note defaults to the first marked group, and the previous item's group wins when
            // that item exists.
            int grpID = GroupMarks[0];
            if (EstData.Get(previousID, out selItem))
            {
                grpID = selItem.GrpID;
            }

            return Note.CreateNote(EstData, EstData.NextAvailLinID, previousID, grpID);
        }

        /// <summary>
        /// The prepare for note insertion and save.
        /// </summary>
        /// <param name="note">
        /// The note.
        /// </param>
        /// <returns>
        /// The prepare for note insertion and save.
        /// </returns>
        public bool PrepareForNoteInsertAndSave(Note note)
        {
            // The UI exchange is detached during the save and put back afterwards, so the caller
            // does the refresh itself.
            CSEstUIExchange exchange = EstData.UIExchange;
            EstData.UIExchange = null;


            ItemEditMode = EditMode.Insert;
            PrepareNote(note);
            bool saveSuccessful = SaveNewNote();
            // A note that failed to save stays flagged as new so it can be inserted again later.
            note.IsNewNote = !saveSuccessful;

            EstData.UIExchange = exchange;
            return saveSuccessful;
        }

        /// <summary>
        /// The prepare for note modify and save.
        /// </summary>
        /// <param name="note">
        /// The note.
        /// </param>
        /// <returns>
        /// The prepare for note modify and save.
        /// </returns>
        public bool PrepareForNoteModifyAndSave(Note note)
        {
            CSEstUIExchange exchange = EstData.UIExchange;
            EstData.UIExchange = null;


            ItemEditMode = EditMode.Modify;
            PrepareNote(note);
            bool saveSuccessful = SaveModifyNote();

            EstData.UIExchange = exchange;
            return saveSuccessful;
        }

        /// <summary>
        /// The prepare note.
        /// </summary>
        /// <param name="note">
        /// The note.
        /// </param>
        void PrepareNote([NotNull] Note note)
        {
            TransferItem = TransferItemDoc.Create();

            note.SaveNoteToTransferItem(TransferItem);
            if (note.Coverage != null)
            {
                LinActions.ChangeCoverage(TransferItem, EstData, note.Coverage);
            }

            // A note with no coverage or coverage id 0 is saved without a coverage name.
            if (note.Coverage == null || note.Coverage.CoverageID == 0) TransferItem.CoverageName = "";

            TransferItem.Attached = note.IsAttached;


            ItemID = note.ID;
            PreviousItemID = note.PreviousID;
            SketchAlgorithmCreated = false;
            StartingTransferItem = TransferItem.Clone();
        }

        /// <summary>
        /// The save new note.
        /// </summary>
        /// <returns>
        /// The save new note.
        /// </returns>
        bool SaveNewNote()
        {
            int insertAfterID = PreviousItemID;
            // A note that is not attached goes after the last attachment when there is one.
            if ((!TransferItem.Attached) && PreviousAttachmentID != 0)
            {
                insertAfterID = PreviousAttachmentID;
            }

            int resultingID;
            if (EstDataPriceList.LIN_InsertItemWithKnownID(TransferItem, insertAfterID, ItemID,
                                                           TransferItem.RefGrpID, 0,
                                                           LinInsertSource.Standard, false, out resultingID))
            {
                // The new note becomes the anchor for the next unattached insert.
                PreviousAttachmentID = ItemID;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The save modify note.
        /// </summary>
        /// <returns>
        /// The save modify note.
        /// </returns>
        bool SaveModifyNote()
        {
            int resultingID;
            bool saved = EstDataPriceList.LIN_ModifyItem(ItemID, TransferItem, false, out resultingID);
            if (saved)
                EstData.Changed = true;
            return saved;
        }

        /// <summary>
        /// Saves the note changes to the estimate.
        /// </summary>
        /// <param name="noteCollection">
        /// The note collection.
        /// </param>
        public bool SaveNoteChangesToEstimate(IEnumerable<Note> noteCollection)
        {
            bool successfulSave = true;
            var noteIDs = new List<int>();
            foreach (Note note in noteCollection)
            {
                if (!PrepareForNoteModifyAndSave(note))
                {
                    successfulSave = false;
                }
                else
                {
                    noteIDs.Add(note.ID);
                    note.HasChanges = false;
                }
            }
            // Only the notes that saved are refreshed. One failure does not stop the rest, but it
            // makes the result false.
            if (EstData.UIExchange != null)
            {
                EstData.UIExchange.Refresh(CommunicateMessage.RefreshLineItems, noteIDs.ConvertAll(id => (object)id).ToArray());
            }
            return successfulSave;
        }

        /// <summary>
        /// The delete notes from estimate.
        /// </summary>
        /// <param name="noteCollection">
        /// The note collection.
        /// </param>
        public void DeleteNotesFromEstimate(IEnumerable<Note> noteCollection)
        {
            foreach (Note note in noteCollection)
            {
                DeleteNoteFromEstimate(note);
            }
        }

        /// <summary>
        /// The delete note from estimate.
        /// </summary>
        /// <param name="note">
        /// The note.
        /// </param>
        public void DeleteNoteFromEstimate(Note note)
        {
            EstDataPriceList.LIN_DeleteItem(note.ID, true, false);
        }

        /// <summary>
        ///     Saves the item.
        /// </summary>
        /// <param name="saveAnyway">
        ///     The save anyway.
        /// </param>
        /// <returns>
        ///     The list int.
        /// </returns>
        List<int> SaveItem(bool saveAnyway)
        {
            var ids = new List<int>();

            #region Skip saving if needed

            // A sketch no-save only refreshes price flags and returns an empty list, so nothing is
            // written.
            if ((Flags & LinFlags.SKETCH_NO_SAVE) != 0)
            {
                EstDataPriceList.SetPriceFlags(TransferItem, null, EstDataPriceList.GetComparePriceList());
                // anything that needs to happen after the sketch returns 
                // when no database save occurs can be added here (like the above.)
                return ids;
            }

            // An unchanged item is skipped unless a save is forced, coverage defaults apply, or
            // there are summary replaces to write.
            if (TransferItemHasNoChanges() && !saveAnyway && !SummarySaveAnyway && !UseCoverageDefaults)
            {
                if (SummaryReplacesSortedList == null || SummaryReplacesSortedList.Count == 0)
                {
                    return ids;
                }
            }

            #endregion

            #region Prepare for save logic

            // The upgrade links are read before saving, so AddRowsModifiedByUpgradeChanges sees the
            // chain position from before the edit.
            IDRefList prevReplacesIDs = StartingTransferItem.Replaces;
            IDRefList prevReplacedByIDs = null;
            ItemReplacedByType replacedByType = default(ItemReplacedByType);
            EstData.QuickLookup.GetReplacedBy(TransferItem.RefItemID, out prevReplacedByIDs, out replacedByType);

            // A restore point is made only for summary saves or ones that split upgrade items. Any
            // other save drops the pending undos instead.
            if (IsSummary || EstData.HasUpgradeItemsRequireSplitting(TransferItem))
            {
                string actionDesc;
                if (IsSummary)
                {
                    actionDesc = (ItemEditMode == EditMode.Insert)
                                     ? RS.SUM_UNDO_INSERT
                                     : RS.SUM_UNDO_MODIFY;
                }
                else
                {
                    actionDesc = (ItemEditMode == EditMode.Insert)
                                     ? RS.LIN_UNDO_INSERT
                                     : RS.LIN_UNDO_MODIFY;
                }
                EstDataPriceList.SaveRestorePoint(actionDesc);
            }
            else
            {
                // we don't want superflous undo/redo of all the setting dialogs and associated activities.
                EstDataPriceList.RemoveUndos();
            }

            #endregion

            // SummaryInsertMatchMode operates on all line items selected, SUM_Insert operates on all summarys selected.
            IDRefList idsToMatch = GetLinIDsToMatch();
            // In insert mode with single-item replaces whose units match, one item is inserted
            // next to each matched item instead of once per group.
            if (idsToMatch != null && idsToMatch.Count > 0)
            {
                SummaryInsertMatchMode(idsToMatch, ids);
            }
            else if (ItemEditMode == EditMode.Insert)
            {
                SaveInsertItem(ids);

                AddRowsModifiedByUpgradeChanges(ids, prevReplacesIDs, prevReplacedByIDs);
            }
            else
            {
                SaveModifyItem(ids);

                AddRowsModifiedByUpgradeChanges(ids, prevReplacesIDs, prevReplacedByIDs);
            }


            return ids;
        }

        /// <summary>
        ///     Adds the rows modified by upgrade changes.
        /// </summary>
        /// <param name="ids">
        /// </param>
        /// <param name="prevReplacesIDs">
        /// The prev Replaces IDs.
        /// </param>
        /// <param name="prevReplacedByIDs">
        /// The prev Replaced By IDs.
        /// </param>
        void AddRowsModifiedByUpgradeChanges(List<int> ids, IDRefList prevReplacesIDs, IDRefList prevReplacedByIDs)
        {
            // ExAddNew:
            if (prevReplacesIDs != null && prevReplacesIDs.Count > 0)
            {
                // top of upgrade chain, not affected by changes.
                return;
            }

            // ExModify:
            if (prevReplacedByIDs != null && prevReplacedByIDs.Count > 0)
            {
                // bottom of upgrade chain, not affected by changes.
                return;
            }

            // ExAddNew:
            ItemDoc currentIsAnUpgrade;
            if (EstData.Get(TransferItem.RefItemID, out currentIsAnUpgrade) == true &&
                currentIsAnUpgrade.Replaces != null &&
                currentIsAnUpgrade.Replaces.Count > 0)
            {
                // item is an existing upgrade (but not the top of the chain), not affected by changes.
                return;
            }

            // ExModify:
            IDRefList replacedByIDs = null;
            ItemReplacedByType replacedByType = default(ItemReplacedByType);
            EstData.QuickLookup.GetReplacedBy(TransferItem.RefItemID, out replacedByIDs, out replacedByType);
            if (replacedByIDs != null && replacedByIDs.Count > 0)
            {
                // item already has a replaced-by relationship, not affected by changes.
                return;
            }
        }

        /// <summary>
        /// The transfer item has no changes true if no change is detected.
        /// </summary>
        /// <returns>
        /// The transfer item has no changes.
        /// </returns>
        bool TransferItemHasNoChanges()
        {
            // The item counts as unchanged when Match finds no difference in these groups (item data
            // and description, quantity, calculation, unit prices, attributes, depreciation). Bold and
            // underline are compared separately.
            return (TransferItem.Match(StartingTransferItem,
                                       ItemFlags.Item | ItemFlags.Quantity | ItemFlags.Calculation | ItemFlags.UnitPrice |
                                       /*EDT- 754*/
                                       ItemFlags.Attributes |
                                       ItemFlags.Depreciation
                        ) == 0) && TransferItem.Bold == StartingTransferItem.Bold &&
                   TransferItem.Underline == StartingTransferItem.Underline;
        }

        /// <summary>
        /// The save insert item.
        /// </summary>
        /// <param name="ids">
        /// The ids.
        /// </param>
        void SaveInsertItem(List<int> ids)
        {
            int prevID = PreviousItemID;
            // One insert is made per marked group. Each new item becomes the insert point for the
            // next group.
            foreach (int grpID in GroupMarks.GetMarkedGrpIDs())
            {
                int newSumID = -1;
                int newLinID = -1;
                bool done;

                SetCommonValuesOnSumInsert(grpID);
                if (IsSummary)
                {
                    IDRefList replacesList = null;
                    if (SummaryReplacesSortedList != null)
                    {
                        TransferItem.Replaces = SummaryReplacesSortedList.TryGetValue
                                                    (grpID, out replacesList)
                                                    ? replacesList
                                                    : null;
                    }

                    done = EstDataPriceList.LIN_AppendItem
                        (TransferItem, out newSumID, grpID, 0, out newLinID);
                }
                else
                {
                    done = EstDataPriceList.LIN_InsertItem
                        (TransferItem, prevID, out newSumID, grpID, 0, LinInsertSource.Standard, out newLinID);
                }

                if (!done)
                {
                    SendWarning(RS.EWD2_POWER_GRID_ERROR_IN_CALC_NO_MSG);
                    // A failure stops the remaining groups. Ids already added stay in the list.
                    break;
                }

                // A positive line id means a new summary was split off. That line is the one
                // reported and used as the next insert point.
                bool isNewSum = newLinID > 0;
                prevID = newSumID;
                if (isNewSum)
                {
                    ids.AddUnique(newLinID);
                    prevID = newLinID;
                }

                ItemID = prevID;
                if (IsSummary)
                {
                    // InRecalc the "Summary" is already modified and doesn't need to be "manually" refreshed
                    // but in edit mode the Split item needs to be shown as separate.
                    newSumID = EstData.GetSumIDFromLinID(ItemID);
                    if (isNewSum)
                    {
                        newSumID = EstData.GetSumIDFromLinID(newSumID);
                    }
                }
                ids.AddUnique(newSumID);
                // Warn when the inserted item is not shown by the current filter. Items only.
                if (!IsSummary && !EstData.IsLinInFilter(prevID))
                {
                    SendWarning(RS.EWD2_ADDED_BUT_NOT_IN_LIST(TransferItem.Cat, TransferItem.Sel));
                }
            }
        }

        /// <summary>
        /// The save modify item.
        /// </summary>
        /// <param name="ids">
        /// The ids.
        /// </param>
        void SaveModifyItem(List<int> ids)
        {
            // This uses the same single-item test as FillGenItemFromItemID, so an item loaded as a
            // single item is also saved as one.
            if (IsSummaryDisabled || (!IsSummary && GroupMarks.Count == 1))
            {
                int resultingItemID;
                if (EstDataPriceList.LIN_ModifyItem(ItemID, TransferItem, false, out resultingItemID))
                {
                    ids.AddUnique(ItemID);
                    bool isNewSum = resultingItemID > 0;
                    if (isNewSum)
                    {
                        ItemID = resultingItemID;
                        ids.AddUnique(ItemID);
                    }
                    if (StartingTransferItem.Desc != TransferItem.Desc)
                    {
                        RemoveFromSearches(ItemID, IsSummary);
                    }
                    if (!EstData.IsLinInFilter(ItemID))
                    {
                        SendWarning(RS.EWD2_ADDED_BUT_NOT_IN_LIST(TransferItem.Cat, TransferItem.Sel));
                    }
                }
            }
            else
            {
                // Affected summary ids are collected before the modify, while the old upgrade
                // links still exist.
                ids.AddRange(EstDataPriceList.GetUpgradeAffectedSumItemsFromBeforeModifyOrDelete(GroupMarks, ItemID));

                int newSumID;
                int newSplitID;

                bool useCoverageDefaults = UseCoverageDefaults;
                if (!DoSumModify(out newSumID, out newSplitID, useCoverageDefaults))
                {
                    SendWarning(RS.EWD2_POWER_GRID_ERROR_IN_CALC_NO_MSG);
                    return;
                }

                bool isNewSum = newSplitID > 0;
                // Further edits continue on the split item when there is one.
                ItemID = isNewSum ? newSplitID : newSumID;

                ids.AddUnique(newSumID);
                if (isNewSum)
                {
                    ids.AddUnique(newSplitID);
                }

                if (ChangedSketchOptions)
                {
                    UpdateLineItemOptionsForSum(TransferItem.RefSumItemID,
                                                TransferItem.SketchOptions,
                                                TransferItem.SKU);
                }

                // A description change drops this item's stale search hits.
                if (StartingTransferItem.Desc != TransferItem.Desc)
                {
                    RemoveFromSearches(ItemID, IsSummary);
                }

                ids.AddUniqueRange
                    (EstDataPriceList.RestoreUpgradePropertiesForSummary
                         (SummaryReplacesSortedList, GroupMarks, newSumID, TransferItem));
            }
        }

        /// <summary>
        /// Removes the from searches.
        /// </summary>
        /// <remarks>
        /// For the PG, the PG needs to be refreshed, but for anything else, 
        /// we need the calculations such as when the line is updated or selected, 
        /// and the Searching changes aren't reflected.
        /// </remarks>
        void RemoveFromSearches(int itemID, bool isSummary)
        {
            if (isSummary)
            {
                QuickLookup quickLookup = EstDataPriceList.ED.QuickLookup;
                int linIDsCount = quickLookup.GetSumNumLinLinks(itemID);
                for (int i = 0; i < linIDsCount; i++)
                {
                    QLLinItem link = quickLookup.GetSumNthLinLink(itemID, i);
                    int id = link.LinID;
                    // Only lines that have a search hit are removed. The others are left alone.
                    if (EstDataPriceList.SearchIDHash.ContainsKey(id))
                    {
                        EstDataPriceList.ED.RemoveSearchResult(EstDataPriceList.SearchIDHash[id].SearchID);
                    }
                }
            }
            else
            {
                if (EstDataPriceList.SearchIDHash.ContainsKey(itemID))
                {
                    EstDataPriceList.ED.RemoveSearchResult(EstDataPriceList.SearchIDHash[itemID].SearchID);
                }
            }
        }

        /// <summary>
        /// The update line item options for sum.
        /// </summary>
        /// <param name="sumID">
        /// The sum I d.
        /// </param>
        /// <param name="options">
        /// The options.
        /// </param>
        /// <param name="sku">
        /// The sku.
        /// </param>
        void UpdateLineItemOptionsForSum(int sumID, string options, string sku)
        {
            IDRefList lineItems = EstDataPriceList.ED.GetLINIdsForSumIDsInMarkedGrps(GroupMarks,
                                                                                     new List<int>
                                                                                         {
                                                                                             sumID
                                                                                         });
            foreach (int lineItemID in lineItems)
            {
                // A line id that does not fit in uint throws OverflowException here because of the
                // checked cast.
                EstData.SketchHost.UpdateLineItemOptions(checked((uint) lineItemID), options, sku);
            }
        }

        /// <summary>
        /// The set common values on sum insert.
        /// </summary>
        /// <param name="grpID">
        /// The grp I d.
        /// </param>
        void SetCommonValuesOnSumInsert(int grpID)
        {
            EstData edEst = EstDataPriceList.ED;
            // Each group gets its own default coverage. Groups not found keep whatever coverage
            // ids are already set.
            if (UseCoverageDefaults)
            {
                GroupingDoc grp;
                bool found = edEst.Get(grpID, out grp);

                if (found)
                {
                    int covID;
                    int subCovID;
                    edEst.GetDefaultCoverage(grp, out covID, out subCovID);
                    TransferItem.KnownCoverageID = covID;
                    TransferItem.KnownSubLimitCoverageID = subCovID;
                }
            }

            TransferItem.AddCommonTags(edEst.Xm8State);
        }

        /// <summary>
        /// The get lin I ds to match.
        /// </summary>
        /// <returns>
        /// The get lin I ds to match.
        /// </returns>
        IDRefList GetLinIDsToMatch()
        {
            #region Ok, for extreme cheked-ness, continue:

            IDRefList linIDs = null;
            IDRefList linIDsForSum = null;
            // Match mode applies only to inserts that have summary replaces.
            if (ItemEditMode != EditMode.Insert
                || SummaryReplacesSortedList == null || SummaryReplacesSortedList.Count == 0)
            {
                return linIDs;
            }

            foreach (int grp in GroupMarks.GetMarkedGrpIDs())
            {
                if (SummaryReplacesSortedList.TryGetValue(grp, out linIDsForSum))
                {
                    // don't mess with the replaces group if more than one replaces item
                    if (linIDsForSum.Count > 1)
                        return linIDs;
                    if (linIDsForSum.Count == 1)
                    {
                        var selectedItem = TransferItemDoc.Create();
                        selectedItem.GetFromLinObj(EstData, linIDsForSum[0]);
                        if (selectedItem.Unit != TransferItem.Unit)
                        {
                            return linIDs;
                        }
                    }
                    if (linIDs == null)
                    {
                        linIDs = new IDRefList();
                    }
                    if (linIDsForSum.Count > 0)
                    {
                        int linID = linIDsForSum[0];
                        int sumID = EstData.GetSumIDFromLinID(linID);
                        IDRefList linIDsForSumID =
                            EstData.GetLINIdsForSumIDsInMarkedGrps
                                (GroupMarks, new List<int> {sumID});
                        linIDs.AddRange(linIDsForSumID);
                    }
                }
            }
            return linIDs;

            #endregion
        }

        /// <summary>
        /// The summary insert match mode.
        /// </summary>
        /// <param name="idsToMatch">
        /// The lin I ds to match.
        /// </param>
        /// <param name="modifiedSumIDs">
        /// The modified sum I ds.
        /// </param>
        void SummaryInsertMatchMode(IDRefList idsToMatch, List<int> modifiedSumIDs)
        {
            EstData edEst = EstDataPriceList.ED;
            foreach (int matchID in idsToMatch)
            {
                var selectedItem = TransferItemDoc.Create();
                selectedItem.GetFromLinObj(edEst, matchID);

                // Set GrpID to MatchingItem's parent group ID.
                int grp = selectedItem.RefGrpID;
                int newSumID = -1;
                int newLinID = -1;

                SetCommonValuesOnSumInsert(grp);

                // Each inserted item replaces exactly its matched item and uses the same calc.
                TransferItem.Replaces = new IDRefList {matchID};
                TransferItem.Calc = selectedItem.Calc;

                bool done = EstDataPriceList.LIN_InsertItem
                    (TransferItem, matchID, out newSumID, grp, 0, LinInsertSource.Standard, out newLinID);

                if (!done)
                {
                    SendWarning(RS.EWD2_POWER_GRID_ERROR_IN_CALC_NO_MSG);
                    // A failure stops the remaining matches with no rollback of those already
                    // inserted.
                    return;
                }

                bool isNewSum = newLinID > 0;
                int effectiveID = isNewSum ? newLinID : newSumID;
                ItemID = edEst.GetSumIDFromLinID(effectiveID);

                if (isNewSum && !modifiedSumIDs.Contains(newSumID))
                {
                    newSumID = edEst.GetSumIDFromLinID(newSumID);
                    modifiedSumIDs.Add(newSumID);
                }

                if (!modifiedSumIDs.Contains(ItemID))
                {
                    modifiedSumIDs.Add(ItemID);
                }
            }
        }

        /// <summary>
        /// The do sum modify.
        /// </summary>
        /// <param name="newSumID">
        /// The new sum i d.
        /// </param>
        /// <param name="newSplitID">
        /// The new split i d.
        /// </param>
        /// <param name="useCoverageDefaults">
        /// The use coverage defaults.
        /// </param>
        /// <returns>
        /// The do sum modify.
        /// </returns>
        public bool DoSumModify(out int newSumID, out int newSplitID, bool useCoverageDefaults)
        {
            // Only the fields that really changed are pushed to every item under the summary, so
            // values that differ per item stay as they are.
            bool deprChanged = TransferItem.DeprecType != StartingTransferItem.DeprecType;
            bool recoverableChanged = TransferItem.Recoverable != StartingTransferItem.Recoverable;
            bool ageChanged = SysMath.CompareDoubles(TransferItem.Age, StartingTransferItem.Age) != 0;
            bool deprecUseChanged = TransferItem.DeprecUse != StartingTransferItem.DeprecUse;
            bool deprecChanged = SysMath.CompareDoubles(TransferItem.Deprec, StartingTransferItem.Deprec) != 0;
            bool calcChanged = TransferItem.Calc != StartingTransferItem.Calc;
            bool paidIfIncurredChanged = TransferItem.PaidIfIncurred != StartingTransferItem.PaidIfIncurred;
            bool replacedByChanged = TransferItem.MarkedForReplacement != StartingTransferItem.MarkedForReplacement;

            return EstDataPriceList.SUM_Modify
                (ItemID, TransferItem, out newSumID, out newSplitID, false, GroupMarks,
                 deprChanged, recoverableChanged, ageChanged, deprecUseChanged,
                 deprecChanged, calcChanged, useCoverageDefaults,
                 paidIfIncurredChanged, replacedByChanged);
        }

        #region Nested type: CheckItemInPriceListAsyncDelegate

        /// <summary>
        /// The delegate function for the CheckItemInPriceListAsync event
        /// </summary>
        public delegate void CheckItemInPriceListAsyncDelegate(TransferItemDoc item, string plCode, bool promptForPLActChange,
                                                               Action<bool, PriceList> onUpdateComplete);

        #endregion

        #endregion

    }
}
