using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;
using InfDateTime = System.DateTime;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.Model
{
  /// <summary>
  /// Backs the price-list request form: location pick lists, profile and download type, and the
  /// labels shown for the chosen location.
  /// </summary>
  public class XfrPLRequestModel : IModel
  {
    #region Instance properties, indexers, etc.

    /// <summary>
    /// The label for the city combo box.
    /// </summary>
    /// <value>'The city label.</value>
    public string CityAppearLabel { get; private set; }

    public ObservableCollection<string> Cities { get; set; }

    public string CityText { get; set; }

    public string CountryText { get; set; }

    /// <summary>
    /// The date that we're using for the pricelist that is being requested.
    /// If this is set then it replaces the pricelist that's listed in the textbox
    /// on the UI. 
    /// </summary>
    /// <value>The date.</value>
    [CanBeNull]
    public XWDateTime Date { get; set; }

    public bool IsDateVisible { get; set; }

    public ObservableCollection<string> Countries { get; set; }

    public bool IsBusy { get; set; }

    public bool IsCityChecked { get; set; }

    public bool IsCityEnabled { get; set; }

    public bool IsCodeEnabled { get; set; }

    /// <summary>
    /// Whether the custom request stack panel is visible or not.
    /// </summary>
    /// <value>true if visible.</value>
    public bool IsCustomStackPanel { get; set; }

    public bool IsStateEnabled { get; set; }

    /// <summary>
    /// Whether the fendanex request stack panel is visible or not.
    /// </summary>
    /// <value>true if visible.</value>
    public bool IsFendanexStackPanel { get; set; }

    public string PLAreaText { get; set; }

    public PLCatalogDoc PLCatalogDoc { get; set; }

    public IXm8State Xm8State { get; set; }

    /// <summary>
    /// The state or province codes.
    /// </summary>
    /// <value>A collection of state or province codes.</value>
    public ObservableCollection<string> StatesOrProvinces { get; set; }
    public string StateAppearLabel { get; private set; }

    public string StateText { get; set; }

    /// <summary>
    /// Represents the type of mask the ZipText will use.
    /// </summary>
    /// <value>The type of the zip mask.</value>
    public MaskType ZipMaskType { get; set; }

    public string ZipText { get; set; }

    public ObservableCollection<string> ProfileItems { get; set; }

    /// <summary>
    /// List of the available download types.
    /// </summary>
    [CanBeNull]
    public ObservableCollection<string> DownloadTypes { get; set; }

    /// <summary>
    /// The index of the selected download type.
    /// </summary>
    public int SelectedDownloadTypeIndex { get; set; }

    /// <summary>
    /// If the combo box that holds the download types should be visible.
    /// </summary>
    public bool ComboBoxVisible { get; set; }

    /// <summary>
    /// The index of the profile to download from.
    /// </summary>
    public int SelectedProfileIndex { get; set; }

    /// <summary>
    /// Pricelist names that currently exist in this database. Used for 
    /// checking whether FendaNex is requesting a pricelist name that's already in the database.
    /// </summary>
    public ObservableCollection<string> CurrentPricelistNames { get; set; }

    #endregion Instance properties, indexers, etc.

    #region Construction

    /// <summary>
    /// A Model class to drive the Xfr Price List Request UI.
    /// </summary>
    public XfrPLRequestModel(IXm8State state)
    {
      IsCityChecked = true;
      PLCatalogDoc = new PLCatalogDoc();
      Xm8State = state;
      Cities = new ObservableCollection<string>();

      Countries = new ObservableCollection<string>();
      StatesOrProvinces = new ObservableCollection<string>();
      // Existing price-list names load in the background, so CurrentPricelistNames stays null
      // until the callback runs.
      state.GetPriceListProfilesAsync(false, profileRestrictions => state.Xm8Tables.PriceList.GetSelectionItemsAsync(new System.Collections.Generic.List<string>(profileRestrictions), null, PLSelectionRestriction.None, items =>
      {
        CurrentPricelistNames = new ObservableCollection<string>();

        foreach (var item in items)
        {
          // Names are trimmed so comparisons with requested names ignore padding.
          CurrentPricelistNames.Add(item.Name.Trim());
        }
      }));
    }

    #endregion Construction

    #region Instance methods

    /// <summary>
    /// Gets the cities.
    /// </summary>
    public void GetCities()
    {
      // Each Get method clears its list first, so an unknown country or state leaves the list
      // empty, not stale.
      Cities.Clear();
      PLCatalogCountryDoc countryRow;
      PLCatalogDoc.Countries.Get(CountryText, out countryRow);
      PLCatalogStateDoc stateRow;
      if (countryRow != null)
      {
        if (countryRow.States.Get(StateText, out stateRow))
        {
          PLCatalogCityDoc cityRow;
          if (stateRow.Cities.GetFirst(out cityRow))
          {
            do
            {
              // Rows with a null code are skipped so the combo never shows blank entries.
              if (cityRow.Code != null)
                Cities.Add(cityRow.Code);
            }
            while (stateRow.Cities.GetNext(ref cityRow));
          }
        }
      }
    }

    /// <summary>
    /// Gets the countries.
    /// </summary>
    public void GetCountries()
    {
      Countries.Clear();
      PLCatalogCountryDoc countryRow;
      if (PLCatalogDoc.Countries.GetFirst(out countryRow))
      {
        do
        {
          if (countryRow.Code != null)
            Countries.Add(countryRow.Code);
        }
        while (PLCatalogDoc.Countries.GetNext(ref countryRow));
      }
    }

    /// <summary>
    /// Gets the states.
    /// </summary>
    public void GetStates()
    {
      StatesOrProvinces.Clear();
      PLCatalogCountryDoc countryRow;
      PLCatalogDoc.Countries.Get(CountryText, out countryRow);
      PLCatalogStateDoc stateRow;
      if (countryRow != null)
      {
        if (countryRow.States.GetFirst(out stateRow))
        {
          do
          {
            if (stateRow.Code != null)
              StatesOrProvinces.Add(stateRow.Code);
          }
          while (countryRow.States.GetNext(ref stateRow));
        }
      }
    }

    /// <summary>
    /// Sets the state and city labels from the catalog descriptions; both are empty when the
    /// country or state is not found.
    /// </summary>
    public void SetAppearLabels()
    {
      var cityDescription = string.Empty;
      var stateDescription = string.Empty;

      PLCatalogCountryDoc countryDoc;
      PLCatalogDoc.Countries.Get(CountryText, out countryDoc);
      PLCatalogStateDoc stateRow;
      if (countryDoc != null)
      {
        if (countryDoc.States.Get(StateText, out stateRow))
        {
          stateDescription = stateRow.Description;
          PLCatalogCityDoc cityRow;
          if (stateRow.Cities.Get(CityText, out cityRow))
          {
            cityDescription = cityRow.Description;
          }
          else if (CityText == "MULTIPLE")
          {
            cityDescription = RS.MULT_ITEMS;
          }
        }
      }
      CityAppearLabel = cityDescription;
      StateAppearLabel = stateDescription;
    }

    #endregion Instance methods
  }
}
