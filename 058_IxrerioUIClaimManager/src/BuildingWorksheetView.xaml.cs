/*
 * Code-behind for the building worksheet screen. On initialization it subscribes to two presenter
 * events: one opens an add/edit building dialog and one asks a yes/no question. It then tells the
 * presenter it is ready and binds the report date picker two-way to the presenter's ReportDate.
 * Teardown removes the same handlers. Grid selection changes and delete requests go to the
 * presenter rather than being handled by the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.UI;
using Core.UI.Converters;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public partial class BuildingWorksheetView {
        public BuildingWorksheetView() {
            InitializeComponent();
        }

        protected override void InitializeImpl() {
            base.InitializeImpl();
            if (Presenter != null)
            {
                // Both handlers are attached before Initialized is called, so anything the
                // presenter raises from inside that call already has a handler here.
                Presenter.ShowAddEditBuilding += ShowAddEditBuildingMethod;
                Presenter.YesNoQuestion += AskYesNoQuestion;
                Presenter.Initialized();
            }
            // This runs outside the null check, so the date binding is created even when no
            // presenter is set.
            SetReportDateBinding();
        }

        protected override void DeinitializeImpl()
        {
            // Detaching here mirrors InitializeImpl; otherwise the presenter's events would keep
            // referencing this view after teardown.
            if (Presenter != null)
            {
                Presenter.ShowAddEditBuilding -= ShowAddEditBuildingMethod;
                Presenter.YesNoQuestion -= AskYesNoQuestion;
            }
            base.DeinitializeImpl();
        }

        private static void ShowAddEditBuildingMethod(AddBuildingPresenter pres) {
            // Each request builds a new dialog around the given presenter, and ShowDialog blocks
            // until the user closes it.
            var wizard = new AddBuildingDialog();
            wizard.Initialize(pres);
            wizard.ShowDialog();
        }

        private void SetReportDateBinding() {
                 // The accepted range is 50 years either side of the clock time when the binding
                 // is made, and it stays fixed afterwards. Both null flags let a cleared picker
                 // clear ReportDate, and a null ReportDate shows as an empty picker.
                 var convertParam = new XwDateTimeConverterParameter
                                       {
                                           CanConvertToNull = true,
                                           CanConvertBackToNull = true,
                                           ValidMax = new Core.Sys.XWDateTime(DateTime.Now.AddYears(50)).Date,
                                           ValidMin = new Core.Sys.XWDateTime(DateTime.Now.AddYears(-50)).Date,
                                       };

                 // The converter maps between the presenter's XWDateTime and the picker's DateTime
                 // in both directions.
                 _reportDatePicker.SetBinding(RadDateTimePicker.SelectedDateProperty,
                    new Binding("ReportDate") { Source = Presenter, Converter = new XWDateTimeToDateTimeConverter(), ConverterParameter = convertParam, Mode = BindingMode.TwoWay });
        }

        /// <summary>
        /// This method sends the selected items for the main grid to the presenter.
        /// This is so we can enable/disable toolbar buttons.
        /// </summary>
        private void GridSelectionChanged(object sender, SelectionChangeEventArgs e) {
            if (Presenter != null && _mainGrid.SelectedItems != null) {
                Presenter.SetWorksheetItemSelections(_mainGrid.SelectedItems);
            }
        }

        /// <summary>
        /// sends all selected items to be deleted to the presenter (right click > delete)
        /// this method overrides the default deletion behavior of the main grid.
        /// </summary>
        private void GridDeleting(object sender, GridViewDeletingEventArgs e) {
            e.Cancel = true;        //overrides default deletion behavior
            // The cancel above runs unconditionally, so without a presenter the delete request
            // does nothing at all.
            if (Presenter != null) {
                Presenter.QueryDeleteRows();
            }
        }
    }
}
