using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using EldeRex.AndroidShared;
using EldeRex.Startup;
using EldeRex.Startup.Region;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The region page (275's RegionSelectionActivity with its RegionSelectionFragment), launched through ActivityHost as
    /// the host launches it: a region is chosen by a touch on its row and the page's Next, as a user chooses one.
    /// </summary>
    public class RegionChoiceTests : IDisposable
    {
        readonly Preferences _prefs = Preferences.Instance;
        readonly int _region = Preferences.Instance.ApplicationRegion;
        readonly bool _loggedIn = Preferences.Instance.IsLoggedIn, _loggedOut = Preferences.Instance.UserLoggedOut,
            _profilesSynced = Preferences.Instance.HasPerformedInitialProfileSync;
        readonly Core.Data.BuildProductEnum _product = Core.Data.BuildType.Product;
        readonly Core.Data.ApplicationRegionEnum _appRegion = Core.Data.ApplicationRegion.GetApplicationRegion();
        readonly List<Activity> _running = ActivityHost.Running.ToList();
        readonly List<Intent> _started = ActivityHost.Started.ToList();
        readonly List<Intent> _pending = ActivityHost.Pending.ToList();

        public RegionChoiceTests()
        {
            Android.Content.Res.Resources.Load(typeof(EldeRex.Resource), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
            ActivityHost.Running.Clear();
            ActivityHost.Started.Clear();
            ActivityHost.Pending.Clear();
        }

        public void Dispose()
        {
            foreach (var activity in ActivityHost.Running.ToList())
                activity.Finish();
            ActivityHost.Running.Clear(); ActivityHost.Running.AddRange(_running);
            ActivityHost.Started.Clear(); ActivityHost.Started.AddRange(_started);
            ActivityHost.Pending.Clear(); foreach (var i in _pending) ActivityHost.Pending.Enqueue(i);
            _prefs.ApplicationRegion = _region;
            _prefs.IsLoggedIn = _loggedIn;
            _prefs.UserLoggedOut = _loggedOut;
            _prefs.HasPerformedInitialProfileSync = _profilesSynced;
            Core.Data.ApplicationRegion.OverrideApplicationRegion(_appRegion);
            Core.Data.BuildType.UtilityApplicationOverrideProduct(_product);
        }

        /// <summary>The first view under root that shows the text (a row of the page's list).</summary>
        static View WithText(View root, string text)
        {
            if (root is Android.Widget.TextView tv && tv.Text == text) return root;
            if (root is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                {
                    var found = WithText(group.GetChildAt(i), text);
                    if (found != null) return found;
                }
            return null;
        }

        [Fact]
        public void ASecondRegionChosenOnTheRegionPageIsStoredAndStartsTheGlobalProduct()
        {
            var page = ActivityHost.Launch(new Intent(Application.Context, typeof(RegionSelectionActivity)));
            ActivityHost.RunQueued();

            var europe = WithText(page.ContentView, Shared.Res.RS.EUROPE);
            Assert.NotNull(europe);
            while (!europe.PerformClick() && europe.Parent is View parent)
                europe = parent;
            page.FindViewById(EldeRex.Resource.Id.btn_confirm).PerformClick();

            Assert.Equal((int)Core.Data.ApplicationRegionEnum.Europe, _prefs.ApplicationRegion);
            Assert.Equal(Core.Data.BuildProductEnum.Global, Core.Data.BuildType.Product);
            // The build information the initialization reads for that product (BuildNo's, from Core.Data's build list).
            Assert.Equal("1", new Core.Data.ResourceBuildInfo(Core.Data.BuildType.Product).MajorVersion);
            // The start-up runs again, signed out, for the new region.
            Assert.False(_prefs.IsLoggedIn);
            Assert.Equal(typeof(StartupActivity), ActivityHost.Started.Last().Component.Type);
        }
    }
}
