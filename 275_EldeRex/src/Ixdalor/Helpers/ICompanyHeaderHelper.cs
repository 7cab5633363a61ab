using Shared.Data;
using Shared.Project;
using Ixrerio.Interface.ITables;

namespace Ixdalor.Helpers
{
    /// <summary>
    /// Loads, edits and checks company header data for the current project.
    /// </summary>
    public interface ICompanyHeaderHelper
    {
        /// <summary>
        /// Returns current report text model if there is one.
        /// </summary>
        ReportTextModel ReportTextModel { get; }
        /// <summary>
        /// Returns current header data model if there is one.
        /// </summary>
        CompanyHeaderData HeaderData { get; set; }
        /// <summary>
        /// Returns whether the current header code can be editted.  This is drive by eSystemproperty for the currently loaded header code.
        /// </summary>
        bool CanEditHeaderCode { get; }

        /// <summary>
        /// Loads company header for the given code.  Will not load if the given code is equal to that currently loaded.
        /// </summary>
        /// <param name="companyHeaderCode"></param>
        void LoadCompanyHeaderIfNeeded(string companyHeaderCode);

        /// <summary>
        /// Will determine if current header being worked on is valid for a save.
        /// </summary>
        /// <returns></returns>
        bool IsValidHeaderCode(string code);

        /// <summary>
        /// Will determine if current header being worked on is valid for a save.
        /// </summary>
        /// <returns></returns>
        bool IsValidData(string originalCode, CompanyHeaderData data);
    }
}
