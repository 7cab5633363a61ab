using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi
{
	/// <summary>
	/// ContactLayout
	/// </summary>
	public class ContactLayout
	{
		/// <summary>
		/// Size of the fixed display array; the code can add up to six contacts, and the remaining
		/// slots are filled with None entries.
		/// </summary>
		private const int MAX_CONTACTS = 9;

		/// <summary>
		/// Retrieves an array that defines the particular subset of contacts in the
		/// given EstData doc that should be displayed on our "client side" contact summary UI element.
		/// The list and order of contacts reflects the license state of the EstData doc.
		/// </summary>
		/// <returns>The ContactIdent array for display.</returns>
		public static ContactIdent[] GetContacts(EstData estData)
		{
			var xm8State = estData.Xm8State;
			var idents = new ContactIdent[MAX_CONTACTS];
			int idx = 0;
			// Records that the Estimator was placed first, so it is not added a second time after
			// Reference.
			bool added = false;
			// When the claim rep also counts as the estimator, only the Estimator and Reference
			// slots are shown, and Contractor, Agent and Claimant are left out.
			bool claimRepIsEstimator = xm8State.IsAvailable(AvailableEnum.ClaimRepAndEstimatorIsEstimator);

			// Estimator or Claim Rep
			if (xm8State.IsAvailable(AvailableEnum.ShowClaimRep) && !claimRepIsEstimator)
			{
				AddContact(idents, ref idx, AdminContactType.ClaimRep, RS.BUSI_CLAIM_REP, RS.INS_ADM_CLAIM_REP);
			}
			else if (xm8State.IsAvailable(AvailableEnum.ShowEstimator) || claimRepIsEstimator)
			{
				AddContact(idents, ref idx, AdminContactType.Estimator, RS.BUSI_ESTIMATOR, RS.INS_ADM_ESTIMATOR);
				added = true;
			}

			// Insurer or Reference
			if (xm8State.IsAvailable(AvailableEnum.ShowReference) || claimRepIsEstimator)
			{
				// The slot always has type Reference; only its label and inspection name switch to
				// Insurer when the licence shows the insurer.
				string label = (xm8State.IsAvailable(AvailableEnum.ShowInsurer)) ? RS.BUSI_INSURER : RS.BUSI_REFERENCE;
				string inspName = (xm8State.IsAvailable(AvailableEnum.ShowInsurer)) ? RS.INS_ADM_INSURER : RS.INS_ADM_REFERENCE;

				AddContact(idents, ref idx, AdminContactType.Reference, label, inspName);
			}

			// Estimator
			if (added == false && xm8State.IsAvailable(AvailableEnum.ShowEstimator))
			{
				AddContact(idents, ref idx, AdminContactType.Estimator, RS.BUSI_ESTIMATOR, RS.INS_ADM_ESTIMATOR);
			}

			// Contractor
			if (xm8State.IsAvailable(AvailableEnum.ShowContractor) && !claimRepIsEstimator)
			{
				AddContact(idents, ref idx, AdminContactType.Contractor, RS.BUSI_CONTRACTOR, RS.INS_ADM_CONTRACTOR);
			}

			// Agent
			if (xm8State.IsAvailable(AvailableEnum.ShowAgent) && !claimRepIsEstimator)
			{
				AddContact(idents, ref idx, AdminContactType.Agent, RS.BUSI_AGENT, RS.INS_ADM_AGENCY);
			}

			// Claimant
			if (xm8State.IsAvailable(AvailableEnum.ShowClaimant) && !claimRepIsEstimator)
			{
				AddContact(idents, ref idx, AdminContactType.Claimant, RS.BUSI_CLAIMANT, RS.INS_ADM_CLAIMANT);
			}

			// Empty slots get a None entry so that callers never meet a null element.
			for (int i = 0; i < MAX_CONTACTS; i++)
			{
				if (idents[i] == null)
				{
					idents[i] = new ContactIdent();
					idents[i].Type = AdminContactType.None;
				}
			}

			return idents;
		}

		/// <summary>
		/// Initializes a single ContactIdent and adds it to the provided ContactIdent array.
		/// </summary>
		private static void AddContact(ContactIdent[] di, ref int idx, AdminContactType type, string labelId, string inspectionName)
		{
			// idx must stay below the array length; the caller's order of calls decides each
			// contact's position.
			di[idx] = new ContactIdent();
			di[idx].Type = type;
			di[idx].Label = labelId;
			di[idx].InspectionName = inspectionName;
			idx++;
		}
	}
}
