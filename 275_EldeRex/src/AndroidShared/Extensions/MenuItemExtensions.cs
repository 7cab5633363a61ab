using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace EldeRex.AndroidShared.Extensions
{
    public static class MenuItemExtensions
    {
        /// <summary>
        /// Sets the MenuItem's Drawable color. Should use a white drawable to prevent unexpected color blend.
        /// </summary>
        /// <param name="item">Changes the get drawable color tint.</param>
        /// <param name="color">to use.</param>
        public static void ChangeColor(this IMenuItem item, Color color)
        {
            // White icons work best here because SrcAtop replaces their colour while keeping their
            // shape.
            Drawable icon = item.Icon;

            if (icon != null)
            {
                var oldAlpha = color.A;
                // Needs an opaque alpha color to set the correct way
                color.A = 255;

                // Mutate keeps the tint off other users of the same drawable, since drawables
                // loaded from a resource share state.
                icon.Mutate();
                icon.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
                // The requested alpha is applied to the whole icon, not the filter colour, so
                // translucency is kept.
                icon.SetAlpha(oldAlpha);
            }
        }
    }
}
