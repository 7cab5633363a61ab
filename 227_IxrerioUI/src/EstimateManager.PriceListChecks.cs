/*
 * Static helpers for an estimate's price list and tax jurisdiction: they change or clear the
 * jurisdiction and rebuild sales taxes from the open price list, show pickers for a jurisdiction
 * or price list, check currencies before a price-list change, and clear price-list fields when
 * none can be used. The checkpoint path starts at AssignmentRequiresCheckpointPL2. It looks up the
 * checkpoint price list locally and compares its AssignmentStamp with the estimate's Info.Stamp.
 * When the list is missing, lacks a stamp or is not marked FendanexPricing, it calls
 * GetPLFromAlternates. That method tries AcceptPLFromSmartObjectTblIfMatch first, then
 * GetPLFromRemote, which either copies the list from a remote state with XfrEngine or files a
 * request. Most methods read and write the EstData in edpl.ED and its Prm document in place, so
 * callers see the changes directly.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.MP;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.MP.XactNet.Presenter;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Core.UI.XactNet;
using XV;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;

#endregion

namespace Ixrerio.UI
{
    public partial class EstimateManager : IEstimateManager, IDisposable
    {
        /// <summary>
        /// Picks the XVData subclass from Info.ValuationType and calls ReadFromEstData before
        /// returning, so the result is already filled. Residential and any unlisted valuation type
        /// both use XVDataRes; the second constructor argument is true for Residential and false
        /// for the default case.
        /// </summary>
        private static XVData GetXVData(EstData estData)
        {
            XVData xvData;
            switch (estData.Info.ValuationType)
            {
                case ValuationType.Agricultural:
                    xvData = new XVDataAgr(estData, true);
                    break;
                case ValuationType.Commercial:
                    xvData = new XVDataCmc(estData, true);
                    break;
                case ValuationType.CondoAsBuilt:
                    xvData = new XVDataAB(estData, true);
                    break;
                case ValuationType.Residential:
                    xvData = new XVDataRes(estData, true, true);
                    break;
                case ValuationType.ManufacturedHome:
                    xvData = new XVDataMH(estData, true);
                    break;
                default:
                    xvData = new XVDataRes(estData, false, true);
                    break;
            }
            xvData.ReadFromEstData();
            return xvData;
        }

        /// <summary>
        /// Sets the estimate's jurisdiction and returns true on every path. Strings.NoneString only
        /// sets NoJurisdiction and leaves the old code in place. An empty jur leaves NoJurisdiction
        /// untouched. An unchanged code returns early. Only a real change rebuilds sales taxes
        /// (when a list is open), sets Changed and writes an audit entry from the old code to the
        /// new one.
        /// </summary>
        public static bool ChangeJurisdiction(EDPL edpl, string jur)
        {
            EstData est = edpl.ED;
            PrmDoc prm = est.Prm;

            // if none..
            if (jur == Strings.NoneString)
            {
                prm.NoJurisdiction = true;
                return true;
            }
            // Captured before the assignment below so the audit trail can record the previous
            // value.
            string oldJuris = prm.Jurisdiction;
            // jur.Length == 0 signifies the order menu.. do nothing
            if (jur.Length > 0)
            {
                prm.NoJurisdiction = false;
            }

            // return if same..
            if (jur == prm.Jurisdiction)
            {
                // Same code: no tax rebuild, no Changed flag and no audit entry.
                prm.Jurisdiction = jur;
                return true;
            }

            prm.Jurisdiction = jur;
            if (edpl.PL != null)
            {
                // Runs after Prm.Jurisdiction is updated, so SetSalesTaxesFromPL sees the new
                // code.
                edpl.SetSalesTaxesFromPL(edpl.PL, true);
            }
            est.Changed = true;

            est.ProjectAuditTrailFromTo(AuditType.Juris, oldJuris, jur);
            return true; // effectively changed.
        }

        /// <summary>
        /// Blanks only the code; NoJurisdiction, sales taxes and the Changed flag are left as they
        /// are, unlike in ChangeJurisdiction.
        /// </summary>
        public static void ClearJurisdiction(EDPL edpl)
        {
            PrmDoc prm = edpl.ED.Prm;
            prm.Jurisdiction = string.Empty;
        }


        /// <summary>
        /// True only when edpl.PL is set and its document lists at least one jurisdiction; false
        /// when edpl.PL is null.
        /// </summary>
        public static bool JurisdictionsExist(EDPL edpl)
        {
            if (edpl.PL == null) return false;
            return edpl.PL.PLDoc.Jurisdictions.Count > 0;
        }

        /// <summary>
        /// Checks the estimate's current Prm.Jurisdiction against the jurisdictions of edpl.PL.
        /// </summary>
        public static bool JurisdictionExists(EDPL edpl)
        {
            string jur = edpl.ED.Prm.Jurisdiction;
            return JurisdictionExists(edpl, jur);
        }

        private static bool JurisdictionExists(EDPL edpl, string jur)
        {
            JurisdictionDoc jd;
            if (edpl.PL == null) return false;
            // Only the found flag is returned; the JurisdictionDoc out value is discarded. Returns
            // false when edpl.PL is null.
            bool result = edpl.PL.PLDoc.Jurisdictions.Get(jur, out jd);
            return result;
        }

        /// <summary>
        /// Same test as JurisdictionsExist, used by JurisdictionSmartList before it builds the
        /// picker.
        /// </summary>
        private static bool JurisdictionsExistInPriceList(EDPL edpl)
        {
            return (edpl.PL != null && edpl.PL.PLDoc.Jurisdictions.Count > 0);
        }

        /// <summary>
        /// Shows the tax jurisdiction picker and returns whether a selection was made, with the
        /// chosen text in jur. UserConfirmedEmptyJuris is set first, so it is set on the warning
        /// paths too. With no price list available it warns and returns false. When the list has no
        /// jurisdictions it shows the same warning but returns true with jur empty.
        /// </summary>
        private static bool JurisdictionSmartList([NotNull] EDPL edpl, ZipCodeJurisdictions zipJurisdictions, string oldJuris, UIElement parent,
            out string jur)
        {
            jur = String.Empty;
            edpl.ED.UserConfirmedEmptyJuris = true;
            if (!edpl.ED.PriceListAvailable)
            {
                MessageBoxNew.Warning(parent, RS.EW2_NO_JURIS(edpl.ED.PLCode));
                return false;
            }
            if (!JurisdictionsExistInPriceList(edpl))
            {
                MessageBoxNew.Warning(parent, RS.EW2_NO_JURIS(edpl.ED.PLCode));
                return true;
            }

            bool changedSelection = false;
            // The model gets oldJuris, the current SalesTaxes and the zip-code jurisdictions, with
            // filtering turned off and DisableCancel set before the view is built.
            var model = new TaxJurisdictionSLModel(edpl, edpl.ED.Xm8State, edpl.PL.PLDoc.PLInfo.Name, oldJuris, edpl.ED.Prm.SalesTaxes,
                zipJurisdictions, SmartListModel.SLFlags.DisableFilter) {DisableCancel = true};
            var presenter = new TaxJurisdictionSLPresenter(model);
            var view = new TaxJurisdictionSLView();
            view.SetOwner(parent);
            view.Initialize(presenter);
            view.ShowDialog();
            if (model.DialogResult == Result.OK)
            {
                JurisdictionList jurisdictions = model.Jurisdictions;
                jur = jurisdictions.Text;
                // Empty text and Strings.NoneString both count as no jurisdiction, so
                // NoJurisdiction follows the chosen text.
                edpl.ED.Prm.NoJurisdiction = (jur.Length == 0 || jur == Strings.NoneString);
                changedSelection = true;
            }
            // CleanUpMemory runs whether or not OK was chosen.
            model.CleanUpMemory();
            return changedSelection;
        }

        /// <summary>
        /// Copies the Modified value of the price-list record named by PLCode into
        /// Prm.PriceListModified; when no record is found the old value stays.
        /// </summary>
        private static void UpdatePLModified(EDPL edpl)
        {
            IPriceList iPriceList = edpl.ED.Xm8Tables.PriceList;
            PriceListRecord plRecord;
            if (iPriceList.Get(edpl.ED.PLCode, out plRecord))
            {
                edpl.ED.Prm.PriceListModified = plRecord.Modified;
            }
        }

        // returns true if currencies are valid to paste.
        // reprice: set to true means the entire estimate will get repriced.
        // plCurDoc: null means the two currencies are the same.
        private static bool CurrencyIsValidForNewPL(EDPL edpl, string plCode, UIElement parent, out CurrencyDoc plCurDoc, out bool reprice)
        {
            reprice = false;
            plCurDoc = null;

            // zlCur is the estimate's currency, plCur the new list's and chkCur the checkpoint
            // list's. Without a checkpoint code chkCur equals plCur, so the paste test compares
            // the new list with itself.
            int zlCur = edpl.ED.Info.Currency;
            int plCur = edpl.ED.Xm8Tables.PriceList.GetCurrency(plCode);
            int chkCur = edpl.ED.ChkPntPLCode.IsNullOrEmpty()
                ? plCur
                : edpl.ED.Xm8Tables.PriceList.GetCurrency(edpl.ED.ChkPntPLCode);

            // A negative chkCur skips this rejection even when IsValidForPaste fails.
            if (!CurrencyDoc.IsValidForPaste(plCur, chkCur) && chkCur >= 0)
            {
                MessageBoxNew.Warning(parent, RS.CURRENCY_CHK_MATCH);
                return false;
            }

            if (plCur != zlCur)
            {
                // A currency code not found in CurrencyInfo falls back to entry 0.
                if (!edpl.ED.Xm8State.CurrencyInfo.Currencies.Get(plCur, out plCurDoc))
                {
                    edpl.ED.Xm8State.CurrencyInfo.Currencies.Get(0, out plCurDoc);
                }

                // When either side is currency 0, the change is ignored only if the culture's
                // currency symbol equals the new list's symbol. Otherwise it returns true with
                // plCurDoc set and reprice still false.
                if (plCur == 0 || zlCur == 0)
                {
                    // if the descriptions are same string then this
                    // is not really a change so just keep going.
                    if (CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol == plCurDoc.Symbol)
                    {
                        plCurDoc = null;
                        return true;
                    }
                }
                else if (edpl.ED.SumItems.Count > 0)
                {
                    // Two nonzero, different currencies on an estimate with SumItems: the user is
                    // asked, and a No cancels. With no SumItems the change passes with no question
                    // and no reprice.
                    CurrencyDoc xmlCurDoc;
                    if (!edpl.ED.Xm8State.CurrencyInfo.Currencies.Get(zlCur, out xmlCurDoc))
                    {
                        edpl.ED.Xm8State.CurrencyInfo.Currencies.Get(0, out xmlCurDoc);
                    }

                    // If either currency is unknown the question is skipped and reprice is still
                    // set to true.
                    if (!plCurDoc.IsUnknown && !xmlCurDoc.IsUnknown && MessageBoxNew.YesNoQuestion(parent,
                        RS.CURRENCY_CHANGE(plCode, plCurDoc.Description, xmlCurDoc.Description)) == Result.No)
                    {
                        return false;
                    }
                    // if we did change pricelist then we will reprice
                    reprice = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Clears the estimate's price list, jurisdiction and stamp after deciding whether to keep
        /// the checkpoint price list code. Nothing happens when IgnorePLCheck is set. For a
        /// non-assignment the checkpoint code is blanked in three cases. The first is when it
        /// equals the current list. The second is when a loaded CheckPointPL differs from edpl.PL
        /// and is not found under the profile filter. The third is when no CheckPointPL is loaded.
        /// An assignment (Info.IsAsgn) keeps it in all three cases.
        /// </summary>
        private static void NoPriceList(EDPL edpl)
        {
            if (edpl.IgnorePLCheck)
            {
                return;
            }

            string chkPntPriceList = edpl.ED.Prm.CheckPointPriceList;
            if (chkPntPriceList.Length != 0)
            {
                if (chkPntPriceList == edpl.ED.Prm.PriceList && !edpl.ED.Info.IsAsgn)
                {
                    // blank it out to start over..
                    chkPntPriceList = "";
                }
                else
                {
                    if (edpl.CheckPointPL != null)
                    {
                        if (edpl.PL == null || edpl.PL.PLDoc.PLInfo.Name != edpl.CheckPointPL.PLDoc.PLInfo.Name)
                        {
                            IPriceList iPriceList = edpl.ED.Xm8Tables.PriceList;
                            if (iPriceList != null && !iPriceList.Exists(edpl.PriceListProfileFilter, edpl.CheckPointPL.PLDoc.PLInfo.Name)
                                && !edpl.ED.Info.IsAsgn)
                            {
                                chkPntPriceList = "";
                            }
                        }
                    }
                    else
                    {
                        if (!edpl.ED.Info.IsAsgn)
                        {
                            chkPntPriceList = "";
                        }
                    }
                }
            }

            // Written back on every path, even when the code is unchanged.
            edpl.ED.Prm.CheckPointPriceList = chkPntPriceList;

            edpl.ED.Prm.PriceList = String.Empty;
            edpl.ED.Prm.Jurisdiction = String.Empty;
            edpl.ED.Prm.PLStamp = String.Empty;
            // SetSalesTaxesFromPL still uses the current edpl.PL; RestrictToPriceList then reopens
            // edpl.PL from edpl.ED.PLCode.
            if (edpl.PL != null)
            {
                edpl.SetSalesTaxesFromPL(edpl.PL, true);
            }

            RestrictToPriceList(edpl);

            // Logs a price-list audit entry with empty from and to values.
            edpl.ED.ProjectAuditTrailFromTo(AuditType.Pl, "", "");
        }

        /// <summary>
        /// Shows the price-list picker with a warning text chosen from the estimate's state.
        /// Returns true whenever the dialog ends with a true DialogResult, even if no row was
        /// selected and pl stays empty. changedDefaultJur reports the model's
        /// ChangedDefaultJurisdiction only on that path.
        /// </summary>
        private static bool SelectPriceListFromPLSmartList(EDPL edpl, UIElement parent, out string pl, out bool changedDefaultJur)
        {
            pl = "";
            EstData estData = edpl.ED;
            string estPL = estData.PLCode;
            string estProj = estData.Info.ProjCode;
            changedDefaultJur = false;
            bool changedValue = false;

            // The profile's default price list is looked up under both the empty profile code and
            // the current profile, so a default in either one counts as existing.
            string plProfile = estData.Xm8State.ProjDefaults.PriceList;
            bool noProf = plProfile.Length == 0;
            bool plProfileExist = true;
            if (!noProf)
            {
                List<string> profileCodes = new List<string> { String.Empty, estData.Xm8State.ProfileCode };
                plProfileExist = estData.Xm8Tables.PriceList.Exists(profileCodes, plProfile);
            }

            string warningMessage = String.Empty;
            // Warning priority: the estimate's list is missing, then the profile has no default,
            // then the default does not exist; otherwise the text stays empty.
            if (estPL.Length > 0)
            {
                warningMessage = RS.EW2_PL_MISSING(estPL, estProj);
            }
            else if (noProf)
            {
                warningMessage = RS.EW2_PL_CHOOSE(estProj);
            }
            else if (!plProfileExist)
            {
                warningMessage = RS.EWD2_NO_DEF_PL_CHOOSE(plProfile);
            }
            // The estimate's own code is passed as the only entry when it has one; otherwise null
            // is passed.
            List<string> pls = String.IsNullOrEmpty(estPL) ? null : new List<string> { estPL };

            var model = new SelectPLViewModel(estData.Xm8State, estData, SelectPLFlags.DisableFilter, pls, edpl.PriceListProfileFilter, 0, warningMessage, true);

            var view = new SelectPLView();
            view.SetOwnerControl(parent);
            view.Initialize(model);
            view.ShowDialog();
            if (model.DialogResult)
            {
                changedDefaultJur = model.ChangedDefaultJurisdiction;
                changedValue = true;
                IList<ISmartListRow> sel = model.SelectedRows;
                if (sel != null && sel.Count > 0)
                {
                    // Only the first selected row is used, cast to PriceListRow.
                    pl = ((PriceListRow) (sel[0])).Name;
                }
            }
            return changedValue;
        }

        /// <summary>
        /// Reopens edpl.PL from PLCode with Prm.PLFilterSelection and resets the valid-categories
        /// cache. Taxes are reloaded from the list only when no burden accumulation exists or there
        /// are no sales taxes yet. Returns false only when a non-empty code failed to open. An
        /// empty code returns true.
        /// </summary>
        private static bool RestrictToPriceList(EDPL edpl)
        {
            string plCode = edpl.ED.PLCode;
            edpl.PL = edpl.BaseXactOpenPl(plCode, edpl.ED.Prm.PLFilterSelection);
            edpl.ResetValidCategoriesCache();
            if (edpl.PL != null)
            {
                if (!edpl.ED.Prm.BurdenAccumExists() || edpl.ED.Prm.SalesTaxes.Count == 0)
                {
                    edpl.SetTaxesFromPL(edpl.PL, true);
                }
            }
            if (edpl.PL == null && plCode.Length > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Null or empty names give false. A name equal to the open list's name returns true before
        /// the table lookup under the profile filter.
        /// </summary>
        private static bool PriceListExists(EDPL edpl, string pl)
        {
            if (String.IsNullOrEmpty(pl))
            {
                return false;
            }
            if (edpl.PL != null && edpl.PL.PLDoc.PLInfo.Name == pl)
            {
                return true;
            }
            return edpl.ED.Xm8Tables.PriceList.Exists(edpl.PriceListProfileFilter, pl);
        }

        /// <summary>
        /// Instance entry point that forwards to the static AssignmentRequiresCheckpointPL2.
        /// </summary>
        public bool AssignmentRequiresCheckpointPL(EDPL edpl, bool checkFldAsgnCkPL, XnetConnectResults xnetConnectResults, object parent, out CheckPointPLResultEnum reqResult)
        {
            return AssignmentRequiresCheckpointPL2(edpl, checkFldAsgnCkPL, xnetConnectResults, parent, out reqResult);
        }

        /// <summary>
        /// Returns true after a field-assignment warning, after a failed alternates lookup when the
        /// estimate has a stamp, or after the EWD incomplete-estimate warning; otherwise false.
        /// reqResult starts as Reject and is changed only by the alternates lookup or the EWD
        /// branch. A debug flag turns the whole check off. A field assignment here means an
        /// AsgnCode with no XNet TransactionID, and it never reaches the alternates lookup.
        /// </summary>
        public static bool AssignmentRequiresCheckpointPL2(EDPL edpl, bool checkFldAsgnCkPL, XnetConnectResults xnetConnectResults, object parent, out CheckPointPLResultEnum reqResult)
        {
            EstData ed = edpl.ED;

            reqResult = CheckPointPLResultEnum.Reject;

            if (DebugMode.IgnoreCheckpointPLRequired)
            {
                return false;
            }

            string checkPointPriceList = ed.Prm.CheckPointPriceList;
            if (checkPointPriceList.Length > 0)
            {
                string stamp = ed.Info.Stamp;
                string reason;
                PLDoc plDoc;
                // plDoc is kept for the stamp checks further down.
                bool avail = ed.Xm8Tables.PriceList.SelectDoc(checkPointPriceList, out plDoc, out reason);
                if (avail)
                {
                    // A price list only counts as available when it is marked for FendanexPricing.
                    // A non-priced list with the same name is treated like a missing one.
                    avail = plDoc.PLInfo.FendanexPricing;
                }

                if (!avail)
                {
                    string estAsgn = ed.Info.AsgnCode;
                    if (estAsgn.Length != 0 && ed.XNetInfo.TransactionID.IsNullOrEmpty())
                    {
                        // if it's a field assignment..
                        if (checkFldAsgnCkPL)
                        {
                            MessageBoxNew.Warning((UIElement)parent, RS.CHECKPOINT_PL_NOT_FOUND(checkPointPriceList));
                            return true;
                        }

                        return false;
                    }

                    // avail is passed by ref and set to whether a FendanexPricing copy was
                    // obtained.
                    GetPLFromAlternates(edpl, checkPointPriceList, stamp, true, xnetConnectResults, (UIWindowBase)parent, ref avail, out reqResult);
                    // Still missing: true when the estimate has a stamp, false when it has none.
                    if (!avail)
                    {
                        // to suppress missing plDoc warnings
                        return !(stamp.Length == 0);
                    }
                }

                if (avail)
                {
                    // With no open list, the checkpoint document is selected again and kept as
                    // CheckPointPL. With a list open and plDoc still null, the open list's
                    // document is used for the stamp checks.
                    if (edpl.PL == null)
                    {
                        if (ed.Xm8Tables.PriceList.SelectDoc(checkPointPriceList, out plDoc, out reason))
                        {
                            edpl.CheckPointPL = new PriceList(plDoc);
                        }
                    }
                    else if (plDoc == null)
                    {
                        plDoc = edpl.PL.PLDoc;
                    }

                    // make real sure...
                    string plStamp = plDoc.PLInfo.AssignmentStamp;
                    string estAsgn = ed.Info.AsgnCode;

                    // nothing is needed if it's a field assignment
                    if (estAsgn.Length != 0 && ed.XNetInfo.TransactionID.IsNullOrEmpty())
                    {
                        return false;
                    }

                    // An empty estimate stamp cannot be compared, so no checkpoint list is
                    // required.
                    if (stamp.Length == 0)
                    {
                        return false;
                    }
                    // A list without an AssignmentStamp is treated as unusable and fetched again
                    // through the alternates lookup.
                    if (plStamp.Length == 0)
                    {
                        avail = false;
                        GetPLFromAlternates(edpl, checkPointPriceList, stamp, true, xnetConnectResults, (UIWindowBase)parent, ref avail, out reqResult);
                        if (!avail)
                        {
                            // to suppress missing plDoc warnings
                            return !(stamp.Length == 0);
                        }
                    }
                    else if (IsPriceListStampChanged(ed, checkPointPriceList, stamp))
                    {
                        // A stamp shorter than 9 characters that is a prefix of the list stamp
                        // counts as a match: stamp ABC against list stamp ABCDEFGHIJ compares 3
                        // characters, finds them equal and returns false.
                        if (stamp.Length < 9 && String.Compare(plStamp, 0, stamp, 0, stamp.Length) == 0)
                        {
                            return false;
                        }
                        // Otherwise both stamps are parsed as XWDateTime. If the list stamp is the
                        // same or newer, the estimate takes it and nothing is required. A newer
                        // estimate stamp falls through to return false with reqResult still
                        // Reject.
                        XWDateTime existingStamp = XWDateTime.GetStampDateTime(plStamp);
                        XWDateTime newStamp = XWDateTime.GetStampDateTime(stamp);

                        if (existingStamp >= newStamp)
                        {
                            ed.Info.Stamp = plDoc.PLInfo.AssignmentStamp;
                            return false;
                        }
                        if (plStamp.Length == 0)
                        {
                            // old data - just let it be
                            return true;
                        }
                    }
                }
            }
            // this is either an email estimate or something is really wrong
            // (ie: checkPointPriceList is empty)  either way we need to ask
            else
            {
                // No checkpoint code: an estimate with a SystemID in an EWD company is warned as
                // incomplete and marked Request.
                if (ed.Xm8State.CompanyType == CompanyTypeEnum.EWD && ed.Info.SystemID.Length > 0)
                {
                    MessageBoxNew.Warning((UIElement)parent, RS.XA_ESTIMATE_NOT_COMPLETE);
                    reqResult = CheckPointPLResultEnum.Request;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when a local record for plCode exists and its AssignmentStamp differs from
        /// stamp; a missing record or an empty stamp gives false.
        /// </summary>
        public static bool IsPriceListStampChanged(EstData estData, string plCode, string stamp)
        {
            if (stamp.Length == 0)
            {
                // estimate is partial or old data.. leave it
                return false;
            }
            PriceListRecord plRecord;
            if (estData.Xm8Tables.PriceList.Get(plCode, out plRecord))
            {
                string plStamp = plRecord.AssignmentStamp;

                if (plStamp != stamp)
                {
                    return true;
                }
            }
            return false;
        }

        private static void PromptRequestPLNow(UIWindowBase parent)
        {
            MessageBoxNew.Info(parent, RS.EW2_PL_REQUESTED_NOOPT);
        }

        /// <summary>
        /// Sets found to whether a FendanexPricing copy of the checkpoint list was obtained.
        /// AcceptPLFromSmartObjectTblIfMatch is tried first. On success the local document decides
        /// found; if that document cannot be selected, found keeps its incoming value. On failure,
        /// a cancel in that step sets found to false. Otherwise GetPLFromRemote is tried. reqResult
        /// stays Reject unless the remote path changes it.
        /// </summary>
        private static void GetPLFromAlternates(EDPL edpl, string estCheckPointPL, string stamp, bool isCheckpoint, XnetConnectResults xnetConnectResults, UIWindowBase parent, ref bool found, out CheckPointPLResultEnum reqResult)
        {
            reqResult = CheckPointPLResultEnum.Reject;

            string reason = String.Empty;
            bool fromSOTCancel;
            if (AcceptPLFromSmartObjectTblIfMatch(edpl.ED, estCheckPointPL, stamp, xnetConnectResults, parent, out fromSOTCancel))
            {
                PLDoc plDoc;
                // Set the AssignmentStamp from the CheckpointPL doc
                if (edpl.ED.Xm8Tables.PriceList.SelectDoc(estCheckPointPL, out plDoc, out reason))
                {
                    found = plDoc.PLInfo.FendanexPricing;
                    return;
                }
            }
            else
            {
                if (fromSOTCancel)
                {
                    // User can cancel the get from server request from the PLSmartObjectOutOfSyncView Window
                    found = false;
                    return;
                }

                // A fresh PLDoc is passed by ref so GetPLFromRemote can replace it with the
                // locally selected document after a copy.
                PLDoc plDocRemote = new PLDoc();
                found = GetPLFromRemote(edpl, estCheckPointPL, stamp, isCheckpoint, true, xnetConnectResults, parent, ref plDocRemote, ref reason, out reqResult);
                if (found)
                {
                    found = plDocRemote.PLInfo.FendanexPricing;
                }
            }
        }

        /// <summary>
        /// Tries to obtain list pl with the given stamp and reports the outcome in req. If the
        /// remote state from xnetConnectResults has the list under the profile filter with an
        /// identical AssignmentStamp, req becomes Accept and the list is copied into the local
        /// database. Otherwise the user may be asked, or with ask false a request is assumed. A
        /// request goes through ChangeStatusPresenter for EWD companies or is filed as a
        /// CustomPriceListRequest for others. Returns true only after a copy followed by a
        /// successful select, or after a successful EWD request.
        /// </summary>
        private static bool GetPLFromRemote(EDPL edpl, string pl, string stamp, bool isCheckPoint, bool ask, XnetConnectResults xnetConnectResults, UIWindowBase parent, ref PLDoc plDoc, ref string reason, out CheckPointPLResultEnum req)
        {
            req = CheckPointPLResultEnum.Reject;

            IXm8State remoteXm8State = null;
            EstData ed = edpl.ED;

            bool requestedByUser = false;
            if (xnetConnectResults != null && xnetConnectResults.XfrDelegates.RemoteXm8StateFunction != null)
            {
                var remoteXm8StateParams = new RemoteXm8StateParams(ed.Xm8State.UserCode, ed.Xm8State.ProfileCode, xnetConnectResults.DynamicProgressDelegates);
                xnetConnectResults.XfrDelegates.RemoteXm8StateFunction(remoteXm8StateParams, out reason);
                remoteXm8State = remoteXm8StateParams.RemoteXm8State;
                if (remoteXm8State != null)
                {
                    // The remote state is switched to the local user and profile before its tables
                    // are read.
                    remoteXm8State.SetUserAndProfile(ed.Xm8State.UserCode, ed.Xm8State.ProfileCode, out reason);

                    // be real-sure it's not a timing issue
                    if (remoteXm8State.Xm8Tables.PriceList.Exists(edpl.PriceListProfileFilter, pl))
                    {
                        PLDoc remotePLDoc;
                        if (remoteXm8State.Xm8Tables.PriceList.SelectDoc(pl, out remotePLDoc, out reason) && remotePLDoc.PLInfo.AssignmentStamp == stamp)
                        {
                            req = CheckPointPLResultEnum.Accept;
                        }
                    }
                }
            }

            if (req == CheckPointPLResultEnum.Reject)
            {
                // A non-checkpoint call whose working list is the checkpoint list, or an empty
                // stamp, returns false here without asking.
                if ((!isCheckPoint && ed.Prm.PriceList == ed.Prm.CheckPointPriceList) || stamp.Length == 0)
                {
                    // don't ask them again if this isn't the checkpoint PL.
                    // also, if we don't have a stamp we can't compare.
                    return false;
                }
                if (ask)
                {
                    string msg = isCheckPoint ? RS.IDS_MSG_CHECKPOINT_PL_REQUIRED : RS.IDS_MSG_DOWNLOAD_IN_USE_PL;
                    if (MessageBoxNew.YesNoQuestion(parent, msg) == Result.Yes)
                    {
                        // An unregistered setup warns and returns false before any request is
                        // marked.
                        if (!XactNetUtils.IsRegistered(ed.Xm8State))
                        {
                            MessageBoxNew.Warning(parent, RS.CANNOT_REQUEST_PL);
                            return false;
                        }

                        req = CheckPointPLResultEnum.Request;
                        requestedByUser = true;
                    }
                }
                else
                {
                    // if ask is false, then the user has already committed to requesting it..
                    req = CheckPointPLResultEnum.Request;
                }
            }

            if (req == CheckPointPLResultEnum.Accept)
            {
                // copy the pl..
                // get complete copy..
                XfrItems list = new XfrItems();
                list.Clear();
                // One PL item for the current profile is copied from the remote state into the
                // local state's database as an update.
                list.Add(XfrDataType.PL, ed.Xm8State.ProfileCode, pl);

                XfrData xfr = new XfrData(XfrDataType.PL, ed.Xm8State, remoteXm8State, ed.Xm8State, new ConflictActions(), xnetConnectResults != null ? xnetConnectResults.DynamicProgressDelegates : null, null)
                {
                                              Action = XfrAction.Update,
                                              DestType = XfrDestinationType.Database, Items = list
                                          };
                XfrEngine xfrDirect = new XfrEngine(xfr.SourceXm8State, xfr.TargetXm8State, xfr.ConflictActions);
                xfrDirect.DoTransfer(xfr);
                // and get its doc..
                bool selResult = ed.Xm8Tables.PriceList.SelectDoc(pl, out plDoc, out reason);
                // The copied document is opened as edpl.PL only when it is the estimate's own list
                // and no list is open yet.
                if (selResult && ed.PLCode == pl && edpl.PL == null)
                {
                    // if it takes then let's open the plDoc..
                    edpl.PL = new PriceList(plDoc);
                }

                return selResult;
            }

            // Reached with Reject when the user answered No to the question.
            if (req == CheckPointPLResultEnum.Reject || stamp.Length == 0)
            {
                return false;
            }

            if (req == CheckPointPLResultEnum.Request)
            {
                // The extra request steps run only for a checkpoint list that differs from the
                // working list and that the user did not ask for in this call.
                if (isCheckPoint && ed.Prm.PriceList != ed.Prm.CheckPointPriceList && !requestedByUser)
                {
                    ExtraStuffNeedRequest(edpl, xnetConnectResults, parent);
                }

                if (ed.Xm8State.CompanyType == CompanyTypeEnum.EWD)
                {
                    // The handler is attached only around RequestCheckpointPL; detaching it
                    // afterwards keeps repeated calls from stacking handlers on the static event.
                    ChangeStatusPresenter.SendPLQuickRequest += SendPLQuickRequest;
                    bool success = ChangeStatusPresenter.RequestCheckpointPL(pl, stamp, ed, ask, xnetConnectResults);
                    ChangeStatusPresenter.SendPLQuickRequest -= SendPLQuickRequest;
                    
                    if (!success)
                    {
                        MessageBoxNew.Warning(parent, RS.IDS_MSG_UNABLE_TO_REQUEST_CHECKPOINT_PL);
                    }
                    return success;
                }

                if (!XactNetUtils.IsRegistered(ed.Xm8State))
                {
                    MessageBoxNew.Warning(parent, RS.CANNOT_REQUEST_PL);
                    return false;
                }

                // Profile text joins the estimate's ProfileCode and the profile name with a dash,
                // so code P1 with name Main gives P1-Main.
                string reqProfile = ed.Info.ProfileCode + "-" + ed.Xm8Tables.ProfileName;
                CustomPriceListRequest request = new CustomPriceListRequest(ed.Xm8State)
                {
                    Name = pl,
                    Profile = reqProfile
                };
                // The estimate's stamp travels with the request as its Stamp property.
                request.Properties.Add(new Property(PropertyID.Stamp, stamp));

                var isEWD = ed.Xm8State.CompanyType == CompanyTypeEnum.EWD;
                if (isEWD)
                {
                    request.Properties.Add(new Property(PropertyID.CheckpointPL, "True"));
                }

                request.Create(isEWD ? DirectoryType.SmarterWayCorporate : DirectoryType.Pending, ed.Xm8State.Xm8Tables.Core);
                // The user is told the list was requested, but false is returned because the list
                // is not available locally yet.
                PromptRequestPLNow(parent);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Handler for ChangeStatusPresenter.SendPLQuickRequest; shows a StandardClientView for the
        /// given presenter as a dialog.
        /// </summary>
        private static void SendPLQuickRequest(Core.MP.VelmeRo.Presenter.StandardClientPresenter presenter)
        {
            Core.UI.VelmeRo.StandardClientView view = new Core.UI.VelmeRo.StandardClientView();
            view.Initialize(presenter);
            view.ShowDialog(true);
        }
    }
}
