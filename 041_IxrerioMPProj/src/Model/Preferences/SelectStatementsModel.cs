/*
 * Supplies the country and state choices for one opening and closing statement pair, taken from a
 * catalog document. For a new statement, every catalog country is offered with its sorted state
 * codes, leaving out states that already have a statement. An edit is limited to the statement's
 * own state and the country found for it. Country and State are views over the SelectedCountry and
 * SelectedState indexes, and AvailableStates depends on the current Country, so Country must be
 * set before State.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    public class SelectStatementsModel : IModel
    {
        #region fields

        /// <summary>
        /// Maps each country code to its state codes; AvailableStates reads from this.
        /// </summary>
        private readonly Dictionary<string, ObservableCollection<string>> _countryStates = new Dictionary<string, ObservableCollection<string>>();
        /// <summary>
        /// Holds bare state codes shared by all countries, so a code taken under one country is
        /// also hidden under any other country with the same code.
        /// </summary>
        private readonly List<string> _statesToExclude = new List<string>();
        private readonly PLCatalogDoc _plCatalogDoc;

        #endregion

        #region cTor

        public SelectStatementsModel(IXm8State xm8State, bool readOnly, StatementsDoc statementsDoc, [CanBeNull] StatementDoc statementDoc, [NotNull] PLCatalogDoc plCatalogDoc, bool isEdit)
        {
            Xm8State = xm8State;
            ReadOnly = readOnly;
            StatementsDoc = statementsDoc;
            StatementDoc = statementDoc;
            _plCatalogDoc = plCatalogDoc;
            IsEdit = isEdit;

            // Edit mode lists just the statement's own country and state, and the add-mode
            // exclusion is not applied, so that state stays selectable.
            if(IsEdit && statementDoc != null)
            {
                // We cannot assume that the estimate will still have the state assigned
                string state = statementDoc.State;
                CountryType curCountry = CountryType.UNKNOWN;
                {
                    PLCatalogCountriesDoc countries = plCatalogDoc.Countries;
                    PLCatalogCountryDoc curCountryDoc;
                    // Scans catalog countries until one recognises the statement's state code; if
                    // none does, curCountry ends as UNKNOWN.
                    if(countries.GetFirst(out curCountryDoc))
                    {
                        do
                        {
                            curCountry = Core.Data.Country.GetCountryFromArbitraryString(curCountryDoc.Code);
                            if(Core.Data.State.GetStateNameFromAbbrev(curCountry, state) == null)
                                curCountry = CountryType.UNKNOWN;
                        }
                        while(curCountry == CountryType.UNKNOWN && countries.GetNext(ref curCountryDoc));
                    }
                }

                string countryCode = CountryCode.GetCode(curCountry);

                // See if the country exists in this estimate
                PLCatalogCountryDoc curCountryDoc2 = null;
                // The catalog may key the country by either code form, so the GetCode form is
                // tried first and the GetCode2 form second.
                if(!_plCatalogDoc.Countries.Get(countryCode, out curCountryDoc2))
                {
                    countryCode = CountryCode.GetCode2(curCountry);
                }

                // See if the country exists in this estimate
                if(!_plCatalogDoc.Countries.Get(countryCode, out curCountryDoc2))
                {
                    // This is the last fallback when neither form is found. The resulting code is
                    // used even if the catalog still has no such entry.
                    if(countryCode == "GB")
                        countryCode = "UK";
                }
                AvailableCountries = new ObservableCollection<string>(new[] { countryCode });
                _countryStates.Add(countryCode, new ObservableCollection<string>(new[] { statementDoc.State }));
                Country = countryCode;

                // Resolves because _countryStates now holds the one-state list under the country
                // just selected.
                State = statementDoc.State;
                OpeningStatement = statementDoc.OpeningStatement;
                ClosingStatement = statementDoc.ClosingStatement;
            }
            else
            {
                SetAvailableCountriesAndStates();
                // A country is preselected only when there is exactly one. Otherwise the empty
                // string is assigned, which gives -1 unless some code is empty.
                Country = AvailableCountries.Count == 1 ? AvailableCountries[0] : string.Empty;
                // AvailableStates already follows the Country just chosen. With no country
                // selected it is empty, so State ends at -1 as well.
                State = AvailableStates.Count == 1 ? AvailableStates[0] : string.Empty;

                OpeningStatement = ClosingStatement = string.Empty;
            }
        }
        #endregion

        #region properties

        public IXm8State Xm8State { get; private set; }
        public bool ReadOnly { get; private set; }
        public bool IsEdit { get; private set; }
        public StatementsDoc StatementsDoc { get; private set; }
        public StatementDoc StatementDoc { get; internal set; }
        public bool StoreStatementDoc { get; set; }

        public ObservableCollection<string> AvailableCountries { get; private set; }

        public int SelectedCountry { get; set; }

        public string Country
        {
            // An index outside the list, such as -1, reads as an empty string.
            get { return (SelectedCountry >= 0 && SelectedCountry < AvailableCountries.Count) ? AvailableCountries[SelectedCountry] : string.Empty; }
            // A value that is not in the list stores -1 instead of throwing.
            set { SelectedCountry = AvailableCountries.Contains(value) ? AvailableCountries.IndexOf(value) : -1; }
        }

        public ObservableCollection<string> AvailableStates
        {
            get
            {
                ObservableCollection<string> result;
                // Returns a new empty collection on every call when the country has no entry, so
                // anything added to it is not kept.
                return Country != null && _countryStates.TryGetValue(Country, out result) ?
                    result : new ObservableCollection<string>();
            }
        }

        public int SelectedState { get; set; }

        public string State
        {
            get { return (SelectedState >= 0 && SelectedState < AvailableStates.Count) ? AvailableStates[SelectedState] : string.Empty; }
            set { SelectedState = AvailableStates.Contains(value) ? AvailableStates.IndexOf(value) : -1; }
        }

        public string OpeningStatement { get; set; }

        public string ClosingStatement { get; set; }

        #endregion

        #region methods

        private void SetAvailableCountriesAndStates()
        {
            SetStatesToExclude();
            var countries = new List<string>();
            {
                PLCatalogCountriesDoc plCatalogCountriesDoc = _plCatalogDoc.Countries;
                PLCatalogCountryDoc countryDoc;
                if(plCatalogCountriesDoc.GetFirst(out countryDoc))
                {
                    do
                    {
                        var states = new List<string>();
                        if(countryDoc != null)
                        {
                            PLCatalogStateDoc stateDoc = null;
                            if(countryDoc.States.GetFirst(out stateDoc))
                            {
                                do
                                {
                                    // Excluded codes are dropped before the list is sorted.
                                    if(!_statesToExclude.Contains(stateDoc.Code))
                                        states.Add(stateDoc.Code);
                                }
                                while(countryDoc.States.GetNext(ref stateDoc));
                            }
                        }
                        states.Sort();
                        // Dictionary.Add throws on a repeated key, so each country code must
                        // appear only once in the catalog.
                        _countryStates.Add(countryDoc.Code, new ObservableCollection<string>(states));
                        countries.Add(countryDoc.Code);
                    }
                    while(_plCatalogDoc.Countries.GetNext(ref countryDoc));
                }
            }
            // Countries end up sorted by code, not in catalog order.
            countries.Sort();
            // Update the estimate countries first
            AvailableCountries = new ObservableCollection<string>(countries);
        }

        private void SetStatesToExclude()
        {
            if(StatementsDoc != null)
            {
                StatementDoc statement;
                // GetNext takes the previous statement and returns the next one through out.
                // Copying curStatement into statement each time is what moves the walk forward.
                if(StatementsDoc.GetFirst(out statement))
                {
                    StatementDoc curStatement = statement;
                    do
                    {
                        _statesToExclude.Add(curStatement.State);
                        statement = curStatement;
                    }
                    while (StatementsDoc.GetNext(statement, out curStatement));
                }
            }
        }

        #endregion
    }
}
