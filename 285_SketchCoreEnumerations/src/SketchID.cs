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
    First = 1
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
    None = 0
    }
  }
