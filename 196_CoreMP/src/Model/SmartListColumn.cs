#region

using System;
using System.ComponentModel;
using System.Windows;

#endregion

namespace Core.MP.Model {
  /// <summary>
  /// The purpose of this class is to store a column element inside a SmartList.
  /// It includes things such as sortable, filterable, resizable, etc.
  /// </summary>
  public class SmartListColumn : INotifyPropertyChanged {
    /// <summary>
    /// This property specifies the current sorting order of a column.
    /// In order to fire OnChange if this is modified, we store the actual value in _sortState.
    /// </summary>
    /// <returns></returns>
    private SortingState _sortState;

    #region Fields
    /// <summary>
    /// The internal storage of the Visible property.
    /// </summary>
    /// <returns></returns>
    private bool _isVisible;

    /// <summary>
    /// The internal storage of the Width property.
    /// </summary>
    /// <returns></returns>
    private int _width;

    /// <summary>
    /// The internal storage of the Proportion property.
    /// </summary>
    /// <returns></returns>
    private int? _fillWidthProportion;

    /// <summary>
    /// The internal storage of the DisplayName property
    /// </summary>
    /// <returns></returns>
    private string _displayName;
    #endregion

    #region Events

    // Summary:
    //     Occurs when a property value changes.
    /// To fire ChangedProperty event.
    /// view-source:https://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.propertychanged(v=vs.110).aspx#Anchor_0
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Constructor

    /// <summary>
    /// A sortable, resizable, visible, read-only column, neither groupable nor filterable (what most lists pass).
    /// </summary>
    public SmartListColumn(string uniqueName, string displayName, Type type)
      : this(uniqueName, displayName, type, true, false, false, true, true, true) {
    }

    public SmartListColumn(string uniqueName, string displayName, Type type, bool isSortable, bool isGroupable,
      bool isFilterable, bool isResizable, bool isVisible, bool isReadOnly) {
      // AutoWidth is set first because the Width and FillWidthProportion setters clear it. An
      // initializer such as { Width = 150 } runs after this body and turns AutoWidth off.
      AutoWidth = true;
      UniqueName = uniqueName;
      DisplayName = displayName;
      DataType = type;
      IsSortable = isSortable;
      IsGroupable = isGroupable;
      IsFilterable = isFilterable;
      IsResizable = isResizable;
      // The field is written directly, so no IsVisible change event fires while the object is
      // being built.
      _isVisible = isVisible;
      IsReadOnly = isReadOnly;
      // SortState starts at None even though None is the last enum member, so
      // default(SortingState) would be Ascending.
      SortState = SortingState.None;
      TextAlignment = TextAlignment.Left;
    }
    #endregion

    #region Properties

    #region Display
    /// <summary>
    /// Whether the column should show on the SmartList
    /// </summary>
    /// <returns></returns>
    public bool IsVisible {
      // A true AlwaysHidden wins over the stored flag, so setting IsVisible to true can still read
      // back false. The change event fires with the stored flag, not the combined result.
      get {
        return _isVisible && !AlwaysHidden;
      }
      set {
        _isVisible = value;
        OnChange("IsVisible");
      }
    }
    #endregion

    #region Miscellaneous Information
    /// <summary>
    /// <para>
    /// The UniqueName is used for unique column ID's within the same group of columns (those on the same SmartList)
    /// For Example, passing an object of type InventoryTable to SmartList/CreateList(), will put columns on the SmartList
    /// named after the properties inside InventoryTable
    /// </para>
    /// If the column doesn't exist in passed object, the data on the column will be blank.
    /// </summary>
    /// <returns></returns>
    public string UniqueName { get; set; }

    /// <summary>
    /// This is the human readable version of the UniqueName, i.e. spelled out with spaces and properly capitialized,
    /// such as the header in a column on a table
    /// </summary>
    /// <returns></returns>
    public string DisplayName {
      get {
        return _displayName;
      }
      set {
        _displayName = value;
        OnChange("DisplayName");
      }
    }

    /// <summary>
    /// The custom CellTemplate is put
    /// </summary>
    /// <returns></returns>
    public bool HasCustomTemplate { get; set; }
    #endregion

    #region Capabilities
    /// <summary>
    /// <para>
    /// Determines whether or not the column can be grouped relative to another column.
    /// </para>
    /// It must also have something set to it in order for it to be grouped properly
    /// </summary>
    /// <returns></returns>
    public bool IsGroupable { get; set; }
    /// <summary>
    /// Whether the column should be grouped when loading the SmartList
    /// </summary>
    /// <returns></returns>
    public bool IsGroupedInitially { get; set; }

