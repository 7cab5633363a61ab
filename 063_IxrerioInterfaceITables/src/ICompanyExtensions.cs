/*
 * Declares the hooks a company extension store must offer: callbacks after a company code is
 * added, renamed or deleted (each given a type string), plus adding and removing exclusions by
 * code.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Encapsulates additions to a Company.
    /// </summary>
    public interface ICompanyExtensions
    {
        // Methods
        void OnAfterAdd(string code, string type);
        void OnAfterUpdate(string oldCode, string newCode, string type);
        void OnAfterDelete(string code, string type);

        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
}
