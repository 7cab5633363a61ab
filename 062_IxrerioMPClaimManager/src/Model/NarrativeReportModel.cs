/*
 * Prepares the narrative report view: the company shown on the report, the claim representative
 * and an editable copy of the report's estimated loss items. FirstTime stays true until the
 * narrative report has run.
 */
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model {
	public class NarrativeReportModel : ClaimManagerModel {
		public NarrativeReportModel([NotNull] EstData estData) : base(estData) {
			// FirstTime must be computed first, because the company choice below depends on it.
			UpdateFirstTime();
			InsCompanyDoc = new CompanyDoc();
			// When auto-update is off and the report has already run, the company comes from the
			// claim's admin client document. Otherwise, on a first run or with auto-update on, it
			// comes from the contact reference.
			if (!EstData.ClaimInfo.AutoUpdateCM && !FirstTime)
				InsCompanyDoc.CloneReferenceFrom(EstData.ClaimInfo.AdminInfo.ClientDoc);
			else
				InsCompanyDoc.CloneReferenceFrom(EstData.Contacts.Reference);
			// Each narrative item is copied into a new EstimateLossItem, so editing this
			// collection does not change NarrativeReportDoc.Items.
			EstimatedLossItems = new ObservableCollection<EstimateLossItem>();
			foreach (NarrItemDoc item in NarrativeReportDoc.Items) {
				EstimateLossItem estLossItem = new EstimateLossItem {
					ItemDesc = item.Description,
					EstimatedLoss = item.EstimatedLoss,
					Insurance = item.Insurance
				};
				EstimatedLossItems.Add(estLossItem);
			}
			ClaimRepDoc = EstData.Contacts.ClaimRep;
		}

		public override string Template {
			get { return "NARRATIVE"; }
		}

		public IXm8State Xm8State {
			get { return EstData.Xm8State; }
		}

		public NarrativeRptDoc NarrativeReportDoc {
			get { return EstData.ClaimInfo.NarrativeRpt; }
		}

		public CompanyDoc InsCompanyDoc { get; set; }

		public ClaimRepDoc ClaimRepDoc { get; set; }

		public ObservableCollection<EstimateLossItem> EstimatedLossItems { get; set; }

		public EstimateLossItem SelectedEstimatedItem { get; set; }

		public ObservableCollection<object> SelectedEstimatedItems { get; set; }

		public ObservableCollection<NarrativeSectionItem> NarrativeSections { get; set; }

		public string NarrativeInstruction { get; set; }

		public string NarrativeText { get; set; }

		public int SelectedNarrativeIndex { get; set; }

		public void UpdateFirstTime() {
			FirstTime = (!EstData.ClaimInfo.HasNarrativeRptRun());
		}
	}
}
