using Jalterel.Core.Project.Contact;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Access to the Client section of the Preferences collection.
    /// </summary>
    public interface IClientDoc : IContactDoc
    {
        /// <summary>
        /// Retrieve the client's mortgages. 
        /// </summary>
        IMortgagesDoc Mortgages { get; }
        
        /// <summary>
        /// Retrieve the client's loss payees.
        /// </summary>
        ILossPayeesDoc LossPayees { get; }

        /// <summary>
        /// Retrieve the client's claimants
        /// </summary>
        IClaimantsDoc Claimants { get; }

    }


}   // End namespace Jalterel.Core.Project.ProjDoc
