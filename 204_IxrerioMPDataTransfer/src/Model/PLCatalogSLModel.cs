/*
 * Builds a pick list of the countries, the states of one country, or the cities of one state, all
 * taken from a price-list catalog document; the list type passed in decides which. The constructor
 * stores its inputs, builds a code column and a name column with headers for that type, trims
 * buttons and menu options, and then fills the rows once through FillSL. Each fill method walks
 * the catalog with a GetFirst/GetNext cursor, builds PLCatalogSLRow objects and passes them to
 * RefreshList in one call. Country and state names come from Core.Data lookups, and the catalog's
 * own description is used when a lookup fails.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using InfDateTime = System.DateTime;

namespace Ixrerio.MP.DataTransfer.Model
{
  public class PLCatalogSLModel : SmartListModel
  {
    /// <summary>
    /// The properties are assigned before AddColumns and FillSL because both switch on SlType, and
    /// the fill methods read PlCatDoc, CountryDef and StateDef.
    /// </summary>
    public PLCatalogSLModel(Interface.ITables.IXm8State state, PLCatSLType slType, string stateDef, string countryDef, PLCatalogDoc plCatDoc)
    {
      State = state;
      PlCatDoc = plCatDoc;
      StateDef = stateDef;
      CountryDef = countryDef;
      SlType = slType;

      // Only city lists set both the SL_OK_MULTIPLE flag and AllowMultipleSelection; country and
      // state lists leave both unchanged.
      if (slType == PLCatSLType.City)
      {
        Flags |= SLFlags.SL_OK_MULTIPLE;
        AllowMultipleSelection = true;
      }

      AddColumns();
      ShowButtonsPanel = true;
      ShowGroupPanel = false;
      ShowSearchPanel = true;
      ShowComboBox = false;
      ShowGroupPanel = false;
      SetButtons();
      FillSL();
    }

    // Instance properties
    public SmartListColumn CodeCol { get; private set; }

    public string CountryDef { get; private set; }

    public SmartListColumn DescCol { get; private set; }

    public List<string> LocationCodes { get; set; }

    public PLCatalogDoc PlCatDoc { get; private set; }

    public PLCatSLType SlType { get; private set; }

    public Interface.ITables.IXm8State State { get; private set; }

    public string StateDef { get; private set; }

    public bool DialogAccepted { get; internal set; }

    #region Inner classes

    public enum PLCatSLType
    {
      Country, State, City
    }

    #endregion Inner classes

    #region Instance methods

    /// <summary>
    /// Adds the columns to the model.
    /// </summary>
    private void AddColumns()
    {
      // The headers start empty, so an SlType outside the three cases still gets both columns,
      // with blank headers.
      var codeHeader = "";
      var descHeader = "";

      switch (SlType)
      {
        case PLCatSLType.City:
          codeHeader = RS.CITY;
          descHeader = RS.NAME;
          break;
        case PLCatSLType.Country:
          codeHeader = RS.COUNTRY;
          descHeader = RS.NAME;
          break;
        case PLCatSLType.State:
          codeHeader = RS.STATE;
          descHeader = RS.NAME;
          break;
      }

      // The column keys must be PLCatalogSLRow.CODE_COL and DESC_COL, because the row's GetColVal
      // throws for any other name.
      CodeCol = new SmartListColumn(PLCatalogSLRow.CODE_COL, codeHeader, typeof(string), true, false, false, true, true, true)
                  {
                    AutoWidth = true
                  };

      DescCol = new SmartListColumn(PLCatalogSLRow.DESC_COL, descHeader, typeof(string), true, false, false, true, true, true)
                  {
                    AutoWidth = true
                  };

      ColumnsList.Add(CodeCol);
      ColumnsList.Add(DescCol);
    }

    /// <summary>
    /// Fills the cities.
    /// </summary>
    private void FillCities()
    {
      // The list is refreshed with no rows when the country is missing, the state is missing, or
      // the state has no cities.
      var rows = new List<PLCatalogSLRow>();

      PLCatalogCountryDoc countryRow;
      // The return value of Get is ignored here; the null check below decides whether the country
      // was found.
      PlCatDoc.Countries.Get(CountryDef, out countryRow);
      if (countryRow != null)
      {
        PLCatalogStateDoc stateRow;
        // Because of short-circuit evaluation, GetFirst runs only once the state is found. For a
        // state holding three cities, the loop below adds three rows.
        if (countryRow.States.Get(StateDef, out stateRow) && stateRow.Cities.GetFirst(out var cityRow))
        {
          // A do/while loop is used because GetFirst has already loaded the first city; GetNext
          // advances cityRow by ref and ends the loop when it returns false.
          do
          {
            var row = new PLCatalogSLRow(cityRow.Code, cityRow.Description);
            rows.Add(row);
          } while (stateRow.Cities.GetNext(ref cityRow));
        }
      }

      RefreshList(rows);
    }

    /// <summary>
    /// Fills the countries.
    /// </summary>
    private void FillCountries()
    {
      var rows = new List<PLCatalogSLRow>();
      if (PlCatDoc.Countries.GetFirst(out var countryRow))
      {
        do
        {
          // A nonzero result gets the name from Country.GetName. A zero result falls back to the
          // catalog description, so codes that are not recognised still appear in the list.
          var country = CountryCode.GetFromCode(countryRow.Code);
          //There is a chance that someone has 'CountryCode.Code = null' -> check if value returned is CountryType value equal to 0.
          if (country != 0)
          {
            var name = Country.GetName(country);

            var row = new PLCatalogSLRow(countryRow.Code, name);
            rows.Add(row);
          }
          else
          {
            var row = new PLCatalogSLRow(countryRow.Code, countryRow.Description);
            rows.Add(row);
          }
        } while (PlCatDoc.Countries.GetNext(ref countryRow));
      }

      RefreshList(rows);
    }

    /// <summary>
    /// Fills the smart list.
    /// </summary>
    private void FillSL()
    {
      // Any other SlType value leaves the list unfilled.
      switch (SlType)
      {
        case PLCatSLType.Country:
          FillCountries();
          break;
        case PLCatSLType.State:
          FillStates();
          break;
        case PLCatSLType.City:
          FillCities();
          break;
      }
    }

    /// <summary>
    /// Fills the states.
    /// </summary>
    private void FillStates()
    {
      var rows = new List<PLCatalogSLRow>();
      PLCatalogCountryDoc countryRow;
      PlCatDoc.Countries.Get(CountryDef, out countryRow);
      if (countryRow != null)
      {
        // The country is parsed once from CountryDef and reused for every state-abbreviation
        // lookup in the loop.
        var country = Country.GetCountryFromArbitraryString(CountryDef);
        PLCatalogStateDoc stateRow;
        if (countryRow.States.GetFirst(out stateRow))
        {
          do
          {
            var name = Core.Data.State.GetStateNameFromAbbrev(country, stateRow.Code);
            // When the lookup gives a null or empty name, the catalog description is used, so
            // states unknown to Core.Data.State still get a row.
            if (string.IsNullOrEmpty(name))
            {
              var row = new PLCatalogSLRow(stateRow.Code, stateRow.Description);
              rows.Add(row);
            }
            else
            {
              var row = new PLCatalogSLRow(stateRow.Code, name);
              rows.Add(row);
            }
          } while (countryRow.States.GetNext(ref stateRow));
        }
      }

      RefreshList(rows);
    }

    /// <summary>
    /// Sets the buttons.
    /// </summary>
    private void SetButtons()
    {
      // Removing add, edit, open, view and delete leaves the list for selection only. The
      // clipboard and duplicate menu items are removed as well.
      RemoveButtons(new List<ButtonController>
                    {
                      AddButton, EditButton, OpenButton, ViewButton, DeleteButton
                    });

      RemoveOptions(new List<ContextMenuController>
                    {
                      CopyMni, CutMni, PasteMni, DuplicateMni
                    });
    }

    #endregion Instance methods
  }
}
