/*
 * A modal window for adding or editing a narrative section. When it first loads, it focuses the
 * section text box.
 */
using Core.UI;
using System.Windows;

namespace Ixrerio.UI.ClaimManager {
    public partial class NarrativeSectionAddEditView : NarrativeSectionAddEditViewWrapper {

        public NarrativeSectionAddEditView() {

            InitializeComponent();


            Loaded += Onload;

        }

        private void Onload(object sender, RoutedEventArgs e) {
            // The handler is removed so the focus is set only on the first load.
            Loaded -= Onload;
            _sectionTextbox.Focus();
           
           
        }


    }
}
