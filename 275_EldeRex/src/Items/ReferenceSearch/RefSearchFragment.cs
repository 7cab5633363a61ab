/*
 * Shows the reference search topics as a grid of images and opens the results for the topic the
 * user taps. The host context must supply an estimate provider between attach and detach. LoadData
 * builds a reference search model, fills a fresh grid adapter with its parent topics in list
 * order, and sets the toolbar title. A tap maps the grid position straight back into the model's
 * parent topic list, so the adapter order and that list must stay aligned.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Project;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Items.ReferenceSearch
{
    using Shared.Project.ItemEntry;
    using Shared.Logging;
    using Shared.Res;

    public class RefSearchFragment : BaseEditProjectFragment, AdapterView.IOnItemClickListener
    {
        public const string FragmentTag = "EldeRex.fragments.RefSearchFragment";

        private GridView _refSearchImageList;
        private TextView _emptyList;
        private ReferenceSearchModel _refSearchModel;
        private IEstimateProvider _provider;

        /// <summary>
        /// Each link in the title chain is null-conditional, so a missing provider, manager or view
        /// skips the title but still loads the images.
        /// </summary>
        protected override void LoadData()
        {
            LoadReferenceImages();
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Title);
        }

        public override void SaveData()
        {
            //Nothing to save here.
        }

        public override string Title => RS.REF_SEARCH;

        public override int ContentDescriptionResId => Resource.String.imageDescEstimateRefSearchTitle;

        public override string Tag => FragmentTag;

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The hosting activity must implement IEstimateProvider; any other host fails here
            // with an InvalidCastException.
            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new InvalidCastException($"Failed to get the manager provider: {context}");
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Cleared so the fragment keeps no reference to the detached host; later calls through
            // _provider are null-conditional and do nothing.
            _provider = null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.fragment_reference_search, container, false);
            _refSearchImageList = v.FindViewById<GridView>(Resource.Id.refSearchImage);
            _emptyList = v.FindViewById<TextView>(Resource.Id.RefSearchImageListEmpty);
            // Kept blank until LoadReferenceImages finishes, so the empty view shows no message
            // while the grid has not been filled yet.
            _emptyList.Text = string.Empty;
            _refSearchImageList.EmptyView = _emptyList;
            return v;
        }

        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.RefSearch);
        }

        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.RefSearch);
        }

        protected class RefSearchImageAdapter : ArrayAdapter
        {
            private readonly List<Shared.RefSearch.RSParentTopic> _data;

            public RefSearchImageAdapter(Context context, int layoutResourceId, int textResourceId, List<Shared.RefSearch.RSParentTopic> data) : base(context, layoutResourceId, textResourceId, data)
            {
                _data = data;
            }

            /// <summary>
            /// Adds the topics to the local list read by GetView and to the base adapter, then
            /// redraws the grid.
            /// </summary>
            public void AddRefSearchImages(List<Shared.RefSearch.RSParentTopic> refSearchImages)
            {
                foreach (var image in refSearchImages) { _data.Add(image); }
                AddAll(refSearchImages);
                NotifyDataSetChanged();
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var view = base.GetView(position, convertView, parent);
                var topicTitle = view.FindViewById<TextView>(Resource.Id.topicTitle);
                var topicImage = view.FindViewById<ImageView>(Resource.Id.topicImage);
                // The row's title and image come from the local list by position, not from the
                // base adapter's item.
                var rsParentTopic = _data[position];
                var rsTopic = rsParentTopic.DefaultTopic;

                topicTitle.Text = rsParentTopic.Desc;

                Bitmap bitmap;
                // The image is read from the app's assets, at the model's reference search folder
                // joined with the topic's FullImage name; the stream is closed as soon as decoding
                // ends.
                using (var stream = Context.Assets.Open(System.IO.Path.Combine(ReferenceSearchModel.RefSearchFolder, rsParentTopic.FullImage)))
                {
                    bitmap = BitmapFactory.DecodeStream(stream);
                }
                // A failed decode only logs the default topic's code; the null bitmap is still
                // set, which leaves the image view blank.
                if (bitmap == null)
                {
                    Console.WriteLine("No thumbnail for " + rsTopic.Code);
                }

                topicImage.SetImageBitmap(bitmap);

                return view;
            }
        }

        private void LoadReferenceImages()
        {
            var general = ItemUtil.GetRefSearchData(Activity);
            _refSearchModel = ModelManager.CurrentProjectModel.ItemModelFactory.CreateReferenceSearchModel(general, Preferences.Instance.RefSearchDir);

            // Starts with an empty list; the topics arrive through AddRefSearchImages below.
            var imageAdapter = new RefSearchImageAdapter(Activity, Resource.Layout.list_item_ref_search, Resource.Id.topicTitle, new List<Shared.RefSearch.RSParentTopic>());
            var oldAdapter = _refSearchImageList.Adapter;

            // The new adapter is installed before the old one is disposed, so the grid never
            // points at a disposed adapter.
            _refSearchImageList.Adapter = imageAdapter;

            _refSearchImageList.OnItemClickListener = this;

            // Topics are added one per call, each call refreshing the grid, in the same order as
            // RSParentTopics so that OnItemClick positions line up.
            foreach (var parentTopic in _refSearchModel.RSParentTopics)
            {
                var list = new List<Shared.RefSearch.RSParentTopic>();
                list.Add(parentTopic);
                imageAdapter.AddRefSearchImages(list);
            }

            oldAdapter?.Dispose();
            // The empty view gets its message only now, so it appears only when the model produced
            // no topics.
            _emptyList.Text = RS.LBL_PRICE_LIST_ITEMS_EMPTY;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            // Relies on the grid position equalling the index in RSParentTopics, which holds
            // because LoadReferenceImages adds the topics in list order.
            _refSearchModel.SelectedParentTopic = _refSearchModel.RSParentTopics[position];
            ReferenceSearchLogger.ParentTopicSelected(_refSearchModel.SelectedParentTopic.Code);

            _provider?.ProvideManager()?.Navigator?.LaunchRefSearchResults(_refSearchModel.SelectedParentTopic.Code, _refSearchModel.SelectedParentTopic.Desc);

        }
    }
}
