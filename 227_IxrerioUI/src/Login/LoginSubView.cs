using Core.UI;
using Ixrerio.MP.Proj.Presenter.Login;
using System.Windows.Media;

namespace Ixrerio.UI.Login
{
    public abstract class LoginSubView<T> : ControlBase where T: LoginSubPresenter
    {
        protected T Presenter;

        /// <summary>
        /// Also sets DataContext, so XAML bindings resolve against the presenter.
        /// </summary>
        internal virtual void Initialize(T presenter) //use internal here to make using this a compilation error from other areas. The presenter system makes this the standard, but it is hard to enforce.
        {
            Presenter = presenter;
            DataContext = presenter;
        }

        public static SolidColorBrush GetTricklerBrush()
        {
            return LoginView.GetTricklerBrush();
        }

    }
}
