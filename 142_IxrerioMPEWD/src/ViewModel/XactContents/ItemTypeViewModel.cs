/*
 * Holds one item type's description, numeric ID, category, selector and all-departments flag as
 * bindable properties, and each setter stores the value and raises a change notification without
 * first checking whether the value differs. A shared comparer treats items as equal by Description
 * alone, and ToString joins the fields into a display label.
 */
using System.Collections.Generic;
using Core.Sys;
using GalaSoft.MvvmLight;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
  public class ItemTypeViewModel : ViewModelBase   {

    string _description;
    decimal _typeID;
    string _category;
    string _selector;
    bool _allDepts;
    #region Properties
    public string Description
    {
      get { return _description; }
      set
      {
        _description = value;
        RaisePropertyChanged("Description");
      }
    }
    public decimal TypeID
    {
      get { return _typeID; }
      set
      {
        _typeID = value;
        RaisePropertyChanged("TypeID");
      }
    }
    public string Category
    {
      get { return _category; }
      set
      {
        _category = value;
        RaisePropertyChanged("Category");
      }
    }

    public string Selector
    {
      get { return _selector; }
      set
      {
        _selector = value;
        RaisePropertyChanged("Selector");
      }
    }
    public bool AllDepts
    {
      get { return _allDepts; }
      set
      {
        _allDepts = value;
        RaisePropertyChanged("AllDepts");
      }
    }

    /// <summary>
    /// The comparer is created on first read and reused after that. Items with the same Description
    /// but different TypeID count as equal, so Distinct with this comparer keeps only the first of
    /// them.
    /// </summary>
    static IEqualityComparer<ItemTypeViewModel>_compareByDescription;
    public static IEqualityComparer<ItemTypeViewModel> CompareByDescription
    {
      get { return _compareByDescription ?? (_compareByDescription = new ItemTypeViewModelComparer()); }
    }
    #endregion 
    public override string ToString()
    {
      // Category and Selector are joined with no separator between them, so Description "Chair",
      // Category "FUR" and Selector "A" give "Chair (FURA)".
      return string.Format( "{0} ({1}{2})", Description, Category, Selector);
    }
    private class ItemTypeViewModelComparer : IEqualityComparer<ItemTypeViewModel>
    {
      public bool Equals(ItemTypeViewModel x, ItemTypeViewModel y)
      {
        return x.Description.Equals( y.Description);
      }
      public int GetHashCode(ItemTypeViewModel obj)
      {
        return obj.Description.GetHashCode();
      }
    }
  }
}
