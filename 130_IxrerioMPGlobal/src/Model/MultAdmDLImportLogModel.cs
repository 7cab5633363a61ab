/*
 * Carries the title, subtitle and log text for an import log view; the titles are set at
 * construction and Log is assigned afterwards.
 */
using Core.Sys;

namespace Ixrerio.MP.Global.Model {
public class MultAdmDLImportLogModel : IModel {
    public MultAdmDLImportLogModel([NotNull]string title, 
                                   [NotNull]string subTitle) {
        Title = title;
        SubTitle = subTitle;
    }

    [NotNull]
    public string Log { get; set; }

    [NotNull]
    public string SubTitle { get; set; }

    [NotNull]
    public string Title { get; set; }
} // MultAdmDLImportLogModel
} // ns
