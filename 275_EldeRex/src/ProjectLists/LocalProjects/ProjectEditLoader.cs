/*
 * Background task that waits half a second and then, on the UI thread, clears the fragment's
 * IsMapLaunchedEdit flag and starts editing the given estimate. FragActivity must be set before
 * the task runs, because the UI-thread call goes through it.
 */
using System.Threading;
using Android.App;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.ProjectLists.LocalProjects
{
    public class ProjectEditLoader : XactAsyncTaskOld
    {
        private readonly LocalProjectListFragment _localScopeListFrag;
        private readonly EstimateKeyPlus _estKey;

        private ProjectEditLoader() { }
        
        public ProjectEditLoader(LocalProjectListFragment localScopeListFrag, EstimateKeyPlus estKey)
        {
            _localScopeListFrag = localScopeListFrag;
            _estKey = estKey;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] parameters)
        {
            base.DoInBackground(parameters);

            Thread.Sleep(500);
            
            FragActivity.RunOnUiThread(() =>
            {
                _localScopeListFrag.IsMapLaunchedEdit = false;
                // The returned task is continued with an empty action, so its result and any
                // exception are not observed here.
                _localScopeListFrag.EditProjectAsync(_estKey).ContinueWith(task => { });
            });

            return null;
        }

        public Activity FragActivity { get; set; }
    }
}
