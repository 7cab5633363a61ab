/*
 * Drives the appraisal-plus report screen by reading and writing fields on _model.AppraisalPlus
 * and _model.LossRecap. Every setter writes only when the value actually differs, and then sets
 * EstData.Changed so the estimate is flagged as modified; the public setters also raise OnChange.
 * Four comment commands each build an AddCommentsPresenter seeded with the current text and raise
 * an event so the view can show it; the callback writes the text back only when the user saved.
 * Currency totals, pick lists and loss-recap rows are rebuilt on every read from the coverage data
 * in EstData. Refresh reloads the three child presenters before the base refresh.
 */
using System;
using System.Collections.Generic;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.ClaimManager.Presenter
{
	public class AppraisalPlusPresenter : ClaimManagerPresenter<AppraisalPlusModel, GaltavexReportFlag>
	{
		/// <summary>
		/// Raised by the matching command handler with a prepared comments presenter; the view
		/// subscribes in order to display the dialog.
		/// </summary>
		public event Action<AddCommentsPresenter> ShowCauseOfLossComments;
		public event Action<AddCommentsPresenter> ShowSalvageComments;
		public event Action<AddCommentsPresenter> ShowExclusionsComments;
		public event Action<AddCommentsPresenter> ShowOtherInsuranceComments;

		#region PresenterParts

		[NotNull]
		public RelayCommand CauseOfLossCommentsCommand { get; private set; }

		[NotNull]
		public RelayCommand SalvageCommentsCommand { get; private set; }

		[NotNull]
		public RelayCommand ExclusionsCommentsCommand { get; private set; }

		[NotNull]
		public RelayCommand OtherInsuranceCommentsCommand { get; private set; }

		/// <summary>
		/// These child presenters share this presenter's EstData, so their edits go to the same
		/// estimate.
		/// </summary>
		[NotNull]
		public AldaVikFileIdPresenter FileIdPresenter { get; private set; }

		[NotNull]
		public AldaVikCoveragePresenter CoveragePresenter { get; private set; }

		[NotNull]
		public AldaVikInsuredPresenter InsuredPresenter { get; private set; }

		#endregion

		#region Private Properties

		[NotNull]
		private string CauseOfLossComments
		{
			get { return _model.AppraisalPlus.CauseOfLoss; }
			set
			{
				// The inequality check keeps the estimate from being flagged as changed when a
				// dialog is saved without edits. The other three comment properties follow the
				// same rule.
				if (CauseOfLossComments != value)
				{
					_model.AppraisalPlus.CauseOfLoss = value;
					EstData.Changed = true;
				}
			}
		}

		[NotNull]
		private string SalvageComments
		{
			get { return _model.AppraisalPlus.Salvage; }
			set
			{
				if (SalvageComments != value)
				{
					_model.AppraisalPlus.Salvage = value;
					EstData.Changed = true;
				}
			}
		}

		[NotNull]
		private string ExclusionsComments
		{
			get { return _model.AppraisalPlus.Exclusions; }
			set
			{
				if (ExclusionsComments != value)
				{
					_model.AppraisalPlus.Exclusions = value;
					EstData.Changed = true;
				}
			}
		}

		[NotNull]
		private string OtherInsuranceComments
		{
			get { return _model.AppraisalPlus.OtherInsurance; }
			set
			{
				if (OtherInsuranceComments != value)
				{
					_model.AppraisalPlus.OtherInsurance = value;
					EstData.Changed = true;
				}
			}
		}

		/// <summary>
		/// The coinsurance percent of the first coverage, or 0 when GetFirst fails or returns null.
		/// A result of 0 makes InsuranceRequirement 0.
		/// </summary>
		private int ValueRequirement
		{
			get
			{
				int PercentRequired = 0;
				CoverageDoc cov;
				if (EstData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out cov) && cov != null)
					PercentRequired = cov.CoInsurancePercent;
				return PercentRequired;
			}
		}
		#endregion

		#region Constructor

		public AppraisalPlusPresenter([NotNull] AppraisalPlusModel model)
			: base(model)
		{
			Header = RS.APPRAISAL_PLUS_REPORT;

			CauseOfLossCommentsCommand = new RelayCommand(OnCauseOfLossCommentsCommandExecuted);
			SalvageCommentsCommand = new RelayCommand(OnSalvageCommentsCommandExecuted);
			ExclusionsCommentsCommand = new RelayCommand(OnExclusionsCommentsCommandExecuted);
			OtherInsuranceCommentsCommand = new RelayCommand(OnOtherInsuranceCommentsCommandExecuted);

			// All three are built over the same EstData and are refreshed together in Refresh.
			FileIdPresenter = new AldaVikFileIdPresenter(new AldaVikFileIdModel(EstData));
			CoveragePresenter = new AldaVikCoveragePresenter(new AldaVikCoverageModel(EstData));
			InsuredPresenter = new AldaVikInsuredPresenter(new AldaVikInsuredModel(EstData));

			Documents = new ObservableCollection<MergeDocumentItem> { new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS) };
		}

		#endregion

		#region Command Methods

		private void OnCauseOfLossCommentsCommandExecuted()
		{
			// The dialog is seeded with the current cause-of-loss text. The callback writes back
			// only when it receives a model whose SaveChanges is true, so a cancelled dialog
			// leaves the text as it was. The write goes through the private setter, which flags
			// the estimate only if the text differs.
			AddCommentsPresenter presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(
				EstData.Xm8State,
				CauseOfLossComments,
				String.Empty,
				540,
				model =>
					{
						if (model != null && model.SaveChanges) CauseOfLossComments = model.Comments;
					});

			// Hands the prepared presenter to subscribers of ShowCauseOfLossComments.
			SysAction.RunAction(ShowCauseOfLossComments, presenter);
		}

		private void OnSalvageCommentsCommandExecuted()
		{
			// Same pattern as the cause-of-loss handler, bound to the salvage text.
			AddCommentsPresenter presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(
				EstData.Xm8State,
				SalvageComments,
				String.Empty,
				540,
				model =>
					{
						if (model != null && model.SaveChanges) SalvageComments = model.Comments;
					});

			SysAction.RunAction(ShowSalvageComments, presenter);
		}

		private void OnExclusionsCommentsCommandExecuted()
		{
			// Same pattern, bound to the exclusions text.
			AddCommentsPresenter presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(
				EstData.Xm8State,
				ExclusionsComments,
				String.Empty,
				540,
				model =>
					{
						if (model != null && model.SaveChanges) ExclusionsComments = model.Comments;
					});

			SysAction.RunAction(ShowExclusionsComments, presenter);
		}

		private void OnOtherInsuranceCommentsCommandExecuted()
		{
			// Same pattern, bound to the other-insurance text.
			AddCommentsPresenter presenter = AddCommentsPresenter.CreatePresenterToShowWithoutDefaults(
				EstData.Xm8State,
				OtherInsuranceComments,
				String.Empty,
				540,
				model =>
					{
						if (model != null && model.SaveChanges) OtherInsuranceComments = model.Comments;
					});

			SysAction.RunAction(ShowOtherInsuranceComments, presenter);
		}

		#endregion

		#region Public Properties

		public override GaltavexReportFlag Type
		{
			get { return GaltavexReportFlag.Appraisal; }
		}
		
		/// <summary>
		/// Formatted as currency in the current culture. For example, 1234.5 becomes "$1,234.50"
		/// under en-US. The value is recalculated on every read.
		/// </summary>
		[NotNull]
		public string Acv { get { return GetAcv().ToString("C"); } }

		[NotNull]
		public string Rcv { get { return GetRcv().ToString("C"); } }

		/// <summary>
		/// Coinsurance percent applied to either the RCV or the ACV total; see
		/// GetInsuranceRequired.
		/// </summary>
		[NotNull]
		public string InsuranceRequirement { get { return GetInsuranceRequired().ToString("C"); } }

		/// <summary>
		/// A new list is returned on each read, so changes a caller makes to it do not persist.
		/// </summary>
		[NotNull]
		public List<string> ConstructionItems { get { return GetConstructionList(); } }

		[NotNull]
		public List<string> OccupancyItems { get { return GetOccupancyList(); } }

		[NotNull]
		public string Construction
		{
			get { return _model.AppraisalPlus.Construction; }
			set
			{
				if (Construction != value)
				{
					_model.AppraisalPlus.Construction = value;
					EstData.Changed = true;
					// The estimate is flagged first, and then the view is notified so bound
					// controls update.
					OnChange("Construction");
				}
			}
		}

		[NotNull]
		public string Occupancy
		{
			get { return _model.AppraisalPlus.Occupancy; }
			set
			{
				if (Occupancy != value)
				{
					_model.AppraisalPlus.Occupancy = value;
					EstData.Changed = true;
					OnChange("Occupancy");
				}
			}
		}

		/// <summary>
		/// A fresh collection is built on every read. Bindings therefore get a snapshot, and rows
		/// do not track later coverage edits until the property is read again.
		/// </summary>
		[NotNull]
		public ObservableCollection<AppraisalPlusLossRecapItem> LossRecapItems { get { return CreateLossRecapData(); } }

		public bool AdjustersEstimate
		{
			get { return _model.LossRecap.AdjustersEstimate; }
			set
			{
				if (AdjustersEstimate != value)
				{
					_model.LossRecap.AdjustersEstimate = value;
					EstData.Changed = true;
					OnChange("AdjustersEstimate");
				}
			}
		}

		public bool Photos
		{
			get { return _model.LossRecap.Photos; }
			set
			{
				if (Photos != value)
				{
					_model.LossRecap.Photos = value;
					EstData.Changed = true;
					OnChange("Photos");
				}
			}
		}

		public bool LossOfUseWksheet
		{
			get { return _model.LossRecap.LossOfUseWksheet; }
			set
			{
				if (LossOfUseWksheet != value)
				{
					_model.LossRecap.LossOfUseWksheet = value;
					EstData.Changed = true;
					OnChange("LossOfUseWksheet");
				}
			}
		}

		public bool AdditionalEstimates
		{
			get { return _model.LossRecap.AdditionalEstimates; }
			set
			{
				if (AdditionalEstimates != value)
				{
					_model.LossRecap.AdditionalEstimates = value;
					EstData.Changed = true;
					OnChange("AdditionalEstimates");
				}
			}
		}

		public bool ValuationWksheet
		{
			get { return _model.LossRecap.ValuationWksheet; }
			set
			{
				if (ValuationWksheet != value)
				{
					_model.LossRecap.ValuationWksheet = value;
					EstData.Changed = true;
					OnChange("ValuationWksheet");
				}
			}
		}

		public bool ServiceInvoice
		{
			get { return _model.LossRecap.ServiceInvoice; }
			set
			{
				if (ServiceInvoice != value)
				{
					_model.LossRecap.ServiceInvoice = value;
					EstData.Changed = true;
					OnChange("ServiceInvoice");
				}
			}
		}

		public bool Inventory
		{
			get { return _model.LossRecap.Inventory; }
			set
			{
				if (Inventory != value)
				{
					_model.LossRecap.Inventory = value;
					EstData.Changed = true;
					OnChange("Inventory");
				}
			}
		}

		public bool IsoClaimSearch
		{
			get { return _model.LossRecap.ISOCS; }
			set
			{
				if (IsoClaimSearch != value)
				{
					_model.LossRecap.ISOCS = value;
					EstData.Changed = true;
					OnChange("IsoClaimSearch");
				}
			}
		}

		public bool Diagram
		{
			get { return _model.LossRecap.Diagram; }
			set
			{
				if (Diagram != value)
				{
					_model.LossRecap.Diagram = value;
					EstData.Changed = true;
					OnChange("Diagram");
				}
			}
		}

		public bool StatementOfLoss
		{
			get { return _model.LossRecap.SOL; }
			set
			{
				if (StatementOfLoss != value)
				{
					_model.LossRecap.SOL = value;
					EstData.Changed = true;
					OnChange("StatementOfLoss");
				}
			}
		}

		[NotNull]
		public string Other
		{
			get { return _model.LossRecap.Other; }
			set
			{
				if (Other != value)
				{
					_model.LossRecap.Other = value;
					EstData.Changed = true;
					OnChange("Other");
				}
			}
		}

		[NotNull]
		public string Narrative
		{
			get { return _model.LossRecap.Narrative; }
			set
			{
				if (Narrative != value)
				{
					_model.LossRecap.Narrative = value;
					EstData.Changed = true;
					OnChange("Narrative");
				}
			}
		}

		public Action<string, Action<bool>> ShowMessage
		{
			get
			{
				return _model.ShowMessage;
			}
			set
			{
				_model.ShowMessage = value;
			}
		}
		#endregion
		#region Private Methods

		/// <summary>
		/// The child presenters reload before the base refresh runs.
		/// </summary>
		public override void Refresh()
		{
			//Reload the presenters
			FileIdPresenter.Refresh();
			CoveragePresenter.Refresh();
			InsuredPresenter.Refresh();

			base.Refresh();
		}

		private double GetInsuranceRequired()
		{
			//Was there Rcv < Acv?
			CoverageDoc cov;
			// The return value of GetFirst is ignored here; the null check on cov decides whether
			// coverage exists.
			EstData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out cov);
			if (cov != null)
			{
				var answer = cov.GetApplyTo();
				// For BOTH, the first coverage's RCV and ACV claims are compared. If the RCV claim
				// is not less, the RCV total is used; otherwise the ACV total is used. Example:
				// coinsurance 80, RCV chosen, RCV total 100000 gives 80 * 0.01 * 100000 = 80000.
				if (answer == CovApplyTo.RCV || (answer == CovApplyTo.BOTH && SysMath.CompareDoubles(cov.LossRecapData.RCVClaim, cov.LossRecapData.ACVClaim) >= 0))
				{
					return ValueRequirement*0.01*GetRcv();
				}
				else if (answer == CovApplyTo.ACV || (answer == CovApplyTo.BOTH && SysMath.CompareDoubles(cov.LossRecapData.RCVClaim, cov.LossRecapData.ACVClaim) < 0))
				{
					return ValueRequirement*0.01*GetAcv();
				}
			}

			//We cannot get to this place, unless there is no coverage or the answer is none of RCV, ACV and Both.
			return 0;
		}

		private double GetAcv()
		{
			// Delegates to CoverageLossInfo and is recalculated on every call; nothing is cached.
			return EstData.Adm.CoverageLossInfo.Total_LossRecapACVValuation();
		}

		private double GetRcv()
		{
			return EstData.Adm.CoverageLossInfo.Total_LossRecapRCVValuation();
		}

		[NotNull]
		private List<string> GetConstructionList()
		{
			// A new list of resource strings is built on each call, in the fixed order shown.
			var matTypes = new List<string>{RS.EVVEZO_CONST_BRICK,
											RS.EVVEZO_CONST_CONCRETE,
											RS.EVVEZO_CONST_CONC_AND_STEEL,
											RS.EVVEZO_CONST_MOBILE_HOME,
											RS.EVVEZO_CONST_MOD_HOME,
											RS.EVVEZO_CONST_MASONRY,
											RS.EVVEZO_CONST_STEEL,
											RS.EVVEZO_CONST_WOOD,
											RS.EVVEZO_CONST_WOOD_AND_BRICK,
											RS.EVVEZO_CONST_WOOD_AND_STEEL,
											};

			return matTypes;
		}

		[NotNull]
		private List<string> GetOccupancyList()
		{
			// The occupancy choices, also rebuilt on each call in this order.
			var occTypes = new List<string>{RS.EVVEZO_OCCP_BORROWER,
											RS.EVVEZO_OCCP_CERTIFICATE_HOLDER,
											RS.EVVEZO_OCCP_CHURCH,
											RS.EVVEZO_OCCP_COMMERCIAL,
											RS.EVVEZO_OCCP_GOVERNMENT,
											RS.EVVEZO_OCCP_OFFICE,
											RS.EVVEZO_OCCP_OWNER,
											RS.EVVEZO_OCCP_SEASONAL_OCCUPIED,
											RS.EVVEZO_OCCP_SEASONAL_RENTAL,
											RS.EVVEZO_OCCP_TENANT,
											RS.EVVEZO_OCCP_UNOCCUPIED,
											RS.EVVEZO_OCCP_VACANT,
											};

			return occTypes;
		}

		[NotNull]
		private ObservableCollection<AppraisalPlusLossRecapItem> CreateLossRecapData()
		{
			var result = new ObservableCollection<AppraisalPlusLossRecapItem>();

			CoveragesDoc covDoc = EstData.Adm.CoverageLossInfo.Coverages;
			CoverageDoc cov;
			// Each main coverage is followed by its own additional coverages, found by ID, so rows
			// stay grouped. For example, coverage A with additions A1 and A2, then B, plus a
			// nonzero loss-of-use limit, gives the rows A, A1, A2, B, loss of use. With no
			// coverages, only the loss-of-use row can appear.
			if (covDoc.GetFirst(false, out cov))
			{
				do
				{
					result.Add(GetLossRecapDataFromCoverage(cov));
					int covID = cov.ID;
					CoverageDoc additCov;
					// The do/while loop adds the first item fetched, then continues while the next
					// fetch succeeds; a failed first fetch adds nothing.
					if (covDoc.GetFirstAdditionalCoverage(covID, out additCov))
					{
						do
						{
							result.Add(GetLossRecapDataFromCoverage(additCov));
						} while (covDoc.GetNextAdditionalCoverage(covID, ref additCov));
					}
				} while (covDoc.GetNext(false, ref cov));
			}

			// The test uses the limit, but the row it adds carries the loss-of-use total and
			// claim.
			if (!SysMath.IsZero(covDoc.LossOfUseCovLimit))
				result.Add(GetLossOfUseData(covDoc.LossOfUseTotal, covDoc.LossOfUseClaim));

			return result;
		}

		[NotNull]
		private AppraisalPlusLossRecapItem GetLossRecapDataFromCoverage([NotNull] CoverageDoc coverage)
		{
			var data = coverage.LossRecapData;
			// RCL fills ReplacementCostLoss, DeductApplied fills Deductible, and PotentialSupp
			// fills RecoverableDepr.
			return new AppraisalPlusLossRecapItem(coverage.Name,
													data.RCL,
													data.BettermentDepr,
													data.ACVLoss,
													data.DeductApplied,
													data.ACVClaim,
													data.PotentialSupp);
		}

		[NotNull]
		private AppraisalPlusLossRecapItem GetLossOfUseData(double rcl, double rcClaim)
		{
            // Only the loss figure and the claim are filled; the claim goes into the AcvClaim
            // slot, and every other column is 0.0.
            return new AppraisalPlusLossRecapItem(RS.XC_CM_LOSS_OF_USE,
													rcl,
													0.0,
													0.0,
													0.0,
													rcClaim,
													0.0);
		}

		#endregion

		#region RTF Editors
		[NotNull]
		public RtfEditorPresenter GetRecommendedAdjustmentsRtfEditorPresenter()
		{
			// Takes Xm8State from _model.EstData and builds a new editor on each call.
			var mdl = new RtfEditorModel(_model.EstData.Xm8State);
			return new RtfEditorPresenter(mdl);
		}
		#endregion

        /// <summary>
        /// Does nothing for this report.
        /// </summary>
        public override void SaveMergeDocsList()
        {
            //intentially left blank
        }

        /// <summary>
        /// Likewise empty; no image count is recalculated here.
        /// </summary>
        public override void UpdateImageCountIfNecessary()
        {
            //intentially left blank
        }
	}
}
