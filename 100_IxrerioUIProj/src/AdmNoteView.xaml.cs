/*
 * Hosts a note-editing window bound to an AdmNotePresenter. It focuses the multi-line text box
 * once the window loads, and at initialization it sets the box's line height and subscribes to the
 * presenter's print request. That request opens a PrintLibUI report preview for the given estimate
 * data and report name, and closing the window detaches every handler the view added.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Core.Rpt.Data;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Proj
{
    public class AdmNoteViewWrapper : WindowBase<AdmNotePresenter,AdmNoteModel>
    {}

    /// <summary>
    /// Interaction logic for AdmNoteView.xaml
    /// </summary>
    public partial class AdmNoteView : AdmNoteViewWrapper
    {
        public AdmNoteView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.Manual;
            Loaded +=OnLoad;
        }

        private void OnLoad(object sender,RoutedEventArgs e)
        {
            _multiLineTextBox.Focus();
        }
        protected override void OnInitialize(AdmNotePresenter presenter)
        {
            // With no presenter, neither the print handler nor the close cleanup is attached.
            if (presenter == null) return;
            _multiLineTextBox.SetValue(TextBlock.LineHeightProperty, 15.0);
            _presenter.PrintAction += ShowPrintPreview;
            Closed +=CleanUp;
        }

        private void CleanUp(object o, EventArgs e)
        {
            Loaded -= OnLoad;
            Closed -=CleanUp;
            // Removing this handler on close means the presenter's PrintAction no longer holds a
            // reference to this closed window.
            _presenter.PrintAction -= ShowPrintPreview;
        }

        void ShowPrintPreview(EstData estData, string reportName)
        {
            PrintLibUI.GenerateReport(estData, reportName, null, true, false, PrintFormat.None, this, "",false,null,null);
        }
    }
}
