#region


#endregion

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// This class represents an additional info history entry. It is composed
    /// by base request response history entry and the general note string
    /// </summary>
    public interface IAdditionalInfoHistoryEntryDoc : IBaseRequestResponseHistoryEntryDoc
    {
        /// <summary>
        /// Note kept with the request or response entry.
        /// </summary>
        string GeneralNote { get; set; }      
    }
}
