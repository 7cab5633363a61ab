/*
 * Picks the localized label for a footing material value. None shows the shared NONE text, Footing
 * shows a deck footing label, and anything else shows its enum name.
 */
using Sketch.Interface;
using Shared.Res;

namespace Shared.Extensions
{
    public static class FootingMaterialIDExtensions
    {
        public static string DisplayString(this FootingMaterialID id)
        {
            switch(id)
            {
                case FootingMaterialID.None:     return RS.NONE;
                case FootingMaterialID.Footing:   return  RS.DECK_FOOTING;
                default: return id.ToString();
            }
        }
    }
}
