using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Core.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Model;
// The menu titles are Ixrerio's strings (Ixrerio.Data.Res); the saved/unsaved status strings are Core.Data.Res's, as the
// estimate menu creator (136) sets them.
using RC = Ixrerio.Data.Res.RC;
using RS = Core.Data.Res.RS;

namespace Ixrerio.MP.Low.Menu.MenuItemBases
{

  /// <summary>
  /// MenuItemBase represents a generic item of a menu.
  /// This could be a menu directly in the Dashboard, or even a UI Element.
  /// This is an important interface in UI2, because most things are classes of a MenuItem,
  /// even the UI Elements themselves.
  ///
  /// NOTES:
  /// 1) Likewise, this is a heavily layered class.  There are a multitude of properties and methods.
  /// </summary>
  /// <remarks> MenuItemBase is the Interface for anything that can be put into a 'Menu'</remarks>
  public abstract class MenuItemBase : INotifyPropertyChangedHandler, INotifyPropertyChanged, IDisposable
  {
    #region Delegates

    /// <summary>
    /// Signature of the control factory stored in Init; it receives the current control and the
    /// data context for it.
    /// </summary>
    public delegate Control InitFunc(Control currControl, object dataContext);

    #endregion

    /// <summary>
    /// Joins PathId values into Path, so a child of "2|5" with PathId 3 gets "2|5|3".
    /// NotifyControlData splits on the same character.
    /// </summary>
    public const char PathSeparator = '|';
    private bool _isAvailable = true;
    private bool _shouldNavigateTo = true;
    private bool _isEnabled = true;

    private bool _showWarning;
    private bool _showSearch;
    private string _searchTitle;
    private string _warningText;
    private bool _warningIsIcon;
    private string _uniqueMenuGroupID;
    protected string _searchText;
    private string _path;
    private IEnumerable<string> _resourceDescriptions;

    /// <summary>
    /// Shared by every menu item and keyed by MenuGroupId, so all items of one group show the same
    /// status. Entries are never removed in the shown code.
    /// </summary>
    static readonly ConcurrentDictionary<string, string> _titleStatus = new ConcurrentDictionary<string, string>();

    #region Public Properties

    /// <summary>
    /// Track the Enum type that represents this Menu.
    /// </summary>
    /// <value>The menu item type.</value>
    public MenuItemType MenuItemType { get; protected set; }

    /// <summary>
    /// Should Crete and Select the underlying UserControl.
    /// </summary>
    /// <value><c>false</c> if [should navigate to]; otherwise, <c>true</c>.</value>
    public bool ShouldNavigateTo
    {
      // Any OverrideClickEventAction makes this false whatever was set, since the action takes the
      // place of navigating.
      get => _shouldNavigateTo && OverrideClickEventAction == null;
      set => _shouldNavigateTo = value;
    }

    /// <summary>
    /// Gets or sets a value to prevent this MenuItem from taking the cached data for the Search.
    /// </summary>
    /// <value><c>true</c> if [allow caching]; otherwise, <c>false</c>.</value>
    /// <remarks>
    /// An example of fields that may use cached values are Project Info fields where Project Info may have not been cached.
    /// </remarks>
    public bool AllowCaching { get; set; } = true;

    /// <summary>
    /// Gets or sets the margin of the control.
    /// </summary>
    /// <value>The control margin.</value>
    public virtual Thickness ControlMargin { get; set; } = new Thickness(0);

    // For anyone trying to add a new class inheriting from this the set ability is on purpose to allow within IDashboardNav
    /// <summary>
    /// If a Menu or Menu Item has an Override Action, it will replace the directly clicking into the Menu Item.
    /// </summary>
    /// <value>The override click event action.</value>
    public Action<object> OverrideClickEventAction { get; set; }

    /// <summary>
    /// Gets or sets data to pass into <see cref="OverrideClickEventAction"/>
    /// </summary>
    /// <value>The override click parameter.</value>
    public object OverrideClickParameter { get; set; }

    /// <summary>
    /// Gets or sets the execute search action.  This is a Command that will be executed when a Search Item is selected.
    /// </summary>
    /// <value>The execute search action.</value>
    public ICommand ExecuteSearchAction { get; set; }

    /// <summary>
    /// A command that can be invoked to actually call the <see cref="ExecuteSearchAction"/> command.
    /// </summary>
    /// <value>The notify control.</value>
    public INotifyControl NotifyControl { get; set; }
   
