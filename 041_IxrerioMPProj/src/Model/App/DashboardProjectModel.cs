using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.App {
  /// <summary>
  /// Holds only the state that the dashboard project view binds to.
  /// </summary>
  public class DashboardProjectModel : IModel {
    /// <summary>
    /// Constructs the DashboardProjectModel
    /// </summary>
    /// <param name="xm8State">The Ixrerio state the model is based off of.</param>
    public DashboardProjectModel(IXm8State xm8State) {
        Xm8State=xm8State;
    }

    /// <summary>
    /// The Ixrerio state the Model is bound to.
    /// </summary>
    internal IXm8State Xm8State { get; private set; }
  }
}
