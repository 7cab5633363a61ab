/*
 * Checks and changes the price list for an estimate held in an EDPL (estimate data plus loaded
 * price list) and runs repricing. CheckUpdatedPriceList runs when an estimate is checked or
 * opened. It decides whether the estimate's list is usable, offers a zip-code matched list, offers
 * a reprice when the list changed after the estimate recorded it, reconciles sales taxes and
 * repairs an invalid jurisdiction. ChangePriceList moves the exclusive temporary lock from the old
 * list to the new one, validates currency, picks a jurisdiction, applies taxes and then offers a
 * reprice. Repricing goes through RepriceProcess or RepriceCurrencyProcess, or through
 * XVRepriceProcess for valuation projects. All of them share state through the estimate's Prm
 * fields and its Changed flag.
 */
using System;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.UI;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer;
using Core.MP.XactNet;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.UI.EWD;
using Ixrerio.UI.PrintLib;
using Ixrerio.MP.WorkOrder;
using Ixrerio.UI.WorkOrder;
using Ixrerio.Data.Res;
using Ixrerio.Busi.XssCache;

namespace Ixrerio.UI
{
    /// <summary>
    /// Manage calls to the XactNet XML
    /// </summary>
    public partial class EstimateManager : IEstimateManager, IDisposable
    {
        #region Reprice Handling

