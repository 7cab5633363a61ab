/*
 * Phone version of the anchored menu dialog: a plain fragment that fills its container instead of
 * floating over an anchor. It embeds the same factory-built menu as a child fragment, using the
 * tag and title from Arguments. On each resume it pushes the title to the host's master title,
 * through the IEstimateProvider that the host activity implements.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Content;
using Jalterel.SketchCam.Shared;
using Android.Widget;
using Android.Support.Design.Widget;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Sketch.SelectionMenus
{
    public class PhoneSelectionMenuFragment : Fragment
    {
        public const string FragmentTag = "EldeRex.sketchdroid.DropDownList";
        public const string FragmentToShowBundleKey = "EldeRex.sketchdroid.DropDownList.FragmentToShowBundleKey";
        public const string TitleBundleKey = "EldeRex.sketchdroid.DropDownList.TitleBundleKey";

        IEstimateProvider _provider;

        public static PhoneSelectionMenuFragment Create(string fragmentTag, string title = "")
        {
            var argFrag = new PhoneSelectionMenuFragment();
            var bundle = new Bundle();
            bundle.PutString(FragmentToShowBundleKey, fragmentTag);
            bundle.PutString(TitleBundleKey, title);
            argFrag.Arguments = bundle;
            return argFrag;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Stays null when the host activity is not an IEstimateProvider. OnResume then skips
            // the title update.
            _provider = context as IEstimateProvider;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.layout_phone_sketchmenufragment, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            string fragmentToShowTag = Arguments.GetString(FragmentToShowBundleKey);
            // Reusing a child fragment restored under the same tag stops the menu from being added
            // twice after re-creation.
            Fragment anchoredFragment = ChildFragmentManager.FindFragmentByTag(fragmentToShowTag);
            if (anchoredFragment == null)
            {
                anchoredFragment = new SelectionMenuFragmentFactory().CreateFragment(fragmentToShowTag);
                ChildFragmentManager.BeginTransaction().Add(Resource.Id.fragment, anchoredFragment, fragmentToShowTag).Commit();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, so the master title comes back when the user returns to this
            // menu. Any null link in the chain turns the call into a no-op.
            _provider?.ProvideManager()?.View?.SetMasterTitle(Arguments.GetString(TitleBundleKey));
        }
    }
}
