/*
 * Hosts the filter screen. It reads which project list is being filtered from the launching intent
 * or from restored state, sets up a toolbar with up navigation, and shows one fragment tagged
 * "ProjectFilterFragment" with the list type passed in its arguments. Back presses, including the
 * toolbar home button, first notify that fragment through IBackButtonListener and then run the
 * normal back handling.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Shared.Data;
using Shared.Res;
using EldeRex.AndroidShared.Interfaces;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace EldeRex.ProjectLists.FilterAndSort
{
    [Android.App.Activity(Label = "ProjectFilterActivity")]
    public class ProjectFilterActivity : AppCompatActivity
    {
        private const string ActivityPackage = "com.fendanex.jalterel.ProjectFilterActivity";
        public const string ListTypeKey = ActivityPackage + ".ListType";

        private SelectedListTypeIndex _listType;
        private IBackButtonListener _currentFragment;

        protected override void OnCreate(Bundle savedInstanceState)
        { 
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_filter);
            
            // On first creation the list type comes from the intent extra and defaults to
            // LocalList. After recreation it comes from the value that OnSaveInstanceState wrote
            // under the same key.
            if (savedInstanceState == null)
            {
                //init member vars
                _listType = (SelectedListTypeIndex)Intent.GetIntExtra(ListTypeKey, (int)SelectedListTypeIndex.LocalList);
              
            }           
            else
            {               
                _listType = (SelectedListTypeIndex)savedInstanceState.GetInt(ListTypeKey);
                
            }            
            Toolbar mToolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            mToolbar.SetTitleTextAppearance(this, Resource.Style.ToolbarTitleText);
            SetSupportActionBar(mToolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.Title = RS.FILTER;
            
            // After recreation the fragment manager has already restored the fragment under this
            // tag, so a new one is added only when none is found. Adding it every time would place
            // a second copy over the first.
            var fragment = SupportFragmentManager.FindFragmentByTag("ProjectFilterFragment");
            if (fragment == null)
            {
                fragment = new ProjectFilterFragment();
                fragment.Arguments = new Bundle();
                fragment.Arguments.PutInt(ListTypeKey, (int) _listType);

                SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.content,fragment, "ProjectFilterFragment")
                .Commit();
            }

            // The cast throws if the hosted fragment does not implement IBackButtonListener.
            // OnBackPressed relies on this field being set here.
            _currentFragment = (IBackButtonListener) fragment;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt(ListTypeKey, (int)_listType);
           
            base.OnSaveInstanceState(outState);
        }
        
        public override void OnBackPressed()
        {         
            // The fragment is notified before base handling, so it can act before the activity is
            // finished or the back stack is popped.
            _currentFragment.OnBackButton();
            base.OnBackPressed();
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Sends the toolbar up arrow through the same path as the hardware back button, so
                // the fragment is notified in both cases.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
                default:
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }
        
    }
}
