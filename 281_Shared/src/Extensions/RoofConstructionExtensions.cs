/*
 * Maps roof construction values to the none, stick or truss labels from Res.RS, and returns the
 * enum member's name for any other value.
 */
using Sketch.CoreEnumerations;

namespace Shared.Extensions
{
   public static class RoofConstructionExtensions
   {
      public static string DisplayString(this RoofConstruction id)
      {
         switch (id)
         {
            case RoofConstruction.NONE:
                return Res.RS.NONE;

            case RoofConstruction.STICK:
                return Res.RS.STICK;

            case RoofConstruction.TRUSS:
                return Res.RS.TRUSS;

            default:
                return id.ToString();
         }
      }
   }
}
