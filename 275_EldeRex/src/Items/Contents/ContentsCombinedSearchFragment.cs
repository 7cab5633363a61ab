/*
 * Hosts two search tabs, a general quote search and an online contents search, and shows the
 * chosen one as a child fragment in a container. Menu, search-text, back-button, undo and
 * action-bar calls are passed on to whichever child is found under the selected tag. Switching
 * tabs stores the outgoing child's state into one shared bundle and saves its data. It then builds
 * a fresh child, which reads back from that same bundle. Saved instance state holds the selected
 * tag and that bundle, and OnCreateView restores them before the tabs are added so the right tab
 * starts selected.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Core.Data;
using Shared;
using Shared.Res;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Project;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.Search;
using EldeRex.Startup;
using Ixrerio.Busi.Transfer;
using Id = EldeRex.Resource.Id;
using Layout = EldeRex.Resource.Layout;
using String = EldeRex.Resource.String;

namespace EldeRex.Items.Contents
{
    public class ContentsCombinedSearchFragment : BaseEditProjectFragment, IBundleStorage, Toolbar.IOnMenuItemClickListener, ISearchView, SearchView.IOnQueryTextListener, TabLayout.IOnTabSelectedListener, IActionBarLoader, IBackButtonListener, IUndoItemAdd
    {
        public const string FragmentTag = nameof(ContentsCombinedSearchFragment);
        private const string SelectedTabKey = FragmentTag + ".SelectedTab";
        private const string TabFragmentStorageKey = FragmentTag + ".TabFragmentStorage";

        /// <summary>
        /// Shared by both tab children: each writes its state here through IBundleStorage.Store and
        /// each new child reads it through Retrieve. Retrieve replaces the whole bundle with the
        /// saved one.
        /// </summary>
        private Bundle _tabFragmentStorage = new Bundle();
        private TabLayout _tabLayout;
        private string _selectedFragmentTag;

        public override string Title => SelectedFragment.Title;

        public override int ContentDescriptionResId => SelectedFragment.ContentDescriptionResId;

        public override string Tag => FragmentTag;

        /// <summary>
        /// Null until a child has been committed under the selected tag. Title,
        /// ContentDescriptionResId and OnCreateOptionsMenu dereference it directly, so they need a
        /// child to be attached.
        /// </summary>
        private BaseEditProjectFragment SelectedFragment => ChildFragmentManager?.FindFragmentByTag(_selectedFragmentTag) as BaseEditProjectFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Layout.fragment_google_search_contents, container, false);

            // Must run before the tabs are added, because the AddTab calls below decide which tab
            // starts selected from _selectedFragmentTag.
            if (savedInstanceState != null)
                Retrieve(savedInstanceState, null);

            // Load search tabs 
            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.fragment_contents_search_tablayout);
            // The listener is registered before any tab exists, so adding a tab with the selected
            // flag fires OnTabSelected, and that is what creates and attaches the first child.
            _tabLayout.AddOnTabSelectedListener(this);
            TabLayout.Tab tab = _tabLayout.NewTab();
            tab.SetTag(nameof(GeneralQuoteFragment));
            tab.SetText(RS.SEARCH_GENERAL_QUOTE);
            // On a fresh start the tag is null, so this first tab is selected. After a restore it
            // is selected only if the saved tag matches.
            _tabLayout.AddTab(tab, _selectedFragmentTag == null || _selectedFragmentTag == tab.Tag.ToString());

            tab = _tabLayout.NewTab();
            // This tag is also the child's FragmentManager tag. OnTabSelected treats any tag other
            // than nameof(GeneralQuoteFragment) as the XactContents tab.
            tab.SetTag("EldeRex.fragments.XactContentsFragment");
            tab.SetText(RS.SEARCH_ONLINE);
            _tabLayout.AddTab(tab, _selectedFragmentTag == tab.Tag.ToString());

            // Needed for the menu callbacks below to be called and forwarded to the child.
            HasOptionsMenu = true;

            return view;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            Store(outState, null);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            SelectedFragment.OnCreateOptionsMenu(menu, inflater);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            (SelectedFragment as ItemSelectionFragment)?.OnPrepareOptionsMenu(Context, menu);
        }

        protected override void LoadData() { }

        public override void SaveData()
        {
        }

        /// <summary>
        /// The child writes into _tabFragmentStorage before that bundle is put into the outgoing
        /// one, so the child's latest state is included. uniqueKey is passed on to the child; this
        /// class's own keys do not use it.
        /// </summary>
        public void Store(Bundle bundle, string uniqueKey)
        {
            bundle.PutString(SelectedTabKey, _selectedFragmentTag);
            (SelectedFragment as IBundleStorage)?.Store(_tabFragmentStorage, uniqueKey);
            bundle.PutBundle(TabFragmentStorageKey, _tabFragmentStorage);
        }

        public void Retrieve(Bundle bundle, string uniqueKey)
        {
            // Defaults to the general quote tab when no tab was saved.
            _selectedFragmentTag = bundle.GetString(SelectedTabKey, nameof(GeneralQuoteFragment));
            _tabFragmentStorage = bundle.GetBundle(TabFragmentStorageKey);
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            // Reports the click as handled (true) when the current child is not an
            // ItemSelectionFragment. The query callbacks below follow the same rule for
            // non-ISearchView children.
            return (SelectedFragment as ItemSelectionFragment)?.OnMenuItemClick(item) ?? true;
        }

        public void RemoveSearchListener()
        {
            (SelectedFragment as ISearchView)?.RemoveSearchListener();
        }

        public bool OnQueryTextChange(string newText)
        {
            return (SelectedFragment as ISearchView)?.OnQueryTextChange(newText) ?? true;
        }

        public bool OnQueryTextSubmit(string newText)
        {
            return (SelectedFragment as ISearchView)?.OnQueryTextSubmit(newText) ?? true;
        }

        public void OnTabReselected(TabLayout.Tab tab)
        {

        }

        /// <summary>
        /// Called for the initial AddTab selection and for every user tab change. It always builds
        /// a new child fragment and never reuses an existing one.
        /// </summary>
        public void OnTabSelected(TabLayout.Tab tab)
        {
            string newSelectedFragmentTag = tab.Tag.ToString();
            List<int> selectedIndexes = new List<int>();

            if (SelectedFragment != null)
            {
                // Moving to a different tab keeps the outgoing child's state in the shared bundle
                // and saves its data. Reselecting the same tag instead carries the current
                // SelectedIndexes over to the replacement child.
                if (_selectedFragmentTag != newSelectedFragmentTag)
                {
                    (SelectedFragment as IBundleStorage)?.Store(_tabFragmentStorage, null);
                    SelectedFragment?.SaveData();
                }
                else if (SelectedFragment is ItemSelectionFragment selectionFragment)
                {
                    selectedIndexes = selectionFragment.SelectedIndexes;
                }
            }

            _selectedFragmentTag = newSelectedFragmentTag;
            // Any tag other than nameof(GeneralQuoteFragment) yields an XactContentsFragment.
            BaseEditProjectFragment fragment = _selectedFragmentTag == nameof(GeneralQuoteFragment) ? new GeneralQuoteFragment() : (BaseEditProjectFragment)new XactContentsFragment();
            
            (fragment as IBundleStorage)?.Retrieve(_tabFragmentStorage, null);
            ((ItemSelectionFragment)fragment).IsContentsOnly = true;
            ((ItemSelectionFragment)fragment).SelectedIndexes = selectedIndexes;

            // The tag passed here is what SelectedFragment later looks up with FindFragmentByTag.
            ChildFragmentManager.BeginTransaction().Replace(Resource.Id.fragment_google_search_contents_container, fragment, _selectedFragmentTag).Commit();
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {

        }

        /// <summary>
        /// The child loads its action bar first, then the tab strip is recoloured: toolbar-coloured
        /// background, black indicator, grey unselected text and white selected text.
        /// </summary>
        public void LoadActionBar()
        {
            (SelectedFragment as IActionBarLoader)?.LoadActionBar();
            Android.Graphics.Color primaryColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.xm_toolbar_color)),
                selectedColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Android.Resource.Color.White)),
                unselectedColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.xam_chrome_gray)),
                underlineColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.xam_black));
            _tabLayout.SetBackgroundColor(primaryColor);
            _tabLayout.SetSelectedTabIndicatorColor(underlineColor);
            _tabLayout.SetTabTextColors(unselectedColor, selectedColor);
        }

        /// <summary>
        /// Item-selection mode turns the normal scheme around: white background, dark blue
        /// indicator, half-transparent white for unselected text and the toolbar colour for
        /// selected text.
        /// </summary>
        public void LoadItemSelectedActionBar()
        {
            (SelectedFragment as IActionBarLoader)?.LoadItemSelectedActionBar();
            Android.Graphics.Color primaryColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.xm_toolbar_color)),
                secondaryColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Android.Resource.Color.White)),
                secondaryColorAlpha = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.xam_white_with_50_alpha)),
                accentColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.xam_model_dark_blue));
            _tabLayout.SetBackgroundColor(secondaryColor);
            _tabLayout.SetSelectedTabIndicatorColor(accentColor);
            _tabLayout.SetTabTextColors(secondaryColorAlpha, primaryColor);
        }

        public bool OnBackButton()
        {
            // Returns false when the child does not implement IBackButtonListener.
            return (SelectedFragment as IBackButtonListener)?.OnBackButton() ?? false;
        }

        public void UndoItemsAdded(List<TransferItemDoc> addedItems)
        {
            (SelectedFragment as IUndoItemAdd)?.UndoItemsAdded(addedItems);
        }
    }
}
