/*
 * Hosts the supplement/correction editor. It keeps the saved state only when static data is ready,
 * and it starts the initialization activity when the helper asks for it. It then sets up a toolbar
 * with an up button and titles it with the project name passed in the intent. When statics are
 * ready and no fragment with the supplement-correction tag exists yet, it creates one from the
 * estimate key read from the intent and places it in the container.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ProjectLists.SupplementCorrection
{
    [Activity( Label = "SupplementCorrectionActivity" )]
    public class SupplementCorrectionActivity : XactActivity
    {
        private const string EstKeyKey = "EstKey";
        public const string ProjectNameKey = "ProjectName";

        protected override void OnCreate( Bundle savedInstanceState )
        {
            // Passing null instead of the saved bundle when statics are not ready stops the
            // framework from restoring fragments whose state depends on that static data.
            base.OnCreate( InitializationHelper.AreStaticsReady()
                ? savedInstanceState
                : null
            );

            if ( InitializationHelper.ShouldStartInitialization() )
            {
                StartActivityForResult(new Intent(this, typeof(InitializationActivity)),
                    InitializationRequestCode);
            }

            SetContentView(2131427696);

            var toolbar = FindViewById<Toolbar>( 2131232034 );
            toolbar.SetTitleTextAppearance( this, 2131689472 );
            SetSupportActionBar( toolbar );
            SupportActionBar.SetDisplayHomeAsUpEnabled( true );
            SupportActionBar.SetHomeButtonEnabled( true );
            SupportActionBar.SetHomeAsUpIndicator( 2131165443 );
            SupportActionBar.Title = Intent.GetStringExtra( ProjectNameKey );

            if ( InitializationHelper.AreStaticsReady() )
            {
                var fragment = SupportFragmentManager.FindFragmentByTag( SupplementCorrectionFragment.FragmentTag );

                // An existing fragment found by tag, as after a configuration change, is reused,
                // so a second copy is never stacked in the container.
                if ( fragment == null )
                {
                    fragment = SupplementCorrectionFragment.Create(
                        EstimateKeyUtil.GetEstimateKey( Intent, "com.fendanex.jalterel.EstimateKeyUtil.EstimateKey" ) );
                    var transaction = SupportFragmentManager.BeginTransaction();
                    int containerId = 2131231959;
                    transaction.Replace( containerId, fragment, SupplementCorrectionFragment.FragmentTag );
                    transaction.Commit();
                }
            }
        }
    }
}
