using Android.App;
using Android.OS;
using Android.Support.V7.App;

namespace EldeRex.Login
{
    /// <summary>
    /// Receives the browser redirect in the browser's task and forwards it to the
    /// SSOManagementActivity instance that is waiting.
    /// </summary>
    [Activity(Label = "SSORedirectActivity")]
    // IdentityServer sets the redirect_uri to use this scheme
    // scheme taken from admin app's config.ts
    [IntentFilter(
        new[] { Android.Content.Intent.ActionView },
        Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
        DataScheme = "com.seldatra.identity")]
    public class SSORedirectActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // CT should handle the response URI securely
            StartActivity(SSOManagementActivity.CreateResponseHandlingIntent(this, Intent.Data));
            // Finishes at once so this pass-through activity does not stay on the back stack.
            Finish();
        }
    }
}
