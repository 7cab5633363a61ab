/*
 * A WPF dialog for one item activity that keeps no business logic of its own and is driven
 * entirely by an ItemActivityPresenter. On initialization it hooks its private setters to the
 * presenter's events and delegate properties, hands each embedded sub-view its matching
 * sub-presenter, and hides sections the presenter turns off. User actions such as button clicks,
 * type selection and focus changes are passed to the presenter, which pushes text, read-only
 * flags, reports and child dialogs back through the wired setters. The window sizes itself to its
 * content and, after the first render or any expander toggle, fixes its minimum size to whatever
 * size the layout settles on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.Rpt.PLAB;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.ProjPLShared;
using Core.Data;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;

namespace Ixrerio.UI.Proj
{
    public partial class ItemActivityView : ItemActivityViewWrapper
    {
        // We have to keep track of this so that we can return to the "default height" after we adjust this height
        // based on the text in the boxes.
        protected const double DEFINITION_TEXTBOX_DEFAULT_HEIGHT = 42;

        public ItemActivityView()
        {
            InitializeComponent();
    
            // Sizing to content lets the window grow or shrink with the collapsible sections, and
            // IsCancel and IsDefault make Escape trigger Close and Enter trigger OK.
            SizeToContent = SizeToContent.WidthAndHeight;
            _buttonClose.IsCancel = true;
            _buttonOK.IsDefault = true;
            // Hooked here rather than in XAML, and only the loss of focus matters to the handler
            // below.
            _softCost.IsKeyboardFocusWithinChanged += _softCost_IsKeyboardFocusWithinChanged;
            // Capping MaxLines keeps the six definition boxes from growing past four visible lines
            // when their height is automatic.
            _textBoxIncludes.MaxLines = 4;
            _textBoxExcludes.MaxLines = 4;
            _textBoxQuality.MaxLines = 4;
            _textBoxReference.MaxLines = 4;
            _textBoxGreen.MaxLines = 4;
            _textBoxNotes.MaxLines = 4;
        }

        protected override void OnInitialize(ItemActivityPresenter presenter)
        {
            // The base call runs first, so the presenter is attached before the view's handlers
            // and sub-views are wired to it.
            base.OnInitialize(presenter);
            WireEvents(presenter);
            WireSubViews(presenter);
            HideItems(presenter);
        }

        protected override void OnContentRendered([CanBeNull] EventArgs e)
        {
            // Passing nulls runs the min-size capture once after the first render, so the starting
            // layout becomes the minimum size; the unsubscribe inside it is harmless when nothing
            // was subscribed.
            OnSizeChangedAfterExpandChange(null, null);
            base.OnContentRendered(e);
        }

        private void HideItems(ItemActivityPresenter presenter)
        {
            if (!presenter.ShowGreenItems)
            {
                _labelGreen.Visibility = Visibility.Collapsed;
                _textBoxGreen.Visibility = Visibility.Collapsed;
                // The row height is zeroed as well, because collapsing the controls alone would
                // leave the row's fixed space in the grid.
                _greenRow.Height = new GridLength(0);
            }

            if (!presenter.ShowBaseServiceCharge)
            {
                // The tab page is removed outright, so it cannot be selected or shown in the tab
                // strip at all.
                _tabControl.Items.Remove(_tabPageBSC);
            }

            if (presenter.ReadOnly)
            {
                // A read-only dialog keeps only the Close button, so edits cannot be confirmed.
                _buttonOK.Visibility = Visibility.Collapsed;
            }
        }

        private void WireSubViews(ItemActivityPresenter presenter)
        {
            _assemblyItemsView.Initialize(presenter.AssemblyItemsPresenter);
            _calcBoxDirectYield.Initialize(presenter.CalcBoxDirectYieldPresenter);
            _materialCost.Initialize(presenter.MaterialCostPresenter);
            _equipmentCost.Initialize(presenter.EquipmentCostPresenter);
            _laborCost.Initialize(presenter.LaborCostPresenter);
            _softCost.Initialize(presenter.SoftCostPresenter);
            _replacePrice.Initialize(presenter.ReplacePricePresenter);
            _contractor.Initialize(presenter.ContractorPresenter);
            _nonContractor.Initialize(presenter.NonContractorPresenter);
            _workersWage.Initialize(presenter.WorkersWagePresenter);
            _laborBurden.Initialize(presenter.LaborBurdenPresenter);
            _laborOverhead.Initialize(presenter.LaborOverheadPresenter);
        }

        /// <summary>
        /// Lines using += add handlers to presenter events, while lines using = replace a single
        /// delegate property, so calling this method twice would double only the event-based
        /// setters.
        /// </summary>
        private void WireEvents(ItemActivityPresenter presenter)
        {
            // Warning: Keep these sorted alphabetically by the order they were declared in the presenter so we can
            // keep the 2 in sync more easily (i.e. keep in sync with ItemActivityPresenter)
            presenter.FocusAssemblyItemType += FocusAssemblyItemType;
            presenter.FocusAssemblyItemSpt += FocusAssemblyItemSpt;
            presenter.HideTestApportionSC += HideTestApportionSC;
            presenter.PrintReport = PrintReport;
            presenter.SetActivityText = SetActivityText;
            presenter.SetBSCText = SetBSCText;
            presenter.SetCategoryText = SetCategoryText;
            presenter.SetCloseButtonText = SetCloseButtonText;
            presenter.SetCmpReadOnly = SetCmptReadOnly;
            presenter.SetCompPriceText = SetCompPriceText;
            presenter.SetDescriptionText = SetDescriptionText;
            presenter.SetExcludesText += SetExcludesText;
            presenter.SetGraphicImageSource += SetGraphicImageSource;
            presenter.SetGreenText += SetGreenText;
            presenter.SetIncludesText += SetIncludesText;
            presenter.SetItemText = SetItemText;
            presenter.SetLaborText += SetLaborText;
            presenter.SetNotesText += SetNotesText;
            presenter.SetPhaseInfo = SetPhaseInfo;
            presenter.SetPricePerUnitText = SetPricePerUnitText;
            presenter.SetQualityText += SetQualityText;
            presenter.SetReferenceText += SetReferenceText;
            presenter.SetReplacePriceText += SetReplacePriceText;
            presenter.SetSoftCostsText += SetSoftCostsText;
            presenter.SetSptReadOnly = SetSptReadOnly;
            presenter.SetSupEvPctText = SetSupportingEventPctText;
            presenter.SetSupEvDescriptionText = SetSupEvDescriptionText;
            presenter.SetTypeReadOnly = SetTypeReadOnly;
            presenter.SetTypeText = SetTypeText;
            presenter.SetUnitText = SetUnitText;
            presenter.SetYieldText = SetYieldText;
            presenter.ShowAssemblyItemDisplay += ShowAssemblyItemDisplay;
            presenter.ShowComponentSmartList = ShowComponentSmartList;
            presenter.ShowItemDefAndGraphic += ShowItemDefAndGraphic;
            presenter.ShowSupportingEventSmartList = ShowSupportingEventSmartList;
            presenter.ShowWarningMessage = ShowWarningMessage;
        }

        private void _testApportionSC_Click(object sender, EventArgs e)
        {
            _presenter.TestApportionSCPressed();
        }

        private void _buttonOK_Click(object sender, EventArgs e)
        {
            _presenter.OkPressed();
        }

        private void _buttonClose_Click(object sender, EventArgs e)
        {
            _presenter.CancelPressed();
        }

        private void OnPrintClicked(object sender, EventArgs e)
        {
            _presenter.PrintPressed();
        }

        private void _type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared, and the presenter is then told
            // the type is null.
            if (e.AddedItems.Count > 0)
            {
                _presenter.AsmInfoTypeChanged((DivTypeSelectionItem)e.AddedItems[0]);
            }
            else
            {
                _presenter.AsmInfoTypeChanged(null);
            }
        }

        private void _spt_GotFocus(object sender, EventArgs e)
        {
            // Entering the supporting-event field is taken as leaving the component field, so the
            // presenter gets the component combo's current selected value at that moment.
            _presenter.AssemblyInfo_CmpFocusLeave((string)_cmp.SelectedValue);
        }

        private void _softCost_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A new value of true means focus moved into the soft cost view, and only focus
            // leaving it notifies the presenter.
            if ((bool)e.NewValue)
            {
                return;
            }

            _presenter.LaborCostLostFocus();
        }

        // ReSharper disable UnusedMember.Local
        #region Setter Methods

        private void SetSoftCostsText(string text) { _labelSoftCosts.Text = text; }
        private void SetReplacePriceText(string text) { _labelReplacePrice.Text = text; }
        private void SetCloseButtonText(string text) { _buttonClose.Content = text; }
        private void SetLaborText(string text) { _labelLaborStatic.Text = text; }

        /// <summary>
        /// Decodes the presenter's image bytes into a bitmap, and EndInit performs the decode. A
        /// null array or bad image data throws inside the try, the exception is swallowed, and the
        /// button keeps its previous source.
        /// </summary>
        private void SetGraphicImageSource(byte[] bytes)
        {
            try
            {
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = new MemoryStream(bytes);
                bitmapImage.EndInit();
                _btnGraphicImage.Source = bitmapImage;
            }
            catch (Exception)
            {
                // Can't do anything anyway, don't show the graphic
            }
        }

        private void PrintReport(EstData ed, TransferItemDoc trItemDoc, string reportName)
        {
            // Wraps the estimate data and the transfer document's activity in an answer object,
            // then generates the named report in letter format with this window as its owner.
            var answer = new TransferAnswerBase(ed, trItemDoc, trItemDoc.Act, ed.Xm8State);
            PrintLibUI.GenerateReport(ed.Xm8State, reportName, answer, PrintFormat.Letter, this, "", false, false, null);
        }

        private void ShowWarningMessage(string message)
        {
            MessageBoxNew.Warning(this, message, null);
        }
    
        private void ShowComponentSmartList(ComponentSelectPresenter cmpSelPresenter)
        {
            // Each smart list is a new modal dialog owned by this window, and ShowDialog blocks
            // here until the user closes it.
            var cmpSelectView = new ComponentSelectView();
            cmpSelectView.Initialize(cmpSelPresenter);
            cmpSelectView.Owner = this;
            cmpSelectView.ShowDialog();
        }

        private void ShowSupportingEventSmartList(SupportingEventSelectPresenter sptListPresenter)
        {
            var sptListView = new SupportingEventListView();
            sptListView.Initialize(sptListPresenter);    
            sptListView.Owner = this;
            sptListView.ShowDialog();
        }

        private void HideTestApportionSC()
        {
            _testApportionSC.Visibility = Visibility.Collapsed;
        }
    
        private void ShowAssemblyItemDisplay()
        {
            _tabControl.SelectedItem = _tabPageAssemblyInfo;
        }

        private void FocusAssemblyItemType()
        {
            // The Assembly Info tab is selected before Focus is called, so the target control is
            // on the visible page when it takes focus.
            _tabControl.SelectedItem = _tabPageAssemblyInfo;
            _type.Focus();
        }

        private void FocusAssemblyItemSpt()
        {
            _tabControl.SelectedItem = _tabPageAssemblyInfo;
            _spt.Focus();
        }

        private void SetTypeText(DivTypeEnum divType)
        {
            // The combo box matches this enum value against its items' selected values, and a
            // value with no matching item leaves nothing selected.
            _type.SelectedValue = divType;
        }

        private void SetCompPriceText(string text) { _labelCompPrice.Text = text; }
        private void SetUnitText(string text) { _labelUnit.Text = text; }
        private void SetSupportingEventPctText(string text) { _labelSupEvPct.Text = text; }
        private void SetSupEvDescriptionText(string text) { _labelSuppEvDesc.Text = text; }
        private void SetYieldText(string text) { _labelYield.Text = text; }
        private void SetPricePerUnitText(string text) { _labelPricePerUnit.Text = text; }
        private void SetDescriptionText(string text) { _labelDescription.Text = text; }
        private void SetBSCText(string text) { _labelBSC.Text = text; }
        /// <summary>
        /// Read-only is shown by disabling the control, so the three flags invert into IsEnabled.
        /// </summary>
        private void SetTypeReadOnly(bool ro) { _type.IsEnabled = !ro; }
        private void SetCmptReadOnly(bool ro) { _cmp.IsEnabled = !ro; }
        private void SetSptReadOnly(bool ro) { _spt.IsEnabled = !ro; }

        /// <summary>
        /// Each definition setter assigns the text first, because the height rule reads the box's
        /// new text.
        /// </summary>
        private void SetIncludesText(string text)
        {
            _textBoxIncludes.Text = text;
            ShrinkTextBoxIfEmpty(_textBoxIncludes);
        }

        private void SetExcludesText(string text)
        {
            _textBoxExcludes.Text = text;
            ShrinkTextBoxIfEmpty(_textBoxExcludes);
        }
        private void SetQualityText(string text)
        {
            _textBoxQuality.Text = text;
            ShrinkTextBoxIfEmpty(_textBoxQuality);
        }

        private void SetReferenceText(string text)
        {
            _textBoxReference.Text = text;
            ShrinkTextBoxIfEmpty(_textBoxReference);
        }

        private void SetGreenText(string text)
        {
            _textBoxGreen.Text = text;
            ShrinkTextBoxIfEmpty(_textBoxGreen);
        }

        private void SetNotesText(string text)
        {
            _textBoxNotes.Text = text;
            ShrinkTextBoxIfEmpty(_textBoxNotes);
        }

        private void SetPhaseInfo(IList<string> avail, string selected, bool readOnly)
        {
            _comboBoxPhase.IsEnabled = !readOnly;
            // ItemsSource is set before SelectedValue so the selection is matched against the new
            // list rather than the old one.
            _comboBoxPhase.ItemsSource = avail;
            _comboBoxPhase.SelectedValue = selected;
        }

        private void SetCategoryText(string text) { _labelCategory.Text = text; }
        private void SetItemText(string text) { _labelItem.Text = text; }
        private void SetActivityText(string text) { _labelActivity.Text = text; }

        private void ShowItemDefAndGraphic(ItemDefGraphicFormPresenter itemDefGraphicFormPresenter)
        {
            var itemDefAndGraphicsView = new ItemDefGraphicFormView();
            itemDefAndGraphicsView.Initialize(itemDefGraphicFormPresenter);
            // The owner is always set, but the window is only shown when the presenter's flag
            // allows it, so otherwise the view is created and never displayed.
            itemDefAndGraphicsView.Owner = this;
            if (itemDefGraphicFormPresenter.ShowItemInformationWindow)
            {
                itemDefAndGraphicsView.SetOwner(this);
                itemDefAndGraphicsView.ShowDialog();
            }
        }
        #endregion
        // ReSharper restore UnusedMember.Local

        private static void ShrinkTextBoxIfEmpty([NotNull] TextBox textbox)
        {
            // An empty box gets automatic height (NaN) and collapses to one line, while any text
            // restores the fixed default height. For example, "" gives NaN and "abc" gives 42.
            textbox.Height = string.IsNullOrEmpty(textbox.Text) ? double.NaN : DEFINITION_TEXTBOX_DEFAULT_HEIGHT;
        }

        private void _btnGraphic_Click([CanBeNull] object sender, [CanBeNull] RoutedEventArgs e)
        {
            _presenter.GraphicButtonClicked();
        }

        private void _detailsExpanderToggled([CanBeNull] object sender, [CanBeNull] RoutedEventArgs e)
        {
            // Clearing the minimum size lets the window shrink when a section collapses. Resetting
            // SizeToContent is needed because a manual resize by the user switches WPF back to
            // manual sizing.
            MinWidth = 0;
            MinHeight = 0;
            SizeToContent = SizeToContent.WidthAndHeight;

            // Set MinWidth and MinHeight after the dialog has been resized
            SizeChanged += OnSizeChangedAfterExpandChange;
        }

        /// <summary>
        /// Captures the window's settled size as its new minimum, both after the first render and
        /// after each expander toggle.
        /// </summary>
        private void OnSizeChangedAfterExpandChange([CanBeNull] object s, [CanBeNull] object e)
        {
            // Reset to do this just once.
            SizeChanged -= OnSizeChangedAfterExpandChange;

            // Wait until the operations of updating the size to complete, then set the min width and height of the dialog
            // to the minimum size the dialog will become
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                MinWidth = ActualWidth;
                MinHeight = ActualHeight;
            }));
        }
    }
}
