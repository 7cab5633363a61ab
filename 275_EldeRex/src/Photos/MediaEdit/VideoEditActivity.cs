/*
 * Hosts video viewing in the media editor. On a fresh start it adds a pager fragment for the
 * current album and media index, and it reports the pager's title and the video navigation page.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.App;
using Android.Views;
using Shared.Logging;

namespace EldeRex.Photos.MediaEdit
{
    [Activity(Label = "VideoEditActivity", WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustPan)]
    public sealed class VideoEditActivity : MediaEditActivity, IVideoEditListener
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // On recreation the fragment manager restores the existing pager, so nothing is added
            // again.
            if (savedInstanceState == null)
            {
                ShowMediaEditViewPagerFragment();
            }
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void ShowMediaEditViewPagerFragment()
        {
            var fragment = MediaEditViewPagerFragment.NewInstance(_albumId, _mediaIndex);

            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.fragmentContainer, fragment, nameof(MediaEditViewPagerFragment))
                .Commit();
        }

        public override string GetTitle()
        {
            // The title is null while there is no pager fragment.
            return _viewPagerFragment?.GetTitle();
        }

        public override NavigationPage GetNavigationPage()
        {
            return NavigationPage.VideoEdit;
        }
    }
}
