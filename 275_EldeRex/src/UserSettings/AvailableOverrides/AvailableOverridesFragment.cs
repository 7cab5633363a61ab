/*
 * Lets the user edit a tri-state override (true, false or unset) for every AvailableEnum value in
 * a searchable list. On start it merges the stored overrides with every enum value, and the list
 * shows the entries whose name contains the search text. Each change from the adapter or the
 * clear-all button updates the dictionary and refilters. On stop the whole dictionary is applied
 * through AvailableOverrides and written to disk by AvailableOverridesUtil.
 */
namespace EldeRex.UserSettings.AvailableOverrides
{
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using Core.Interface.ITables;
    using Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Jalterel.Core.Project;
    using SearchView = Android.Support.V7.Widget.SearchView;
    using AvailableEnum = Jalterel.Core.Project.AvailableEnum;

    public class AvailableOverridesFragment : Android.Support.V4.App.Fragment, View.IOnClickListener, SearchView.IOnQueryTextListener, IAvailableOverrideChangedListener
    {
        public const string FragmentTag = "AvailableOverridesFragmentTag";
        private SearchView _searchView;
        private Button _disableAllButton;
        private RecyclerView _recyclerView;
        private AvailableOverridesAdapter _adapter;

        /// <summary>
        /// Replaced on every OnStart by GenerateDictionary.
        /// </summary>
        private Dictionary<AvailableEnum, bool?> _availableEnumDictionary = new DefaultValueDictionary<AvailableEnum, bool?>();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.frag_available_overrides, container, false);

            _searchView = view.FindViewById<SearchView>(Resource.Id.search_field);
            _disableAllButton = view.FindViewById<Button>(Resource.Id.disable_all_button);
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.list);

            var layoutManager = new LinearLayoutManager(view.Context, LinearLayoutManager.Vertical, false);
            _recyclerView.SetLayoutManager(layoutManager);
            _recyclerView.AddItemDecoration(new DividerItemDecoration(view.Context, layoutManager.Orientation));

            _adapter = new AvailableOverridesAdapter(this);
            _recyclerView.SetAdapter(_adapter);

            _disableAllButton.SetOnClickListener(this);
            _searchView.SetOnQueryTextListener(this);

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Rebuilt on each start, so returning to the fragment reflects the overrides currently
            // held by AvailableOverrides.
            GenerateDictionary();
            FilterList();
        }

        public override void OnStop()
        {
            base.OnStop();

            // Applied in memory and persisted on every stop, so edits are kept even when the
            // fragment is only briefly hidden.
            AvailableOverrides.SetOverrides(_availableEnumDictionary);
            AvailableOverridesUtil.WriteOverrides(_availableEnumDictionary);
        }

        void FilterList()
        {
            // Each call passes a new filtered list of key and value pairs; the dictionary itself
            // always keeps every entry.
            _adapter?.SetItems(_availableEnumDictionary.Where(x => ShouldBeIncludedInFilter(x.Key)).ToList());
        }

        string _queryText = string.Empty;

        bool ShouldBeIncludedInFilter(AvailableEnum availableEnum)
        {
            // Case-insensitive substring match on the enum name; the empty starting query matches
            // every value.
            return availableEnum.ToString().IndexOf(_queryText, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        void GenerateDictionary()
        {
            // Every enum value starts as null (unset) so values without a stored override still
            // get a row.
            var allOverrides = Jalterel.Core.Collections.SysEnum<AvailableEnum>.GetValues().ToDictionary(x => x, y => (bool?)null);

            // Stored pairs come first, so First keeps them. Example: stored {A: true} plus {A:
            // null, B: null} groups to A with [true, null] and B with [null], giving {A: true, B:
            // null}.
            _availableEnumDictionary = AvailableOverrides.GetCopyOfOverrides()
                                                         .Concat(allOverrides)
                                                         .GroupBy(x => x.Key)
                                                         .ToDictionary(x => x.Key, y => y.First().Value);
        }

        public void OnClick(View v)
        {
            // The keys are copied to a list first because writing to the dictionary while
            // enumerating its Keys would throw. Every override is then reset to null.
            _availableEnumDictionary.Keys.ToList().ForEach(key => _availableEnumDictionary[key] = null);
            FilterList();
        }

        public bool OnQueryTextChange(string newText)
        {
            _queryText = newText;
            FilterList();
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Returning true marks the submit as handled; filtering already happens on each text
            // change.
            return true;
        }

        public void OnAvailableOverrideChanged(AvailableEnum availableEnum, bool? val)
        {
            // Called back by the adapter; refiltering sends the list again so the row shows the
            // new value.
            _availableEnumDictionary[availableEnum] = val;
            FilterList();
        }
    }
}
