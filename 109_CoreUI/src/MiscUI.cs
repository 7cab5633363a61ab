/*
 * Grows or shrinks containers to fit their visible children, lines controls up against an anchor
 * control, and finds a child control by its enum tag. The static list of container types decides
 * which children the height adjustment descends into, so nested panels are resized before their
 * parent measures them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Core.Data.Res;

namespace Core.UI
{
    public static class MiscUI
    {
        #region constants
        private const int DEF_SPACING = 6;
        #endregion

        #region variables
        /// <summary>
        /// Matched by exact runtime type through GetType, so a class derived from one of these
        /// types is not descended into.
        /// </summary>
        private static readonly List<Type> _childTypes = InitChildTypes();
        #endregion

        #region construction
        private static List<Type> InitChildTypes()
        {
            List<Type> cts = new List<Type>
            {
                typeof(Panel),
                typeof(Form),
                typeof(Card)
            };

            return cts;
        }
        #endregion

        #region public methods
        public static bool AdjustHeightToVisibleControls(Control ctl, bool recurse)
        {
            return AdjustHeightToVisibleControls(ctl, recurse, DEF_SPACING);
        }
        public static bool AdjustHeightToVisibleControls(Control ctl, bool recurse, int spacing)
        {
            // With no children the height is left alone and false is returned, even if the control
            // has spare space.
            if (!ctl.HasChildren)
                return false;

            bool ret = false;
            int bottom = 0;

            foreach (Control c in ctl.Controls)
            {
                if (c.Visible)
                {
                    // Nested containers are resized before their Bottom is read, so the parent
                    // measures their new size.
                    if (recurse && _childTypes.Contains(c.GetType()))
                    {
                        if (AdjustHeightToVisibleControls(c, true, spacing) != false)
                            ret = true;
                    }

                    // Only visible children count; if none are visible, bottom stays 0 and the new
                    // height is just the spacing.
                    if (c.Bottom > bottom)
                        bottom = c.Bottom;
                }
            }

            // For example, visible children ending at 40 and 90 with spacing 6 give a client
            // height of 96.
            int newHeight = bottom + spacing;

            if (ctl.ClientSize.Height != newHeight)
            {
                ctl.ClientSize = new Size(ctl.ClientSize.Width, newHeight);
                ret = true;
            }

            // True if this control or any nested container changed height.
            return ret;
        }
        /// <summary>
        /// Moves every control in the array on one axis only, relative to the anchor; an AlignType
        /// outside these six cases leaves the controls unchanged.
        /// </summary>
        public static void AlignControls(Control anchor, Control[] controls, AlignType type)
        {
            foreach (Control c in controls)
            {
                switch(type)
                {
                    case AlignType.Left:    c.Left = anchor.Left;                                       break;
                    case AlignType.Right:   c.Left = anchor.Right - c.Width;                            break;
                    case AlignType.Top:     c.Top = anchor.Top;                                         break;
                    case AlignType.Bottom:  c.Top = anchor.Bottom - c.Height;                           break;
                    // Integer division, so for anchor Left 10 and Width 101 and a control 30 wide:
                    // 10 + 50 - 15 = 45.
                    case AlignType.HMiddle: c.Left = anchor.Left + anchor.Width / 2 - c.Width / 2;      break;
                    case AlignType.VMiddle: c.Top = anchor.Top + anchor.Height / 2 - c.Height / 2;      break;
                }
            }
        }
        /// <summary>
        /// Depth first: each child is tested before its own descendants, and the first match wins.
        /// Visibility is not checked here.
        /// </summary>
        public static Control FindVisTagCtl(Control ctl, Enum tag, bool recurse)
        {
            foreach (Control c in ctl.Controls)
            {
                // The tag must be an enum of exactly the same type as the one passed in before
                // CompareTo is called.
                if (c.Tag is Enum && c.Tag.GetType() == tag.GetType() && tag.CompareTo(c.Tag) == 0)
                    return c;

                if (recurse && c.HasChildren)
                {
                    Control ret = FindVisTagCtl(c, tag, true);
                    if (ret != null)
                        return ret;
                }
            }

            return null;
        }
        #endregion
    }
}
