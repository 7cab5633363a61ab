using Core.Data;
using Core.Interface.ITables;
using System.Collections.Generic;

namespace Sketch.Interface {
  /// <summary>
  /// Special state variables are reserved space for app level and core state
  /// configuration options. Additionally configuration per document state variables
  /// provide a reference for the current job (SketchData)
  /// and Translator which provides a mechanism for indicating 
  /// which language is being translated.
  /// </summary>
  public class StateVariables {

    /// <summary>
    /// Property for storing Existing or Proposed.
    /// </summary>
    public bool ExistingProposed {
      get {
        // With no CoreState set, existing/proposed is reported as unavailable.
        if (CoreState != null) {
          return (CoreState.IsAvailable(AvailableEnum.ExistingProposed));
        }
        else {
          return (false);
        }
      }
    }

    /// <summary>
    /// DataType.Hashtable type dictionary for User Interface preferences. Storage
    /// for key/value pair object oriented configuration.
    /// </summary>
    public Dictionary<string, object> UserPrefs;

    /// <summary>
    /// User Preferences User profile code xx_xx_xx, such as CR_SU_CA.
    /// </summary>
    public string ProfileCode;

    ///<summary>Internal language translator.</summary>
    public ITranslator Translator;

    ///<summary>Core language facility settings.</summary>
    public ICoreState CoreState;

    ///<summary>Sketch internal data for current configuration.</summary>
    public object SketchData;
  }
}
