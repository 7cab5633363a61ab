/*
 * Telerik grid data column that carries a distribution view model, so XAML can bind that view
 * model onto the column.
 */
using System.Windows;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
    public class DivideClaimCheckBoxColumn : GridViewDataColumn
    {
        /// <summary>
        /// Registered with a null default and no change callback, so setting it only stores the
        /// value.
        /// </summary>
        public static readonly DependencyProperty DistributeClaimViewModelProperty =
            DependencyProperty.Register("DistributeClaimViewModel", typeof(DistributeClaimViewModel),
                typeof(DivideClaimCheckBoxColumn), new PropertyMetadata(null, null));

        [CanBeNull]
        public DistributeClaimViewModel DistributeClaimViewModel
        {
            get { return (DistributeClaimViewModel)GetValue(DistributeClaimViewModelProperty); }
            set { SetValue(DistributeClaimViewModelProperty, value); }
        }
    }
}