        /// <summary>
        /// Returns false when the caller should stop (an extra request is pending, the user
        /// declined, or no usable list was chosen) and true otherwise. assumeLaterEntry tolerates a
        /// missing list, opening limits some prompts and skips the jurisdiction repair, and
        /// allowPLNotExist is passed on to CheckForPLInDatabase.
        /// </summary>
        private static bool CheckUpdatedPriceList([NotNull] EDPL edpl, bool assumeLaterEntry, bool opening, bool allowPLNotExist, bool skipExtra, 
            XnetConnectResults xnetConnectResults, UIElement parent)
        {
            EstData estData = edpl.ED;

            // When ExtraStuffNeedRequest reports a pending request, the method returns false
            // before any price list state is touched; skipExtra bypasses this check.
            if (!skipExtra && ExtraStuffNeedRequest(edpl, xnetConnectResults, parent as UIWindowBase))
                return false;

            // Set up front so every return leaves it true except the assumeLaterEntry branch,
            // which clears it.
            estData.UserConfirmedEmptyPL = true;  // Assume we're not going to get a pricelist
            string estPLCode = estData.PLCode;
            bool plCodeEmpty = estPLCode.Length == 0;
            // True for any new project or any estimate that names a list; non-assignment estimates
            // in the three upload statuses below also force it true.
            bool promptNoPLCode = estData.NewProject || !plCodeEmpty;
            ProjectStatus estStatus = estData.Info.Status;
            if (!estData.Info.IsAsgn)
            {
                if ((estStatus == ProjectStatus.UploadFailed) || (estStatus == ProjectStatus.UploadAsgn) ||
                    (estStatus == ProjectStatus.UploadReady))
                {
                    promptNoPLCode = true;
                }
            }
            if (estData.NewProject)
            {
                if (promptNoPLCode)
                    JalterelMessage.Instance().UpdateProjectSL(estData.Info.ProfileCode, estData.Info.ProjCode, false);
            }    
            // Read-only estimates and EmptyPL estimates return here with no price list, tax or
            // jurisdiction work.
            if (estData.IsReadOnly() || (estStatus == ProjectStatus.EmptyPL)) // No updates for a read-only estimate
                return true;

            // For a read-only status the list is never changed; only when opening, and only if the
            // named list is missing, is the user asked whether to continue, and No aborts.
            if (estData.IsReadOnlyStatus())
            {
                if (opening)
                {
                    if (promptNoPLCode && !PriceListExists(edpl, estData.PLCode) && 
                        MessageBoxNew.YesNoQuestion(parent, RS.EW2_NOPL_COMPLETE(estData.PLCode)) == Result.No)
                        return false;
                }
                return true;
            }
            // The list exists but is not loaded yet: it is loaded and restricted, and the method
            // returns at once, so the zip-code, modified-list, sales-tax and jurisdiction checks
            // below are skipped on this path.
            bool plExists = PriceListExists(edpl, estData.PLCode);
            string errMsg;
            PLDoc pldoc;
            // See if the PriceList selected exists in the universe
            if (plExists && (edpl.PL == null))
            {
                if (estData.Xm8Tables.PriceList.SelectDoc(estData.PLCode, out pldoc, out errMsg))
                {
                    edpl.PL = new PriceList(pldoc);
                    RestrictToPriceList(edpl);
                    return true;
                }
            }
            // Also reached when the list exists but SelectDoc failed, because edpl.PL is still
            // null.
            if (!plExists || (edpl.PL == null))		// PriceList selected does not exist
            {
                if (assumeLaterEntry)
                {
                    estData.UserConfirmedEmptyPL = false;
                    return true;
                }
                else
                    return CheckForPLInDatabase(edpl, promptNoPLCode, allowPLNotExist, parent);
            }
            // Check for a PriceList specification from the ZipCode and prompt
            if ((estData.Prm.ZipCodeMatchedJurisPL.Length > 0) &&
                (estData.Prm.PriceList.Length > 0) &&
                (estData.Prm.ZipCodeMatchedJurisPL != estData.Prm.PriceList) &&
                (estData.Prm.ZipCodeMatchedJurisPL == estData.Prm.CheckPointPriceList))
            {
                if (MessageBoxNew.YesNoQuestion(parent, RS.CHANGE_USING_ZIPCODE_MATCHED_PL) == Result.Yes)
                {
                    estData.ProjectAuditTrailFromTo(AuditType.Pl,
                        estData.Prm.PriceList, estData.Prm.ZipCodeMatchedJurisPL, "", "", "");
                    // The old list is unlocked before its code is replaced, and PLStamp is cleared
                    // because it belonged to the old list.
                    estData.Xm8Tables.PriceList.Unlock(estData.Prm.PriceList);
                    estData.Prm.PriceList = estData.Prm.ZipCodeMatchedJurisPL;
                    estData.Prm.PLStamp = string.Empty;
                    // The zip filter becomes the jurisdiction only when it holds a single entry; a
                    // filter such as "X|Y" leaves the jurisdiction empty.
                    estData.Prm.Jurisdiction = !estData.Prm.ZipCodeMatchedJurisFilter.Contains('|') 
                                                   ? estData.Prm.ZipCodeMatchedJurisFilter : string.Empty;
                    RestrictToPriceList(edpl);
                    edpl.SetSalesTaxesFromPL(edpl.PL, true);
                    edpl.SetPLFeesFromPL(edpl.PL);
                    // AskReprice is only raised when there are line items to reprice.
                    if (estData.SumItems.Count > 0)
                        estData.Prm.AskReprice = true;
                }
                else
                {
                    // Clearing the zip match makes the condition above false on the next pass, so
                    // a declined offer is not repeated.
                    estData.Prm.ZipCodeMatchedJurisPL = string.Empty;
                    estData.Prm.ZipCodeMatchedJurisFilter = string.Empty;
                }
            }
            // Check for a re-price due to a PriceList that has been modified since estimate last calculated
            if (!estData.NewProject && ModifiedPriceList(estData) &&
				estData.Info.Status != ProjectStatus.ExportedToUpload && 
                estData.Info.Status != ProjectStatus.ExportedToClaimXpresscom && 
                estData.Info.Status != ProjectStatus.ExportedToFENSALIXUpload && 
                estData.Info.Status != ProjectStatus.ExportedToWorkSmart)
            {
                // UpdatePLModified runs on both branches: inside UserWantsToRepriceEstimate when
                // items exist, and directly in the else branch otherwise.
                if (estData.SumItems.Count > 0 && UserWantsToRepriceEstimate(edpl, estData.PLCode, true, parent))
                {
                    estData.Changed = true;
                    estData.ProjectAuditTrail(AuditType.ReCalculate, "", "", "", "");
                    // After a reprice the method returns at once, skipping the sales-tax and
                    // jurisdiction checks; the audit trail records how many items were repriced.
                    int numReprice = RepriceProcess(edpl, null, false, parent);
                    estData.ProjectAuditTrail(AuditType.ProjectTotalsCalculated, numReprice.ToString(), "", "", "");
                    estData.Prm.AskReprice = false;
                    return true;
                }
                else
                {
                    UpdatePLModified(edpl);
                    estData.Changed = true;
                }
            }
            // Update the jurisdiction directly on the project
            CheckUpdatedSalesTaxes(edpl, parent);
 			string currJurisDesc = estData.Prm.Jurisdiction;
            bool junkJurisdiction = currJurisDesc.Length == 0;
            // Repair runs only for a non-empty jurisdiction other than NoneString that the list
            // does not contain, when NoJurisdiction is off and the estimate is not being opened.
            if (!junkJurisdiction && currJurisDesc != Core.Data.Strings.NoneString &&
                !JurisdictionExists(edpl) && !estData.Prm.NoJurisdiction && !opening)
            {
                estData.Changed = true;
                // A list with no jurisdictions at all leads to a warning and a cleared
                // jurisdiction instead of a substitute.
                if (!JurisdictionsExist(edpl))
                {
                    JalterelMessage.Instance().UpdateProjectSL(estData.Info.ProfileCode, estData.Info.ProjCode, false);                                                      
                    MessageBoxNew.Warning(parent, RS.EW2_PL_NO_JUR(estData.PLCode));
                    ClearJurisdiction(edpl);
                }
                else
                {
					if (estData.NewProject)
						JalterelMessage.Instance().UpdateProjectSL(estData.Info.ProfileCode, estData.Info.ProjCode, false);
                    // The previously selected jurisdiction is not valid, use the primary one
                    string jurisdiction = edpl.PL.PLDoc.Jurisdictions.PrimaryOrOnly;
                    // A null primary jurisdiction becomes an empty string before
                    // ChangeJurisdiction.
                    jurisdiction = string.IsNullOrEmpty(jurisdiction) ? string.Empty : jurisdiction;
                    ChangeJurisdiction(edpl, jurisdiction);
                }
            }
            return true;
        }

