// A plain stand-in of the Android Support Custom Tabs library (Android.Support.CustomTabs) for running the app's own code
// under Mono: a custom tab is a VIEW intent (no browser session; the manager is never connected).
using Android.App;
using Android.Content;

namespace Android.Support.CustomTabs
{
    public class CustomTabsSession : Java.Lang.Object { }

    public class CustomTabsActivityManager : Java.Lang.Object
    {
        public CustomTabsActivityManager(Activity parentActivity) { }
        public CustomTabsSession Session => null;
        public bool BindService() => false;
        public void UnbindService() { }
    }

    public sealed class CustomTabsIntent : Java.Lang.Object
    {
        CustomTabsIntent() { }
        public Intent Intent { get; } = new Intent(Intent.ActionView);
        public void LaunchUrl(Context context, Android.Net.Uri url) { Intent.SetData(url); context.StartActivity(Intent); }
        public sealed class Builder : Java.Lang.Object
        {
            public Builder() { }
            public Builder(CustomTabsSession session) { }
            public Builder SetToolbarColor(int color) => this;
            public Builder SetShowTitle(bool showTitle) => this;
            public Builder EnableUrlBarHiding() => this;
            public Builder AddDefaultShareMenuItem() => this;
            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}
