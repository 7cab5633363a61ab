/*
 * Lists the results of copying from another project's data; NoError comes first, so it is the
 * default value 0.
 */
#region USINGS

using Core.Sys;
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
#endregion
namespace Ixrerio.Busi.EDPL {
  public enum CopyFromProjDataError {
    NoError,
    ProjectNotFound,
    ProjectIsSelf,
    ProjectInUse,
    UnableToOpenProject,
    MismatchedCurrency,
    MismatchedLCM
  }
}