        /// <summary>
        /// True only when the estimate names a list, its record is found, the estimate's stored
        /// modified time is not empty, and the list's Modified time is later. Example: list
        /// modified 10:05 against an estimate stamp of 10:00 gives true; equal times or an empty
        /// stamp give false.
        /// </summary>
        private static bool ModifiedPriceList(EstData estData)
        {
            string plCode = estData.PLCode;
            if (plCode.Length > 0)
            {
                IPriceList pl = estData.Xm8Tables.PriceList;
                PriceListRecord rec;
                if (pl.Get(plCode, out rec))
                {
                    XWDateTime plMod = rec.Modified;
                    XWDateTime estPLMod = estData.Prm.PriceListModified;
                    if (!estPLMod.IsEmpty && plMod.DateTime > estPLMod.DateTime)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Prompts only for existing projects that are not Completed or UploadReady and whose list
        /// sales taxes differ. Yes copies the list's taxes; No keeps the estimate's taxes and calls
        /// UpdatePLModified; either way the estimate is marked changed.
        /// </summary>
        private static void CheckUpdatedSalesTaxes(EDPL edpl, UIElement parent)
        {
            EstData estData = edpl.ED;
            ProjectStatus projStatus = estData.Info.Status;
            if (!estData.NewProject && (projStatus != ProjectStatus.Completed) &&
                (projStatus != ProjectStatus.UploadReady) && edpl.ModifiedPriceListSalesTaxes())
            {
                // If user modified sales tax, indicate that PL sales tax setting doesn't match estimate sales taxes.
                string qstUpdateTaxes = estData.Prm.SalesTaxModifiedByUser ?  RS.EW2_STAX_ALTERED : RS.EW2_DIFFERENT_STAX;
                Result theResult = MessageBoxNew.YesNoQuestion(parent, qstUpdateTaxes);
                if (theResult == Result.Yes)
                    edpl.SetSalesTaxesFromPL(edpl.PL, true);
                else
                    UpdatePLModified(edpl);
                estData.Changed = true;
            }
            else if ((estData.Prm.PriceList.Length > 0) && (estData.Prm.SalesTaxes.Count == 0))
            {
                // Very special case where doc is very old, has PriceList and no sales tax(1K) data.
                UpdatePLModified(edpl);
                RestrictToPriceList(edpl);
            }
        }

        /// <summary>
        /// Without a user query the result simply equals allowPLNotExist, and NoPriceList is
        /// applied only when that is allowed. TTLFailed projects always return false.
        /// </summary>
        private static bool CheckForPLInDatabase([NotNull] EDPL edpl, 
            bool shouldQueryUser, bool allowPLNotExist, UIElement parent)
        {
            string selectedEstPLCode = null;
            bool result = false, errorMessageWasDisplayed;
            bool currencyChanged;

            ProjectStatus status = edpl.ED.Info.Status;
            if (status == ProjectStatus.TTLFailed)
                return false;
            if (!shouldQueryUser)
            {
                if (allowPLNotExist)
                    NoPriceList(edpl);
                return allowPLNotExist;
            }

            // Yes means continue without a list, Cancel aborts, and No opens the price list smart
            // list; the loop repeats until a selection succeeds with a non-empty code.
            do
            {
                Result theResult = MessageBoxNew.YesNoCancelQuestion(parent, RS.EW2_EST_WO_PL);
                if (theResult == Result.Cancel)
                    return false;
                if (theResult == Result.Yes)
                {
                    if (allowPLNotExist)
                    {
                        NoPriceList(edpl);
                        return true;
                    }
                    return false;
                }

                result = SelectPriceListFromPLSmartList(edpl, parent, out selectedEstPLCode, out errorMessageWasDisplayed);
            } while (!result || String.IsNullOrEmpty(selectedEstPLCode));

            // For the four exported statuses the chosen list is not applied, yet the method
            // returns true. When ChangePriceList fails, the result falls back to allowPLNotExist.
            if (result && (status != ProjectStatus.ExportedToUpload) &&
                (status != ProjectStatus.ExportedToClaimXpresscom) && (status != ProjectStatus.ExportedToFENSALIXUpload) &&
                (status != ProjectStatus.ExportedToWorkSmart) &&
                !ChangePriceList(edpl, selectedEstPLCode, null, errorMessageWasDisplayed, string.Empty, parent, 
				    out currencyChanged))
            {
				return allowPLNotExist;
            }
            return true;
        }

		/// <summary>
		/// Returns false when the new list cannot be locked, its currency is rejected, or
		/// restricting to it fails; those failures either restore the old lock or switch the
		/// estimate to no price list.
		/// </summary>
		public static bool ChangePriceList([NotNull] EDPL edpl, string plCode, ZipCodeJurisdictions zipJurisdictions,
			bool changeDefJur, string oldJuris, UIElement parent, out bool currencyChanged)
		{
			currencyChanged = false;
			edpl.ED.Changed = true;
			CurrencyDoc newPLCurr = null;
			bool currencyRepriceHandling = false;
			EstData estData = edpl.ED;
			string oldPLCode = estData.PLCode;
			bool setFromZip = false;
			// For the same code the list is reopened, and the method returns early only when a
			// jurisdiction is set and allowed by zipJurisdictions (null allows any).
			if (plCode == oldPLCode)
			{
				if (String.IsNullOrEmpty(plCode))
					return true;
				edpl.PL = edpl.BaseXactOpenPl(estData.PLCode, estData.Prm.PLFilterSelection);
				if ((estData.Prm.Jurisdiction.Length > 0) &&
					(zipJurisdictions == null || zipJurisdictions.Jurisdictions.Contains(estData.Prm.Jurisdiction)))
				{
					return true;
				}
			}
			else
			{
				// The old list is only unlocked when it was actually loaded.
				if (estData.PLCode.Length > 0 && edpl.PL != null)
				{
					estData.Xm8Tables.PriceList.Unlock(estData.PLCode);
				}
				
				// An empty code switches the estimate to no price list using taxable defaults.
				if (plCode.Length == 0)
				{
					NoPriceList(edpl);
					estData.Prm.UsingTaxableDefaultsPricelist = true;
					return true;
				}
                // A lock is taken when there is no checkpoint list, or when the checkpoint list
                // differs from the new code and exists; choosing the checkpoint list itself takes
                // no lock here.
                if ((estData.ChkPntPLCode.Length == 0) || ((estData.ChkPntPLCode.Length > 0) && 
                    (estData.ChkPntPLCode != plCode) && estData.Xm8Tables.PriceList.Exists(null, estData.ChkPntPLCode)))
                {
                    string[] lockedBy;
                    if (!estData.Xm8Tables.PriceList.Lock(plCode, LockTypeEnum.ExclusiveTemp, null, out lockedBy))
                    {
                        // The warning names the current lock holders, and the old list's lock is
                        // taken back before failing.
                        MessageBoxOld.WarningNoParent(RS.IDS_ERR_PL_ALREADY_OPENED(plCode, string.Join(", ", lockedBy)));
                        if (estData.PLCode.Length > 0 && edpl.PL != null)
                            estData.Xm8Tables.PriceList.Lock(estData.PLCode, LockTypeEnum.ExclusiveTemp, null, out lockedBy);
                        return false;
                    }
				}
				// When the currency is rejected, the new list is released and the old list
				// relocked, or with no old list the estimate falls back to no price list.
				if (!CurrencyIsValidForNewPL(edpl, plCode, parent, out newPLCurr, out currencyRepriceHandling))
				{
					estData.Xm8Tables.PriceList.Unlock(plCode);
					if (estData.PLCode.Length > 0)
					{
						string[] lockedBy;
						estData.Xm8Tables.PriceList.Lock(estData.PLCode, LockTypeEnum.ExclusiveTemp, null, out lockedBy);
					}
					else
					{
						NoPriceList(edpl);
						estData.Prm.UsingTaxableDefaultsPricelist = true;
					}
					return false;
				}
				// The code is stored before RestrictToPriceList, which loads against it; a failure
				// or a null list leaves the estimate with no price list.
				estData.Prm.PriceList = plCode;
				if (!RestrictToPriceList(edpl) || edpl.PL == null)
				{
					NoPriceList(edpl);
					return false;
				}
				estData.Prm.PLStamp = edpl.PL.PLDoc.PLInfo.AssignmentStamp.Trim();
				UpdatePLModified(edpl);
				// setFromZip forces the zip jurisdictions to be rebuilt from the new list even
				// when the caller supplied some.
				setFromZip = true;
			}
			if (zipJurisdictions == null || setFromZip)
			{
                if (edpl.PL != null)
				    zipJurisdictions = edpl.GetZipJurisdictions();
			}
			// Zero when either zipJurisdictions or its collection is null.
			int jurCount = (zipJurisdictions == null ? 0 : (zipJurisdictions.Jurisdictions == null ? 0 : 
				zipJurisdictions.Jurisdictions.Count));
			string sJurisdiction = jurCount == 1 ? zipJurisdictions.Jurisdictions.ToArray()[0] : string.Empty;
			bool jurWasCancelled = false;
			// With several candidates the user picks one; cancelling keeps the current
			// jurisdiction.
			if (jurCount > 1)
			{
				string juris;
				if (JurisdictionSmartList(edpl, zipJurisdictions, oldJuris, parent, out juris))
				{
					estData.Prm.Jurisdiction = juris;
				}
			}
			else if (jurCount == 1)
			{
				// A single candidate is used only when the list actually contains it.
				if (JurisdictionExists(edpl, sJurisdiction))
				{
					estData.Prm.Jurisdiction = sJurisdiction;
				}
			}
			else if (plCode == estData.Xm8State.ProjDefaults.PriceList && !changeDefJur)
			{
				// Use cached PriceList & Jurisdiction
				estData.Prm.Jurisdiction = estData.Xm8State.ProjDefaults.PriceListJurisdiction;
			}
			else
			{
                // With no list loaded there is no primary jurisdiction. The jurisdiction is saved
                // to the project defaults only when changeDefJur is set.
                string primaryJuris = edpl.PL != null ? edpl.PL.PLDoc.Jurisdictions.PrimaryOrOnly : null;
				if (primaryJuris != null)
				{
					estData.Prm.Jurisdiction = primaryJuris;
					if (changeDefJur)
					{
						estData.Xm8State.ProjDefaults.PriceListJurisdiction = primaryJuris;
						string errMsg = null;
						estData.Xm8State.SaveProjectDefaultsDoc(out errMsg);
					}
				}
				else
				{
					string jurisdiction;
					// When the list has no primary jurisdiction the user picks one; cancelling
					// sets jurWasCancelled, which suppresses the tax update below.
					bool jurSelected = JurisdictionSmartList(edpl, null, oldJuris, parent, out jurisdiction);
					if (jurSelected)
					{
						estData.Prm.Jurisdiction = jurisdiction;
						edpl.ED.UIExchange.EDCommRefreshAll();
						if (changeDefJur)
						{
							estData.Xm8State.ProjDefaults.PriceListJurisdiction = jurisdiction;
							string errMsg = null;
							estData.Xm8State.SaveProjectDefaultsDoc(out errMsg);
						}
					}
					else
					{
						jurWasCancelled = true;
					}
				}
			}
            if (edpl.PL != null && !jurWasCancelled)
			    edpl.SetTaxesFromPL(edpl.PL, true);
			estData.ProjectAuditTrailFromTo(AuditType.Pl, oldPLCode, plCode, "", "", "");
            // When the checkpoint list is changed, the modified stamp is updated and a price list
            // refresh is requested.
            if (edpl.PL != null && EDPL.SetCheckpointPLtoPL(estData.Xm8State, estData, edpl.PL.PLDoc.PLInfo.FendanexPricing))
            {
                UpdatePLModified(edpl);
                JalterelMessage.Instance().RefreshPriceList();
            }
            // The checkpoint list is opened if not loaded, since SetCurrencyID prefers its
            // currency.
            if (edpl.CheckPointPL == null)
				EDPL.OpenChkPntPriceList(edpl);
			estData.UserConfirmedEmptyPL = true;
            edpl.ResetValidCategoriesCache();

            // Notify the interface that a new price list was selected.
            if (estData.UIExchange != null)
                estData.UIExchange.EDCommNewPricelistSelected(plCode);

            // A non-null currency means the currency check found a new currency;
            // currencyRepriceHandling selects the forced currency reprice instead of the optional
            // prompt.
            if (newPLCurr != null)
            {
                if (currencyRepriceHandling)
                    RepriceCurrencyProcess(oldPLCode, edpl, newPLCurr.Symbol, parent);
                else
                    PriceListChanged(oldPLCode, plCode, edpl, parent);
            }
            else
            {
                SetCurrencyID(edpl);
                PriceListChanged(oldPLCode, plCode, edpl, parent);
            }
            // Sketch take-off and grouping are updated after every successful list change that
            // reaches this point.
            estData.SketchDocument.UpdateTakeOff();
			estData.SketchDocument.UpdateGroupingBecauseHasConverted();	
			return true;
		}

		private static void PriceListChanged(string oldPLCode, string plCode, [NotNull] EDPL edpl, UIElement parent)
		{
			// The reprice is offered only when the estimate has line items.
			if (edpl.ED.SumItems.Count > 0 && UserWantsToRepriceEstimate(edpl, plCode, false, parent))
				RepriceProcess(edpl, oldPLCode, false, parent);
		}

		/// <summary>
		/// Currency comes from the checkpoint list first, then the current list, else 0.
		/// </summary>
		private static void SetCurrencyID(EDPL edpl)
		{
			EstData estData = edpl.ED;
			if (edpl.CheckPointPL != null)
				estData.Info.Currency = edpl.CheckPointPL.PLDoc.PLInfo.Currency;
			else if (edpl.PL != null)
				estData.Info.Currency = edpl.PL.PLDoc.PLInfo.Currency;
			else
				estData.Info.Currency = 0;
		}

		/// <summary>
		/// Non-sales taxes are applied and UpdatePLModified runs before the question, so both
		/// happen whatever the answer; modifiedPL selects the modified-list wording.
		/// </summary>
		private static bool UserWantsToRepriceEstimate([NotNull] EDPL edpl, string pl, bool modifiedPL, UIElement parent)
		{
			edpl.SetTaxesExceptSalesFromPL(edpl.PL);
			UpdatePLModified(edpl);
			if (modifiedPL)
				return MessageBoxNew.YesNoQuestion(parent, RS.EW2_PL_MOD_REPRICE(pl)) == Result.Yes;
            return MessageBoxNew.YesNoQuestion(parent, RS.EW2_PL_REPRICE(pl)) == Result.Yes;
		}

		/// <summary>
		/// Returns the number of items repriced, or 0 when privileges, lists, items or either
		/// confirmation are lacking; valuation projects go through XVRepriceProcess, which returns
		/// 0.
		/// </summary>
		private static int RepriceProcess([NotNull] EDPL edpl, string oldPLCode, bool fromMIL, UIElement parent)
		{
            EstData estData = edpl.ED;
			if (estData.Info.ProjType == ProjectType.Valuation)
				return XVRepriceProcess(edpl, GetXVData(edpl.ED), parent);

            // The estimate's owner needs RepriceEstimatesUser; any other user needs
            // RepriceEstimatesAll.
            if (estData.Xm8State.UserCode == estData.Info.User)
            {
                if (!estData.Xm8State.IsAvailable(AvailableEnum.RepriceEstimatesUser))
                {
                    MessageBoxNew.Warning(parent, RS.IXRERIO_INSUF_PRIV);
                    return 0;
                }
            }
            else
            {
                if (!estData.Xm8State.IsAvailable(AvailableEnum.RepriceEstimatesAll))
                {
                    MessageBoxNew.Warning(parent, RS.IXRERIO_INSUF_PRIV);
                    return 0;
                }
            }
			bool noPLs = !edpl.GetPLTable().AnyExist(edpl.PriceListProfileFilter);
			// fromMIL lets the reprice continue when no price lists exist for the profile filter.
			if (noPLs && !fromMIL)
			{
				MessageBoxNew.Warning(parent, RS.CANNOT_REPRICE_WO_PRICE_LISTS);
				return 0;
			}
			if (edpl.ED.SumItems.Count == 0)
			{
				MessageBoxNew.Warning(parent, RS.NO_ITEMS_TO_REPRICE);
				return 0;
			}
			RepriceParams rp = new RepriceParams(edpl);
			rp.OrigPLCode = oldPLCode ?? edpl.GetPLCode();
			rp.Jurisdiction = edpl.ED.Prm.Jurisdiction;
			// Sets a target code only when the current list differs from oldPLCode ignoring case.
			// Example: "ab" against "AB" sets nothing; a null oldPLCode with a non-empty current
			// list sets it.
			if (estData.Prm.PriceList.Length > 0 && string.Compare(estData.Prm.PriceList, oldPLCode, true) != 0)
				rp.PLCode = estData.Prm.PriceList;
			rp.FromMIL = fromMIL;
            if (!RepriceDialog.ShowModal(parent as UIWindowBase, rp, edpl.GetAvailableCatsWithDesc()))
				return 0;
			string warningMessage = RS.OPERATION_REPLACES_UNIT_PRICES;
			if (MessageBoxNew.OKCancelQuestion(parent, warningMessage) != Result.OK)
				return 0;

            // The restore point is saved only after both confirmations, just before prices are
            // replaced.
            edpl.SaveRestorePoint(RS.IXRERIO_REPRICE);
			using (Reprice repricer = new Reprice(edpl, rp))
			{
				int count = repricer.LaunchSingleEstReprice(parent as UIWindowBase);
				estData.Prm.AskReprice = false;
		        return count;
			}
		}

		private static void RepriceCurrencyProcess(string oldPLCode, [NotNull] EDPL edpl, string newCurSym, UIElement parent)
		{
            EstData estData = edpl.ED;
            if (estData.Info.ProjType == ProjectType.Valuation)
            {
                XVRepriceProcess(edpl, GetXVData(edpl.ED), parent);
                return;
            }
            RepriceParams rp = new RepriceParams(edpl);
			rp.OrigPLCode = oldPLCode ?? edpl.GetPLCode();
            if (estData.Prm.PriceList.Length > 0 && String.Compare(estData.Prm.PriceList, oldPLCode, true) != 0)
				rp.PLCode = estData.Prm.PriceList;
			// Forces repricing of list prices, differing prices and descriptions, skips items
			// missing from the new list and passes the new currency symbol; unlike RepriceProcess
			// there is no privilege check, item check or OK/Cancel warning.
			rp.RepricePL = true;
			rp.RepricePriceDiffers = rp.RepriceDescDiffers = true;
			rp.SkipNotExist = true;
			rp.NewCurSym = newCurSym;
            if (!RepriceDialog.ShowModal(parent as UIWindowBase, rp, edpl.GetAvailableCatsWithDesc()))
                return;
            edpl.SaveRestorePoint(RS.IXRERIO_REPRICE);
            using (Reprice repricer = new Reprice(edpl, rp))
			{
				repricer.LaunchSingleEstReprice(parent as UIWindowBase);
				estData.Prm.AskReprice = false;
			}
		}

        private static int XVRepriceProcess(EDPL edpl, XV.XVData xvData, UIElement parent)
        {
            if (xvData == null)
                return 0;

            // Warns only when sections are incomplete and the final valuation equals 0; any answer
            // but Yes aborts.
            if (!xvData.FinalValuationSectionsCompleted() && SysMath.CompareDoubles(xvData.FinalValuation, 0.0) == 0)
            {
                string message = Ixrerio.Data.XVRes.XVRS.SECTIONS_NOT_FULLY_COMPLETEDDOT__CALCULATEANYWAY;
                if (MessageBoxNew.YesNoCancelQuestion(parent, message) != Result.Yes)
                    return 0;
            }
            // The recalculated valuation is written back to the estimate after the report is
            // produced; the result is always 0.
            Reprice(edpl, xvData, parent);
            xvData.WriteToEstData();
            return 0;
        }

        /// <summary>
        /// Captures the final valuation before and after recalculation and prints a one-entry
        /// valuation reprice report under the estimate's profile.
        /// </summary>
        private static void Reprice(EDPL edpl, XV.XVData xvData, UIElement parent)
        {
            double before = xvData.FinalValuation;
            string notes = string.Empty;
            // The calculation receives the native handle of the window containing parent, along
            // with the loaded price list.
            bool success = xvData.CalculateFinalValuation(edpl.PL, new XwWindow(new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(parent)).Handle), ref notes);
            double after = xvData.FinalValuation;

            Ixrerio.Rpt.XVAB.XVRepriceInfo reprice = new Ixrerio.Rpt.XVAB.XVRepriceInfo()
                                                     {
                                                         estCode = edpl.ED.Info.ProjCode,
                                                         insured = edpl.ED.Client.Name,
                                                         result = success,
                                                         before = before,
                                                         after = after,
                                                         notes = notes,
                                                         policyNum = edpl.ED.Adm.CoverageLossInfo.Policy
                                                     };

            Ixrerio.Rpt.XVAB.XVRepriceInfoArray reprices = new Ixrerio.Rpt.XVAB.XVRepriceInfoArray();
            reprices.Add(reprice);

            xvData.WriteSubTotalDescriptions();

            Ixrerio.Rpt.XVAB.XVRepriceAB answer = new Ixrerio.Rpt.XVAB.XVRepriceAB(reprices);

            Core.Interface.ITables.IReportTemplate reportTemplate = edpl.ED.Xm8Tables.Core.ReportTemplate;
            // The report template profile is set to the estimate's profile before the report is
            // generated.
            reportTemplate.Profile = edpl.ED.Info.ProfileCode;
            string printTitle = Ixrerio.Data.Res.RS.VALUATION_REPRICE;
            PrintLibUI.GenerateReport(edpl.ED.Xm8State, printTitle, answer, Core.Rpt.Data.PrintFormat.None, parent as UIWindowBase, "", false, false, null);
        }

		#endregion Reprice Handling
    }

}
