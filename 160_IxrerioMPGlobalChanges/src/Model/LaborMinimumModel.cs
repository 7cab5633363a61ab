/*
 * Offers the labor minimum choices for a global change and records the chosen one on the shared
 * return object. Init fills the list from the estimate data, then places two fixed rows on top:
 * "don't change" at index 0 and "reset to defaults" at index 1. "Don't change" is selected by
 * default. FillGlobalEstChangesReturn tells the rows apart by comparing the selected row's Name
 * with the "don't change" resource text.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class LaborMinimumModel : IModel
    {
        internal Action<String> OnPropertyChange;
        
        private readonly EstData _estData;
        private readonly GlobalEstChangesReturn _ret;

        private bool _isVisible;

        public LaborMinimumModel(EstData estData, GlobalEstChangesReturn ret)
        {
            _estData = estData;
            _ret = ret;

            Init();
        }

        internal bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; OnChange("IsVisible"); }
        }

        internal bool IsLaborMinimumEnabled { get; set; }

        internal ObservableCollection<LaborMinimumOptionRow> LaborMinimumList { get; set; }

        private LaborMinimumOptionRow _selectedLaborMinimum;
        internal LaborMinimumOptionRow SelectedLaborMinimum
        {
            get { return _selectedLaborMinimum; }
            set { _selectedLaborMinimum = value; OnChange("SelectedLaborMinimum"); }
        }

        private void Init()
        {
            var keepTheSame = new LaborMinimumOptionRow(RS.PL_UI_EXT_DONT_CHANGE, 0, 0 /* set this to zero so when the actual PV happens it won't even try to change stuff */, false, "");
            // This row differs from keepTheSame only in its text and in the third argument, -1
            // instead of 0.
            var standardLeb = new LaborMinimumOptionRow(RS.RESET_TO_DEFAULTS, 0, -1, false, "");

            LaborMinimumList = new ObservableCollection<LaborMinimumOptionRow>();
            int selIndx;
            _estData.BuildLaborMinimumOptions(LaborMinimumList, null, null, null, out selIndx, false);

            // Inserting after the build keeps the two fixed rows at indexes 0 and 1 no matter what
            // the builder added.
            LaborMinimumList.Insert(0, keepTheSame);
            LaborMinimumList.Insert(1, standardLeb);

            SelectedLaborMinimum = keepTheSame;
            IsLaborMinimumEnabled = LaborMinimumList.Count > 2;            //The labor minimum is only enabled if rows beyond the two inserted ones are available
        }

        private void OnChange(String propName)
        {
            Action<String> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }

        public void FillGlobalEstChangesReturn()
        {
            LaborMinimumOptionRow selectedLEB = SelectedLaborMinimum;

            // The "don't change" row is recognised by its display Name, not by reference.
            if (selectedLEB.Name == RS.PL_UI_EXT_DONT_CHANGE)
            {
                _ret.LaborMinimumTypeOptionSelected = GlobalEstChangesReturn.LaborMinimumTypeOption.DoNotChange;
                _ret.LaborMinimumChanged = false;
            }
            else
            {
                // Any other row, including "reset to defaults", is recorded as ChangeTo with that
                // row's RefID.
                _ret.LaborMinimumTypeOptionSelected = GlobalEstChangesReturn.LaborMinimumTypeOption.ChangeTo;
                _ret.LaborMinimumRefID = selectedLEB.RefID;
                _ret.LaborMinimumChanged = true;
            }
        }
    }
}
