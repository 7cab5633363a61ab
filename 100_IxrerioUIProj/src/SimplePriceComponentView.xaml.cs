/*
 * Fills a price component dialog with its code, description, unit price, unit and taxable flag,
 * copied once from the presenter. The window is titled as a material component when
 * contractor-supplied info is shown and as an equipment component otherwise. The
 * contractor-supplied check box appears only in the material case. Closing runs through the
 * presenter: the close button calls ClosePressed, and the presenter's EventCloseForm closes the
 * window.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.UI.Converters;

namespace Ixrerio.UI.Proj
{
    public class SimplePriceComponentViewWrapper : Core.UI.WindowBase<SimplePriceComponentPresenter, SimpleComponentModelBase>
    {
    }

    /// <summary>
    /// Interaction logic for SimplePriceComponentView.xaml
    /// </summary>
    public partial class SimplePriceComponentView 
    {
        #region ctor

        public SimplePriceComponentView()
        {
            InitializeComponent();
            // Called after InitializeComponent, so the elements it processes already exist.
            Core.UI.LanguageReplacer.Replace(this);
            ShowInTaskbar = false;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        #endregion ctor

        #region Overriden Methodss

        protected override void OnInitialize(SimplePriceComponentPresenter presenter)
        {

            // ShowContractorSuppliedInfo decides both the title and whether the
            // contractor-supplied row is shown, so the two always match.
            Title = (presenter.ShowContractorSuppliedInfo)
                ? RS.VIEW_MATERIAL_COMPONENT : RS.VIEW_EQUIPMENT_COMPONENT;

            presenter.EventCloseForm += CloseForm;
            _codeTxtBox.Text = presenter.Code;
            _descriptionTxtBox.Text = presenter.Description;
            _priceTxtBox.Text = presenter.UnitPrice;
            _unitTxtBox.Text = presenter.Unit;
            _taxableCheckBox.IsChecked = presenter.Taxable;

            if (presenter.ShowContractorSuppliedInfo)
            {
                _contractorSuppliedCheckBox.IsChecked = presenter.ContractorSupplied;
            }
            else
            {
              // A zero row height together with Collapsed removes the row's space as well as the
              // check box, so sizing to content leaves no gap.
              _contractorSuppliedRow.Height = new GridLength(0);
              _contractorSuppliedCheckBox.Visibility = Visibility.Collapsed;
            }

            // Base initialization runs last, after the handler is attached and the fields are
            // filled.
            base.OnInitialize(presenter);
        }

        #endregion Overriden Methodss

        #region Event Listeners

        private void CloseForm()
        {
            Close();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.ClosePressed();
        }

        #endregion Event Listeners
    }
}