    /// <summary>
    /// Gets or sets the focus search box. Action to perform when a request has come in to focus the Search Box.
    /// </summary>
    /// <value>The focus search box.</value>
    public Action FocusSearchBox { get; set; }

    /// <summary>
    /// Gets or sets the refresh UI. Action to perform when a request has come in to Refresh the UI.
    /// </summary>
    /// <value>The refresh UI.</value>
    public Action RefreshUI { get; set; }

    /// <summary>
    /// Gets or sets the save before refresh action.
    /// Use this to attempt to save before a refresh, upon returning to a menu for example.
    /// If you are creating new presenter, you will need to override this and set this property to your SaveChanges Method.
    /// </summary>
    /// <value>The save before refresh action.</value>
    public Action SaveBeforeRefreshAction { get; set; } = () => { };

    /// <summary>
    /// Gets or sets the init.
    /// </summary>
    /// <value>The init.</value>
    [CanBeNull]
    public InitFunc Init { private get; set; }

    /// <summary>
    /// Created lazily and cached; nothing in the shown code adds to it, so derived types that need
    /// descriptions have to fill it themselves.
    /// </summary>
    public IEnumerable<string> ResourceDescriptions =>
      _resourceDescriptions ?? (_resourceDescriptions = new List<string>());

    /// <summary>
    /// Resource Key to identify your description for the Search.
    /// </summary>
    /// <value>The raw des.</value>
    public string SearchDescriptionKey { get; set; }

    /// <summary>
    /// Gets or sets the title resource key used for the Search.
    /// When not set, defaults to <see cref="Title"/>
    /// </summary>
    /// <value>The search title.</value>
    public string SearchTitleKey
    {
      get
      {
        // Once read, the Title in effect at that moment is cached, so a later Title change is not
        // picked up unless this is set again.
        if (string.IsNullOrEmpty(_searchTitle)) _searchTitle = Title;
        return _searchTitle;
      }
      set => _searchTitle = value;
    }

    /// <summary>
    /// Gets the unique id of the MenuGroup that this item belongs to.
    /// </summary>
    /// <value>The unique identifier.</value>
    public string MenuGroupId
    {
      get
      {
        // A child takes its parent's group id so a whole subtree shares one id and therefore one
        // TitleStatus. A root gets a fresh Guid, and this happens once.
        if (_uniqueMenuGroupID.IsNullOrEmpty())
          _uniqueMenuGroupID = ParentMenu?.MenuGroupId ?? Guid.NewGuid().ToString();

        return _uniqueMenuGroupID;
      }
    }

    /// <summary>
    /// Gets or sets the type of the init.
    /// </summary>
    /// <value>The type of the init.</value>
    public MenuItemInitType InitType { get; set; }

    /// <summary>
    /// Gets or sets the resource Title for this element.
    /// If you would like the Navigation Header to update this, it needs to bind to 'Menu.Title', not 'Menu.MenuItem.Title'
    /// </summary>
    /// <value>The title.</value>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets an optional override of <see cref="Title"/>, use with caution,
    /// as this currently only does anything within the NavigationHeader breadcrumb bar.
    /// You can 'hide' this by setting it to whitespace.
    /// </summary>
    /// <value>The title.</value>
    public string HeaderTitle { get; set; }

    /// <summary>
    /// Gets the title status icon.
    /// This is an icon that is shown near the title to soley convey the current edit state.
    /// This only returns the text for the icon, and the font will need to be set to the VibraniumIcons font
    /// </summary>
    public string TitleStatusIcon
    {
      get
      {
        // Any status other than the two known resource strings falls through to an empty icon.
        if (TitleStatus.Equals(RS.SAVED))
          return "VV";
        else if (TitleStatus.Equals(RS.YOU_HAVE_UNSAVED_CHANGES))
          return "";
        return "";
      }
    }

    /// <summary>
    /// Gets the SolidColorBrush associated to the icon.
    /// Based on the title status a color will be returned.
    /// </summary>
    public SolidColorBrush TitleStatusIconColor
    {
      get
      {
        // The green brush is built anew on every read.
        if (TitleStatus.Equals(RS.SAVED))
          return (SolidColorBrush)new BrushConverter().ConvertFrom("#00B16A");
        else if (TitleStatus.Equals(RS.YOU_HAVE_UNSAVED_CHANGES))
          return Brushes.Blue;
        return Brushes.Black;
      }
    }

