/*
 * Ties the estimate to its UI exchange, fetches localized policy text asynchronously, builds labor
 * summaries, records editing sessions and writes audit trail entries. The UIExchange setter keeps
 * the SketchHost hooks in step with whichever exchange is set. A labor summary takes two passes:
 * normal and BSC hours come from this estimate, then direct hours come from a second EstData whose
 * labor supporting event rates have been zeroed. Sessions are opened and closed on SessionStats.
 * While a delegate passed to SetSuperUserForDelegate runs, the super-user fields replace the
 * signed-in user in StartSession and ProjectAuditTrail.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Trail;
using Sketch.Interface;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using AS = Ixrerio.Data.ProjDoc.AuditType;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;
namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// Encapsulates logic public to all or most uses of EstimateDoc
    /// </summary>
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Connects the Estimator Mortgage and General User Pages with this object
        /// </summary>
        public CSEstUIExchange UIExchange
        {
            get
            {
                return _uiExchange;
            }
            set
            {
                // Unhooking runs before the field changes and hooking after it, so SketchHost is
                // hooked only while a non-null exchange is set. Replacing one exchange with
                // another unhooks and then rehooks.
                if (value == null)
                {
                    SketchHost.UnhookEstUICommunicate();
                    _uiExchange = value;
                }
                else if (_uiExchange == null)
                {
                    _uiExchange = value;
                    SketchHost.HookupEstUICommunicate();
                }
                else
                {
                    SketchHost.UnhookEstUICommunicate();
                    _uiExchange = value;
                    SketchHost.HookupEstUICommunicate();
                }
            }
        }

        /// <summary>
        /// EWD communication is through the UIExchange but we need to keep a reference to the via interface to know what interactions we have with a given window (EWD v EWD2 &c)
        /// </summary>
        public IEwd2Communicate Ewd2Communicate { get { return _ewd2Communicate; } set { _ewd2Communicate = value; } }

        /// <summary>
        /// Connects the XML Adapter Classes with this object
        /// </summary>
        public CSEDPLExchange DataExchange { get { return _dataExchange; } set { _dataExchange = value; } }

        private void GetPCADocAsync([NotNull]string type, [NotNull]string code, [NotNull]Action<MultLangTextDoc> onComplete)
        {
            // A missing record reaches onComplete as a null document rather than skipping the
            // callback.
            this.Xm8State.Xm8Tables.PCA.GetAsync(type, code, record => onComplete.RunAction(record == null ? null : record.Doc));
        }

        public void GetPCADocAsync([NotNull] string policyType, [NotNull] Action<string> onComplete)
        {
            // Three lookups are chained: the linked record found from the client's property
            // address, then the PCA document keyed by policyType and that record's Code, then that
            // document's text for the culture. onComplete gets an empty string whenever a step
            // finds nothing.
            GetEBRCBRecordAsync(policyType, record =>
                                                {
                                                    if (record != null)
                                                    {
                                                        GetPCADocAsync(policyType, record.Code, doc =>
                                                                                                    {
                                                                                                        var enlocalized = string.Empty;
                                                                                                        if (doc != null)
                                                                                                        {
                                                                                                            LangTextDoc enLocalizedDoc;
                                                                                                            // An empty CultureCode falls back to "en-US", so the
                                                                                                            // text is always taken from one definite culture
                                                                                                            // entry.
                                                                                                            if (this.Xm8State.CultureCode.Length > 0)
                                                                                                                doc.Get(this.Xm8State.CultureCode, out enLocalizedDoc);
                                                                                                            else
                                                                                                                doc.Get("en-US", out enLocalizedDoc);
                                                                                                            if (enLocalizedDoc != null)
                                                                                                                enlocalized = enLocalizedDoc.Text;
                                                                                                        }
                                                                                                        onComplete.RunAction(enlocalized);
                                                                                                    });
                                                    }
                                                    else
                                                        onComplete.RunAction(string.Empty);
                                                });
        }
        public void GetEBRCBRecordAsync([NotNull]string policyType, [NotNull]Action<PCALinkRecord> onComplete)
        {
            AddressDoc property;
            // Only the client's "Property" address is used. Without one, onComplete gets null at
            // once and no table lookup runs.
            this.Contacts.Client.Addresses.Get("Property", out property);
            if (property != null)
                this.Xm8State.Xm8Tables.PCA.GetAsync(property.Country, property.State, policyType, onComplete);
            else
                onComplete.RunAction(null);
        }
        /// <summary>
        /// The display code is localized only outside English-US, and only when the "Policy Type"
        /// record, its document, a current-culture entry and non-empty text all exist. Any missing
        /// piece returns englishCode unchanged.
        /// </summary>
        public string GetPolicyTypeDisplayCode(string englishCode)
        {
            if (!Cultures.IsEnglishUS)
            {
                PCADocRecord record;
                if (Xm8State.Xm8Tables.PCA.Get("Policy Type", englishCode, out record))
                {
                    if (record != null)
                    {
                        var doc = record.Doc;
                        LangTextDoc local;
                        if (doc != null && doc.Get(Cultures.Current, out local))
                        {
                            if (local.Text.Length > 0)
                            {
                                return local.Text;
                            }
                        }
                    }
                }
            }
            return englishCode;
        }

        /// <summary>
        /// Built lazily on first read. GetLaborSummary nulls the backing field, so each summary
        /// sees a freshly built list.
        /// </summary>
        private List<int> BSCCompIDs
        {
            get
            {
                if (_bscCompIDs == null)
                {
                    ResetBSCComps();
                }
                return _bscCompIDs;
            }
        }

        /// <summary>
        /// Replaces the cached list with the IDs of every component GetBSCList(true) returns, in
        /// that order.
        /// </summary>
        private void ResetBSCComps()
        {
            _bscCompIDs = new List<int>();
            var bscComps = GetBSCList(true);
            foreach (var bscComp in bscComps)
            {
                _bscCompIDs.Add(bscComp.ID);
            }
        }

        /// <summary>
        /// Method is not cachable, every time a new Labor Summary is needed a fresh list is rebuilt.
        /// </summary>
        public LaborSummary GetLaborSummary()
        {
            // Clearing the cache forces BSCCompIDs to rebuild during the first pass below, so BSC
            // membership reflects current data.
            _bscCompIDs = null;
            var ret = new LaborSummary();
            // The first pass runs on this estimate and adds one entry per contractor labor
            // component, then per homeowner labor component.
            FillLaborSummaryNormalQuantityAndBSC(ret);
            // The second EstData is built over a new EstimateDoc constructed from this one. The
            // rate changes that follow are made on that instance, not through this one.
            var pl = new EstimateDoc(this);
            var estdata = new EstData(pl, true, this.Xm8State, _sketchClient, _sketchDocument);
            // Labor supporting event rates are zeroed before quantities are totalled, so
            // DirectHours is computed without them, unlike NormalHours from the first pass.
            estdata.ClearLaborSupportingEvents();
            // Works on the entries the first pass created, matching components by CmpID.
            estdata.FillLaborSummaryDirectAndSptQuantity(ret);
            return ret;
        }
        private void FillLaborSummaryDirectAndSptQuantity([NotNull] LaborSummary labSum)
        {
            // One cache is shared by every lookup in the loop, so each transfer item is resolved
            // at most once per pass.
            var transferItemCache = new Dictionary<int, TransferItemDoc>();
            var count = labSum.Count;
            for (var i = 0; i < count; i++)
            {
                var labSumCmp = labSum[i];
                ComponentDoc labCmp;
                // Entries whose component this instance cannot find keep their DirectHours
                // untouched.
                if (Get(labSumCmp.CmpID, out labCmp))
                {
                    var total = GetTotalComponentQtyAsUsedInProjAccum(labCmp.ID, null, transferItemCache);
                    labSumCmp.DirectHours = total;
                }
            }
        }

        private void FillLaborSummaryNormalQuantityAndBSC([NotNull] LaborSummary labSum)
        {
            var transferItemCache = new Dictionary<int, TransferItemDoc>();
            var contractorLabs = Components.ContractorLabComponents;
            var homeownerLabs = Components.HomeownerLabComponents;
            ComponentDoc labCmp;
            // GetFirst/GetNext walk the collection; the do-while body runs only when a first
            // component exists. Contractor entries are therefore added before homeowner ones.
            if (contractorLabs.GetFirst(out labCmp))
            {
                do
                {
                    AddLaborSummaryComponent(labSum, labCmp, transferItemCache);
                } while (contractorLabs.GetNext(ref labCmp));
            }
            if (homeownerLabs.GetFirst(out labCmp))
            {
                do
                {
                    AddLaborSummaryComponent(labSum, labCmp, transferItemCache);
                } while (homeownerLabs.GetNext(ref labCmp));
            }
        }

        /// <summary>
        /// Builds one summary entry with display code and description translated under the "L"
        /// category, and the component's accumulated project quantity as NormalHours.
        /// </summary>
        private void AddLaborSummaryComponent([NotNull] LaborSummary labSum, [NotNull] ComponentDoc labCmp, Dictionary<int, TransferItemDoc> transferItemCache)
        {
            var chi = new LaborSummaryComponent()
                          {
                              CmpID = labCmp.ID,
                              CmpDisplayCode = Translator.CmpCodeToDisplay("L", labCmp.Code),
                              CmpDisplayDesc = Translator.CmpDescToDisplay("L", labCmp.Code, labCmp.Desc)
                          };

            var total = GetTotalComponentQtyAsUsedInProjAccum(labCmp.ID, null, transferItemCache);
            chi.NormalHours = total;
            // BSCHours is set from the component's BscQty only for components in the BSC list;
            // other entries keep their default.
            if (BSCCompIDs.Contains(labCmp.ID))
            {
                chi.BSCHours = labCmp.BscQty;
            }
            labSum.Add(chi);
        }

        /// <summary>
        /// Rewrites every contractor and homeowner labor supporting event with its
        /// new-construction, RSR breakout and RSR factor rates set to 0. All other fields come from
        /// the copy constructor.
        /// </summary>
        private void ClearLaborSupportingEvents()
        {
            var conLabEvents = SupportingEvents.ContractorLabSuppEvents;
            SuppEventDoc eventDoc;
            if (conLabEvents.GetFirst(out eventDoc))
            {
                do
                {
                    var newEventDoc = new SuppEventDoc(eventDoc)
                                          {
                                              NewConstructionRate = 0,
                                              RSRBreakoutRate = 0,
                                              RSRFactorRate = 0
                                          };
                    // The modified document replaces the event through ModifySptEvent, matched by
                    // the original event's ID.
                    ModifySptEvent(eventDoc.ID, newEventDoc);
                }
                while (conLabEvents.GetNext(ref eventDoc));
            }
            var homeLabEvents = SupportingEvents.HomeownerLabSuppEvents;
            if (homeLabEvents.GetFirst(out eventDoc))
            {
                do
                {
                    var newEventDoc = new SuppEventDoc(eventDoc)
                                          {
                                              NewConstructionRate = 0,
                                              RSRBreakoutRate = 0,
                                              RSRFactorRate = 0
                                          };
                    ModifySptEvent(eventDoc.ID, newEventDoc);
                }
                while (homeLabEvents.GetNext(ref eventDoc));
            }
        }

        /// <summary>
        /// Records who is editing. A super user set by SetSuperUserForDelegate takes precedence
        /// over the signed-in user.
        /// </summary>
        public void StartSession()
        {
            string userId, userName;
            if (_superUserCode == null)
            {
                userId = Xm8State.UserCode;
                userName = Xm8State.UserRecord.UserDoc.UserName;
            }
            else
            {
                userId = _superUserCode;
                userName = _superUserName;
            }
            SessionDoc session;
            // An empty EndTime marks the last session as still open. For the same user and name it
            // is reused; for anyone else it is closed before a new one is added.
            if (SessionStats.GetLast(out session) && session.EndTime.IsEmpty)
            {
                if (session.UserID == userId && session.UserName == userName)
                {
                    return;
                }
                EndSession(session);
            }
            SessionStats.Add(new SessionDoc()
                                 {
                                     UserID = userId,
                                     UserName = userName,
                                     StartTime = new XWDateTime(true)
                                 });
        }

        /// <summary>
        /// A set SkipNextEndSession absorbs exactly one call: the flag is cleared and no session is
        /// touched.
        /// </summary>
        public void EndSession()
        {
            if (SkipNextEndSession)
            {
                SkipNextEndSession = false;
                return;
            }
            SessionDoc session;
            // Stamps the last recorded session with the current end values whenever one exists.
            if (SessionStats.GetLast(out session) && session != null)
            {
                EndSession(session);
            }
        }

        /// <summary>
        /// Fills the closing snapshot of a session: item count, estimate total, end time and
        /// application version.
        /// </summary>
        private void EndSession([NotNull] SessionDoc session)
        {
            // Counts line items plus embedded minimums; for example, 12 line items and 2 minimums
            // give an EndItemCount of 14.
            session.EndItemCount = GetNumberOfLineItems() + EmbeddedPL.Minimums.Count;
            session.EndAmount = QuickLookup.Total;
            session.EndTime = new XWDateTime(true);
            session.Version = ApplicationData.Version;
        }

        /// <summary>
        /// Instruct the next AuditTrail entries created to come from the specified UserCode
        /// </summary>
        /// <param name="superUserCode">Additional item in the AuditTrail along with username from Xm8State.UserCode</param>
        /// <param name="method">Delegate with an AuditTrail creation in its body</param>
        public void SetSuperUserForDelegate(string superUserCode, string superUserName, [NotNull] VoidDelegate method)
        {
            // A null or empty code clears both fields, so the delegate runs under the normal user.
            // A null name with a real code becomes an empty string.
            if (string.IsNullOrEmpty(superUserCode))
            {
                _superUserCode = null;
                _superUserName = null;
            }
            else
            {
                _superUserCode = superUserCode;
                _superUserName = superUserName ?? "";
            }
            // The super-user fields are set only while the delegate runs and are always cleared
            // afterwards, even if the delegate throws.
            try
            {
                method();
            }
            finally
            {
                _superUserCode = null;
                _superUserName = null;
            }
        }

        /// <summary>
        /// Create a new TrailRecord after pulling in the required parameters
        /// Based on the Xm8State.UserCode the SETEMPUSERCODE field is assigned as the default USERCODE 
        /// </summary>
        /// <param name="type">EstTrailType, linked to TrailDefine tbl</param>
        /// <param name="notes">Unused field, see TRNOTES for more info</param>
        /// <param name="totalEst">Current estimate total</param>
        public void ProjectAuditTrail(AS type, string notes, double totalEst, [NotNull] string extra1 = "",
            [NotNull] string extra2 = "", [NotNull] string extra3 = "")
        {
            // Outside the EldaVio build, the entry is attributed to the super user or the
            // signed-in user. The EldaVio build passes empty strings for both user code and name.
            if (!BuildType.IsEldaVio)
            {
                var userCode = _superUserCode ?? Xm8State.UserCode;
                // Without a super user, the name comes from UserRecord.Name, while StartSession
                // and the FromTo overloads read UserRecord.UserDoc.UserName.
                var userName = _superUserCode == null ? Xm8State.UserRecord.Name : _superUserName;
                base.ProjectAuditTrail(type, notes, userCode, userName, totalEst, extra1, extra2, extra3);
            }
            else
            {
                base.ProjectAuditTrail(type, notes, "", "", totalEst, extra1, extra2, extra3);
            }
        }

        /// <summary>
        /// Create a new TrailRecord after pulling in the required parameters
        /// Based on the Xm8State.UserCode the SETEMPUSERCODE field is assigned as the default USERCODE 
        /// </summary>
        /// <param name="type">EstTrailType, linked to TrailDefine tbl</param>
        /// <param name="notes">Unused field, see TRNOTES for more info</param>
        public void ProjectAuditTrail(AS type, string notes, [NotNull] string extra1 = "",
          [NotNull] string extra2 = "", [NotNull] string extra3 = "")
        {
            // Uses the estimate total from QuickLookup at the moment of the call.
            ProjectAuditTrail(type, notes, QuickLookup.Total, extra1, extra2, extra3);
        }

        public void ProjectAuditTrailFromTo(AS type, string from, string to, [NotNull] string extra1 = "", [NotNull] string extra2 = "", [NotNull] string extra3 = "")
        {
            // Always attributes the entry to the signed-in user, ignoring any super user and the
            // build type, and passes null notes.
            base.ProjectAuditTrailFromTo(type, from, to, Xm8State.UserCode, Xm8State.UserRecord.UserDoc.UserName, this.QuickLookup.Total, null, extra1, extra2, extra3);
        }

        public void ProjectAuditTrailFromTo(AS type, string from, string to, string notes, [NotNull] string extra1 = "", [NotNull] string extra2 = "", [NotNull] string extra3 = "")
        {
            // Same as the overload above, but forwards the caller's notes.
            base.ProjectAuditTrailFromTo(type, from, to, Xm8State.UserCode, Xm8State.UserRecord.UserDoc.UserName, this.QuickLookup.Total, notes, extra1, extra2, extra3);
        }
    }
}
