using Core.Sys;

namespace Ixrerio.MP
{
    /// <summary>
    /// A model whose window or control takes part in the estimate's inspection (its violations are shown on it).
    /// Written from its implementers in Ixrerio.MP.* (Contact, Proj, ClaimManager, EWD); no version of the tree
    /// holds it. They and EWD's InspectionModelWrapper implement it without members of its own, and they are
    /// passed to Presenter&lt;M&gt;, which takes an IModel.
    /// </summary>
    public interface IInspectionModel : IModel
    {
    }
}
