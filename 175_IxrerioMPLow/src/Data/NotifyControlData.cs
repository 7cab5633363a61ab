using Core.Sys;

namespace Ixrerio.MP.Low.Data
{
  /// <summary>
  /// These are Controls useful for navigation to a specific area on the Navigation Header.
  /// </summary>
  public class NotifyControlData
  {
    private const string Separator = "|";
    private string[] _stringArray;
    /// <summary>
    /// -1 means nothing has been read yet; each successful Try call moves forward one segment.
    /// </summary>
    private int CurrentIndex { get; set; } = -1;
    private string CurrentValue => StringArray[CurrentIndex];

    public string Path { get; }

    /// <summary>
    /// This is a representation of what you'd be setting the <see cref="Path"/> to.
    /// </summary>
    /// <value>The value to set.</value>
    public object ValueToSet { get; }

    /// <summary>
    /// Gets an array of parsed by the <see cref="Separator"/> value.
    /// </summary>
    private string[] StringArray => _stringArray ?? (_stringArray = Path.Split(Separator.ToCharArray()));

    /// <summary>
    /// Stays false for a path with no segments left, and turns false once the last segment has been
    /// read.
    /// </summary>
    public bool HasMorePathToUse => HasPath && CurrentIndex != StringArray.Length - 1;
    public bool HasPath => !Path.IsNullOrEmpty();

    /// <summary>
    ///  NotifyControl is used for navigation further right on the Navigation breadcrumb bar.
    /// </summary>
    /*
     * 
     * Estimate/rootItem2
     * Estimate/ItemList/item2
     * ITEM >   DESC>
     *   Estimate
     *    |_ RootItem1
     *      |_ RootItem2
     *        |_Undefined Item 2
     *        |_Undefined Item 3
     *        |_Undefined Item 4
     *           |_Undefined Item 4-A
     *      |_ RootItem3
     * 
     * 
     */
    /// <param name="menuPath">
    /// Used with the expectation that you also have a nontrivial amount of nesting between Menu Items.
    /// For instance, assume a Menu has Children Menus as Choices. Setting this value to {0,1} would set the
    /// view to [Estimate][0] item, [Estimate 1][1] item, essentially at a 2-3 place. Note how this triggers the DataContext view,
    /// assuming that path resolves.
    /// </param>
    /// <param name="uiItemPath">
    /// Meant for UI Controls being available to the dashboard.
    /// Equivalent to the navigation dashboard path. [0][1]
    /// </param>
    public NotifyControlData(int[] menuPath, string[] uiItemPath, object valueToSet = null)
    {
      // Menu indices come before UI names, so {2,0} and {"Grid"} give "2|0|Grid". The Try methods
      // tell them apart by whether a segment parses as an int.
      Path = ConstructMenuItemPath(menuPath) + Separator + ConstructUiItemPath(uiItemPath);
      ValueToSet = valueToSet;
    }

    public NotifyControlData(string path, object valueToSet = null)
    {
      Path = path;
      ValueToSet = valueToSet;
    }

    public string ConstructMenuItemPath(params int[] menuItems)
    {
      return string.Join(Separator, menuItems);
    }

    public string ConstructUiItemPath(params string[] uiItems)
    {
      return string.Join(Separator, uiItems);
    }

    /// <summary>
    /// Retrieves a value if it exists, and assigns <paramref name="newVal" />
    /// </summary>
    public bool TryGetValueToSet<T>(out T newVal) where T : class
    {
      newVal = ValueToSet as T;
      return newVal != null;
    }

    public bool TryGetValueAsInt(out int newVal)
    {
      newVal = 0;
      // The value is read back through ToString, so both a boxed int and the text "5" succeed.
      return ValueToSet != null && int.TryParse(ValueToSet.ToString(), out newVal);
    }

    public bool TryGetValueAsBool(out bool newVal)
    {
      newVal = false;
      return ValueToSet != null && bool.TryParse(ValueToSet.ToString(), out newVal);
    }

    public bool TryGetNextIntInPath(out int nextValue)
    {
      if (!TryIncrementIndex())
      {
        nextValue = -1;
        return false;
      }

      // A segment that is not numeric is put back, so a following TryGetNextString can read it.
      if (int.TryParse(CurrentValue, out nextValue))
        return true;

      CurrentIndex--;
      nextValue = -1;
      return false;
    }

    public bool TryGetNextString(out string nextValue)
    {
      nextValue = "";

      if (!TryIncrementIndex())
        return false;

      int dummy;
      // Numeric segments are refused and put back. A UI name made only of digits can therefore
      // never be read as a string.
      if (int.TryParse(CurrentValue, out dummy))
      {
        CurrentIndex--;
        return false;
      }

      nextValue = CurrentValue;

      return true;
    }

    private bool TryIncrementIndex()
    {
      if (!Path.IsNullOrEmpty())
      {
        var length = StringArray.Length;
        // The index is raised before the comparison. When the segments run out, the decrement
        // below undoes it so the index stays on the last one read.
        if (length > ++CurrentIndex)
          return true;
      }

      // On an empty path the index drops below -1. Later calls raise and then lower it again, so
      // they keep failing.
      CurrentIndex--;

      return false;
    }
  }
}
