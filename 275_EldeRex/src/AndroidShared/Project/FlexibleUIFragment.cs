/*
 * An abstract base for edit-project fragments that expose a state view manager. It fills
 * BaseEditProjectFragment's load and save hooks with empty bodies, so the resume and pause calls
 * do nothing unless a subclass overrides them.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V4.App;

using Android.Content;
using Android.Support.V4.Widget;

using Shared.Res;
using Shared.Logging;
using Shared.Networking;

using EldeRex.Required;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Networking;


namespace EldeRex.AndroidShared.Project
{
    public abstract class FlexibleUIFragment : BaseEditProjectFragment
    {
        public abstract EldeRex.AndroidShared.ViewManagers.IStateViewManager ViewManager { get; }

        protected override void LoadData()
        {
        }

        public override void SaveData()
        {
        }
    }
        
}
