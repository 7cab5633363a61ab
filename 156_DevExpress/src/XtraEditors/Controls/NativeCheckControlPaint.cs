/*
 * Carries the arguments for painting check-style native controls and sends native drawing requests
 * to the shared Painter. NativeCheckControlPaintArgs adds a check state to the base paint
 * arguments. Each drawing method of NativeControlPaint passes the same argument object to one
 * Painter call and then returns that object's Bounds as read after the call. Callers can first ask
 * IsPossibleNativePaint, which returns Painter.ThemesEnabled.
 */
namespace DevExpress.XtraEditors.Controls {
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using DevExpress.Utils.WXPaint;

    public class NativeCheckControlPaintArgs : NativeControlPaintArgs {
        private CheckState checkState;
        public CheckState CheckState {
            get { return checkState; }
            set { checkState = value; }
        }

        public NativeCheckControlPaintArgs(Graphics graphics, Rectangle bounds, ButtonPredefines kind, ButtonStates state, Brush backBrush, bool enabled, CheckState check) : 
            base(graphics, bounds, kind, state, backBrush, enabled) {
            this.checkState = check;
        }

        /// <summary>
        /// The shorter constructor sets the check state to CheckState.Unchecked.
        /// </summary>
        public NativeCheckControlPaintArgs(Graphics graphics, Rectangle bounds, ButtonPredefines kind, ButtonStates state, Brush backBrush, bool enabled) : this(graphics, bounds, kind, state, backBrush, enabled, CheckState.Unchecked) {}
    }

    public class NativeControlPaint {
        static NativeControlPaint() {
        }

        public static bool IsPossibleNativePaint() {
            // When this returns false, native painting is not possible and the static draw methods
            // are not meant to be used.
            return Painter.ThemesEnabled;
        }

        public static Rectangle DrawControlEdges(NativeControlPaintArgs e) {
            Painter.DrawBorder(e);
            return e.Bounds;
        }
        public static Size GetControlEdgesSize(NativeControlPaintArgs e) {
            return Painter.CalcBorderSize(e);
        }

        public static Rectangle DrawControl(NativeControlPaintArgs e) {
            // KindDrawn is set on the shared argument object before Painter.DrawButton receives
            // it, so the painter and the caller both see it as set.
            e.KindDrawn = true;
            Painter.DrawButton(e);
            return e.Bounds;
        }

        public static Rectangle DrawHeader(NativeControlPaintArgs e) {
            Painter.DrawHeader(e);
            return e.Bounds;
        }

        public static Rectangle DrawOpenCloseButton(NativeControlPaintArgs e, bool open) {
            Painter.DrawOpenCloseButton(e, open);
            return e.Bounds;
        }
    }
}
