/*
 * Shows the new-project screen as a full-screen dialog: after the base setup it tints the close
 * icon white and sets it as the Up indicator, and it sets the collapsing toolbar's title. Each
 * time the options menu is prepared, it also recolors the first toolbar menu item white.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Shared.Res;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Extensions;

namespace EldeRex.ProjectLists.CreateProject
{
    [Activity(Label = "Activity")]
    public class CreateProjectActivity : FullscreenDialogActivity
    {
        /// <summary>
        /// Overrides the base class's layout resource with the project creation layout.
        /// </summary>
        protected override int ContentView => Resource.Layout.activity_project_create;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs before the tinting below, which reads SupportActionBar and looks up views in
            // the layout.
            base.OnCreate(savedInstanceState);

            var color = new Color(ContextCompat.GetColor(this, Resource.Color.AppTheme_White_100));
            var iconToChange = ContextCompat.GetDrawable(this, Resource.Drawable.ic_cam_close);
            // SrcAtop keeps the icon's own alpha shape and paints its visible pixels in the given
            // color.
            iconToChange.SetColorFilter(color, PorterDuff.Mode.SrcAtop);
            this.SupportActionBar.SetHomeAsUpIndicator(iconToChange);
            this.FindViewById<CollapsingToolbarLayout>(Resource.Id.collapsingtoolbar).Title = RS.LBL_NEW_PROJECT;
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // chg color of right-hand X button to white
            var color = new Color(ContextCompat.GetColor(this, Resource.Color.AppTheme_White_100));
            // Android calls OnPrepareOptionsMenu each time the menu is about to be shown, so the
            // white color is applied again on every pass.
            var item = menu.FindItem(Resource.Id.toolbar_item0);
            item.ChangeColor(color);
            return base.OnPrepareOptionsMenu(menu);
        }
    }
}
