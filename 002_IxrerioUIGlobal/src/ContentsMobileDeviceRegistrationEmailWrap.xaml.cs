using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Global.ViewModel;
using Core.UI;
using Core.Sys.Windows.MVVM;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Wrapper class to satisify the Xm8Window and Jalterel theme requirements for 
    /// a class. Please!!!
    /// </summary>
    public class ContentsMobileRegisterEmailDialogWrapper : WindowBaseVM<ViewModelBaseEventArgs, ContentsMobileRegistrationViewModel>
    {
        /// <summary>
        /// Exists only to give XAML a non-generic base type, since WindowBaseVM is generic.
        /// </summary>
        public ContentsMobileRegisterEmailDialogWrapper()
        {

        }
    }
}
