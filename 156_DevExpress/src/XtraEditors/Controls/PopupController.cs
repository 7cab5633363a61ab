/*
 * Creates popup service controllers and, in the hook variant, keeps one HookPopup wrapper for each
 * popup while it is shown. PopupShowing adds a new wrapper to a list. PopupClosed finds that
 * wrapper by reference, removes it and disposes it. A close for a popup that is not in the list
 * does nothing.
 */
namespace DevExpress.XtraEditors.Controls {
    using System.Collections;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.Utils.Win;

    public class PopupController {
        /// <summary>
        /// The factory returns the plain WinPopupController, not HookPopupController.
        /// </summary>
        public static IPopupServiceControl CreateController() {
            return new WinPopupController();
        }
    }

    public class HookPopupController : WinPopupController {
        ArrayList Popups;
        public HookPopupController() {
            Popups = new ArrayList();
        }

        protected virtual HookPopup FindPopup(IPopupControl popup) {
            // Linear search by reference; if a popup was shown twice, only the first wrapper
            // matches, so each close removes one wrapper.
            for(int n = 0; n < Popups.Count; n ++) {
                HookPopup hookPopup = Popups[n] as HookPopup;
                if(hookPopup.Popup == popup) return hookPopup;
            }
            return null;
        }

        public override void PopupClosed(IPopupControl popup) {
            HookPopup hookPopup = FindPopup(popup);
            if(hookPopup != null) {
                Popups.Remove(hookPopup);
                hookPopup.Dispose();
            }
        }
        public override void PopupShowing(IPopupControl popup) {
            Popups.Add(new HookPopup(popup));
        }
    }
}