    /// <summary>
    /// Gets or sets the title status.
    /// This determines the text shown in the title along side the title status icon.
    /// The Menu Group ID is used to help make this unique for all MenuItems.
    /// </summary>
    /// <value>The title status.</value>
    public string TitleStatus
    {
      // GetOrAdd stores an empty string for a group on first read, so the Equals checks in the
      // icon getters never see null here.
      get { return _titleStatus.GetOrAdd(MenuGroupId, string.Empty); }
      set
      {
        // Setting the status refreshes this item only; other items in the same group are not
        // notified.
        _titleStatus.AddOrUpdate(MenuGroupId, value, (k, v) => value);
        Refresh();
      }
    }

    /// <summary>
    /// Gets or sets the header title control.
    /// This is a custom control that will end up in the header after pop up menu's <see cref="EstimateMenuItemBase.HeaderControlBar"/>
    /// e.g. (Estimate |->2 of 45 Labor Table | &lt;Control? Added&gt;)
    /// </summary>
    /// <value>The header title control.</value>
    public Control HeaderTitleControl { get; set; }

    /// <summary>
    /// Gets or sets the image source.
    /// This is a Geometry String from the Vibranium Icon font.
    /// </summary>
    /// <value>The image url.</value>
    public string ImageSource { get; set; }

    /// <summary>
    /// This is a property to control whether a menu item is just an indented list item in
    /// the dashboard navigation (FlipImage == false) or if the menu item has a picture,
    /// or as you might call it, a "menu item" (FlipImage == true) 
    /// </summary>
    /// <value><c>true</c> if [flip image]; otherwise, <c>false</c>.</value>
    public bool FlipImage { get; set; }

    /// <summary>
    /// Gets the path of where on the dashboard navigation this menu item should be embedded.
    /// </summary>
    /// <value>The path.</value>
    public string Path
    {
      get
      {
        // Built lazily from ParentPath, which the constructor fills from the parent's Path.
        // Changing ParentPath after the first read has no effect.
        if (string.IsNullOrEmpty(_path))
        {
          // A root with PathId 4 gives "4". Under ParentPath "4|1" it gives "4|1|4".
          _path = string.IsNullOrEmpty(ParentPath) ? PathId.ToString() : ParentPath + PathSeparator + PathId;
        }
        return _path;
      }
    }

    /// <summary>
    /// Gets the path of the parent node upon construction. It is essentially the concatenation of all the ancestors
    /// of the node in a certain direction
    /// </summary>
    /// <value>The parent path.</value>
    public string ParentPath { get; set; }

    /// <summary>
    /// Gets the path identifier of the current node upon the construction of the node. This indicates the ordering
    /// in which this node come before/after its siblings
    /// </summary>
    /// <value>The path identifier.</value>
    public int PathId { get; private set; }

    /// <summary>
    /// Gets the Automation ID for referencing this in UI Automation.
    /// </summary>
    /// <value>The automation ID.</value>
    public string AutomationID { get; private set; }

    /// <summary>
    /// Gets or sets a value used to load any application overhead that exists when the Menu Item is Navigated into.
    /// This may include things such as Validation, Applying Discounts, Recalculations.
    /// </summary>
    /// <value><c>true</c> if initializing; otherwise, <c>false</c>.</value>
    public bool Initializing { get; set; }

    /// <summary>
    /// Gets or sets the value for whether this MenuItem is available for use or not.
    /// A Menu Element may be unavailable if the item isn't supported within the UI, or if it is unsupported within the software.
    /// When False, any search results, or any dashboard navigation will not appear for the user.
    /// </summary>
    /// <value><c>true</c> if this instance is available; otherwise, <c>false</c>.</value>
    public bool IsAvailable
    {
      get { return _isAvailable; }
      set
      {
        _isAvailable = value;
        OnChange(() => IsAvailable);
      }
    }

    /// <summary>
    /// This property is more user permission and device based. 
    /// </summary>
    /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
    public bool IsEnabled
    {
      get { return _isEnabled; }
      set
      {
        _isEnabled = value;
        OnChange(() => IsEnabled);
      }
    }

    /// <summary>
    /// Indicates whether an item is exposed within the application search.
    /// </summary>
    /// <value><c>true</c> if [show search]; otherwise, <c>false</c>.</value>
    public bool ShowSearch
    {
      get { return _showSearch; }
      set
      {
        _showSearch = value;
        OnChange(nameof(ShowSearch));
      }
    }

