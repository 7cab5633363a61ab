/*
 * Runs a grid of coverage rows for an AllCoveragesPresenter and opens the dialogs and message
 * boxes that the presenter asks for. Initialize hands the presenter this view's dialog methods,
 * either as delegates or as event subscriptions, and makes the presenter the DataContext. It then
 * sets up the grid's columns, and CleanUpControl removes those links again before the presenter
 * cleans itself up. Grid cells go into edit mode as soon as they become current, unless the row is
 * loss of use and the column is not policy limit or reserve. Combo box editors open their
 * drop-down when editing starts.
 */
using System.Windows;
using System.Windows.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.UI.CovLoss;
using Core.MP.Presenter.UI.Extended;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.UI.Proj;
using TextBlock = System.Windows.Controls.TextBlock;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for AllCoveragesView.xaml
	/// </summary>
	public partial class AllCoveragesView : ControlBase, IViewControl<AllCoveragesPresenter, AllCoveragesModel>, IInspectionView, IRefresh
	{
    #region Initialization
    public AllCoveragesView()
    {
      // Creates _notesBox and _coverageGrid, so Initialize has to run after the constructor.
      InitializeComponent();
    }

    /// <summary>
    /// A null presenter leaves the view unbound: no callbacks are set, DataContext stays as it is,
    /// and Refresh and CleanUpControl later do nothing.
    /// </summary>
    public void Initialize([CanBeNull] AllCoveragesPresenter presenter)
    {
      if (presenter == null)
        return;

      // TextBlock.LineHeightProperty is used as an attached property, which gives the notes box a
      // fixed line height of 15 device-independent units.
      _notesBox.SetValue(TextBlock.LineHeightProperty, 15.0);
      
      // The plain assignments replace whatever delegate the presenter already held. The +=
      // subscriptions below add handlers instead, so CleanUpControl has to remove them with -=.
      presenter.CoverageOptionsAction = ShowCoverageOptions;
      presenter.UpdateCoverageAction = ShowUpdateCoverage;
      presenter.CoverageSLAction = ShowCoverageSL;
      presenter.ShowInfoMessage = ShowInfoMessage;
      presenter.ShowSeriousErrorMessage = ShowSeriousErrorMessage;
      presenter.DeductibleVisibilityChanged = SetDeductibleVisibility;
      presenter.YesNoQuestion += AskYesNoQuestion;
      presenter.ShowRtfEditor += ShowRtfEditor;
      presenter.EditNotes = EditNotes;
      presenter.Warning += SendWarning;

      DataContext = presenter;
      // The presenter is told it is initialized only after it becomes the DataContext, so any
      // bindings it triggers already resolve against it.
      presenter.Initialized();
      
      // These casts need a GridViewDataColumn named CoverageDescription whose DataMemberBinding is
      // a Binding. The object[] order (options document first, translator second) is the order
      // CoverageDocToStringConverter indexes.
      var data = (GridViewDataColumn)_coverageGrid.Columns["CoverageDescription"];
      ((System.Windows.Data.Binding)data.DataMemberBinding).ConverterParameter = new object[] { presenter.ED.CoverageOptions, presenter.Xm8State.Translator };

      // Columns are matched by UniqueName; any column without one of these names keeps the
      // visibility it has in the XAML.
      foreach (GridViewColumn column in _coverageGrid.Columns)
      {
        if (column.UniqueName == "siteCol")
          column.IsVisible = presenter.IsSiteColumnVisible;
        if (column.UniqueName == "factorCol")
          column.IsVisible = presenter.IsCoverageFactorAvailable();
        if (column.UniqueName == "applyToCol")
          column.IsVisible = presenter.IsApplyToColumnVisible;
        if (column.UniqueName == "itvCol")
        {
          column.IsVisible = presenter.IsITVColumnVisible;

          // The binding is one-way, so the column header follows ItvColumnHeaderText but is never
          // written back.
          Binding b = new Binding("ItvColumnHeaderText")
                      {
                        Mode = BindingMode.OneWay
                      };

          column.SetBinding(GridViewColumn.HeaderProperty, b);
        }        
      }
    }

    public void Refresh()
    {
      // Does nothing when Initialize received no presenter.
      var presenter = DataContext as AllCoveragesPresenter;
      if (presenter != null)
        presenter.ReloadData();
    }
    #endregion

    #region Functions for coverages and options in dialogs
    /// <summary>
    /// Each dialog is given this control as its owner before it is shown modally, so the call
    /// returns only when the dialog closes.
    /// </summary>
    private void ShowCoverageOptions([NotNull] CovOptionsFormPresenter covOptionsPresenter)
    {
      var dialog = new CovOptionsForm();
      dialog.SetOwnerControl(this);
      dialog.ShowDialog(covOptionsPresenter);
    }

       
    private void ShowUpdateCoverage([NotNull] UpdateCoverageFormPresenter updateCoverageFormPresenter)
    {
      var dialog = new UpdateCoverageFormView();
      dialog.SetOwnerControl(this);
      dialog.ShowDialog(updateCoverageFormPresenter);
    }

    private void ShowCoverageSL([NotNull] CoverageSLPresenter coverageSlPresenter)
    {
      var dialog = new CoverageSmartList();
      dialog.Initialize(coverageSlPresenter);
      dialog.SetOwnerControl(this);
      dialog.ShowDialog();
    }

    /// <summary>
    /// Only the first column named deductibleCol is changed; the loop stops at that match.
    /// </summary>
    private void SetDeductibleVisibility(bool showDeductibleColumn)
    {
      foreach (GridViewColumn column in _coverageGrid.Columns)
      {
        if (column.UniqueName == "deductibleCol")
        {
          column.IsVisible = showDeductibleColumn;
          break;
        }
      }
    }

    public void ShowInfoMessage([NotNull]string message)
    {
      MessageBoxNew.Info(this, message);
    }

    public void ShowSeriousErrorMessage([NotNull]string message)
    {
      MessageBoxNew.SeriousError(this, message);
    }

    private void ShowRtfEditor([NotNull] RtfEditorDialogPresenter rtfPresenter)
    {
      var dialog = new RtfEditorDialogView();
      dialog.Initialize(rtfPresenter);
      dialog.SetOwnerControl(this);
      dialog.ShowDialog();
    }

    private void EditNotes([NotNull] AdmNotePresenter notesPresenter)
    {
      var dialog = new AdmNoteView();
      dialog.Initialize(notesPresenter);
      dialog.SetOwnerControl(this);
      dialog.ShowDialog();
    }
    #endregion

    #region Clean up
    /// <summary>
    /// Breaks the links to the presenter before CleanUpPresenter runs, so nothing calls back into
    /// this view while the presenter is being torn down; base cleanup comes last.
    /// </summary>
    public override void CleanUpControl()
    {
      var presenter = DataContext as AllCoveragesPresenter;
      if (presenter != null)
      {
        presenter.CoverageOptionsAction = null;
        presenter.UpdateCoverageAction = null;
        presenter.CoverageSLAction = null;
        presenter.ShowSeriousErrorMessage = null;
        presenter.DeductibleVisibilityChanged = null;
        presenter.EditNotes = null;
        presenter.YesNoQuestion -= AskYesNoQuestion;
        presenter.ShowRtfEditor -= ShowRtfEditor;
        presenter.Warning -= SendWarning;
        presenter.CleanUpPresenter();
      }

      base.CleanUpControl();
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// The clicked link carries its CoverageRow in Tag. The click is ignored if the sender, the Tag
    /// or the DataContext is not of the expected type.
    /// </summary>
    private void _optionsLink_LinkClicked(object sender, RoutedEventArgs e)
    {
      if(sender is LinkLabelView && ((LinkLabelView)sender).Tag is CoverageRow)
      {
        CoverageRow row = ((LinkLabelView)sender).Tag as CoverageRow;
        if(DataContext is AllCoveragesPresenter)
        {
          ((AllCoveragesPresenter)DataContext).OptionsClicked(row);
        }
      }
    }

    private void _removeLink_LinkClicked(object sender, RoutedEventArgs e)
    {
      if(sender is LinkLabelView && ((LinkLabelView)sender).Tag is CoverageRow)
      {
        CoverageRow row = ((LinkLabelView)sender).Tag as CoverageRow;
        if (DataContext is AllCoveragesPresenter)
        {
          ((AllCoveragesPresenter)DataContext).RemoveClicked(row);
        }
      }
    }
    #endregion

    /// <summary>
    /// The current item has to be a CoverageRow, or the cast throws. For the loss-of-use row only
    /// policyLimitCol, reserveCol or a column with a null UniqueName may be edited; for example,
    /// deductibleCol returns false. Every other row can be edited in every column.
    /// </summary>
    private bool CurrentCellOfGridCanGoToEditMode(RadGridView radGridView)
    {
      CoverageRow cr = (CoverageRow) radGridView.CurrentCellInfo.Item;

      if ((cr.Coverage).Name.Equals(RS.XC_CM_LOSS_OF_USE))
      {
        if (radGridView.CurrentColumn.UniqueName == null || radGridView.CurrentColumn.UniqueName.Equals("policyLimitCol") || radGridView.CurrentColumn.UniqueName.Equals("reserveCol"))
            return true;
        else
          return false;
      }
      else
        return true;
    }

    /// <summary>
    /// Starts editing the moment a cell becomes current, so a single click is enough to edit.
    /// </summary>
    private void _coverageGrid_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
    {
      if (_coverageGrid.CurrentCell == null)
        return;

      if (CurrentCellOfGridCanGoToEditMode(_coverageGrid))
        _coverageGrid.BeginEdit();
    }

    /// <summary>
    /// Checks again here because editing can start by other means than CurrentCellChanged; a
    /// disallowed cell is taken back out of edit mode.
    /// </summary>
    private void _coverageGrid_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
    {
      if (_coverageGrid.CurrentCell == null)
        return;

      if (!CurrentCellOfGridCanGoToEditMode(_coverageGrid))
      {
        _coverageGrid.CurrentCell.IsInEditMode = false;
        return;
      }

      FrameworkElement expandableContainer = e.EditingElement;

      // If the editor is itself a RadComboBox, its drop-down opens straight away.
      if (IsExpandable(expandableContainer))
      {
        ExpandExpandable(expandableContainer);
        return;
      }

      // If the editor is a RadDockPanel whose third child is collapsed, its first child is opened
      // when it is a RadComboBox.
      if (HasdExpandableThatNeedsExpanding(expandableContainer))
      {
        UIElement expandable = GetExpandable(expandableContainer);
        if(expandable != null)
          ExpandExpandable(expandable);
      }
    }  

    /// <summary>
    /// Elements that are not a RadComboBox are left as they are.
    /// </summary>
    private void ExpandExpandable(UIElement expandable)
    {
      RadComboBox radComboBox = expandable as RadComboBox;
      if (radComboBox != null)
        radComboBox.IsDropDownOpen = true;
    }

    /*Gets the uielement in an expandable container that can be expanded*/
    private UIElement GetExpandable(FrameworkElement expandableContainer)
    {
      // Assumes the panel has at least one child, because the indexer throws otherwise.
      RadDockPanel dockPanel = expandableContainer as RadDockPanel;
      if(dockPanel != null)
      {
        return dockPanel.Children[0];
      }
      else
        return null;
    }

    private bool IsExpandable(UIElement element)
    {
      if (element is RadComboBox)
        return true;
      else
        return false;
    }

    private bool HasdExpandableThatNeedsExpanding(FrameworkElement expandableContainer)
    {
      RadDockPanel dockPanel = expandableContainer as RadDockPanel;
      if (dockPanel != null)
      {
        // Assumes the panel has at least three children; only the visibility of the third child is
        // checked.
        UIElement expandable = dockPanel.Children[2];
        if (expandable.Visibility == Visibility.Collapsed)
          return true;
      }

      return false;
    }

    private void FactorLostFocus(object sender, RoutedEventArgs e)
    {
      // The sender has to be a NumberBoxWPF. Its row command runs with a null parameter, and only
      // when the box is bound to a CoverageRow.
      var row = ((NumberBoxWPF)sender).DataContext as CoverageRow;
      if (row != null)
        row.FactorLostFocus.Execute(null);

    }

    private void DeductibleLostFocus(object sender, RoutedEventArgs e)
    {
      var row = ((NumberBoxWPF)sender).DataContext as CoverageRow;
      if (row != null)
        row.DeductibleLostFocus.Execute(null);
    }    

    public bool SetFocus(object arg)
    {
      // Both branches return the result of Focus(), so arg does not change the outcome.
      if (arg == null || !(arg is RequiredField))
        return Focus();

      return Focus();
    }   
  }
}
