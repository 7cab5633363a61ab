/*
 * Builds a split print button whose menu options carry a ProjectTabPrintOption in their Tag, and
 * raises Print with the option chosen. Choosing a menu item stores its option on the button, so
 * later main-button clicks repeat the last choice; the default is Project.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Telerik.Windows;
using Ixrerio.Data.Res;
namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Interaction logic for ProjectMenuPrintButton.xaml
    /// </summary>
    public partial class ProjectMenuPrintButton : ControlBase
    {
        #region Construct
        public ProjectMenuPrintButton()
        {
            InitializeComponent();
            InitializeListItems();
        }

        private void InitializeListItems()
        {
            _printBtn.Content = RS.PRINT;
            _projectOption.Header = RS.PROJECT_COL;
            _projectOption.Tag = ProjectTabPrintOption.Project;
            _previewOption.Header = RS.XCC_PREVIEW;
            _previewOption.Tag = ProjectTabPrintOption.SmartListPreview;
            _smartListOption.Header = RS.GLOBAL_SMART_LIST;
            _smartListOption.Tag = ProjectTabPrintOption.SmartList;
            _blankWorkOrderOption.Header = RS.BLANK_WO;
            _blankWorkOrderOption.Tag = ProjectTabPrintOption.BlankWorkOrder;

            // Default option for clicks on the main button before any menu item has been chosen.
            _printBtn.Tag = ProjectTabPrintOption.Project;
        }

        #endregion //Construct

        #region UI
        private void _printBtn_Click(object sender, RoutedEventArgs e)
        {
            var printBtn = sender as Telerik.Windows.Controls.RadSplitButton;
            
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var print = this.Print;
            if (printBtn != null && printBtn.Tag is ProjectTabPrintOption && print != null)
            {
                print((ProjectTabPrintOption)printBtn.Tag);
            }

        }

        private void Option_Click(object sender, RadRoutedEventArgs e)
        {
            var item = sender as Telerik.Windows.Controls.RadMenuItem;
            // Items without a Tag are ignored, so the stored option and Print stay unchanged.
            if (item != null && item.Tag != null)
            {
                _printBtn.Tag = item.Tag;
                // The click is replayed later through the Dispatcher rather than raised inline
                // while the menu's own click is still being handled.
                Dispatcher.BeginInvoke((Action)(() => _printBtn_Click(_printBtn, e)));
            }
        }

        internal event Action<ProjectTabPrintOption> Print;

        #endregion // UI
    }
    
}
