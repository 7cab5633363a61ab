/*
 * Declares what a post-wizard dialog view must offer: presenter setup, an owner control, a Closed
 * event and modal display.
 */
using System;
using System.Windows;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    public interface IPostWizardView
    {
        void Initialize(IPostWizardPresenter presenter);

        void SetOwnerControl(UIElement control);

        event EventHandler Closed;

        Boolean? ShowDialog();
    }
}