    /// <summary>
    /// Indicate whether Warning shows in the Dashboard Nav
    /// </summary>
    /// <value><c>true</c> if [show warning]; otherwise, <c>false</c>.</value>
    /// <remarks>Shows Warning Text</remarks>
    public bool ShowWarning
    {
      get { return _showWarning; }
      set
      {
        _showWarning = value;
        OnChange(nameof(ShowWarning));
      }
    }

    /// <summary>
    /// Gets or sets the warning text.
    /// </summary>
    /// <value>The warning text.</value>
    public string WarningText
    {
      get { return _warningText; }
      set
      {
        _warningText = value;
        OnChange(nameof(WarningText));
      }
    }

    /// <summary>
    /// This is a backing field for us in the UI to display when the warning icon is the warning.
    /// </summary>
    /// <value>The warning data.</value>
    public object WarningData { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [warning is icon].
    /// </summary>
    /// <value><c>true</c> if [warning is icon]; otherwise, <c>false</c>.</value>
    public bool WarningIsIcon
    {
      get { return _warningIsIcon; }
      set
      {
        _warningIsIcon = value;
        OnChange(nameof(WarningIsIcon));
      }
    }

    /// <summary>
    /// Check to see if the menu item or its ancestors are active. This property is used to highlight menus after user drills down the menu hierarchy.
    /// </summary>
    /// <value><c>true</c> if this instance is ancestor of selected control; otherwise, <c>false</c>.</value>
    public virtual bool IsAncestorOfSelectedControl => IsSelected;

    /// <summary>
    /// Gets a value indicating whether this instance is selected.
    /// This only will return true if you are viewing the MenuItem in question.
    /// Expected use is for highlighting the GUI of a selected Menu.
    /// </summary>
    /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
    public virtual bool IsSelected => AmISelected() ?? false;

    /// <summary>
    /// Passed in through MenuItemData and may be replaced later.
    /// </summary>
    public IXm8State Xm8State { get; set; }

    /// <summary>
    /// Gets or sets the search text.
    /// This is the text the User narrowed it down them most so far when they are searching.
    /// </summary>
    /// <value>The search text.</value>
    public virtual string SearchText
    {
      get { return _searchText; }
      set
      {
        _searchText = value;
        OnChange(nameof(SearchText));
      }
    }

    /// <summary>
    /// Gets or sets the search hint text.
    /// This is the text that will assist the User in what they could be looking for.
    /// </summary>
    public string SearchHintText { get; set; }

    /// <summary>
    /// Gets or sets a <see cref="KeyPressedData"/> useful to emulate someone else receiving a KeyPress.
    /// This is useful when routing someone to a different area that wouldn't have received a KeyDown event,
    /// but those were depending on.
    /// </summary>
    /// <value>The search key shortcut.</value>
    public KeyPressedData? SearchKeyShortcut { get; set; }

    #endregion
    #region Public Methods

    /// <summary>
    /// SearchTitleKey is set to the raw key here, so search uses the key rather than the resolved
    /// Title. If the key is empty, SearchTitleKey falls back to Title when read.
    /// </summary>
    protected MenuItemBase(MenuItemData data)
    {
      AutomationID = data.AutomationId;
      ImageSource = data.ImageSource;
      SearchTitleKey = data.ResourceKey;
      ParentMenu = data.Parent;

      // With UseRes off the key is used as display text. With it on, an empty key gives "" without
      // a resource lookup.
      Title = !data.UseRes
        ? data.ResourceKey
        : string.IsNullOrEmpty(data.ResourceKey)
          ? ""
          : RC.GetStr(data.ResourceKey);

      MenuItemType = data.Type;
      InitType = data.InitType;
      // Reading the parent's Path here fixes the parent's path, so the parent's PathId and
      // ParentPath must already be final.
      ParentPath = ParentMenu?.Path ?? string.Empty;
      PathId = data.Id;
      Xm8State = data.Xm8State;
    }

    /// <summary>
    /// Will refresh all of the Items that respond to the MenuItem being the 'selected' item.
    /// </summary>
    public virtual void RefreshSelectionListeners()
    {
      OnChange(nameof(IsSelected));
      OnChange(nameof(IsAncestorOfSelectedControl));
    }

    /// <summary>
    /// The Root of the Dashboard Navigation is the one that needs to notify all.
    /// Otherwise no one else would receive the Refresh Selection.
    /// </summary>
    public void RefreshAllSelectionListeners()
    {
      // Walks up to the root so the refresh starts at the top of the tree. Only the root raises
      // RefreshSelectionListeners in this base, and derived overrides carry it down.
      if (ParentMenu != null)
        ParentMenu.RefreshAllSelectionListeners();
      else
        RefreshSelectionListeners();
    }

