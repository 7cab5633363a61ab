#region Using directives


#endregion

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// Separate internal code used to identify individual data entities. 
  /// Sketch IDs are an integer >= 1.
  /// </summary>
  public enum SktID : long
    {
    None = 0,
    /// <summary>
    /// Valid IDs are 1 or more; 0 and negative values count as none.
    /// </summary>
    First = 1,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // Reserved ids of the scripter's document and profile-defaults objects: the values the Valbenix scripters
    // use for the document-default and profile-default objects (ValbenixItemsScripter.SelectionAndSetup, ValbenixItemsUserDefaultsScripter).
    ScripterInternalsOid = 9223372036854775804,
    ProfileDefaultsOID = 9223372036854775806
    }

  /// <summary>
  /// Sketch has a special face naming convention known to Sketch Users. The
  /// name is the face ID prefixed by an "F". Identifies a Sketch face exported
  /// to the scripting language.
  /// </summary>
  public enum SktFaceID
    {
    /// <summary>
    /// Only None is named; other face IDs are cast from integers.
    /// </summary>
    None = 0,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    // All faces (View.VarObject's shared face when none is named); -1, so no face ID counted up from 1 meets it.
    All = -1
    }
  }
