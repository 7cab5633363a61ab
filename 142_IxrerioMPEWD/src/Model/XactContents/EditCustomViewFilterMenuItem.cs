/*
 * Menu item that is never shown as active. IsActive always returns false and discards writes,
 * UpdateActiveStatus does nothing, and clicking only runs the action given to the constructor. Its
 * label is RS.EDIT_CUSTOM_VIEW_FILTER.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.XactContents
{
    public class EditCustomViewFilterMenuItem : IViewFilterMenuItem
    {
        [NotNull]
        public bool IsActive { get { return false; } set { } }

        [NotNull]
        public string DisplayText
        {
            get
            {
                return RS.EDIT_CUSTOM_VIEW_FILTER;
            }
        }

        [NotNull]
        public RelayCommand ClickCommand { get; private set; }

        public EditCustomViewFilterMenuItem([NotNull] Action clickAction)
        {
            ClickCommand = new RelayCommand(clickAction);
        }

        public void UpdateActiveStatus()
        {
        }
    }
}
