/*
 * Maps a menu fragment tag to a new instance of that menu. This lets AnchorableDialog and
 * PhoneSelectionMenuFragment build their child menu from a tag string in their arguments.
 */
using System;
using Android.Support.V4.App;
using EldeRex.Sketch.SelectionMenus.Disto;
using EldeRex.Sketch.SelectionMenus.Preferences;
using EldeRex.Sketch.SelectionMenus.Sketches;

namespace EldeRex.Sketch.SelectionMenus
{
    public class SelectionMenuFragmentFactory
    {
        /// <summary>
        /// Each call returns a new fragment. A tag that matches no case, including null, throws
        /// InvalidOperationException with the tag in the message.
        /// </summary>
        public Fragment CreateFragment(string fragmentTag)
        {
            switch (fragmentTag)
            {
                case SketchesMenu.FragmentTag:
                    return global::EldeRex.Sketch.SelectionMenus.Sketches.SketchesMenu.Create();

                case SketchAndLevelsMenu.FragmentTag:
                    return global::EldeRex.Sketch.SelectionMenus.Sketches.SketchAndLevelsMenu.Create();

                case DistoMenu.FragmentTag:
                    return global::EldeRex.Sketch.SelectionMenus.Disto.DistoMenu.Create();

                case PreferencesMenu.FragmentTag:
                    return global::EldeRex.Sketch.SelectionMenus.PreferencesMenu.Create();

            }

            throw new InvalidOperationException("Invalid Fragment Tag: " + fragmentTag);
        }
    }
}
