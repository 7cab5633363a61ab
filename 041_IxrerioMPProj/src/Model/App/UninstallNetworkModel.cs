/*
 * Holds the choices of a dialog for removing a network install: whether the target is a
 * workstation, and the dialog's result, which starts as Cancel.
 */
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;

#pragma warning disable 1591
namespace Ixrerio.MP.Proj.Model.App {
  public class UninstallNetworkModel : IModel {
    public Result DialogResult { get; internal set; }

    /// <summary>
    /// Defaults to workstation.
    /// </summary>
    private bool _isWorkstation=true;

    /// <summary>
    /// 1 - workstation, 0 - admin
    /// </summary>
    internal bool IsWorkstation {
      get { return _isWorkstation; }
      set { _isWorkstation=value; }
    }

    public UninstallNetworkModel() {
      DialogResult=Result.Cancel;
    }
  }
} // end of namespace
#pragma warning restore 1591
