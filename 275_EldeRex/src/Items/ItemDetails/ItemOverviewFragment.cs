/*
 * Shows the header of an item being edited, with its title, subtitle, price, unit, editable
 * description, collapsible definition and similar-items banner, above a tab strip whose tabs swap
 * child fragments into a container. OnCreateView reads the bulk flag from Arguments, restores the
 * saved tab index and binds the views. OnStart gets the activity-scoped EditItemViewModel and
 * subscribes to its live data; bulk mode hides the header and skips the per-item observers. Each
 * item load rebuilds the tabs without duplicates and fills the header. The description is pushed
 * back to the details view model on pause, back, focus loss and save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Java.Lang;
using Shared.Logging;
using Shared.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Android.Text;
using EldeRex.Estimate.Factories;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using Android.Net;
using X = EldeRex.Items.ItemDetails.ViewModels;
using App = Android.Support.V4.App;
using Shared.Project.ItemEntry;

namespace EldeRex.Items.ItemDetails
{
  public class ItemOverviewFragment : EditItemFragment, TabLayout.IOnTabSelectedListener, IBundleStorage
  {
    /// <summary>
    /// Hides the base tag constant; the Tag override returns this value.
    /// </summary>
    public new const string FragmentTag = "com.fendanex.jalterelItemOverviewFragment";
    /// <summary>
    /// A child tab fragment that implements this has its pending edits flushed by SaveItemData.
    /// </summary>
    public interface IChangeSaver
    {
      void SavePendingChangesToViewModel();
    }

    const string ItemInfoKey = "com.fendanex.jalterelItemOverviewFragment.ItemInfoKey";
    /// <summary>
    /// Used by CreateArguments, Store and Retrieve, but OnCreateView restores the index only from
    /// savedInstanceState, not from Arguments.
    /// </summary>
    const string SelectedTabIndexKey = "com.fendanex.jalterelItemOverviewFragmentSelectedTabIndex";
    /// <summary>
    /// Read from Arguments in OnCreateView, so Arguments must be set before the view is created,
    /// for example from CreateArguments.
    /// </summary>
    public const string IsBulkKey = "IS_BULK";

    /// <summary>
    /// A collapsed definition longer than this many characters is cut and given an ellipsis.
    /// </summary>
    readonly int MaxCharToShowOnLoadOfItemDef = 150;

    // Variables
    ItemDetailsViewModel _detailsViewModel;
    ItemAttributesViewModel _attributesViewModel;
    IEstimateFragmentFactory _estimateFragmentFactory;
    /// <summary>
    /// Set in OnItemLoaded before SetDefinitionExpanded reads it.
    /// </summary>
    string _itemDefComplete;
    /// <summary>
    /// Kept across item reloads, so a reload redraws the definition in its current expanded or
    /// collapsed state.
    /// </summary>
    bool _definitionExpanded = false;
    bool _showBulk = false;
    /// <summary>
    /// Applied by SetupTabs after the tabs are built.
    /// </summary>
    int _selectedTabIndex = 0;

    // UI Elements
    ConstraintLayout _itemOverviewDetails;
    TextView _itemTitle;
    TextView _itemSubTitle;
    TextView _itemPrice;
    TextView _perUnit;
    XactEditText _itemDescription;
    XactTextView _itemDetails;
    TextView _itemShowMore;
    TabLayout _tabLayout;
    FrameLayout _fragmentContainer;
    ViewGroup _similarItemsLayout;
    TextView _similarItemsText;

    // Similar Items
    List<int> _previousSketchSelections = null;

    #region abstract overrides
    public override string Tag => ItemOverviewFragment.FragmentTag;
    public override int ContentDescriptionResId => Resource.String.ItemOverviewFragDesc;
    #endregion

    #region virtual
    /// <summary>
    /// The tag given here is what GetCurrentSubFragment later uses to find the fragment.
    /// </summary>
    protected virtual void ReplaceCurrentFragment(Android.Support.V4.App.Fragment fragment, string curFragmentTag)
    {
      ChildFragmentManager.BeginTransaction().Replace(Resource.Id.ItemTabsContainer, fragment, curFragmentTag).Commit();
    }
    #endregion

    #region private methods
    /// <summary>
    /// Works because OnTabSelected uses the tab's tag as the fragment tag when it replaces the
    /// container.
    /// </summary>
    Fragment GetCurrentSubFragment()
    {
      return ChildFragmentManager.FindFragmentByTag(_tabLayout.GetTabAt(_tabLayout.SelectedTabPosition).Tag.ToString());
    }
    #endregion

    #region override
    /// <summary>
    /// If the item is not being added and the selection really changed, the tab is left alone;
    /// otherwise the current tab is selected again. Example: editing with previous [1,2] and new
    /// [1,2] gives isNewSelection false, so Select runs. A null list on either side always counts
    /// as new.
    /// </summary>
    public override void OnSketchSelectionChanged(List<int> newSelections)
    {
      var selectedTab = _tabLayout.SelectedTabPosition;

      var isNewSelection = _previousSketchSelections == null
                            || newSelections == null
                            || !Enumerable.SequenceEqual(_previousSketchSelections, newSelections);
      _previousSketchSelections = newSelections;
      base.OnSketchSelectionChanged(newSelections);

      if (EditViewModel.IsAdding == false && isNewSelection)
      {
        return;
      }

      _tabLayout.GetTabAt(selectedTab).Select();
    }

    public override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      // The fragment is not retained across configuration changes; the tab index is carried
      // through Store and Retrieve instead.
      RetainInstance = false;
      _estimateFragmentFactory = new EstimateFragmentFactory();
    }

    /// <summary>
    /// The selected tab index put here is not read back by OnCreateView, which restores only from
    /// savedInstanceState.
    /// </summary>
    public static Bundle CreateArguments(bool isBulk)
    {
      var bundle = new Bundle();
      bundle.PutBoolean(IsBulkKey, isBulk);
      bundle.PutInt(SelectedTabIndexKey, 0);
      return bundle;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      _showBulk = Arguments.GetBoolean(IsBulkKey);
      var view = inflater.Inflate(Resource.Layout.ItemOverviewLayout, container, false);
      // On first creation the bundle is null and Retrieve keeps the current _selectedTabIndex.
      Retrieve(savedInstanceState);

      _fragmentContainer = view.FindViewById<FrameLayout>(Resource.Id.ItemTabsContainer);

      _tabLayout = view.FindViewById<TabLayout>(Resource.Id.ItemDetailTabs);
      // Registered before any tab exists, so selections made while SetupTabs adds tabs reach
      // OnTabSelected and load the child fragment.
      _tabLayout.AddOnTabSelectedListener(this);

      PrepareItemOverviewDetails(view);
      PrepareItemTitle(view);
      PrepareItemSubTitle(view);
      PrepareItemPriceUnit(view);
      PrepareItemDescription(view);
      PrepareItemDetails(view);
      PrepareItemShowMore(view);
      PrepareSimilarItemsView(view);

      return view;
    }

    public override void OnStart()
    {
      base.OnStart();
      NavigationLogger.EnteredPage(NavigationPage.ItemOverview);

      // Scoped to the activity, so this fragment shares the view model with the other fragments of
      // the same activity; the observers below are tied to this fragment's lifecycle.
      EditViewModel = Android.Arch.Lifecycle.ViewModelProviders.Of(Activity).Get(Java.Lang.Class.FromType(typeof(EditItemViewModel))) as EditItemViewModel;
      EditViewModel.ItemModel.Observe(this, OnItemLoaded);

      if (_showBulk == false)
      {
        EditViewModel.CatSel.Observe(this, OnCatSelLoaded);
        if (EditViewModel?.HasAttributes == true)
        {
          _attributesViewModel = EditViewModel.AttributesViewModel;
          _attributesViewModel.SuperItemName.Observe(this, OnSuperItemNameLoaded);
        }
        _detailsViewModel = EditViewModel.SingleDetailsViewModel;
        _detailsViewModel.ImageUri.Observe(this, OnImageLoaded);
        _detailsViewModel.SimilarItemCount.Observe(this, OnSearchResult);
        _detailsViewModel.Unit.Observe(this, OnUnitLoaded);
      }
      else
      {
        // OnStop makes the header visible again, so every OnStart decides its visibility afresh.
        _itemOverviewDetails.Visibility = ViewStates.Gone;
      }
    }

    public override void OnPause()
    {
      base.OnPause();
      // Persists any typed description when the fragment leaves the foreground.
      SaveItemDescription();
    }

    public override void OnStop()
    {
      base.OnStop();
      NavigationLogger.LeftPage(NavigationPage.ItemOverview);
      _itemOverviewDetails.Visibility = ViewStates.Visible;
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
      base.OnSaveInstanceState(outState);
      Store(outState);
    }
    #endregion

    #region view initializers
    void PrepareItemOverviewDetails(View view)
    {
      _itemOverviewDetails = view.FindViewById<ConstraintLayout>(Resource.Id.ItemOverView);
    }

    void PrepareItemTitle(View view)
    {
      _itemTitle = view.FindViewById<TextView>(Resource.Id.ItemTitle);
    }

    void PrepareItemSubTitle(View view)
    {
      _itemSubTitle = view.FindViewById<TextView>(Resource.Id.ItemSubTitle);
    }

    void PrepareItemPriceUnit(View view)
    {
      _itemPrice = view.FindViewById<TextView>(Resource.Id.ItemPrice);
      _perUnit = view.FindViewById<TextView>(Resource.Id.PerUnit);
    }

    void PrepareItemDescription(View view)
    {
      _itemDescription = view.FindViewById<XactEditText>(Resource.Id.ItemDescription);
      _itemDescription.Title = RS.ITEM_DESCRIPTION;
    }

    void PrepareItemDetails(View view)
    {
      _itemDetails = view.FindViewById<XactTextView>(Resource.Id.ItemDetails);
      _itemDetails.Title = RS.ITEM_DETAIL;
      // Display only: the definition cannot be tapped, and its length is handled by the show-more
      // toggle.
      _itemDetails.LineVisible = false;
      _itemDetails.Clickable = false;
    }

    void PrepareItemShowMore(View view)
    {
      _itemShowMore = view.FindViewById<TextView>(Resource.Id.ItemDefMore);
    }

    void PrepareSimilarItemsView(View view)
    {
      _similarItemsLayout = view.FindViewById<ViewGroup>(Resource.Id.SimilarItemsLayout);
      // Tapping the banner starts a similar-item search; the cancel button only hides the banner.
      _similarItemsLayout.SetOnClickListener(new OnClickListener { OnClickAction = (sender) => OnClickSimilarItems() });

      var cancelSimilarItemsView = view.FindViewById(Resource.Id.BtnCancelSimilarItems);
      cancelSimilarItemsView.SetOnClickListener(new OnClickListener { OnClickAction = (sender) => OnClickCancelSimilarItems() });

      _similarItemsText = view.FindViewById<TextView>(Resource.Id.SimilarItemsText);
    }
    #endregion

    #region Tabs

    /// <summary>
    /// Tab order is Attributes (only with attributes, at index 0), Details (bulk or single),
    /// Pricing, then Notes (non-bulk only). Example: non-bulk with attributes gives four tabs at
    /// 0–3; bulk without attributes gives Details and Pricing. AddTab skips tags already present,
    /// so repeated item loads do not add duplicates.
    /// </summary>
    private void SetupTabs(View view)
    {
      // Tab setup
      if (_tabLayout != null)
      {
        if ((EditViewModel?.HasAttributes ?? false))
        {
          AddTab((RS.ATTRIBUTES, ItemAttributesFragment.FragmentTag, Resource.String.atag_ItemDetailTab_ItemDetails), 0);
        }
        else
        {
          // Drops an Attributes tab left over from an earlier load whose item no longer has
          // attributes.
          RemoveTab(ItemAttributesFragment.FragmentTag);
        }

        if (_showBulk)
        {
          AddTab((RS.DETAILS, BulkItemDetailsFragment.FragmentTag, Resource.String.atag_ItemDetailTab_ItemDetails), _tabLayout.TabCount);
        }
        else
        {
          AddTab((RS.DETAILS, ItemDetailsFragment.FragmentTag, Resource.String.atag_ItemDetailTab_ItemDetails), _tabLayout.TabCount);
        }
        AddTab((RS.PRICING, ItemPricingFragment.FragmentTag, Resource.String.atag_ItemDetailTab_ItemPricing), _tabLayout.TabCount);
        if (_showBulk == false)
        {
          AddTab((RS.NOTES, EditItemNotes.ItemNotesListFragment.FragmentTag, Resource.String.atag_ItemDetailTab_ItemNotes), _tabLayout.TabCount);
        }
        // An out-of-range saved index makes GetTabAt return null, and the null-conditional skips
        // the selection.
        _tabLayout.GetTabAt(_selectedTabIndex)?.Select();
      }
    }
    #endregion

    #region on model loaded
    /// <summary>
    /// Every model rebuilds the tabs; only a single-item model fills the header fields.
    /// </summary>
    private void OnItemLoaded(AbstractItemDetailModel item)
    {
      SetupTabs(View);
      if (item is ItemDetailModel singleItem)
      {
        LoadDescriptionIntoView(singleItem);

        string curSym = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();
        // Price is shown with the project's current currency symbol and two decimal places.
        _itemPrice.Text = CurrencyUtil.GetFormattedCurrency(singleItem.Price, curSym, 2);
        _perUnit.Visibility = ViewStates.Visible;
        _itemShowMore.Visibility = ViewStates.Visible;
        _itemDefComplete = singleItem.ItemDefinition;

        SetDefinitionExpanded(_definitionExpanded);

        // The listener is set again on each load; each tap flips the expanded state.
        _itemShowMore.SetOnClickListener(new OnClickListener { OnClickAction = (view) => SetDefinitionExpanded(!_definitionExpanded) });
      }
    }

    /// <summary>
    /// With attributes, the title comes from SuperItemName and catsel goes to the subtitle; without
    /// attributes, or when catsel is null, catsel becomes the title and the subtitle is hidden.
    /// </summary>
    private void OnCatSelLoaded(string catsel)
    {
      if (EditViewModel.HasAttributes == false || catsel == null)
      {
        _itemTitle.Text = catsel;
        _itemSubTitle.Visibility = ViewStates.Gone;
      }
      else
      {
        _itemSubTitle.Text = catsel;
        _itemSubTitle.Visibility = ViewStates.Visible;
      }
    }

    private void OnImageLoaded(Android.Net.Uri uri)
    {
      // If the provider, its manager or its view is null, the image is not set.
      _provider?.ProvideManager()?.View?.SetDetailsToolbarImage(uri);
    }

    private void LoadDescriptionIntoView(ItemDetailModel singleItem)
    {
      _itemDescription.Text = singleItem.Description;
      // A custom item being added runs a similar-item search on every text change; an existing
      // item saves its description when focus leaves the field; a non-custom item in add mode gets
      // neither listener.
      if (singleItem.IsCustomItem && singleItem.IsAddMode)
      {
        _itemDescription.SetChangeListener(new XactEditTextChangeListener { OnChangeAction = (sender) => OnDescriptionTextChanged() });
      }
      else if (!singleItem.IsAddMode)
      {
        _itemDescription.SetFocusListener(new XactEditTextFocusListener { OnFocusChangeAction = (sender, hasFocus) => OnDescriptionFocusChange(hasFocus) });
      }
    }

    private void OnUnitLoaded(IUnitData unitData)
    {
      _perUnit.Text = $"/ {unitData.SelectedUnitName}";
    }

    private void OnSearchResult(int searchResultCount)
    {
      // Does nothing before the views are bound.
      if (_similarItemsLayout != null)
      {
        _similarItemsText.Text = RS.FOUND_SIMILAR_ITEMS(searchResultCount);
        // The banner is shown only for a positive count.
        _similarItemsLayout.Visibility = searchResultCount > 0 ? ViewStates.Visible : ViewStates.Gone;
      }
    }
    #endregion

    #region Tab management

    /// <summary>
    /// A position of 0 puts the tab first, and _tabLayout.TabCount appends it; a tab whose tag is
    /// already present is left where it is.
    /// </summary>
    private void AddTab((string Name, string Tag, int ResourceId) view, int position)
    {
      var existingTab = FindTabWithTag(view.Tag);
      if (existingTab == null)
      {
        var fragmentTab = _tabLayout.NewTab().SetText(view.Name);
        fragmentTab.SetTag(view.Tag);
        fragmentTab.SetContentDescription(Resources.GetString(view.ResourceId));
        _tabLayout.AddTab(fragmentTab, position);
      }
    }

    private void RemoveTab(string tag)
    {
      var existingTab = FindTabWithTag(tag);
      if (existingTab != null)
      {
        _tabLayout.RemoveTab(existingTab);
      }
    }

    private TabLayout.Tab FindTabWithTag(string tag)
    {
      // Linear scan that compares tags as strings; with no tab layout, the loop condition is false
      // and null is returned.
      for (int i = 0; i < _tabLayout?.TabCount; i++)
      {
        var tab = _tabLayout?.GetTabAt(i);
        if (tab?.Tag?.ToString() == tag)
        {
          return tab;
        }
      }

      return null;
    }
    #endregion

    #region show more
    /// <summary>
    /// Example: with 200 characters collapsed, the first 150 are shown plus "..." and SHOW MORE;
    /// with 100 characters, the full text is shown with no ellipsis; expanded, the full text is
    /// shown with SHOW LESS.
    /// </summary>
    private void SetDefinitionExpanded(bool expanded)
    {
      _definitionExpanded = expanded;
      if (_definitionExpanded)
      {
        _itemDetails.Text = _itemDefComplete;
        _itemShowMore.Text = RS.SHOW_LESS.ToUpper();
      }
      else if (_itemDefComplete.Length > MaxCharToShowOnLoadOfItemDef)
      {
        _itemDetails.Text = _itemDefComplete.Substring(0, System.Math.Min(_itemDefComplete.Length, MaxCharToShowOnLoadOfItemDef)) + "...";
        _itemShowMore.Text = RS.SHOW_MORE.ToUpper();
      }
      else
      {
        _itemDetails.Text = _itemDefComplete.Substring(0, System.Math.Min(_itemDefComplete.Length, MaxCharToShowOnLoadOfItemDef));
        _itemShowMore.Text = RS.SHOW_MORE.ToUpper();
      }
    }
    #endregion

    #region edit item changed data
    /// <summary>
    /// Empty because the observers registered in OnStart drive all loading.
    /// </summary>
    protected override void LoadItemData() {}

    private void SaveItemDescription()
    {
      // In bulk mode _detailsViewModel is never assigned in OnStart, so this guard is needed.
      if (!_showBulk)
      {
        _detailsViewModel.UpdateDescription(_itemDescription.Text);
      }
    }

    /// <summary>
    /// The description is saved first, then the visible tab's fragment flushes its own edits if it
    /// implements IChangeSaver.
    /// </summary>
    protected override void SaveItemData()
    {
      SaveItemDescription();
      (GetCurrentSubFragment() as IChangeSaver)?.SavePendingChangesToViewModel();
    }

    protected override bool ItemHasChanges()
    {
      return EditViewModel.HasItemChanged();
    }

    private void OnSuperItemNameLoaded(string superItemName)
    {
      _itemTitle.Text = superItemName;
    }

    private void OnDescriptionTextChanged()
    {
      // Hides the stale banner until the new count arrives through SimilarItemCount.
      _similarItemsLayout.Visibility = ViewStates.Gone;
      _detailsViewModel.SearchByDescription(_itemDescription.Text);
    }

    private void OnDescriptionFocusChange(bool hasFocus)
    {
      if (!hasFocus)
      {
        SaveItemDescription();
      }
    }
    #endregion

    #region on click actions
    private void OnClickSimilarItems()
    {
      // The keyboard is closed before the search is handed to the manager.
      UiDisplayUtil.CloseSoftKeyboard(Context, View);
      _provider?.ProvideManager()?.SearchSimilarItems(_itemDescription.Text);
    }

    private void OnClickCancelSimilarItems()
    {
      _similarItemsLayout.Visibility = ViewStates.Gone;
    }
    #endregion

    #region back button
    public override bool OnBackButton()
    {
      // Saves before the base class handles the back press.
      SaveItemDescription();
      return base.OnBackButton();
    }
    #endregion

    #region TabLayout.IOnTabSelectedListener implementation
    public void OnTabReselected(TabLayout.Tab tab) { }

    public void OnTabSelected(TabLayout.Tab tab)
    {
      var tag = tab.Tag.ToString();
      // A fresh fragment is created for the tag with no arguments each time a tab is selected.
      ReplaceCurrentFragment(_estimateFragmentFactory.CreateFragment(tag, null), tag);

      if (tag == EditItemNotes.ItemNotesListFragment.FragmentTag)
      {
        // The toolbar is collapsed when the Notes tab is selected.
        _provider?.ProvideManager()?.View?.CollapseToolbar();
      }
    }

    public void OnTabUnselected(TabLayout.Tab tab) { }
    #endregion

    public void Store(Bundle bundle, string uniqueKey = null)
    {
      // Only the selected tab position is stored, under a fixed key.
      bundle.PutInt(SelectedTabIndexKey, _tabLayout.SelectedTabPosition);
    }

    public void Retrieve(Bundle bundle, string uniqueKey = null)
    {
      // A null bundle keeps the current index; a bundle without the key yields 0.
      _selectedTabIndex = bundle?.GetInt(SelectedTabIndexKey, 0) ?? _selectedTabIndex;
    }
  }
}
