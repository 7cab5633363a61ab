/*
 * Shows the first login screen with a login button and a help link, and hands both choices to the
 * hosting activity through ILoginWizardChildListener. The listener is captured in OnAttach only if
 * the host implements that interface; otherwise clicks do nothing.
 */
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Shared.Util;
using Shared.Res;
using Shared.Models;

namespace EldeRex.Login
{
    public class LoginSplashFragment : Android.Support.V4.App.Fragment, View.IOnClickListener
    {
        private TextView _loginButton;
        private TextView _welcomeText;
        private TextView _helpText;
        private ILoginWizardChildListener _loginWizardChildListener;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.wiz__login_splash_screen, container, false);

            _loginButton = view.FindViewById<TextView>(Resource.Id.login_btn);
            _loginButton.Text = RS.LOGIN;
            _loginButton.SetOnClickListener(this);

            _welcomeText = view.FindViewById<TextView>(Resource.Id.welcome_text);
            _welcomeText.Text = RS.SETTLE_ONSITE_UPLOAD_CLOUD;

            _helpText = view.FindViewById<TextView>(Resource.Id.need_help_getting_started);
            _helpText.Text = RS.NEED_HELP_GETTING_STARTED;
            _helpText.SetOnClickListener(this);

            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            if(context is ILoginWizardChildListener listener)
            {
                _loginWizardChildListener = listener;
            }
        }

        public void OnClick(View v)
        {
            if(v == _loginButton)
            {
                // In LoginWizardActivity this reaches ShowNext, which shows LoginFragment for
                // LoginContext.Login.
                _loginWizardChildListener?.OnFinish(LoginContext.Login);
            }
            else if(v == _helpText)
            {
                // All three sections are passed, so the help screen opens with every section
                // expanded.
                _loginWizardChildListener?.ShowLoginHelp(LoginHelpFragment.HelpSection.FendanexId, LoginHelpFragment.HelpSection.MobileLicense, LoginHelpFragment.HelpSection.OnlineInstance);
            }
        }
    }
}
