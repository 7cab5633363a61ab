/*
 * Loads reference search data for the model's selected hot spot on a background thread, writing
 * the headers and items into the shared ReferenceSearchModel instead of returning them.
 * LoadInBackground resolves the hot spot's parent header, loads its child headers and then updates
 * the items. The cached result lets a restarted loader redeliver at once.
 */
using Android.Content;
using Android.Support.V4.Content;
using Java.Lang;
using Shared.Project.ItemEntry;

namespace EldeRex.Items.ReferenceSearch
{
    /// <summary>
    /// Represents a <see cref="AsyncTaskLoader"/> for the <see cref="ReferenceSearchModel"/>. Loads the headers and items
    /// of the selected hot spot in a background thread.
    /// </summary>
    public class RefSearchItemsLoader : AsyncTaskLoader
    {
        #region Private Data members
        private ReferenceSearchModel _refSearchModel;
        private Object _dataLoaded;
        #endregion

        #region Constructors
        public RefSearchItemsLoader(ReferenceSearchModel refSearchModel, Context context)
            : base(context)
        {
            _refSearchModel = refSearchModel;
        }
        #endregion

        #region Overriden methods
        protected override void OnStartLoading()
        {
            if (_dataLoaded != null)
            {
                DeliverResult(_dataLoaded);
            }
            // Reloads when the content changed or nothing is cached yet; otherwise the cached
            // result delivered above is enough.
            if (TakeContentChanged() || _dataLoaded == null)
            {
                ForceLoad();
            }
        }

        protected override void OnStopLoading()
        {
            CancelLoad();
        }

        /// <summary>
        /// Clearing the cache makes the next start load again.
        /// </summary>
        protected override void OnReset()
        {
            base.OnReset();
            _dataLoaded = null;
        }

        public override void DeliverResult(Object data)
        {
            // Results that arrive after a reset are dropped; while stopped they are cached and
            // delivered on the next start.
            if (IsReset)
            {
                return;
            }
            _dataLoaded = data;

            if (IsStarted)
            {
                base.DeliverResult(_dataLoaded);
            }
        }

        public override Object LoadInBackground()
        {
            var rsParent = _refSearchModel.RefSearchData.GetRSParentHeader(_refSearchModel.SelectedHotSpot.Code);
            _refSearchModel.SelectedHeaders = _refSearchModel.RefSearchData.GetRSHeaders(rsParent.ID);

            _refSearchModel.UpdateItems();
            // The returned object only marks completion; callers read the model.
            return new String(""); //just return something so it doesn't throw an error
        }
        #endregion
    }
}
