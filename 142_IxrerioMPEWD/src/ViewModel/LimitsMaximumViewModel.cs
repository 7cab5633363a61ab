/*
 * Lists maximum limits per code, with the maximum allowed and the overage for each, and opens a
 * detail view for the selected row. Each CompMaxInfo is wrapped in a CompMaxInfoRow that formats
 * its figures once, when the row is built.
 */
using System;
using System.Collections.Generic;
using Core.Sys.MVVM;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.EWD.ViewModel
{
    public class MaximumLimitsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        private readonly Ixrerio.Busi.EDPL.EDPL _edpl;

        public MaximumLimitsViewModel(List<CompMaxInfo> compMaxInfos, Ixrerio.Busi.EDPL.EDPL edpl)
        {
            _edpl = edpl;
            MaxInfoCollection = new ObservableCollection<CompMaxInfoRow>();
            compMaxInfos.ForEach(info => MaxInfoCollection.Add(new CompMaxInfoRow(info)));
            OkCommand = new RelayCommand(OnOk);
            // Once the commands exist, the first row is selected; with no rows, the View command
            // is disabled instead.
            ViewCommand = new RelayCommand(OnViewSelected);

            //Set selected item
            if (MaxInfoCollection.Count > 0)
                SelectedRow = MaxInfoCollection[0];
            else
                this.ViewCommand.IsEnabled = false;
        }

        public event Action<CompMaxViewModel> ShowCompMax;

        public ObservableCollection<CompMaxInfoRow> MaxInfoCollection
        {
            get; private set;
        }

        public CompMaxInfoRow SelectedRow
        {
            get; set;
        }

        public RelayCommand OkCommand
        {
            get;
            private set;
        }

        public RelayCommand ViewCommand
        {
            get;
            private set;
        }


        private void OnOk()
        {
            //Close dialog
            this.FinishWithViewModel(null);
        }

        private void OnViewSelected()
        {
            // Does nothing when no row is selected.
            if (SelectedRow == null)
                return;

            CompMaxViewModel vm = new CompMaxViewModel(SelectedRow.Info, _edpl.PL);
            SysAction.RunAction(ShowCompMax, vm);
        }

       
    }

    public class CompMaxInfoRow
    {
        private readonly CompMaxInfo _info;

       
        public CompMaxInfoRow(CompMaxInfo info)
        {
            _info = info;
            // Total rows show a resource label in place of a code.
            Code = _info.IsTotal ? RS.EWD2_TOTAL : Info.Code;
            // Percentage is a whole-number percent, so an Amount of 2000 at 15 gives 300. An
            // EstAmount of 350 then gives an Overage of 50, which turns negative when the estimate
            // is under the limit. Both are formatted as currency under the current culture.
            double max = _info.Amount * _info.Percentage / 100.0;
            Max = max.ToString("c");
            Overage = (_info.EstAmount - max).ToString("c");
        }

        internal CompMaxInfo Info
        {
            get { return _info; }
        }

        public string Code
        {
            get; private set;
        }

        public string Max
        {
            get; private set;
        }

        public string Overage
        {
            get; private set;
        }
    }
}
