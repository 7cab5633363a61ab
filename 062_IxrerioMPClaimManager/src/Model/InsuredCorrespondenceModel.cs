/*
 * Gives the insured correspondence view the correspondence document, the claimant name and the
 * state. RtfCorrespondenceContent reads and writes LetterText directly on whichever document
 * InsuredCorrespondDoc currently holds, so replacing that property redirects later edits to the
 * new document.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model {
	public class InsuredCorrespondenceModel : ClaimManagerModel {
		public InsuredCorrespondenceModel([NotNull] EstData estData) : base(estData) {
			InsuredCorrespondDoc = EstData.ClaimInfo.InsuredCorrespondence;
		}

		public InsuredCorrespondenceDoc InsuredCorrespondDoc { get; set; }

		public IXm8State Xm8State {
			get { return EstData.Xm8State; }
		}

		public string ClaimantName {
			get { return EstData.Contacts.Claimant.Name; }
		}

		public string RtfCorrespondenceContent {
			get { return InsuredCorrespondDoc.LetterText; }
			set { InsuredCorrespondDoc.LetterText = value; }
		}

		public override string Template {
			get { return "INSURED_CORR"; }
		}
	}
}
