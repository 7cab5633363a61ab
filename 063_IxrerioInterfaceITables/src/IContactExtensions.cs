using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Something that contains additional information about a given
    /// contact code. The additional information can be used by
    /// the middle and presentation (aka presenter) layers but would
    /// not normally be in the interface or data layer.
    /// </summary>
    public interface IContactExtensions
    {
        // Methods
        void OnAfterAdd(string code, ContactBaseTypeEnum type);
        /// <summary>
        /// The old code comes first, matching company extensions; the type tells a plain contact
        /// from an estimator.
        /// </summary>
        void OnAfterUpdate(string oldCode, string newCode, ContactBaseTypeEnum type);
        void OnAfterDelete(string code, ContactBaseTypeEnum type);

        /// <summary>
        /// The exclusion calls take only a code, with no contact type.
        /// </summary>
        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
}
