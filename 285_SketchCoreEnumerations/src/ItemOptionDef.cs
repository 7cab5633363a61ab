/*
 * Plain data holder with one public integer id field.
 */
#region Using directives


#endregion

namespace Sketch.CoreEnumerations
{
  public class ItemOptionDef
  {
    public   int id;
    
  }
}
