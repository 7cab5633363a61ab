/*
 * Names one closed form of the generic ClaimManagerView for the final report.
 */
using System.Diagnostics.CodeAnalysis;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    /// <summary>
    /// Adds no members and only fixes the presenter, model and FloodFlag type arguments.
    /// </summary>
    public class FinalReportViewWrapper
    : ClaimManagerView<FinalReportPresenter, FinalReportModel, FloodFlag>
    {
    }
}
