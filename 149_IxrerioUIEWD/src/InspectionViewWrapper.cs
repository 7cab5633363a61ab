/*
 * Hosts an inspection child control as this control's content: SetChildView stores and shows it,
 * and SetFocus forwards focus to it, so SetChildView must run first.
 */
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.EWD
{
    public class InspectionViewWrapper : ControlBase, IInspectionView
    {
        public System.Windows.Controls.Control View { get; private set; }

        public InspectionViewWrapper()
            : base()
        {
            LanguageReplacer.Replace(this);
        }

        public void SetChildView(System.Windows.Controls.Control view)
        {
            View = view;
            this.Content = View;
        }

        public bool SetFocus(object arg)
        {
            return View.Focus();
        }
    }
}
