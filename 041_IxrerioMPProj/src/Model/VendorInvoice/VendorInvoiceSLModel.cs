/*
 * Backs the vendor invoice smart list for one estimate: it shows one row per invoice in the
 * estimate's vendor invoice collection, opens an invoice presenter for adding or editing, and
 * removes invoices on delete. Adding builds a fresh invoice, possibly marked as a supplement of
 * the newest listed invoice, fills gross loss, adjuster, lienholder, policy type and claim
 * summary, then loads risk categories before the presenter is handed out through
 * ShowVendorInvoice. The invoice being added or edited is held in one shared field that the
 * presenter's close handler later commits or partly rolls back, so opening a second dialog before
 * the first closes would overwrite it. Invoices are linked by creation timestamp: a supplement
 * stores the creation date of the invoice it supplements, and that link blocks deleting an invoice
 * that others point to.
 */
namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
   using Core.Data;
   using Core.MP.Model;
   using Core.Sys;
   using System;
   using System.Collections.Generic;
   using Ixrerio.Busi;
   using Ixrerio.Busi.EstimateData;
   using Ixrerio.Busi.PaymentTracker;
   using Ixrerio.Busi.ProjAccum;
   using Ixrerio.Data.ProjDoc;
   using Ixrerio.Data.Res;
   using Ixrerio.Data.SystemDoc;

   /// <summary>
   /// Rows are VendorInvoiceSLRow objects built from the estimate's VendorInvoices. Changed is set
   /// whenever an add, an edit confirmed with OK, or a delete is committed, and callers can read it
   /// afterwards.
   /// </summary>
   public class VendorInvoiceSLModel: SmartListModel, IInspectionModel 
   {
      /// <summary>
      /// Raised with a ready presenter after Add or Edit; if nothing is subscribed, the presenter
      /// is built but never shown.
      /// </summary>
      internal event Action<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter> ShowVendorInvoice;
      /// <summary>
      /// Raised with a resource message and a null callback when the estimate's tax jurisdiction is
      /// empty, which blocks both Add and Edit.
      /// </summary>
      public event Action<string, Action> Warning;

      /// <summary>
      /// Computed once in the constructor and reused for every invoice opened from this list.
      /// </summary>
      private readonly ProjAmounts _projAmounts;
      [NotNull]
      private readonly EstData _estData;
      private readonly bool _isReadOnly;

      /// <summary>
      /// Set to true after any committed add, edit or delete; nothing in this class resets it.
      /// </summary>
      internal bool Changed;

      /// <summary>
      /// Invoice currently open in a dialog; set by MakeVIPresenterAsync or OnEdit and read by
      /// VendorInvoiceClosed when that dialog closes.
      /// </summary>
      private VendorInvoiceDoc _invoiceDoc;
      private SmartListColumn _idCol;
      private SmartListColumn _vendorCompCol;
      private SmartListColumn _dateCreatedCol;
      private SmartListColumn _timeCreatedCol;
      private SmartListColumn _isSupplementCol;
      /// <summary>
      /// Adjuster name as it was before OnEdit replaced it, restored if the edit is not confirmed.
      /// </summary>
      private string _oldAdjusterName;

      public VendorInvoiceSLModel([NotNull] EstData estData, bool isReadOnly): base(SmartListIDEnum.VendorInvoiceID)
      {
         _estData = estData;
         _isReadOnly = isReadOnly;

         // Totals leave out the listed categories, such as depreciation summary lines and taxable
         // info; the result feeds GetGrossLossAmount and each VendorInvoiceModel.
         ProjAccumUtils.CalculateProjAmounts(
            _estData, 
            ProjAmountsIgnore.DepreciationSummaryLineItems 
               | ProjAmountsIgnore.OtherForms
               | ProjAmountsIgnore.OverridesAndCategories
               | ProjAmountsIgnore.SalvageInsured 
               | ProjAmountsIgnore.SupRetAmount
               | ProjAmountsIgnore.TaxableInfo,
            out _projAmounts);

         // Runs after the fields are set because InitSL loads rows from _estData straight away.
         InitSL();
      }

      private void InitSL()
      {
         InitColumns();

         ShowGroupPanel = false;
         ShowSearchPanel = true;
         ShowComboBox = false;
         ShowButtonsPanel = true;
         ButtonListDockingSide = ButtonListDockSide.Bottom;

         var buttons = new List<Core.Sys.ButtonControllers.ButtonController> 
            {
               OpenButton,
               ViewButton,
               CancelButton,
               OkButton
            };
         // Open, View, Cancel and OK are taken out of the default buttons;
         // VendorInvoiceSLDialogModel puts Cancel back, renamed Close.
         RemoveButtons(buttons);
         RemoveCutCopyPasteDuplicate();

         if (_isReadOnly)
         {
            Flags |= SLFlags.SL_NONE; // ReadOnlyPropsEnabled: no SLFlags member of that meaning, and nothing reads it
         }

         // GetData calls RefreshList before it returns, so the rows are in place when the
         // constructor finishes.
         GetData(RefreshList);
      }

      private void InitColumns()
      {
         //hidden fields
         _idCol = new SmartListColumn("ID", string.Empty, typeof(string), false, false, false, false, false, true) {AlwaysHidden = true};
         // The ID column is always hidden; Edit and Delete use the row's ID to find the invoice
         // document.
         this.ColumnsList.Add(_idCol);

         _vendorCompCol = new SmartListColumn("VendorCompany", RS.EWD2_VENDOR_COMP, typeof(string), true, false, false, true, true, true) { Width = 150 };
         this.ColumnsList.Add(_vendorCompCol);

         _dateCreatedCol = new SmartListColumn("CreationDate", RS.EWD2_CREATION_DATE, typeof(string), true, false, false, true, true, true) { Width = 75 };
         this.ColumnsList.Add(_dateCreatedCol);

         _timeCreatedCol = new SmartListColumn("CreationTime", RS.EWD2_CREATION_TIME, typeof(string), true, false, false, true, true, true) { Width = 75 };
         this.ColumnsList.Add(_timeCreatedCol);
         
         // Bound to the row's display property rather than the raw supplement flag.
         _isSupplementCol = new SmartListColumn("IsSupplementDisplay", RS.EWD2_SUPPLEMENT, typeof(string), true, false, false, true, true, true) { Width = 75 };
         this.ColumnsList.Add(_isSupplementCol);
      }

      /// <summary>
      /// Adds one row per invoice, in collection order; with no invoices the callback still runs
      /// with an empty list, which clears the view.
      /// </summary>
      protected override void GetData(Action<IEnumerable<SmartListRow>> onComplete)
      {
         var data = new List<SmartListRow>();

         VendorInvoicesDoc invoices = _estData.VendorInvoices;
         VendorInvoiceDoc invoice;

         if (invoices.GetFirst(out invoice))
         {
            do
            {
               data.Add(CreateNewRow(invoice));

            } while (invoices.GetNext(ref invoice));
         }

         onComplete.Invoke(data);
      }

      /// <summary>
      /// With a jurisdiction, builds a new invoice presenter and passes it to ShowVendorInvoice;
      /// otherwise raises Warning.
      /// </summary>
      protected override void OnAdd()
      {
         string estimateJuris = _estData.Prm.Jurisdiction;
         if (estimateJuris.Length > 0)
         {
            MakeVIPresenterAsync(
               delegate(Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter viPresenter)
               {
                  Action<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter> showPresenter = ShowVendorInvoice;
                  if (showPresenter != null)
                  {
                     showPresenter(viPresenter);
                  }
               });
         }
         else
         {
            Action<string, Action> warning = Warning;
            if (warning != null)
            {
               warning.Invoke(RS.EW2_TAX_JURISDICTION_EMPTY, null);
            }
         }
      }

      /// <summary>
      /// Asynchronously will make a new VendorInvoicePresenter object with a supplement of the last VendorInvoice in _estData.VendorInvoice
      /// </summary>
      /// <param name="OnComplete">The delegate to exec when this has finished its work.</param>
      public void MakeVIPresenterAsync(Action<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter> OnComplete)
      {
         using(WaitIndicator wait = new WaitIndicator())
         {
            // Replaces the shared _invoiceDoc, so an invoice opened earlier but not yet closed is
            // no longer the one VendorInvoiceClosed will commit.
            _invoiceDoc = new VendorInvoiceDoc();

            _invoiceDoc.VendorCompany = VendorInvoiceBusi.GetVendorCompany(_estData);
            string datasetID = _estData.XNetInfo.ProfileCompanyCode;
            // An empty profile company code is stored as "0".
            _invoiceDoc.DatasetID = datasetID.Length == 0 ? "0" : datasetID;
            _invoiceDoc.InvoiceCreationDate = new XWDateTime(true);
            _invoiceDoc.InvoiceDate = new XWDateTime(DateTime.Now);

            //determine if supplement based on payment tracker generation
            PTInfo ptInfo = new PTInfo(_estData);

            // Supplements are only considered once the payment tracker has been generated;
            // otherwise SupplementOf is never assigned.
            if (ptInfo.PaymentTracker.Generated)
            {
               // The invoice becomes a supplement when either no correction option is available or
               // the next merge is not a correction, and the last merge was not a correction.
               // Example: the tracker is generated, no correction option is available, the last
               // merge was not a correction, and the listed invoices were created at 9:00 and
               // 11:00; SupplementOf becomes the 11:00 date and the fee type becomes
               // SupplementFee.
               bool overrideInvoice = false;
               //If the user's tax jurisdiction setting specifies a correction is needed, then auto determine if supplement
               if( !ptInfo.IsCorrectionOptionAvailable(false, out overrideInvoice) 
                 || !ptInfo.NextIsCorrection
                  )
               {
                  //we still need to check if the last VI was a supplement
                  //otherwise we'd end up with a supplement of a supplement
                  //which we do NOT want
                  if (!ptInfo.LastMergeWasCorrection())
                  {
                     //find latest supplement's creation time
                     XWDateTime lastInvoiceCreationTime = XWDateTime.MinValue;
                     // Scans the listed rows rather than the collection and keeps the newest
                     // creation date; rows whose ID is not found are skipped, and with no rows
                     // nothing is assigned.
                     foreach (VendorInvoiceSLRow row in ListData)
                     {
                        string id = row.ID;
                        VendorInvoiceDoc viDoc;
                        if (_estData.VendorInvoices.Get(id, out viDoc))
                        {
                           if (viDoc.InvoiceCreationDate > lastInvoiceCreationTime)
                           {
                              lastInvoiceCreationTime = viDoc.InvoiceCreationDate;
                              // The link is the creation timestamp, which CreateNewRow and
                              // SupplementsRelyOn later test.
                              _invoiceDoc.SupplementOf = viDoc.InvoiceCreationDate;
                              _invoiceDoc.AdjustmentFeeType = VendorInvoiceAdjustmentFeeType.SupplementFee;
                           }
                        }
                     }
                  }
               }
            }

            //using Settlement Net Gross amount
            _invoiceDoc.GrossLoss = GetGrossLossAmount(_estData, _projAmounts);

            // Both adjuster ID and adjuster name are taken from the claim rep's name.
            _invoiceDoc.AdjusterID = _estData.Contacts.ClaimRep.Name;
            _invoiceDoc.AdjusterName = _estData.Contacts.ClaimRep.Name;

            //Add default Lienholder
            string lienholder = _estData.Client.Mortgages.GetSingleMortgagee();
            _invoiceDoc.ClaimSummary.LienHolder = lienholder;

            //Add default "Policy Type"
            _invoiceDoc.PolicyType = _estData.Adm.CoverageLossInfo.IsCommercialTypePolicy ? "Commercial" : "Residential";

            // Called with autoUpdate true, so every coverage detail is recalculated from the
            // current payment tracker.
            _invoiceDoc.ClaimSummary.ClaimSummaryDetails = UpdateOrCreateClaimSummaryDetails(_invoiceDoc, _estData, true);

            // The model and presenter are built, and OnComplete is called, only inside this
            // callback, once the risk categories have loaded.
            CreateNewRiskReviewDocAsync(
               delegate(PropertyRiskCategoriesDoc prcDoc)
               {
                  _invoiceDoc.ClaimSummary.RiskReview = prcDoc;

                  // OnEdit builds its model with true and isNotNewlyCreated in these two positions
                  // instead of false and false.
                  VendorInvoiceModel model = new VendorInvoiceModel(
                     _estData,
                     _projAmounts,
                     _invoiceDoc,
                     false,
                     false);

                  Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter viPresenter = new Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter(model);
                  // VendorInvoiceClosed decides whether _invoiceDoc is committed when the window
                  // closes.
                  viPresenter.WindowClosedEvent += VendorInvoiceClosed;
                  if (OnComplete != null)
                  {
                     OnComplete(viPresenter);
                  }
               });
         }
      }

      /// <summary>
      /// Does nothing when no row is selected; with an empty jurisdiction it raises Warning instead
      /// of opening the invoice.
      /// </summary>
      protected override void OnEdit()
      {
         VendorInvoiceSLRow invoiceRow = CurrentItem as VendorInvoiceSLRow;
         if (invoiceRow != null)
         {
            string estimateJuris = _estData.Prm.Jurisdiction;
            if (estimateJuris.Length > 0)
            {
               string id = invoiceRow.ID;

               // Loads the selected invoice into the shared _invoiceDoc; if its ID is not in the
               // collection, nothing opens.
               if (_estData.VendorInvoices.Get(id, out _invoiceDoc))
               {
                  // Kept so that a cancelled edit can undo the adjuster name change made below.
                  _oldAdjusterName = _invoiceDoc.AdjusterName;

                  //determine whether or not this invoice was not the most recently added
                  bool isNotNewlyCreated = _estData.VendorInvoices.GetChildPos(_invoiceDoc) != _estData.VendorInvoices.Count-1;

                  // update to use default contact information from estimate setup (also updates per-diem if ClaimRep name is updated )
                  if (!SupplementsRelyOn(_invoiceDoc.InvoiceCreationDate))
                  {
                     // Invoices that some supplement points to keep their stored adjuster name.
                     _invoiceDoc.AdjusterName = _estData.Contacts.ClaimRep.Name;
                  }

                  // isNotNewlyCreated is true unless this invoice is the last in the collection:
                  // with three invoices, positions 0 and 1 give true and position 2 gives false.
                  VendorInvoiceModel model = new VendorInvoiceModel(
                     _estData,
                     _projAmounts,
                     _invoiceDoc,
                     true,
                     isNotNewlyCreated);

                  Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter viPresenter = new Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter(model);
                  viPresenter.WindowClosedEvent += VendorInvoiceClosed;

                  Action<Ixrerio.MP.Proj.Presenter.VendorInvoice.VendorInvoicePresenter> showPresenter = ShowVendorInvoice;
                  if (showPresenter != null)
                  {
                     showPresenter(viPresenter);
                  }
               }
            }
            else
            {
               Action<string, Action> warning = Warning;
               if (warning != null)
               {
                  warning.Invoke(RS.EW2_TAX_JURISDICTION_EMPTY, null);
               }
            }
         }
      }

      /// <summary>
      /// On OK, a new invoice is added to the collection unless one with its ID is already there,
      /// and a row is appended to the list. For an edited invoice, only the current row is
      /// refreshed from _invoiceDoc. Any OK sets Changed. On any other result, only an edited
      /// invoice's adjuster name is restored; other changes made through the dialog are not undone
      /// here.
      /// </summary>
      private void VendorInvoiceClosed(VendorInvoiceModel model)
      {
         if(model.DialogResult == Result.OK)
         {
            if(!model.EditMode)
            {
               VendorInvoiceDoc tempDoc;
               if(!  _estData.VendorInvoices.Get(_invoiceDoc.GetID(), out tempDoc))
               {
                  _estData.VendorInvoices.Add(null, _invoiceDoc);
               }   
            
               ListData.Add(CreateNewRow(_invoiceDoc));
            }
            else
            {
               VendorInvoiceSLRow updatedRow = CreateNewRow(_invoiceDoc);

               // Copies the fields into the existing row instead of replacing it, so the same row
               // object stays in the list.
               if(CurrentItem != null)
               {
                  VendorInvoiceSLRow row = CurrentItem as VendorInvoiceSLRow;
                  if(row != null)
                  {
                     row.ID = updatedRow.ID;
                     row.IsSupplement = updatedRow.IsSupplement;
                     row.VendorCompany = updatedRow.VendorCompany;
                     row.CreationDate = updatedRow.CreationDate;
                     row.CreationTime = updatedRow.CreationTime;
                  }
               }
            }

            this.Changed = true;  
         }
         else
         {
            if(model.EditMode)
            {  //reset the changes
               _invoiceDoc.AdjusterName = _oldAdjusterName;
            }
         }                
      }

      /// <summary>
      /// Deletes the selected invoices one by one. At the first invoice that a supplement points
      /// to, it shows a warning and stops, so invoices earlier in the selection stay deleted and
      /// later ones are left alone. Rows whose ID is not found are skipped.
      /// </summary>
      protected override void OnDelete(List<SmartListRow> selectedRows)
      {
         foreach(VendorInvoiceSLRow row in selectedRows)
         { 
            string id = row.ID;
            VendorInvoiceDoc doc;
            if(_estData.VendorInvoices.Get(id, out doc))
            {
               if(SupplementsRelyOn(doc.InvoiceCreationDate))
               {
                  this.DisplayWarningMessage(RS.VI_FIRST_DELETE_SUPPLEMENTS);
                  return;
               }

               _estData.VendorInvoices.Remove(doc);
               ListData.Remove(row);
               this.Changed = true;
            }
         }
      }
      
      /// <summary>
      /// Updates, or creates, the ClaimsSummaryDetailsDoc object to use when creating and auto-updating VendorInvoices
      /// </summary>
      /// <param name="viDoc">The VendorInvoice object to which the new ClaimsSummaryDetailsDoc will be added.</param>
      /// <param name="ED">The ED object.</param>
      /// <param name="autoUpdate">If set to true will recalculated ClaimSummaryDetails with new ED data.</param>
      /// <returns></returns>
      public static VIClaimSummaryDetailsDoc UpdateOrCreateClaimSummaryDetails(VendorInvoiceDoc viDoc, EstData ED, bool autoUpdate)
      {
         VIClaimSummaryDetailsDoc updatedDetailsDoc = new VIClaimSummaryDetailsDoc();

         //create temp ED doc and update the PT to be sure we have accurate data
         bool updated = false;
         // Coverage names, deductibles and worksheet amounts below all come from this temporary
         // estimate, not from ED.
         EstData tempED = ReportUtils.GetTempEstDataWithUpdatedPTInfo(ED, ref updated);

         CoveragesDoc covsDoc = tempED.Adm.CoverageLossInfo.Coverages;

         CoverageDoc covDoc;
         // Visits each top-level coverage with a non-empty name, then its additional coverages,
         // adding one detail for each in that order; with no coverages the result is empty.
         if (covsDoc.GetFirst(false, out covDoc))
         {
            // Existing details on the invoice, matched by coverage name, so stored values carry
            // over when autoUpdate is false.
            VIClaimSummaryDetailsDoc detailsDoc = viDoc.ClaimSummary.ClaimSummaryDetails;

            // Worksheet amounts are computed only when autoUpdate is true; without them, the
            // dollar amounts of found details are left as they are.
            WorksheetAmounts wsAmounts = autoUpdate ? new PTInfo(tempED).GetAFFDAmounts().WSAmounts : null;

            do
            {
               if (covDoc.Name.Length > 0)
               {
                  int covID = covDoc.ID;
                  AddDetailDocIfExists(covDoc.Name, detailsDoc, updatedDetailsDoc, covID, tempED, autoUpdate, wsAmounts);

                  CoverageDoc addCovDoc = null;
                  if (covsDoc.GetFirstAdditionalCoverage(covID, out addCovDoc))
                  {
                     do
                     {
                        AddDetailDocIfExists(addCovDoc.Name, detailsDoc, updatedDetailsDoc, addCovDoc.ID, tempED, autoUpdate, wsAmounts);

                     } while (covsDoc.GetNextAdditionalCoverage(covID, ref addCovDoc));
                  }
               }

            } while (covsDoc.GetNext(false, ref covDoc));
         }

         // Old details are cleared and replaced, so coverages that are no longer in the estimate
         // drop out of the invoice.
         viDoc.ClaimSummary.ClaimSummaryDetails.RemoveAll();
         viDoc.ClaimSummary.ClaimSummaryDetails = updatedDetailsDoc;

         return updatedDetailsDoc;
      }

      /// <summary>
      /// Skips coverages with an empty name. Otherwise it adds the existing detail of that name, or
      /// a new one, and a new detail is always filled in even when autoUpdate is false. Filling
      /// sets the name and deductible; RC, deferred, salvage and ACV are set only when wsAmounts
      /// exists.
      /// </summary>
      private static void AddDetailDocIfExists([NotNull] string coverageDesc, [NotNull] VIClaimSummaryDetailsDoc detailsDoc, [NotNull] VIClaimSummaryDetailsDoc updatedDetailsDoc, int coverageID, [NotNull] EstData estData, bool autoUpdate, [CanBeNull] WorksheetAmounts wsAmounts)
      {
         if(!string.IsNullOrEmpty(coverageDesc))
         {
            // The list holds only this coverage, so the worksheet amounts are per coverage.
            CoverageIDList IDs = new CoverageIDList { coverageID };
            PaymentTrackerDoc ptDoc = estData.PaymentTracker;

            VIClaimSummaryDetailDoc detail = GetDetail(coverageDesc, detailsDoc);
            if(detail == null)
            {
               detail = new VIClaimSummaryDetailDoc();
               autoUpdate = true;
            }

            if (autoUpdate)
            {
               detail.Coverage = coverageDesc;
               detail.Deductible = ptDoc.GetDeduct(coverageID);

               if (wsAmounts != null)
               {
                  detail.RC = wsAmounts.GetWorksheetDataPiece(PTDataPiece.IndemnityGross, IDs);
                  detail.Deferred = wsAmounts.GetWorksheetDataPiece(PTDataPiece.ClosingGross, IDs);
                  detail.Salvage = wsAmounts.GetSalvageInsured(IDs);
                  detail.ACV = wsAmounts.GetEffectiveOutstandingACVSettlementCov(IDs);
               }
            }

            updatedDetailsDoc.Add(null, detail);
         }
      }

      /// <summary>
      /// Returns the first detail whose Coverage equals the name exactly (case-sensitive), or null
      /// when none match or the list is empty.
      /// </summary>
      private static VIClaimSummaryDetailDoc GetDetail(string coverageDesc, [NotNull] VIClaimSummaryDetailsDoc details)
      {
         VIClaimSummaryDetailDoc detailDoc;
         if(details.GetFirst(out detailDoc))
         {
            do
            {
               if(coverageDesc == detailDoc.Coverage)
               {
                  detailDoc.DetachedCopy();
                  return detailDoc;
               }

            }while(details.GetNext(ref detailDoc));
         }

         return null;
      }

      /// <summary>
      /// Starts from the RCV total with addons. When limits apply and the RC overage is positive,
      /// it subtracts the amount over limits, both deductible totals and coinsurance, with a floor
      /// of zero. Example: 10,000 − 1,200 − (500 + 0) − 300 = 8,000; if the subtractions came to
      /// more than 10,000, the result would be 0.
      /// </summary>
      public static double GetGrossLossAmount(EstData estData, ProjAmounts projAmounts)
      {
         double grossLoss = projAmounts.ReportTots.RCVWithPFAndAddonsTotal;

         //Adjusted based on policy limits
         if(estData.Adm.CoverageLossInfo.Coverages.ApplyLimits && SysMath.CompareDoubles(projAmounts.PolicyLimitExcessInfo.GetRCOverageAmount(), 0.0) > 0)
         {
            double amtAfterLimitsCalc = grossLoss - projAmounts.ReportTots.AmountOverLimitsFullRCTotal
               - (projAmounts.ReportTots.DeductACVAdjustedTotal + projAmounts.ReportTots.DeductResidualTotal)
               - projAmounts.ReportTots.CoinsuranceRCTotal;

            grossLoss = Math.Max(amtAfterLimitsCalc, 0.0);
         }

         return grossLoss;
      }

      /// <summary>
      /// Reloads the rows from the estimate and always returns true.
      /// </summary>
      internal bool ReloadData()
      {
         GetData(RefreshList);
         return true;
      }

      /// <summary>
      /// Determines whether other VendorInvoices has a sup of the supplied invoice's creation time.
      /// </summary>
      private bool SupplementsRelyOn(XWDateTime invoiceCreationTime)
      {
         // Checks every invoice, including the one whose time is passed in, and returns true at
         // the first whose SupplementOf equals the given creation time.
         VendorInvoiceDoc invoiceDoc;
         if(_estData.VendorInvoices.GetFirst(out invoiceDoc))
         {
            do 
            {
               if(invoiceDoc.SupplementOf == invoiceCreationTime)
               {
                  return true;
               }
            }while(_estData.VendorInvoices.GetNext(ref invoiceDoc));
         }

         return false;
      }

      /// <summary>
      /// Requests the risk categories profile data; onComplete runs once the bytes have arrived and
      /// been loaded into a new document.
      /// </summary>
      private void CreateNewRiskReviewDocAsync(Action<PropertyRiskCategoriesDoc> onComplete)
      {
         _estData.Xm8Tables.ProfileData.GetAsync(Ixrerio.Interface.ITables.ProfileDataTypes.RiskCategories,
                                delegate(byte[] doc)
                                {
                                   CreateRiskReviewDone(doc, onComplete);
                                });
      }

      private void CreateRiskReviewDone(byte[] xactDoc, Action<PropertyRiskCategoriesDoc> onComplete)
      {
         PropertyRiskCategoriesDoc prmDoc = new PropertyRiskCategoriesDoc();
         prmDoc.Load(xactDoc, null);

         SysAction.RunAction(onComplete, prmDoc);
      }

      /// <summary>
      /// A row counts as a supplement when SupplementOf holds anything other than
      /// DateTime.MinValue; the creation time is split into a short date string and a long time
      /// string.
      /// </summary>
      private static VendorInvoiceSLRow CreateNewRow(VendorInvoiceDoc invoiceDoc)
      {
         XWDateTime creationTime = invoiceDoc.InvoiceCreationDate;
         bool isSupplement = invoiceDoc.SupplementOf.DateTime != DateTime.MinValue;
         VendorInvoiceSLRow row = new VendorInvoiceSLRow(invoiceDoc.GetID(), invoiceDoc.VendorCompany, creationTime.ToShortDateString(), creationTime.DateTime.ToLongTimeString(), isSupplement);

         return row;
      }
   }

   /// <summary>
   /// Dialog variant: Cancel is inserted relative to Add and labelled Close, and pressing it raises
   /// CloseEvent.
   /// </summary>
   public class VendorInvoiceSLDialogModel: VendorInvoiceSLModel
   {
      internal event VoidDelegate CloseEvent;

      public VendorInvoiceSLDialogModel(EstData estData, bool isReadOnly): base(estData, isReadOnly)
      {
         InsertButton(CancelButton, AddButton, true);
         CancelButton.ButtonName = RS.CLOSE;
      }

      protected override void OnCancel()
      {
         VoidDelegate closeEvent = CloseEvent;
         if(closeEvent != null)
         {
            closeEvent();
         }
      }
   }
}