    /// <summary>
    /// Determines whether or not the column can be ascend/descend-ed
    /// </summary>
    /// <returns></returns>
    public bool IsSortable { get; set; }

    /// <summary>
    /// Determines whether or not rows of this column can be filtered
    /// </summary>
    /// <returns></returns>
    public bool IsFilterable { get; set; }

    /// <summary>
    /// Determines whether or not the column can be resized (i.e. proportion or width be manually edited)
    /// </summary>
    /// <returns></returns>
    public bool IsResizable { get; set; }

    /// <summary>
    /// Only the constructor sets this; nothing in this class reads it.
    /// </summary>
    public bool IsReadOnly { get; set; }
    #endregion

    #region Data Type
    /// <summary>
    /// The Type that is expected for the treeList to expect based on this column's information.
    /// See TreeListColumn
    /// </summary>
    /// <returns></returns>
    public Type DataType { get; set; }
    #endregion

    #region Width
    /// <summary>
    /// When true, signifies that the column width hasn't been changed, so autogenerate the width for column.
    /// </summary>
    /// <returns></returns>
    public bool AutoWidth { get; set; }

    /// <summary>
    /// Format string to be used when displaying column values
    /// </summary>
    /// <returns></returns>
    public string FormatString { get; set; }

    /// <summary>
    /// Column width, defined explicity.
    /// </summary>
    /// <value>
    /// If AutoWidth is set to true, this value can be used as a base for the column width, but is otherwise not used.
    /// </value>
    /// <returns></returns>
    public int Width {
      // Width does not raise PropertyChanged, so a bound view does not see a new width until
      // something else refreshes it.
      get {
        return _width;
      }
      // Any assignment, even 0 or the current value, switches the column to an explicit width.
      set {
        _width = value;
        AutoWidth = false;
      }
    }

    /// <summary>
    /// When the column width is AutoFit, this determines the proporiton of the column to the total width allowed.
    /// </summary>
    /// <returns></returns>
    public int? FillWidthProportion {
      get {
        return _fillWidthProportion;
      }
      // Assigning null still clears AutoWidth; it does not restore automatic sizing.
      set {
        _fillWidthProportion = value;
        AutoWidth = false;
      }
    }
    /// <summary>
    /// If the column width is AutoFit, this determines how small the column can go.
    /// </summary>
    /// <returns></returns>
    public int? MinWidth { get; set; }

    /// <summary>
    /// If the column width is AutoFit, this determins how big the column can go.
    /// </summary>
    /// <returns></returns>
    public int? MaxWidth { get; set; }
    #endregion

    #region Other
    /// <summary>
    /// Determines whether or not the column can be shown to the user
    /// </summary>
    /// <returns></returns>
    public bool AlwaysHidden { get; set; }

    /// <summary>
    /// Determines whether the column can be sorted based on distinct criteria and methods.
    /// </summary>
    /// <returns></returns>
    public bool IsCustomSortingEnabled { get; set; }
    #endregion

    #region Column Sorting
    /// <summary>
    /// This property specifies the current sorting order of a column. In order to fire OnChange if this is modified, we store the actual value in _sortState.
    /// </summary>
    /// <returns></returns>
    public SortingState SortState {
      get {
        return _sortState;
      }
      set {
        _sortState = value;
        OnChange("SortState");
      }
    }

    /// <summary>
    /// Indicates what property on the row object control the Column's sorting
    ///  Role: To provide the correct data to the SmartList's sorting algorithm
    /// </summary>
    /// <returns></returns>
    public String SortMemberPath { get; set; }
    #endregion

    #region Column Alignment
    /// <summary>
    /// Alignment of the text inside the column
    /// </summary>
    /// <returns></returns>
    public TextAlignment TextAlignment { get; set; }
    #endregion
    #endregion

    #region Methods
    /// <summary>
    /// Notifies DataBinding Mechanisms that property PropertyName has changed
    /// </summary>
    /// <param name="propertyName">The property that was changed</param>
    private void OnChange(string propertyName) {
      // The handler is copied to a local so that a subscriber detaching between the null check and
      // the call cannot cause a null invocation.
      var handler = PropertyChanged;

      // If there is anything listening to PropertyChanged.PropertyChanged
      // run the handler with the origin's and args.propertyName.
      if (handler != null) {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    #region Enums
    /// <summary>
    /// Specifies the SortOrder of a column
    /// </summary>
    public enum SortingState {
      /// <summary>
      /// The member order fixes the numbers Ascending = 0, Descending = 1 and None = 2. Reordering
      /// changes default(SortingState) and any value stored as an integer.
      /// </summary>
      Ascending,
      Descending,
      None
    }
    #endregion
  }
}
