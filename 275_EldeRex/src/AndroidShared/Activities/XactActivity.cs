/*
 * Abstract base activity that gives accessibility content descriptions to the platform action-bar
 * views it can find by their framework ids. It also defines constants for subclasses to share.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

namespace EldeRex.AndroidShared.Activities
{
    [Activity(Label = "XactActivity")]
    public abstract class XactActivity : AppCompatActivity
    {
        const string Tag = nameof(XactActivity);

        protected const string SavedStateKey = "XactActivity.SavedState";
        protected const int InitializationRequestCode = 998;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetImageViewContentDescription();
        }

        private void SetImageViewContentDescription()
        {
            // The framework home view is looked up by name at run time. When the current view tree
            // lacks it, nothing is found and the description is skipped.
            var homeResourceId = Resources.GetIdentifier("home", "id", "android");
            var homeView = (ImageView)FindViewById(homeResourceId);
            if (homeView != null)
                homeView.ContentDescription = Resources.GetString(Resource.String.cd_label_Left_Arrow);
        }

        public void SetActivityTitleContentDescription(string title)
        {
            var actionTitleResourceId = Resources.GetIdentifier("action_bar_title", "id", "android");
            var actionTitleTextView = (TextView)FindViewById(actionTitleResourceId);
            if (actionTitleTextView != null && title != null)
            {
                // Turns a title such as "Claim Info" into the description "cd_claim_info".
                var replacedTitle = title.ToLower().Replace(" ", "_");
                actionTitleTextView.ContentDescription = "cd_"+replacedTitle;
            }
        }
    }
}
