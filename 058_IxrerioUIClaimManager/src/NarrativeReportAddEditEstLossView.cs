/*
 * A modal window for adding or editing an estimated-loss entry on a narrative report. When it
 * first loads, it puts the keyboard focus in the item description box.
 */
using Core.Sys;
using Core.UI;

using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;

using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;


namespace Ixrerio.UI.ClaimManager {
    public partial class NarrativeReportAddEditEstLossView : NarrativeReportAddEditEstLossViewWrapper {

        public NarrativeReportAddEditEstLossView() {
            InitializeComponent();
            // The window keeps the size set in its markup and does not grow to fit its content.
            SizeToContent = System.Windows.SizeToContent.Manual;
            Loaded += Onload;
        }
        private void Onload(object sender, RoutedEventArgs e) {
            // Unsubscribing first means the focus is set only on the first Loaded event, not on
            // later reloads.
            Loaded -= Onload;
            itemDescTextbox.Focus();
        }



    }
}
