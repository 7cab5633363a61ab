/*
 * Backs the report macro print choice. It holds a smart list of macros for the estimate, from
 * which GetSelectedCode reads the chosen macro name. It also holds check boxes for images, sketch,
 * merging and PDF conversion. The images and sketch boxes are built here with callbacks that write
 * into the user settings, while the merge and PDF boxes are optional and assigned from outside.
 */
using System.Collections.ObjectModel;
using Core.MP.Model;
using Core.Sys.Windows.ButtonControllers;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.DataParse;
using Core.Interface.ITables;

namespace Ixrerio.MP.Print.Model
{
    public class ReportMacroModel : PrintFormChildModel
    {
        public ReportMacroModel(EstData estData)
            : base(estData)
        {
            EstData = estData;
            ReportMacroSmartListModel = new ReportMacroSLModel(estData);
            // Each callback stores the inverse of its box's checked state in a "hide" user
            // setting. The constructor does not set the boxes' initial checked state from those
            // settings.
            ImagesCheckBox = new CheckBoxController(RS.PRINT_UI_IMAGES, () =>
            {
                EstData.Xm8State.UserSettings.HideImagesInReportMacroReports = !ImagesCheckBox.IsChecked;
            }, automationID: "_cb_printUIImages");
            SketchCheckBox = new CheckBoxController(RS.PRINT_UI_SKETCH, () =>
            {
                EstData.Xm8State.UserSettings.HidbrimeRelInReportMacroReports = !SketchCheckBox.IsChecked;
            }, automationID: "_cb_printUISketch");

        }

        public string GetSelectedCode()
        {
            // Returns an empty string when nothing is selected or when the current item is not a
            // ReportMacroRow.
            string selectedCode = string.Empty;

            if (ReportMacroSmartListModel.CurrentItem != null)
            {
                Ixrerio.Data.SmartListRows.ReportMacroRow row = ReportMacroSmartListModel.CurrentItem as Ixrerio.Data.SmartListRows.ReportMacroRow;
                if (row != null)
                    selectedCode = row.MacroName;
            }

            return selectedCode;
        }


        public EstData EstData { get; private set; }

        public CheckBoxController ImagesCheckBox { get; private set; }

        public bool Merge
        {
            // Reads false and ignores writes while MergeCheckBox is unassigned; ConvertToPdf
            // behaves the same way with its own box.
            get
            {
                return  MergeCheckBox != null && MergeCheckBox.IsChecked;                
            }
            set
            {
                if (MergeCheckBox != null)          
                    MergeCheckBox.IsChecked = value;
            }
        }

        public bool ConvertToPdf
        {
            get
            {
                return ConvertToPdfCheckBox != null && ConvertToPdfCheckBox.IsChecked;
            }
            set
            {
                if (ConvertToPdfCheckBox != null)
                    ConvertToPdfCheckBox.IsChecked = value;
            }
        }

        public CheckBoxController MergeCheckBox { get; set; }
        public CheckBoxController ConvertToPdfCheckBox { get; set; }

        public string Name
        {
            get { return RS.PRINT_UI_FORM_RPT_MACROS; }
        }


        public ObservableCollection<CheckBoxController> PrintSelectionItems { get; set; }

        /// <summary>
        /// This model's print type is always ReportMacro.
        /// </summary>
        public PrintControl PrintType
        {
            get { return PrintControl.ReportMacro; }
        }


        public CheckBoxController SketchCheckBox { get; private set; }

        public SmartListModel ReportMacroSmartListModel
        {
            get;
            private set;
        }

        public ObservableCollection<ReportTemplateSelectionItem> Reports { get; set; }
    }
}
