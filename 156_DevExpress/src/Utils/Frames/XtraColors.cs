#region Using directives

using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#endregion

namespace DevExpress.Utils.Frames {
	/// <summary>
	/// this class is created to set colors to the controls
	/// </summary>
	public class XtraColors {
        /// <summary>
        /// this method sets panel colors
        /// </summary>
        /// <param name="pnl">panel to set colors</param>
        public static void SetPanelBkColor(Panel pnl) {
            SetPanelBkColor(pnl, true);
        }
        /// <summary>
        /// this method sets panel colors
        /// </summary>
        /// <param name="pnl">panel to set colors</param>
        /// <param name="allColors">if false just set panel background color</param>
        public static void SetPanelBkColor(Panel pnl, bool allColors) {
            pnl.BackColor = ColorUtils.FlatBarBackColor;
            if (allColors) {
                // Only direct children are recoloured; controls nested inside them keep their
                // colours.
                foreach(Control c in pnl.Controls) {
                    c.BackColor = SystemColors.Control;
                }
            }
            // Runs whether or not allColors is set, so button images are always processed.
            SetTransparentBitmap(pnl);
        }
        /// <summary>
        /// sets images to transparent
        /// </summary>
        /// <param name="pnl">panel to process</param>
        public static void SetTransparentBitmap(Panel pnl) {
            foreach(Control c in pnl.Controls) {
                if (c is Button) {
                    Button btn = (Button)c;
                    // The cast assumes the image is a Bitmap; MakeTransparent uses the bitmap's
                    // bottom-left pixel as the transparent colour and changes the image in place.
                    if (btn.Image != null) ((Bitmap)btn.Image).MakeTransparent();
                }
            }
        }
	}
}
