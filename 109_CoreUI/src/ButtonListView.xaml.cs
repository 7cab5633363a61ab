/*
 * Finds the default and cancel buttons among the RadButtons this view contains by asking each
 * button's BaseController DataContext, and clears all bindings when the control is cleaned up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace Core.UI
{
    public partial class ButtonListView : ControlBase
    {
        public ButtonListView()
        {
            InitializeComponent();
        }

        public Telerik.Windows.Controls.RadButton GetDefaultButton()
        {
            // Buttons are visited in the order ChildrenOfType yields them, and the first one whose
            // controller has IsDefault set wins; null means none does. Every RadButton found is
            // expected to carry a BaseController as DataContext, or the cast or property read
            // throws.
            foreach (Telerik.Windows.Controls.RadButton btn in this.ChildrenOfType<Telerik.Windows.Controls.RadButton>())
            {
                bool def = ((Core.Sys.BaseController)btn.DataContext).IsDefault;

                if (def)
                    return btn;
            }
            return null;
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();

            // Runs after the base cleanup has detached events, so the view's bindings are removed
            // last.
            BindingOperations.ClearAllBindings(this);
        }

        public Telerik.Windows.Controls.RadButton GetCancelButton()
        {
            // Same search as GetDefaultButton, keyed on IsCancel instead.
            foreach (Telerik.Windows.Controls.RadButton btn in this.ChildrenOfType<Telerik.Windows.Controls.RadButton>())
            {
                bool cancel = ((Core.Sys.BaseController)btn.DataContext).IsCancel;

                if (cancel)
                    return btn;
            }
            return null;
        }
    }
}