    /// <summary>
    /// Adds one search entry per call, using the current title key, description key and tree path.
    /// </summary>
    public virtual void SetSearchDoc([NotNull] SearchPathsDoc searchPathsDoc)
    {
      var item = new SearchPathDoc
      {
        Title = SearchTitleKey,
        Desc = SearchDescriptionKey,
        Path = Path
      };

      item.AddSearchableResKeys(ResourceDescriptions);
      searchPathsDoc.Add(item);
    }

    #region Private Methods

    /// <summary>
    /// Attempts to resolve if the MenuItem is Selected or not.
    /// <see cref="IsSelected"/>
    /// Members that are in a selected tree, are selected as well <seealso cref="IsAncestorOfSelectedControl"/>
    /// </summary>
    /// <returns>True if this <see cref="MenuItemBase"/> is part of the navigated to path.</returns>
    protected bool? AmISelected()
    {
      // Returns null when no selector has been assigned; IsSelected treats that as not selected.
      return IsThisItemSelected?.Invoke(this);
    }

    /// <summary>
    /// Will execute those delegates subscribed to the <see cref="Leave"/> event.
    /// Will also SaveChanges if this menu has a <see cref="ISaveData.SaveAction"/>
    /// <see cref="ISaveData"/>
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    public void ExecuteLeave(object sender, EventArgs e)
    {
      // The Leave handlers run before any save, and they run even when the data context cannot
      // save.
      Leave?.Invoke(sender, e);

      if (!(GetDataContext() is ISaveData saveData)) return;
      // SaveAction runs only after SaveChanges returns, so an exception from SaveChanges skips it.
      saveData.SaveChanges();

      saveData.SaveAction?.Invoke();
    }

    /// <summary>
    /// Invokes <see cref="Enter"/> and call a Refresh <see cref="PresenterBase" />
    /// </summary>
    public virtual void RefreshAsync()
    {
      // Invoke blocks until the UI thread has run the delegate. Calling this after Dispose fails,
      // because UiThread is set to null.
      UiThread.Invoke(() =>
      {
        var presenterBase = GetDataContext() as PresenterBase;

        // An empty property name tells WPF bindings that every property changed.
        OnChange(string.Empty);
        Enter?.Invoke(null, null);

        // Invoke UI Loaded et al.
        presenterBase?.Refresh();

        RefreshUI?.Invoke();
      });
    }

    #endregion

    #region Events

    /// <summary>
    /// Gets or sets the Action of an MenuItems <see cref="IsSelected"/> value.
    /// </summary>
    /// <value>The is this item selected.</value>
    protected internal Func<MenuItemBase, bool?> IsThisItemSelected;

    /// <summary>
    /// Provides a way for calling programs to set the ParentMenu when constructing MenuItemBases in for anonymous types
    /// </summary>
    /// <value>The parent menu.</value>
    public MenuItemBase ParentMenu;

    /// <summary>
    /// Occurs when [leaving the MenuItem].
    /// </summary>
    public EventHandler Leave;

    /// <summary>
    /// Occurs when [entering the Menu Item].
    /// </summary>
    public EventHandler Enter;

    #endregion

    #region Other Events

    /// <summary>
    /// Gets the data context.
    /// This is useful for connecting a DataTemplate (<see cref="ContentControl.Content"/>) to its DataContext.
    /// For Menus, this would be the MenuItem itself.
    /// For UI Elements, this could be the same thing if you're using straight MVVM, or it could be the Presenter/Viewmodel.
    /// </summary>
    /// <returns>System.Object.</returns>
    public abstract object GetDataContext();

    /// <summary>
    /// Only the dispatcher reference is dropped; event subscribers and the static title status
    /// stay.
    /// </summary>
    public virtual void Dispose()
    {
      UiThread = null;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public void OnChange(string name)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name ?? string.Empty));
    }

    public virtual void Refresh()
    {
      OnChange(string.Empty);
    }

    public void OnChange<T>(Expression<Func<T>> propertyExpression)
    {
      INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
    }

    #endregion
    #endregion

    #region Protected Fields

    /// <summary>
    /// Captured when the object is constructed, so items should be built on the UI thread for
    /// RefreshAsync to reach the right dispatcher.
    /// </summary>
    protected Dispatcher UiThread = Dispatcher.CurrentDispatcher;

    #endregion
  }
}
