/*
 * Groups a referral's billing arrangement and return product preference, both as read-only
 * sub-documents.
 */
namespace Jalterel.Core.Project.ClaimDoc
{    
	public interface IAssignmentReferralDoc
	{
        IARBillingArrangementDoc BillingArrangement { get; }
        IARReturnProductPreference ReturnProductPreference { get; }
    }
}
