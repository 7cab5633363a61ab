using Core.Interface.ITables;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Something that contains additional information about a given
    /// CompanyHeader code. The additional information can be used by
    /// the middle and presentation (aka presenter) layers but would
    /// not normally be in the interface or data layer.
    /// </summary>
    public interface ICompanyHeaderExtensions
    {
        // Methods
        void OnAfterAdd(string headerCode, string profileCode);
        /// <summary>
        /// The new code comes first here, the opposite of company and contact extensions.
        /// </summary>
        void OnAfterUpdate(string newCode, string oldCode, string profileCode);
        void OnAfterDelete(string headerCode, string profileCode);

        /// <summary>
        /// The exclusion calls take only the header code, with no profile.
        /// </summary>
        void AddExclusion(string headerCode);
        void RemoveExclusion(string headerCode);
    }
}
