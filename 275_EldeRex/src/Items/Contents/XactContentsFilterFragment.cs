/*
 * Shows every available content search type as a toggleable row, backed by a filter model created
 * from the current project. When the screen is left by the back button or by removal, it ensures
 * at least one search type stays selected by falling back to XactContents. The host activity must
 * implement IEstimateProvider, which is used to set the toolbar title on resume.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Core.Data;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Items.Contents
{
    public class XactContentsFilterFragment : BaseEditProjectFragment, IBackButtonListener
    {
        private IEstimateProvider _provider;
        public const string FragmentTag = "EldeRex.fragments.XactContentsFilterFragment";
        public override string Title => Shared.Res.RS.CONTENTS_FILTERS;

        public override int ContentDescriptionResId
        {
            get { return Resource.String.content_desc_help; }
        }

        public override string Tag => FragmentTag;

        private XactContentsFilterModel _model;

        public XactContentsFilterFragment()
        {
            // Marked as a sub-fragment when constructed, before any lifecycle call.
            IsSubFragment = true;
        }

        protected override void LoadData()
        {
        }

        public override void SaveData()
        {
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_contents_filter, container, false);

            RecyclerView view_recycler = view.FindViewById<RecyclerView>(Resource.Id.filter_contents_recycler_view);
            view_recycler.SetLayoutManager(new LinearLayoutManager(Activity));

            // A new filter model is created each time the view is built. The adapter and each row
            // share it, so row clicks change this same model.
            _model = ModelManager.CurrentProjectModel.ItemModelFactory.CreateXactContentsFilterModel();

            var searchTypes = _model.GetAvailableContentsSearchTypes();
            ContentsFilterAdapter adapter = new ContentsFilterAdapter(_model);
            foreach (var searchType in searchTypes)
            {
                adapter.AddFilter(searchType);
            }

            view_recycler.SetAdapter(adapter);

            return view;
        }

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);

            // Hosts that do not implement IEstimateProvider fail at attach with an
            // InvalidCastException carrying the context's text.
            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new InvalidCastException(context.ToString());
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();

            _provider = null;

            // Applied only when the fragment is being removed, not on every detach. If the back
            // button already applied the fallback, this second check finds a selection and does
            // nothing.
            if(IsRemoving) {
                SetXactContentsSelectedIfNoSearchesAreSelected();
            }
        }

        public override void OnResume() {
            base.OnResume();

            // Re-applies the filter title to the details toolbar each time the screen becomes
            // visible.
            _provider?.ProvideManager()?.View?.SetDetailsToolbarTitle(Title);
        }

        public bool OnBackButton() {
            SetXactContentsSelectedIfNoSearchesAreSelected();
            // Returns false after adjusting the selection, so the back press is not consumed here.
            return false;
        }

        private void SetXactContentsSelectedIfNoSearchesAreSelected() {
            // An empty current selection, for example when the user has cleared every row, selects
            // XactContents.
            if(!_model.GetCurrentlySelectedContentsSearchTypes().Any()) {
                _model.SetContentsSearchTypeSelected(SearchType.XactContents, true);
            }
        }
    }
}
