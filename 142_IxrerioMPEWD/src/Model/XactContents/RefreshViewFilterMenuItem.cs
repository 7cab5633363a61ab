/*
 * Menu item that is never active. IsActive returns false and ignores writes, UpdateActiveStatus
 * does nothing, and clicking runs only the action passed in. Its text is RS.REFRESH_FILTER.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.XactContents
{
    public class RefreshViewFilterMenuItem : IViewFilterMenuItem
    {
        public bool IsActive { get { return false; } set { } }

        public RelayCommand ClickCommand { get; private set; }

        public string DisplayText
        {
            get
            {
                return RS.REFRESH_FILTER;
            }
        }

        public RefreshViewFilterMenuItem(Action refreshAction)
        {
            ClickCommand = new RelayCommand(refreshAction);
        }

        public void UpdateActiveStatus()
        {
        }
    }
}
