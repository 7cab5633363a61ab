/*
 * Fixes WindowBaseVM's type arguments to ViewModelBaseEventArgs and IProgressFormViewModel, giving
 * the radial progress window a non-generic base.
 */
using System.Windows;
using Core.MP.Presenter.UI;
using Core.Sys.MVVM;

namespace Core.UI
{
    public class RadialProgressFormViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, IProgressFormViewModel>
    {
        public RadialProgressFormViewWrapper() : base()
        {

        }
    }
}
