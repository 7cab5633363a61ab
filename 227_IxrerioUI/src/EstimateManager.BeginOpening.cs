/*
 * Opens estimates for this manager. It locks the project, falling back from a write lock to a
 * modal, view-only lock, and may first show a claimant selection dialog. It then builds an EDPL
 * that pairs the estimate data with its price list, taken from a two-slot cache or loaded and
 * locked from the price-list table. Related helpers decide whether a missing or checkpoint price
 * list has to come from the smart-object table, from alternates or from an outbox request. The
 * _opening flag blocks overlapping opens; after it is set, each failure path clears it and calls
 * onComplete with false.
 */
using System;
using System.Windows;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjDoc;
using Core.UI;
using Ixrerio.UI.Writer;
using static Core.Data.LabelColor;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;
using Core.Sys;
using Ixrerio.UI.Global;
using Ixrerio.UI.DataTransfer;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Busi.SmartObjects;
using System.Threading;
using Ixrerio.Busi.Search.PL;

namespace Ixrerio.UI
{
    public partial class EstimateManager : IEstimateManager, IDisposable
    {
        #region Delegates
        #endregion

        #region Events
        #endregion

        #region Constants
        #endregion

        #region Static Fields
        #endregion

        #region Fields
        #endregion

        #region Properties
        #endregion

        #region Constructor/Destructors
        #endregion

        #region Event Handlers
        #endregion

        #region Protected/Internal Methods
        #endregion

