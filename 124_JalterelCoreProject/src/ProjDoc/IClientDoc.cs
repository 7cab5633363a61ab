/*
 * A client contact extended with read-only collections of mortgages, loss payees and claimants.
 */
using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
	public interface IClientDoc : IContactDoc
    {
        IMortgagesDoc Mortgages { get; }
        ILossPayeesDoc LossPayees { get; }
        IClaimantsDoc Claimants { get; }
        
	}
}
