/*
 * Converts the AdmDoc's two CDM answers to and from yes/no spinner states. The populate methods
 * turn each answered flag and value into a spinner selection, with no selection for an unanswered
 * question. The save methods turn the selection back into a bool and write it only when Yes or No
 * is chosen.
 */
using System.Collections.Generic;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using Ixrerio.Data.ProjDoc;

namespace EldeRex.ClaimInfo.CDM
{
    public class CDMViewManagerHelper
    {
        /// <summary>
        /// The document the answers are read from and written to; it is supplied once and shared by
        /// all four public methods.
        /// </summary>
        private readonly AdmDoc _adm;

        /// <summary>
        /// Both spinners share this one list; its strings are the same ones GetValueForSaving
        /// compares against, so the selected text maps back to a bool.
        /// </summary>
        private readonly List<string> _options = new List<string>{Shared.Res.RS.YES, Shared.Res.RS.NO};

        public CDMViewManagerHelper(AdmDoc adm)
        {
            _adm = adm;
        }

        public void PopulateWorkingDays(IState state)
        {
            SpinnerFieldState spinnerField = StateCastUtility.ToSpinnerFieldState(state);
            spinnerField.Title = Shared.Res.RS.ESTIMATE_LAST_MORE_30_WORKING_DAYS;
            spinnerField.Visible = true;
            spinnerField.ReadOnly = false;
            spinnerField.Options = _options;
            // An unanswered question yields null, which leaves the spinner on its deselected
            // entry; an answered false shows No and an answered true shows Yes.
            spinnerField.Val = GetValueForSpinner(_adm.GreaterThan30WorkingDaysAnswered ? _adm.GreaterThan30WorkingDays : (bool?)null);
            spinnerField.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            spinnerField.DeselectedText = XactSpinner.NoSelectionString;
            spinnerField.ViewId = 2131231904;
        }

        public void PopulatePersonDays(IState state)
        {
            SpinnerFieldState spinnerField = StateCastUtility.ToSpinnerFieldState(state);
            spinnerField.Title = Shared.Res.RS.ESTIMATE_INVOLVE_MORE_500_PERSON_DAYS;
            spinnerField.Visible = true;
            spinnerField.ReadOnly = false;
            spinnerField.Options = _options;
            spinnerField.Val = GetValueForSpinner(_adm.GreaterThan500PersonDaysAnswered ? _adm.GreaterThan500PersonDays : (bool?)null); ;

            spinnerField.SelectionState = SpinnerSelectionState.AlwaysHasDeselectedOption;
            spinnerField.DeselectedText = XactSpinner.NoSelectionString;
            spinnerField.ViewId = 2131231900;

        }

        public void SaveWorkingDays(IState state)
        {
            SpinnerFieldState spinnerField = StateCastUtility.ToSpinnerFieldState(state);
            // The built AdmDoc keeps an answer as a bool (unanswered: no attribute, *Answered false); no answer
            // leaves the stored one.
            bool? value = GetValueForSaving(spinnerField.Val);
            if (value.HasValue)
                _adm.GreaterThan30WorkingDays = value.Value;
        }


        public void SavePersonDays(IState state)
        {
            SpinnerFieldState spinnerField = StateCastUtility.ToSpinnerFieldState(state);
            // Same rule as SaveWorkingDays: only a Yes or No selection overwrites the stored
            // answer.
            bool? value = GetValueForSaving(spinnerField.Val);
            if (value.HasValue)
                _adm.GreaterThan500PersonDays = value.Value;
        }

        #region Mapping From Model to Screen
        private string GetValueForSpinner(bool? value)
        {
            // Maps null to null, false to No and true to Yes.
            if (value == null)
            {
                return null;
            }

            if (value == false)
            {

                return Shared.Res.RS.NO;
            }

            return Shared.Res.RS.YES;
        }

        private bool? GetValueForSaving(string value)
        {
            // Matching is by string equality with the resource strings, so the deselected text or
            // any other value returns null and the caller leaves the document unchanged.
            if (value == Shared.Res.RS.YES)
            {
                return true;
            }

            if (value == Shared.Res.RS.NO)
            {
                return false;
            }

            return null;
        }

        #endregion
    }
}