        #region Private Methods
        /// <summary>
        /// Scans smart-object records of the PriceListAndSketch type for one whose price list name
        /// equals plName, and accepts the first match the user agrees to. A record qualifies when
        /// its stamp is not older than plStamp, or plStamp is empty. When cross-office price list
        /// requests are available, its estimate code must also carry this estimate's profile.
        /// Returns the accept result for the chosen record, or false if nothing matched or the user
        /// declined. alreadyAsked reports whether a match reached the prompt.
        /// </summary>
        private static bool AcceptPLFromSmartObjectTblIfMatch(EstData estData, string plName, string plStamp, XnetConnectResults xnetConnectResults, UIWindowBase parent, out bool alreadyAsked)
        {
            alreadyAsked = false;
            var tbl = estData.Xm8State.CoreTables.SmartObject;
            SmartObjectRecord[] recs;

            if (tbl.GetRecs(null, new[] { "I" }, new[] { SmartObjectTypeEnum.PriceListAndSketch }, out recs))
            {
                foreach (SmartObjectRecord r in recs)
                {
                    PropertyList props = new PropertyList(r.Properties);
                    string estCode = props[PropertyID.EstimateCode].Value;
                    // The profile is the first two characters of the record's estimate code:
                    // "AB1234" gives "AB", while a code of two characters or fewer is used whole.
                    string profile = estCode.Length > 2 ? estCode.Substring(0, 2) : estCode;

                    string thisPLName = props.GetValue(PropertyID.PriceListName);
                    string thisPLStamp = props.GetValue(PropertyID.PriceListStamp);

                    // Records with an empty price list name are skipped without parsing any
                    // stamps.
                    if (thisPLName.Length != 0)
                    {
                        XWDateTime plTime1 = XWDateTime.GetStampDateTime(plStamp);
                        XWDateTime plTime2 = XWDateTime.GetStampDateTime(thisPLStamp);

                        if (thisPLName == plName)
                        {
                            // If requests from other offices are not available, any profile passes
                            // this test. If they are available, only records from the estimate's
                            // own profile pass.
                            if (!estData.Xm8State.IsAvailable(AvailableEnum.RequestPriceListFromOtherOffice) 
                                || profile == estData.Info.ProfileCode)
                            {
                                // if smart table in time is in matching time or greater OR 
                                // the PL has no time stamp.
                                if (plStamp.Length == 0 || plTime2 >= plTime1)
                                {
                                    // For the FendanexDotCom company type the record is accepted
                                    // without asking; otherwise the user must answer Yes.
                                    if (estData.Xm8State.CompanyType == CompanyTypeEnum.FendanexDotCom ||
                                        MessageBoxNew.YesNoQuestion(parent, RS.IDS_MSG_CHECKPOINT_PL_FOUND_IN_SMARTTBL) == Result.Yes)
                                    {
                                        string PLCode = estData.Prm.PriceList;
                                        string result;
                                        string[] lockResult;

                                        // The current price list's lock is released around the
                                        // accept and taken again as Modal afterwards, using the
                                        // code read before the accept ran.
                                        if (PLCode.Length != 0)
                                        {
                                            estData.Xm8Tables.PriceList.Unlock(PLCode);
                                        }

                                        // The reason text from the accept is not passed back;
                                        // callers only see the bool.
                                        var acceptResult = AcceptPLFromSmartObjectTbl(estData, r.Stamp, xnetConnectResults, parent, out result);
                                        
                                        estData.Xm8Tables.PriceList.Lock(PLCode, LockTypeEnum.Modal, null, out lockResult);

                                        alreadyAsked = true;
                                        return acceptResult;
                                    }
                                    else
                                    {
                                        // A No answer marks the question as asked but keeps
                                        // scanning, so a later matching record prompts again.
                                        alreadyAsked = true;
                                    }

                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts the smart-object record stored under objStamp. It returns false with a null
        /// reason when no such record exists. A dynamic progress window is open while
        /// SmartObjectManager.AcceptSmartObject runs. A shutdown detected afterwards, either by the
        /// manager or by XactNetConnect.CheckForShutdown, turns the result into false even if the
        /// accept succeeded.
        /// </summary>
        private static bool AcceptPLFromSmartObjectTbl(EstData estData, string objStamp, XnetConnectResults xnetConnectResults, UIWindowBase parent, out string reason)
        {
            reason = null;

            SmartObjectRecord dataRecord;
            if (!estData.Xm8State.CoreTables.SmartObject.Get(objStamp, out dataRecord))
                return false;

            bool retVal;

            IDynamicProgress dynProg = xnetConnectResults.DynamicProgressDelegates.OnOpenDynamicProgress();
            SmartObjectManager smartObjectManager = null;

            try
            {
                SmartObject smartObject = new SmartObject(dataRecord, estData.Xm8State.CoreTables);
                smartObjectManager = new SmartObjectManager(estData.Xm8State, dynProg, parent, xnetConnectResults.XfrDelegates);

                retVal = smartObjectManager.AcceptSmartObject(smartObject, out reason);

                // reason keeps whatever AcceptSmartObject set, even though false is returned here.
                if (smartObjectManager.ShuttingDown)
                {
                    return false;
                }

                if (XactNetConnect.CheckForShutdown(parent, xnetConnectResults.XfrDelegates))
                {
                    return false;
                }
            }
            finally
            {
                // smartObjectManager is still null if building the SmartObject or the manager
                // threw, so CleanUp is skipped then. Closing the progress window and sending both
                // refresh messages run on every exit from the try, including the early false
                // returns.
                if (smartObjectManager != null)
                {
                    smartObjectManager.CleanUp();
                }

                xnetConnectResults.DynamicProgressDelegates.OnCloseDynamicProgress(dynProg);

                JalterelMessage.Instance().RefreshXactNet();
                JalterelMessage.Instance().RefreshPriceList();
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when opening this estimate needs an outside request first. That is the case
        /// when a field-assignment request was queued, or when fetching the main price list from
        /// alternates ended in CheckPointPLResultEnum.Error. Read-only estimates never need one.
        /// </summary>
        private static bool ExtraStuffNeedRequest(EDPL edpl, XnetConnectResults xnetConnectResults, UIWindowBase parent)
        {
            EstData estData = edpl.ED;
            bool retVal = false;

            if (estData.IsReadOnlyStatus())
            {
                return false;
            }

            string mainPLCode = estData.Prm.PriceList;
            string mainPLStamp = estData.Prm.PLStamp;

            // Assignment estimates of type Res or AB without a checkpoint price list ask to
            // connect and validate the zip code. If the user answers No, the method falls through
            // to the price list checks below.
            if (estData.Info.IsAsgn && estData.Prm.CheckPointPriceList.Length == 0
                && (estData.Info.ProjType == ProjectType.Res || estData.Info.ProjType == ProjectType.AB))
            {
                if (MessageBoxNew.YesNoQuestion(parent, RS.EW2_SF_CONNECT_TO_VALIDATE_ZIP_CODE(estData.Info.ProjCode)) ==
                    Result.Yes)
                {
                    if (estData.Xm8State.IsAvailable(AvailableEnum.RequestSmartFile))
                    {
                        var tbl = estData.Xm8State.CoreTables.SmartObject;

                        if (estData.Info.SmartObjFilename.Length != 0)
                        {
                            if (tbl.Exists(estData.Info.SmartObjFilename))
                            {
                                tbl.Delete(estData.Info.SmartObjFilename);
                            }
                        }

                        // Existence is checked again after the delete, so an outbox field
                        // assignment is created only when no smart object file remains under the
                        // stored name, or when no name was stored.
                        if (estData.Info.SmartObjFilename.Length == 0 || (estData.Info.SmartObjFilename.Length != 0
                            && !tbl.Exists(estData.Info.SmartObjFilename)))
                        {
                            XfrUtils.CreateOutboxFieldAssignment(estData.Xm8State, estData);
                        }
                        retVal = true;
                    }
                    else
                    {
                        // Without the RequestSmartFile privilege the user is warned and false is
                        // returned, because retVal is still false at this point.
                        MessageBoxNew.Warning(parent, RS.IDS_ERR_NO_XACTNET_PRIVILEGES, null);
                    }

                    return retVal;
                }
            }

            // An empty main price list code skips all price list checks, and the method returns
            // retVal, which is false here.
            if (mainPLCode.Length > 0)
            {
                bool exists = estData.Xm8Tables.PriceList.Exists(null, mainPLCode);

                if (!exists)
                {
                    CheckPointPLResultEnum plResult;

                    // GetPLFromAlternates may set exists to true through the ref argument. In that
                    // case no request is needed. Otherwise only an Error result turns the answer
                    // into true.
                    GetPLFromAlternates(edpl, mainPLCode, mainPLStamp, false, xnetConnectResults, parent, ref exists,
                        out plResult);

                    if (exists)
                    {
                        return false;
                    }

                    if (plResult == CheckPointPLResultEnum.Error)
                    {
                        retVal = true;
                    }
                }
                
                if (exists)
                {
                    string reason;
                    PLDoc plDoc;
                    
                    // A price list that exists is loaded into edpl only when none is attached yet.
                    // The estimate's PLStamp is then overwritten with the loaded document's
                    // AssignmentStamp.
                    if (edpl.PL == null && estData.Xm8Tables.PriceList.SelectDoc(mainPLCode, out plDoc, out reason))
                    {
                        edpl.PL = new PriceList(plDoc);
                        estData.Prm.PLStamp = plDoc.PLInfo.AssignmentStamp;
                    }

                    return false;
                }
            }
            return retVal;
        }

        /// <exclude/>
        public void ReopenProject([NotNull] EstData estData)
        {
            // The caller's current profile is switched to the estimate's profile only around the
            // OpenWriterAsync call and restored as soon as that call returns.
            string profile = SaveProfile();

            ChangeProfile(estData.Info.ProfileCode);
            OpenWriterAsync(estData, estData.Info.ProfileCode, estData.Info.ProjCode, false, true, false, null);
            RestoreProfile(profile);
        }

        /// <summary>
        /// Opens an existing estimate and reports the outcome through onComplete. The callback
        /// receives false with a null EDPL on every lock or dialog failure, and the EDPL from
        /// BeginOpeningProjHelper otherwise. A null callback makes the call do nothing. A call made
        /// while another open is still in progress fails at once.
        /// </summary>
        private void BeginOpeningProjAsync([NotNull] EstData estData, bool forceRO, Action<bool, EDPL> onComplete)
        {
            if (onComplete == null)
                return;

            if (_opening)
            {
                SysAction.RunAction(onComplete, false, null);
                return;
            }
            
            // Special case for tab who only need ReadOnly.
            // Do not try to lock the estimate as modal only as read-only
            if (forceRO)
            {
                // Setting read-only before the lock choice below means only a Modal lock is tried,
                // never a Write lock.
                estData.SetReadOnly(true);
            }
            
            _opening = true;

            string profile = estData.Info.ProfileCode;
            string projCode = estData.Info.ProjCode;
            string lockReason;

            if (estData.IsReadOnly())
            {
                if (!Lock(profile, projCode, LockTypeEnum.Modal, out lockReason))
                {
                    string msg = RS.EM_CANT_OPEN_PROJ_REASON(projCode, lockReason);
                    MessageBoxNew.Warning(Parent, msg);
                    _opening = false;
                    SysAction.RunAction(onComplete, false, null);
                    return;
                }
            }
            else
            {
                // A writable estimate first tries a Write lock. If that fails but a Modal lock
                // succeeds, the user may continue view-only, which switches the estimate to
                // read-only and keeps the modal lock. Declining releases the lock. If the Modal
                // lock also fails, the warning shows the modal lock's reason instead of the write
                // lock's reason.
                if (!Lock(profile, projCode, LockTypeEnum.Write, out lockReason))
                {
                    string otherModalResponse;
                    if (Lock(profile, projCode, LockTypeEnum.Modal, out otherModalResponse))
                    {
                        string viewMsg = RS.EM_CANT_OPEN_PROJ_REASON_VIEW_ONLY(lockReason);
                        if (MessageBoxNew.YesNoQuestion(Parent, viewMsg, string.Empty) == Result.Yes)
                        {
                            estData.SetReadOnly(true);
                        }
                        else
                        {
                            Unlock(profile, projCode);
                            _opening = false;
                            SysAction.RunAction(onComplete, false, null);
                            return;
                        }
                    }
                    else
                    {
                        string msg = RS.EM_CANT_OPEN_PROJ_REASON(projCode, otherModalResponse);
                        MessageBoxNew.Warning(Parent, msg);
                        _opening = false;
                        SysAction.RunAction(onComplete, false, null);
                        return;
                    }
                }
            }

            // With claimants present, the rest of the open continues from the presenter's
            // OnComplete handler. That handler is attached before ShowDialog, so it is in place
            // while the dialog runs; a false result releases the project lock and fails the open.
            if (estData.Client.Claimants.Count > 0)
            {
                var claimantModel = new ClaimantSelectionSLModel(estData);
                var claimantPresenter = new ClaimantSelectionSLPresenter(claimantModel);
                var view = new ClaimantSelectionSLView();
                if (Parent != null)
                {
                    view.SetOwner(Parent);
                }
                view.Initialize(claimantPresenter);

                claimantPresenter.OnComplete += (result) =>
                {
                    if (!result)
                    {
                        Unlock(profile, projCode);
                        _opening = false;
                        SysAction.RunAction(onComplete, false, null);
                        return;
                    }
                    BeginOpeningProjHelper(estData, profile, projCode, onComplete);
                };

                view.ShowDialog();
            }
            else
            {
                BeginOpeningProjHelper(estData, profile, projCode, onComplete);
            }
        }

        /// <summary>
        /// Builds the EDPL, which also takes the price list locks, and runs the conversion check.
        /// If the check fails, the project lock is released and the EDPL is still handed to the
        /// callback together with false.
        /// </summary>
        private void BeginOpeningProjHelper(EstData estData, string profile, string projCode, Action<bool, EDPL> onComplete)
        {
            EDPL edpl = CreateNewEDPL(estData);

            if (!CheckConvert(edpl))
            {
                Unlock(profile, projCode);
                _opening = false;
                SysAction.RunAction(onComplete, false, edpl);
                return;
            }

            _opening = false;
            SysAction.RunAction(onComplete, true, edpl);
        }

        /// <summary>
        /// An estimate converted while loading is marked changed and saved right away, before the
        /// writer opens. The check then reports success.
        /// </summary>
        private bool CheckConvert(EDPL edpl)
        {
            if (edpl.ED.WasConverted)
            {
                edpl.ED.Changed = true;
                SaveEstimate(edpl);
            }

            return true;
        }

        /// <summary>
        /// Searches the modal writers first and then the thread writers, each under its own mutex.
        /// Because the two locks are never held together, the answer reflects each list at the
        /// moment it was checked.
        /// </summary>
        private bool IsWriterOpen([CanBeNull] string profile, [CanBeNull] string proj)
        {
            IWriter writer;

            lock (_openedModalWritersMutex)
            {
                writer = _openedModalWriters.FindWriter(profile, proj);
                if (writer != null)
                {
                    return true;
                }
            }

            lock (_openedThreadWritersMutex)
            {
                IWriter threadWriter = _openedThreadWriters.FindWriter(profile, proj);
                return threadWriter != null;
            }
        }

        /// <summary>
        /// Shows any load failure reason as a warning and returns null in that case. A successful
        /// load yields an empty reason, so no warning appears.
        /// </summary>
        private EstData GetProj(string profile, string estCode)
        {
            string reason;
            EstData estData = GetProj(profile, estCode, out reason);

            if (!string.IsNullOrEmpty(reason))
            {
                MessageBoxNew.Warning(Parent, reason);
            }

            return estData;
        }

        /// <summary>
        /// Loads the estimate document into a fresh EstData bound to this manager's state. On
        /// failure it wraps the table's reason in the can't-load message and returns null; on
        /// success reason is set to an empty string.
        /// </summary>
        private EstData GetProj(string profile, string estCode, out string reason)
        {
            EstData estData = new EstData(_xm8State);

            if (!_xm8State.Xm8Tables.Estimate.SelectDoc(profile, estCode, estData, true, out reason))
            {
                reason = RS.EM_CANT_LOAD_PROJ_REASON(reason);
                return null;
            }

            reason = string.Empty;
            return estData;
        }

        /// <exclude />
        public static bool CheckPrivilegeToOpen(string user, [NotNull] ICoreState coreState, out bool readOnly)
        {
            if (user == coreState.UserCode)
            {
                if (coreState.IsAvailable(AvailableEnum.OpenEstReadOnly119)
                    || coreState.IsAvailable(AvailableEnum.OpenEstModal))
                {
                    readOnly = false;
                }
                else
                {
                    readOnly = true;
                }
                return true;
            }

            if (coreState.IsAvailable(AvailableEnum.OpenEstModal))
            {
                readOnly = false;
                return true;
            }

            if (coreState.IsAvailable(AvailableEnum.ReadOnly))
            {
                readOnly = true;
                return true;
            }

            readOnly = false;
            return false;
        }

        /// <summary>
        /// When the current culture is not an available language for this state, it switches the
        /// current culture, and the estimate's culture, to the first language returned by
        /// GetAvailableLanguages. The empty-list case is not handled: indexing [0] on an empty
        /// result throws. Callers that need the old culture back must save and restore it
        /// themselves, as OpenNewEstimateWriter does.
        /// </summary>
        private void ForceEnglishCultureIfNecessary(EstData estData)
        {
            if (estData == null)
            {
                return;
            }

            var xm8State = estData.Xm8State;
            if (xm8State != null && !xm8State.IsLanguageAvailable(Cultures.Current, false))
            {
                if (xm8State.UserSettings != null && !xm8State.UserSettings.DontShowLangNotAuthorizedMsg)
                {
                    //get string name of Culture in English
                    string cultureTextValue = Language.GetResourceStringForCulture(Cultures.Current);

                    //get string name of Profile if exists, if not, this method will return string empty
                    string profileName = ProfileUtils.GetProfileName(estData.Info.ProfileCode, estData.Xm8State.CoreTables);

                    // The notice shows only while the user setting allows it. Ticking the
                    // don't-show-again box in the dialog sets that setting from the result
                    // callback.
                    MessageBoxNew.Info(Parent, RS.LANG_NOT_AUTHORIZED(cultureTextValue, profileName), null, RS.DONT_SHOW_AGAIN,
                        (result, model) => { if (model.IsShowAgainChecked) { xm8State.UserSettings.DontShowLangNotAuthorizedMsg = true; } });
                }

                Cultures.Current = xm8State.LanguageMethods.GetAvailableLanguages(false)[0].Code;
                estData.SetCulture(Cultures.Current);
            }
        }

        /// <summary>
        /// Creates a new estimate and starts its writer thread. It takes a Write lock first and
        /// releases it on any failure after that. The forced culture covers only CanOpen and the
        /// thread start, and the finally block restores it even if they throw. The project list is
        /// updated and the message sent only on success.
        /// </summary>
        private bool OpenNewEstimateWriter(string profile, string projCode, ProjectType projType,
            string profileCompany, ColorEnum lblColor)
        {
            string lockReason;
            if (!Lock(profile, projCode, LockTypeEnum.Write, out lockReason))
            {
                string msg = RS.EM_CANT_OPEN_PROJ_REASON(projCode, lockReason);
                MessageBoxNew.Warning(Parent, msg);
                return false;
            }

            EDPL edpl = CreateNewEDPL(profile, projCode, profileCompany, projType,
                ValuationType.AsIsValue, _xm8State, lblColor);

            if (edpl == null)
            {
                Unlock(profile, projCode);
                return false;
            }

            string oldCulture = Cultures.Current;

            try
            {
                ForceEnglishCultureIfNecessary(edpl.ED);

                if (CanOpen(edpl, true, true, _xnetConnectResults, Parent))
                {
                    StartOpenWithEWDThread(ShowEstWriter,
                        new OpenEstWriterParams {EdPL = edpl, IsNewEstimate = true});
                }
                else
                {
                    Unlock(profile, projCode);
                    return false;
                }
            }
            finally
            {
                RestoreCulture(oldCulture);
            }

            UpdateProjectsList(profile, projCode, true);
            JalterelMessage.Instance().UpdateProjectSL(profile, projCode, true);
            return true;
        }

        /// <summary>
        /// Builds a new EstData with type, label color and defaults, wraps it in an EDPL and adds
        /// the estimate through a transaction. The valuation type is stored only for Commercial
        /// projects. For FendanexDotCom, codes starting "00" or "99" are flagged as tests, so
        /// "0012345" gets TestFlag while "1200" does not.
        /// </summary>
        private EDPL CreateNewEDPL(string profile, string estCode, string profileCompany, ProjectType type,
            ValuationType valType, [NotNull] IXm8State xm8State, ColorEnum lblColor)
        {
            EstData estData = EstData.CreateNewEst(profile, estCode, profileCompany, xm8State);

            estData.Info.SetVersionCreated();
            estData.Info.ProjType = type;
            estData.Info.LabelColor = lblColor;

            if (type == ProjectType.Commercial)
            {
                estData.Info.ValuationType = valType;
            }

            if (xm8State.IsAvailable(AvailableEnum.PTBenefitsWithinCoverage))
            {
                estData.Info.PTBenefitsWithinCoverage = true;
            }

            string defPLCode = estData.Xm8State.ProjDefaults.PriceList;

            // The defaults use the price list from the project defaults. CreateNewEDPL below then
            // loads that price list through Prm.PriceList.
            EDPL.FillEstimateDefaults(estCode, estData, estData.Xm8State, defPLCode, false);

            if (xm8State.CompanyType == CompanyTypeEnum.FendanexDotCom)
            {
                if (estCode.StartsWith("00") || estCode.StartsWith("99"))
                {
                    estData.Info.TestFlag = true;
                }
            }

            EDPL edpl = CreateNewEDPL(estData);

            TransactionalEstimateAdmin.AddEstimateWithTransaction(edpl.ED);

            return edpl;
        }

        /// <summary>
        /// Finishes a new EDPL. When a price list is present, it filters it by the estimate's saved
        /// filter selection and, except in XvAgent builds, starts its search index. An existing
        /// UIExchange is kept. Outside XvAgent builds, Adm.ZipUTCDiff receives the zip's GMT
        /// offset, and the flag output is not used.
        /// </summary>
        private void EDPLHelper(EstData estData, EDPL edpl, PriceList pl)
        {
            if (pl != null)
            {
                PLFilterData plFilterData = new PLFilterData(estData.Xm8State, null);

                plFilterData.FilterPricelist(pl, plFilterData, estData.Prm.PLFilterSelection);

                if (Core.Data.BuildType.Product != BuildProductEnum.XvAgent)
                {
                    PlSearchProvider.StartCreatingPLIndex(pl, estData.Xm8State.CoreTables, estData.Translator);
                }
            }

            edpl.XnetConnectResults = _xnetConnectResults;

            if (estData.UIExchange == null)
            {
                estData.UIExchange = new EWD.EstUIExchange(edpl);
            }
            TimeSpan timeSpan;
            bool flag;
            if (Core.Data.BuildType.Product != BuildProductEnum.XvAgent)
            {
                estData.GetZipGmtDiff(out timeSpan, out flag);
                estData.Adm.ZipUTCDiff = timeSpan;
            }
        }

        /// <summary>
        /// Clears every cache slot whose price list name equals one of the deleted names, using an
        /// ordinal, case-sensitive comparison. A null name list is ignored.
        /// </summary>
        public void OnPriceListsDeleted( object sender, MP.Global.ViewModel.PriceListsDeletedEventArgs e )
        {
            if( e.PriceListsDeleted == null )
                return;

            foreach ( string plName in e.PriceListsDeleted )
            {
                for (int i = 0; i < _cachedPriceLists.Length; i++)
                {
                    if (_cachedPriceLists[i] != null)
                    {
                        string cachedPriceName = _cachedPriceLists[i].PLDoc.PLInfo.Name;

                        if ( cachedPriceName.Equals(plName) )
                        {
                            _cachedPriceLists[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs the estimate with its price list, looking first in _cachedPriceLists by the name
        /// in Prm.PriceList. A cache hit takes a Modal lock itself, while a miss relies on
        /// LoadPriceList, which locks what it opens. Only price lists with FendanexPricing are
        /// cached: the new one goes into slot 1, the old slot 1 moves to slot 0, and the old slot 0
        /// is dropped. This needs at least two slots.
        /// </summary>
        private EDPL CreateNewEDPL([NotNull] EstData estData)
        {
            DateTime cacheCheckAt = DateTime.Now;
            PriceList pl = null;


            foreach (PriceList _pl in _cachedPriceLists)
            {
                if (_pl != null)
                {
                    string cachedPriceName = _pl.PLDoc.PLInfo.Name;

                    if (cachedPriceName.Equals(estData.Prm.PriceList))
                    {
                        string[] reason;
                        estData.Xm8Tables.PriceList.Lock(cachedPriceName, LockTypeEnum.Modal, null, out reason);
                        pl = _pl;
                        break;
                    }
                }
            }

            if (pl == null)
            {
                pl = LoadPriceList( estData );

                if (pl != null)
                {
                    if (pl.PLDoc.PLInfo.FendanexPricing)
                    {
                        _cachedPriceLists[0] = _cachedPriceLists[1];
                        _cachedPriceLists[1] = pl;
                    }
                }
            }
            TimeSpan cacheCheckWaitTime = DateTime.Now - cacheCheckAt;
            SysMath.CompareDoubles(cacheCheckWaitTime.TotalMilliseconds, 0);
            EDPL edpl = new EDPL(estData, pl);
            EDPLHelper(estData, edpl, pl);

            // A checkpoint price list that differs from the estimate's price list code and exists
            // in the table is also locked Modal. A missing one is skipped without a message.
            if (estData.ChkPntPLCode.Length > 0)
            {
                if (estData.ChkPntPLCode != estData.PLCode)
                {
                    if (estData.Xm8Tables.PriceList.Exists(null, estData.ChkPntPLCode))
                    {
                        string[] reason;
                        estData.Xm8Tables.PriceList.Lock(estData.ChkPntPLCode, LockTypeEnum.Modal, null, out reason);
                    }
                }
            }

            if (Core.Data.BuildType.Product != BuildProductEnum.XvAgent)
            {
                estData.StartSession();
            }

            // The field estimate flag is set for field assignments or when the assignment code is
            // exactly "XCORESTX".
            edpl.FieldEstimateFlag = (estData.Info.IsFieldAsgn || estData.Info.AsgnCode == "XCORESTX");
            edpl.PriceListProfileFilter = estData.Xm8State.GetPriceListProfiles(true);
            return edpl;
        }

        /// <summary>
        /// Opens and locks the estimate's price list, and sets taxes from it when no burden
        /// accumulation exists yet. For estimates that are not read-only, it also records the last
        /// modifying user and runs zip code price list matching. If nothing was opened yet, it
        /// retries with the code the estimate holds after that matching, without the taxes step. It
        /// returns null when no price list could be opened.
        /// </summary>
        private static PriceList LoadPriceList(EstData estData)
        {
            PriceList pl = null;
            string plCode = estData.Prm.PriceList;

            if (plCode.Length > 0)
            {
                PLDoc plDoc = EDPL.OpenPL(plCode, estData.Xm8State);

                if (plDoc != null)
                {
                    string[] lockResult;
                    estData.Xm8Tables.PriceList.Lock(plCode, LockTypeEnum.Modal, null, out lockResult);

                    pl = new PriceList(plDoc);

                    if (!estData.Prm.BurdenAccumExists())
                    {
                        EDPL.SetTaxesFromPL(estData, pl,true);
                    }
                }
            }

            if (!estData.IsReadOnlyStatus())
            {
                estData.Info.LastModifiedUser = estData.Xm8State.UserCode;
                XfrUtils.DoPLZipCodeMatching(estData);

                if (pl == null)
                {
                    if (estData.Prm.PriceList.Length != 0)
                    {
                        PLDoc plDoc = EDPL.OpenPL(estData.Prm.PriceList, estData.Xm8State);

                        if (plDoc != null)
                        {
                            string[] lockResult;
                            estData.Xm8Tables.PriceList.Lock(estData.Prm.PriceList, LockTypeEnum.Modal, null, out lockResult);

                            pl = new PriceList(plDoc);
                        }
                    }
                }
            }

            return pl;
        }

        /// <summary>
        /// Takes an untyped parameter. A null, something other than OpenEstWriterParams, or params
        /// without an EDPL does nothing; otherwise the XV writer opens, modal or not as OpenModal
        /// says.
        /// </summary>
        private void ShowXVWriter( [CanBeNull] object parameters )
        {
            var p = parameters as OpenEstWriterParams;
            EDPL edpl = p == null ? null : p.EdPL;

            if( edpl != null )
            {
                OpenXVWriter( edpl, p.OpenModal );
            }
        }
        #endregion

        #region Protected/Internal Fields
        #endregion
    }
}
