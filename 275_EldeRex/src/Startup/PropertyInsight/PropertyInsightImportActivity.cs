/*
 * Receives an address as shared text and switches between two fragments in one container: the
 * property-insight import screen, shown first, and the project-selection list. The current
 * fragment's tag is kept in _currentFragmentTag, written to the instance state and read back on
 * recreation. Both Launch methods check the tag first, so asking for the screen already showing
 * does nothing. Fragments reach these methods through IPropertyInsightNavigation, and the import
 * fragment reads Address for its header.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using EldeRex.AndroidShared.Activities;

namespace EldeRex.Startup.PropertyInsight
{
    [Activity(Label = "PropertyInsightImportActivity")]
    public class PropertyInsightImportActivity : XactActivity, IPropertyInsightNavigation
    {
        private const String ActivityPackage = "com.fendanex.jalterel.PropertInsightImportActivity";
        private const String PropertyInsightFragmentTag = ActivityPackage + ".PropertInsightFragmentTag";
        private const String ProjectSelectionFragmentTag = ActivityPackage + ".ProjectSelectionFragmentTag";
        private const String CurrentFragmentTag = ActivityPackage + ".CurrentFragment";
        private String _currentFragmentTag;

        public String Address { get; set; }

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            SetContentView (Resource.Layout.project_selection_activity);

            // Without an EXTRA_TEXT extra, Address stays null and the import screen shows its
            // no-address text.
            if (Intent.HasExtra(Intent.ExtraText))
                Address = Intent.GetStringExtra(Intent.ExtraText);

            // Only a fresh start adds the import fragment; on recreation the fragment manager
            // restores whatever was showing, and only the tag is reloaded.
            if (savedInstanceState == null) {
                _currentFragmentTag = PropertyInsightFragmentTag;
                var importFragment = new PropertyInsightImportFragment ();

                SupportFragmentManager.BeginTransaction()
                    .Add(Resource.Id.fragment_container, importFragment, PropertyInsightFragmentTag)
                    .Commit();
            } else {
                _currentFragmentTag = savedInstanceState.GetString(CurrentFragmentTag);
            }
        }

        public override void OnSaveInstanceState(Bundle outState, PersistableBundle outPersistentState)
        {
            base.OnSaveInstanceState(outState, outPersistentState);

            // Stored under the same key that OnCreate reads when savedInstanceState is non-null.
            outState.PutString(CurrentFragmentTag, _currentFragmentTag);
        }

        public void LaunchProjectSelectionFragment()
        {
            if (_currentFragmentTag == ProjectSelectionFragmentTag)
                return;

            _currentFragmentTag = ProjectSelectionFragmentTag;

            // Reuses a fragment already registered under this tag if one exists, and otherwise
            // creates a new instance.
            var projectSelectionFragment = SupportFragmentManager.FindFragmentByTag(ProjectSelectionFragmentTag) as ProjectSelectionFragment;

            if (projectSelectionFragment == null) {
                projectSelectionFragment = new ProjectSelectionFragment ();
            }

            // Replace removes whichever fragment is in the container before adding this one.
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragment_container, projectSelectionFragment, ProjectSelectionFragmentTag)
                .Commit();
        }

        public void LaunchPropertyInsightFragment ()
        {
            if (_currentFragmentTag == PropertyInsightFragmentTag)
                return;

            _currentFragmentTag = PropertyInsightFragmentTag;

            var propertyInsightFragment = SupportFragmentManager.FindFragmentByTag(PropertyInsightFragmentTag) as PropertyInsightImportFragment;

            if (propertyInsightFragment == null) {
                propertyInsightFragment = new PropertyInsightImportFragment ();
            }
                
            SupportFragmentManager.BeginTransaction ()
                .Replace (Resource.Id.fragment_container, propertyInsightFragment, PropertyInsightFragmentTag)
                .Commit();
        }
    }
}
