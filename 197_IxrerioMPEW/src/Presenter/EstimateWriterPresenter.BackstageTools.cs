// SetupBackStageTools, which no part holds: written from its caller (AfterRequestData builds the backstage after the
// roof providers are known) and from the members that wait for it: OnReadOnlyChanged enables the inspection, scenario,
// snapshot, resequence and Lannera items (and the roof measurement items) without a null check once _backstageInit is
// set, UpdateResetPaymentsBackstageItem and OnResetPayments update the reset-payments item, and the menu handlers
// below (each "triggered by menu selection") and SetupThirdPartyBackstage have no other caller. Each text is the RS
// key of the handler's own name.
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter
    {
        private void SetupBackStageTools([NotNull] ObservableCollection<TabStripBackstageItem> items)
        {
            TabStripBackstageItem tools = TabStripBackstageItem.NewGroup(RS.MENU_TOOLS, null);
            TabStripBackstageItem toolsGroup = TabStripBackstageItem.NewGroup(RS.TOOLS, null);
            tools.Children.Add(toolsGroup);

            _inspectionBackstageItem = new TabStripBackstageItem(null) { Text = RS.INSPECT, Command = new RelayCommand(OnInspect), IsEnabled = AllowChanges };
            toolsGroup.Children.Add(_inspectionBackstageItem);

            _roofMeasurementBackstageItems = TabStripBackstageItem.NewGroup(RS.ROOF_MEASUREMENTS, null);
            _roofMeasurementBackstageItems.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_REQ_ROOF_MEASUREMENTS, Command = new RelayCommand(RoofRequest), IsEnabled = AllowChanges });
            _roofMeasurementBackstageItems.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_REQ_PROPERTY_MEASUREMENTS, Command = new RelayCommand(PropertyRequest), IsEnabled = AllowChanges });
            tools.Children.Add(_roofMeasurementBackstageItems);

            _saveSnapshotBackstageItem = new TabStripBackstageItem(null) { Text = RS.SAVE_SNAPSHOT, Command = new RelayCommand(OnSaveSnapshotOfEstimate), IsEnabled = AllowChanges };
            toolsGroup.Children.Add(_saveSnapshotBackstageItem);

            _makeScenarioPermBackstageItem = new TabStripBackstageItem(null) { Text = RS.EW2_MAKE_SCENARIO_PERMANENT, Command = new RelayCommand(OnMakeScenarioPermanent), IsEnabled = AllowChanges };
            toolsGroup.Children.Add(_makeScenarioPermBackstageItem);

            _resequenceLineNumBackstageItem = new TabStripBackstageItem(null) { Text = RS.RESEQUENCE_LINE_NUMBERS, Command = new RelayCommand(OnResequenceLineNumbers), IsEnabled = AllowChanges };
            toolsGroup.Children.Add(_resequenceLineNumBackstageItem);

            _lanneraSubmitBackstageItem = new TabStripBackstageItem(null) { Text = RS.LANNERA_SUBMIT_FORM, Command = new RelayCommand(OnLanneraSubmitClick), IsEnabled = AllowChanges };
            toolsGroup.Children.Add(_lanneraSubmitBackstageItem);

            _resetPaymentsBackstageItem = new TabStripBackstageItem(null) { Text = RS.PT_MENU_RESET_PAYMENTS, Command = new RelayCommand(OnResetPayments) };
            toolsGroup.Children.Add(_resetPaymentsBackstageItem);

            toolsGroup.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_ROOF_EVALUATION, Command = new RelayCommand(OnRoofEvaluation) });
            toolsGroup.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_VENDOR_INVOICE, Command = new RelayCommand(OnVendorInvoice) });
            toolsGroup.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_EMAIL_VENDOR_LINKS, Command = new RelayCommand(OnEmailVendorLinksClick) });
            toolsGroup.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_XC_IMPORT_TEMPLATE, Command = new RelayCommand(OnXactContentsTemplate) });
            toolsGroup.Children.Add(new TabStripBackstageItem(null) { Text = RS.EW2_COST_COMPARISON_EXPORT_EXCEL, Command = new RelayCommand(OnTotalCostComparisonExport) });
            toolsGroup.Children.Add(new TabStripBackstageItem(null) { Text = Shared.Res.RS.CONTENTS_PACKOUT, Command = new RelayCommand(OnExportPackOut) });

            SetupThirdPartyBackstage(tools);

            items.Add(tools);
            UpdateResetPaymentsBackstageItem();
        }
    }
}
