/*
 * WPF window that shows one labor component's price, unit, taxable flag, description, code, base
 * service charge and labor breakdown, all read from its presenter. OnInitialize subscribes to the
 * presenter's close event and copies the values into the controls. The close button passes control
 * to the presenter, and the window closes when that event fires.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Presenter;
namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// A View for Laborcomponentview dialog
    /// </summary>
    public class LaborComponentViewWrapper : Core.UI.WindowBase<LaborComponentPresenter,
                                                            Ixrerio.MP.Proj.Model.LaborComponentModel>
    {
        
    }

	/// <summary>
	/// Interaction logic for LaborComponentView.xaml
	/// </summary>
	public partial class LaborComponentView : LaborComponentViewWrapper
    {
        #region Construction
        public LaborComponentView()
		{
			this.InitializeComponent();
            // Sizes the window to its content in both directions, so the XAML layout sets the
            // window's size.
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }
        //Override of base class's method
        protected override void OnInitialize(LaborComponentPresenter presenter)
        {
            _presenter.EventCloseForm += new LaborComponentPresenter.DelegateCloseForm(CloseForm);
            _price.Content = _presenter.LaborPrice;
            _unit.Text = _presenter.Unit;
            _taxable.IsChecked = _presenter.Taxable;
            _description.Text = _presenter.Description;
            _code.Text = _presenter.Code;
            _baseServiceChargeDescription.Text = _presenter.BaseServiceChargeDescription;
            _baseServiceChargeHours.Text = _presenter.BaseServiceChargeHours;
            _wageValue.Text = _presenter.LaborBase;
            _burdenValue.Text = _presenter.LaborBurden;
            _overHeadValue.Text = _presenter.LaborOverhead;
            // Inlines.Add appends to the text block's existing inlines instead of replacing them,
            // so the price is placed after any content the XAML already holds.
            _totalValue.Inlines.Add(_presenter.LaborPrice);
            base.OnInitialize(presenter);
        }
        /// <summary>
        /// Method to close the form
        /// </summary>
        private void CloseForm(bool accept)
        {
            // The accept argument is not used, and the window closes for either value.
            this.Close();
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Event handler for button click event of close button
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.ClosePressed();
        }
        #endregion
    }
}
