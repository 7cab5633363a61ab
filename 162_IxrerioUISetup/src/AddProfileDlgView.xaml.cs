/*
 * Code-behind for the add-profile dialog window: it builds its XAML content and lets the window
 * size itself to fit that content.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.UI.WPF;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Data;
using Core.Data;
using Core.Data.Res;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.UI.Setup {
    public partial class AddProfileDlgView : AddProfileDlgViewWrapper {
        public AddProfileDlgView() {
            InitializeComponent();
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// Binding to the presenter needs no extra wiring in this view.
        /// </summary>
        protected override void OnInitialize(AddProfileDlgPresenter presenter)
        {
        }
    }
}
