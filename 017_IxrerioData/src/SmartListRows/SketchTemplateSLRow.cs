using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;
 
namespace Ixrerio.Data.SmartListRows
{
  /// <summary>
  /// This code for SketchTemplateSLRow must not be modified.  It is generated from the xml tag of the same name within
  /// the .xml.  When you change the xml, this file will be replaced by the updated 
  /// auto-generated code.
  /// </summary>
  [DataContract]
  public class SketchTemplateSLRow : NameSystemSmartListRow
  {
    #region constructor
    
    /// <summary>
    /// Constructor for single values
    /// </summary>
    public SketchTemplateSLRow([CanBeNull] string name, bool system) : base(name, system){}
    #endregion
    
    #region static members
    /// <summary>
    /// Create a row and setup default values.
    /// </summary>
    public new static SketchTemplateSLRow CreateEmptyInstance()
    {
      // Unlike the other factories, this one passes a null name rather than an empty string.
      return new SketchTemplateSLRow(null, false);
    }
    #endregion
  }
}
