/*
 * Shows payment tracker rows in a Telerik grid grouped by one member taken from the view model,
 * with custom group header rows that carry per-group totals and group-wide lock, partial and
 * amount editors. The static ShowDialog builds the window and calls Initialize, which wires view
 * model events, sets the single grouping and picks visible columns. Grid events (data loaded,
 * expand or collapse, scroll, resize, column resize) re-run SetGroupHeaderRowTitleWidth to align
 * header contents with the columns and SetGroupHeaderValues to recompute sums. Edits in cells or
 * header boxes go to the view model, then EditItem, CommitEdit and CalculateAggregates refresh the
 * grid. Two flags, _updating and _settingGroupHeaderCheckboxes, stop feedback while the code
 * itself is changing values.
 */
namespace Ixrerio.UI.PaymentTracker
{
  using System.Windows.Controls;
  using System.Windows;
  using System.Linq;
  using System.Windows.Input;
  using System.Windows.Data;
  using System.Collections.Generic;
  using Telerik.Windows.Controls;
  using Core.Sys;
  using Core.UI;
  using Telerik.Windows.Controls.GridView;
  using Telerik.Windows.Data;
  using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
  using Ixrerio.Busi.PaymentTracker;
  using System.Windows.Threading;
  using System;
  using System.Collections.ObjectModel;
  using System.Windows.Controls.Primitives;
  using Ixrerio.Data.Res;
  using GridViewColumnCollection = Telerik.Windows.Controls.GridViewColumnCollection;

  /// <summary>
  /// Payment Tracker grouping tool dialog.
  /// </summary>
  public partial class GroupingToolDialog : DialogBase
  {
    #region Private Declarations

    /// <summary>
    /// Telerik menu item to show or hide subtotals in the grid view.
    /// </summary>
    private RadMenuItem _radMenuItemPTGroupingToolShowSubtotalOptions = new RadMenuItem()
    {
      IsChecked = true
    };

    /// <summary>
    /// The GroupingToolViewModel of this Control.
    /// </summary>
    private GroupingToolViewModel _viewModel;

    /// <summary>
    /// _groupBy
    /// </summary>
    private string _groupBy;

    /// <summary>
    /// _refreshTimer
    /// </summary>
    private DispatcherTimer _refreshTimer;

    /// <summary>
    /// _updating
    /// </summary>
    private bool _updating;

    /// <summary>
    /// _settingGroupHeaderCheckboxes
    /// </summary>
    private bool _settingGroupHeaderCheckboxes;

    /// <summary>
    /// _groupHeaderRowActualReplacementCost
    /// </summary>
    private double _groupHeaderRowActualReplacementCost;

    /// <summary>
    /// _groupHeaderRowApprovedOverrideAmount
    /// </summary>
    private double _groupHeaderRowApprovedOverrideAmount;

    /// <summary>
    /// _groupHeaderRowAllowedReplacementCost
    /// </summary>
    private double _groupHeaderRowAllowedReplacementCost;

    /// <summary>
    /// Timer to tick 50 ms after Show Subtotals is clicked.
    /// </summary>
    private DispatcherTimer _onShowSubTotalsTimer;
    #endregion Private Declarations

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the GroupingToolDialog class.
    /// </summary>
    private GroupingToolDialog()
      : base(true)
    {
      // The constructor is private, so the static ShowDialog is the only way in, and it runs
      // Initialize before showing; _gridView and the other named XAML elements used below exist
      // only after this call.
      InitializeComponent();
    }
    #endregion Constructor

    #region Initialization

    /// <summary>
    /// Initialize.
    /// </summary>
    /// <param name="vm">GroupingToolViewModel.</param>
    private void Initialize([NotNull] GroupingToolViewModel vm)
    {
      // Every handler below reads this field, so it must be set before the grouping and column
      // setup that follow; OnClosedCleanUp detaches both events subscribed here.
      _viewModel = vm;
      // The view model can close the window by raising CloseDialog, which is routed straight to
      // the window's Close.
      _viewModel.CloseDialog += Close;

      // Refresh notifications are not applied at once: ViewModelDataRefreshed restarts a 200 ms
      // timer, and only its tick rebinds the grid.
      _viewModel.DataRefreshed += ViewModelDataRefreshed;

      // DataContext is set before the grouping and columns are configured, so bindings in the XAML
      // resolve against this view model.
      DataContext = _viewModel;

      // SetGroupings reads _viewModel.GroupBy, which is why it has to come after the assignment
      // above.
      SetGroupings();

      // Column visibility is read from the view model flags once, here, and not re-read on later
      // refreshes.
      ShowColumns();
    }

    /// <summary>
    /// SetGroupings
    /// </summary>
    private void SetGroupings()
    {
      // Clearing first leaves exactly one grouping level, the one built below, even if the XAML
      // declared other descriptors.
      _gridView.GroupDescriptors.Clear();

      // The member name is kept in _groupBy so _gridView_Grouping can recognise this descriptor
      // and refuse its removal.
      _groupBy = _viewModel.GroupBy;
      GroupDescriptor gdRoom = new GroupDescriptor();

      // Member names the row property the grid groups by, and DisplayContent is the label the grid
      // shows for that grouping; both come unchanged from the view model.
      gdRoom.Member = _groupBy;
      gdRoom.DisplayContent = _viewModel.GroupByDisplayContent;

      // Adding the descriptor makes the grid build its groups, whose header rows are the
      // GroupHeaderRow elements the sizing and totals code later looks for.
      _gridView.GroupDescriptors.Add(gdRoom);
    }
    #endregion Initialization

    #region Event Handlers

    /// <summary>
    /// Handles the grouping list events.
    /// </summary>
    /// <param name="sender">Object sender.</param>
    /// <param name="e">GridViewGroupingEventArgs e.</param>
    private void _gridView_Grouping(object sender, GridViewGroupingEventArgs e)
    {
      // Only removals are examined, and only for descriptors whose runtime type is exactly
      // GroupDescriptor; a subclass fails the GetType comparison and is let through.
      if (e.Action == GroupingEventAction.Remove && (e.GroupDescriptor != null) && (e.GroupDescriptor.GetType() == typeof(GroupDescriptor)))
      {
        GroupDescriptor groupDescriptor = e.GroupDescriptor as GroupDescriptor;
        // The comparison is on Member, so any descriptor grouping on the same member as the one
        // from SetGroupings counts as the required grouping.
        if (groupDescriptor.Member == _groupBy)
        {
          // Cancelling keeps the view model's grouping in place, because the group header rows and
          // their totals depend on it; removing any other grouping proceeds normally.
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// _gridView_DataLoaded fires after the data has been loaded, but not yet displayed.
    /// </summary>
    /// <param name="sender">object.</param>
    /// <param name="e">EventArgs.</param>
    private void _gridView_DataLoaded(object sender, EventArgs e)
    {
      // Groups are expanded before widths are set, so the header rows that ExpandAllGroupings
      // fills with totals are the same ones SetGroupHeaderRowTitleWidth then sizes.
      ExpandAllGroupings();
      SetGroupHeaderRowTitleWidth();

      // The grid's inner ScrollViewer is looked up in the visual tree; if the template has not
      // produced one yet, no scroll handler is attached on this pass.
      ScrollViewer sv = _gridView.ChildrenOfType<ScrollViewer>().FirstOrDefault();
      if (sv != null)
      {
        // Each scroll re-lays the header row contents, because header rows brought into view need
        // their widths set; OnClosedCleanUp removes this handler again.
        sv.ScrollChanged += new ScrollChangedEventHandler(_gridView_ScrollChanged);
      }
    }

    /// <summary>
    /// Expands all groups and refreshes their header values.
    /// </summary>
    private void ExpandAllGroupings()
    {
      // Header rows are found with ChildrenOfType after expanding, so only header rows the grid
      // has currently realised in its visual tree get their values set.
      _gridView.ExpandAllGroups();

      IEnumerable<GroupHeaderRow> ieGHRows = _gridView.ChildrenOfType<GroupHeaderRow>();
      // An empty result means no header rows are realised yet, and the loop is skipped with
      // nothing changed.
      if (ieGHRows != null && ieGHRows.Count() > 0)
      {
        foreach (GroupHeaderRow ghRow in ieGHRows)
        {
          SetGroupHeaderValues(ghRow);
          ghRow.ShowGroupHeaderColumnAggregates = false;  // we display our own version of this information, we don't want the telerik default aggregates
        }
      }
    }

    /// <summary>
    /// Collapses all groups and refreshes their header values.
    /// </summary>
    private void CollapseAllGroupings()
    {
      // Collapsing changes the header rows' layout, so values are refilled and widths are set
      // again at the end, unlike the expand path.
      _gridView.CollapseAllGroups();

      IEnumerable<GroupHeaderRow> ieGHRows = _gridView.ChildrenOfType<GroupHeaderRow>();
      if (ieGHRows != null && ieGHRows.Count() > 0)
      {
        foreach (GroupHeaderRow ghRow in ieGHRows)
        {
          // Totals are recomputed from each group's items, so collapsed headers still show sums of
          // their non-deleted rows.
          SetGroupHeaderValues(ghRow);
        }
      }

      // Widths are set after the values, once the collapsed header rows are in place.
      SetGroupHeaderRowTitleWidth();
    }

    /// <summary>
    /// ShowColumns() shows only pertinent columns
    /// </summary>
    private void ShowColumns()
    {
      // Columns are looked up by UniqueName. Hidden columns then add nothing in GetColumnWidth, so
      // the matching header text blocks and number boxes are later sized to zero width.
      GridViewColumnCollection cols = _gridView.Columns;
      cols["AdditionalCoverage"].IsVisible = _viewModel.ShowAdditionalCoverageColumn;
      cols["BaseAmount"].IsVisible = _viewModel.ShowBaseAmountColumn;
      cols["BSC"].IsVisible = _viewModel.ShowBSCColumn;
      cols["AddOns"].IsVisible = _viewModel.ShowAddOnColumn;
      cols["SalesTax"].IsVisible = _viewModel.ShowSalesTaxColumn;
      cols["RecoverableDepreciation"].IsVisible = _viewModel.ShowRecoverableDepreciationColumn;
      cols["NonRecoverableDepreciation"].IsVisible = _viewModel.ShowNonRecoverableDepreciationColumn;
      cols["ACV"].IsVisible = _viewModel.ShowACVColumn;
      cols["SalRetIns"].IsVisible = _viewModel.ShowSalvageRetainedByInsuredColumn;
      cols["AdjTot"].IsVisible = _viewModel.ShowAdjustedTotal;

      // When benefits are within coverage, the Partial, ApprovedOverrideAmount and
      // AllowedReplacementCost columns are hidden, and the header checkbox and number boxes tied
      // to them get zero width in SetGroupHeaderRowTitleWidth.
      bool benWithin = _viewModel.PTBenefitsWithinCoverage;
      cols["Partial"].IsVisible = !benWithin;
      cols["ApprovedOverrideAmount"].IsVisible = !benWithin;
      cols["AllowedReplacementCost"].IsVisible = !benWithin;
    }

    /// <summary>
    /// ViewModelDataRefreshed.
    /// </summary>
    private void ViewModelDataRefreshed()
    {
      // Notifications raised while a cell edit is being pushed to the view model are ignored;
      // _gridView_CellEditEnded refreshes that row itself through UpdateTotals.
      if (_updating) return;

      // The timer is created once, on the first notification, and reused until OnClosedCleanUp
      // stops it and clears the field.
      if (_refreshTimer == null)
      {
        _refreshTimer = new DispatcherTimer();
        // The interval is 200 milliseconds; TimeSpan's five-argument form is days, hours, minutes,
        // seconds, milliseconds.
        _refreshTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
        _refreshTimer.Tick += _refreshTimer_Tick;
      }

      // Stop followed by Start restarts the countdown, so a burst of notifications gives one
      // rebind. Example: notifications at 0, 100 and 150 ms lead to a single tick about 350 ms
      // after the first.
      _refreshTimer.Stop();
      _refreshTimer.Start();
    }

    /// <summary>
    /// _refreshTimer_Tick.
    /// </summary>
    /// <param name="sender">object sender.</param>
    /// <param name="e">EventArgs e.</param>
    private void _refreshTimer_Tick(object sender, EventArgs e)
    {
      // Stopping makes each countdown fire only once; the next notification starts it again.
      _refreshTimer.Stop();

      // _updating is checked again because a cell edit may be running when the tick arrives, and
      // the grid may be gone.
      if (_gridView != null && !_updating)
      {
        // Rebind makes the grid reload its items from the bound source, picking up whatever the
        // view model changed.
        _gridView.Rebind();
      }
    }

    #region Cleanup

    /// <summary>
    /// OnClosedCleanUp().
    /// </summary>
    protected override void OnClosedCleanUp()
    {
      // The refresh timer is stopped and its Tick handler removed, so no rebind can run against a
      // closed window.
      if (_refreshTimer != null)
      {
        _refreshTimer.Stop();
        _refreshTimer.Tick -= _refreshTimer_Tick;
        _refreshTimer = null;
      }

      if (_gridView != null)
      {
        // The ScrollViewer is found again by the same lookup used in _gridView_DataLoaded, so the
        // handler attached there is the one removed.
        ScrollViewer sv = _gridView.ChildrenOfType<ScrollViewer>().FirstOrDefault();
        if (sv != null)
        {
          sv.ScrollChanged -= _gridView_ScrollChanged;
        }
      }

      // Removing these handlers drops the view model's references to this window through its
      // events.
      if (_viewModel != null)
      {
        _viewModel.CloseDialog -= Close;
        _viewModel.DataRefreshed -= ViewModelDataRefreshed;
      }

      // The base cleanup runs after the dialog's own handlers are detached.
      base.OnClosedCleanUp();
    }
    #endregion Cleanup
    #endregion Event Handlers

    #region Public Methods

    /// <summary>
    ///  Displays the dialog.
    /// </summary>
    /// <param name="vm">View model.</param>
    /// <param name="owner">Owning Window.</param>
    public static void ShowDialog([NotNull] GroupingToolViewModel vm, [CanBeNull] UIWindowBase owner)
    {
      // A fresh instance is built on every call, so no state survives between showings.
      var dlg = new GroupingToolDialog();
      // Initialize must run before showing, so bindings, grouping and columns are in place on
      // first display.
      dlg.Initialize(vm);
      // The owner can be null, per the parameter's annotation, and is passed on unchanged.
      dlg.ShowDialog(owner);
    }

    /// <summary>
    /// _gridView_PreparedCellForEdit() gives control back to the NumberBoxWPF
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">GridViewPreparingCellForEditEventArgs e</param>
    private void _grid_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
    {
      // Only edits started by typing a character carry TextCompositionEventArgs; edits started
      // another way, such as by mouse, skip this branch.
      if (e.EditingElement is NumberBoxWPF && e.EditingEventArgs is System.Windows.Input.TextCompositionEventArgs)
      {
        NumberBoxWPF numBox = e.EditingElement as NumberBoxWPF;
        System.Windows.Input.TextCompositionEventArgs eventArgs = e.EditingEventArgs as System.Windows.Input.TextCompositionEventArgs;

        double doubleVal = 0;
        // The typed character is parsed as the starting value: typing "7" gives 7, while a
        // non-numeric character such as "x" makes TryParse fail and leaves 0.
        double.TryParse(eventArgs.Text, out doubleVal);

        // The parsed value is handed to the number box, so the keystroke that began the edit
        // becomes its first value.
        numBox.PrepForEditing(doubleVal);
      }
    }

    /// <summary>
    /// _gridView_CellEditEnded()
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">GridViewCellEditEndedEventArgs e</param>
    private void _gridView_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
    {
      // Only committed edits on rows whose DataContext is a PTGroupRow are handled; cancelled
      // edits and other row types are ignored.
      if (e.EditAction == GridViewEditAction.Commit && (e.Cell.ParentRow).DataContext is PTGroupRow)
      {
        PTGroupRow row = (PTGroupRow)(e.Cell.ParentRow).DataContext;
        // The column's UniqueName picks which view model update to run; any other column falls to
        // the default branch and does nothing.
        string uniqueName = e.Cell.Column.UniqueName;

        switch (uniqueName)
        {
          case "ApprovedOverrideAmount":
            {
              // While _updating is true, any DataRefreshed notification is dropped by
              // ViewModelDataRefreshed and by the timer tick, so the grid is not rebound in the
              // middle of this edit.
              _updating = true;

              // The unboxing casts require both old and new cell data to be boxed doubles.
              double oldVal = (double)e.OldData;
              double newVal = (double)e.NewData;

              // An unchanged value (for example 125 committed as 125) skips both the view model
              // update and the totals refresh.
              if (oldVal != newVal)
              {
                // The view model applies the new override to this row before UpdateTotals makes
                // the grid re-read it.
                _viewModel.UpdateForApprovedOverrideAmount(row, newVal);
                UpdateTotals(row);
              }

              _updating = false;
            }
            break;

          case "AllowedReplacementCost":
            {
              // Same pattern as the override branch: refresh notifications are suppressed while
              // the allowed value is pushed to the view model.
              _updating = true;

              double oldVal = (double)e.OldData;
              double newVal = (double)e.NewData;

              if (oldVal != newVal)
              {
                // The view model applies the new allowed value to the row, and the grid then
                // re-reads it through UpdateTotals.
                _viewModel.UpdateForAllowedReplacementCost(row, newVal);
                UpdateTotals(row);
              }

              _updating = false;
            }
            break;

          default: 
            break;
        }
      }
    }

    /// <summary>
    /// UpdateTotals.
    /// </summary>
    /// <param name="row">Row.</param>
    private void UpdateTotals(PTGroupRow row)
    {
      // Opening and committing an edit on the item through the grid's item collection makes the
      // grid re-read that row's values after the view model changed them.
      _gridView.Items.EditItem(row);
      _gridView.Items.CommitEdit();
      // Aggregates are recomputed after the commit, so footer totals include the new row values.
      _gridView.CalculateAggregates();
    }

    /// <summary>
    /// CheckLocks()
    /// </summary>
    private void CheckLocks()
    {
      // locks starts true and any unlocked row clears it; with an empty Rows list it stays true.
      // Example: three rows, one unlocked, gives false, so redistribution stays enabled.
      bool locks = true;

      foreach (PTGroupRow r in _viewModel.Rows)
      {
        if (!r.UserLocked)
        {
          locks = false;
        }
      }

      // Redistribution is disabled only when every row is user-locked.
      _viewModel.RedistributeTotalIsEnabled = !locks;
      // Both amount presenters become read-only in the same all-locked case, and editable again
      // once any row is unlocked.
      _viewModel.ReceiptTotalAmountPresenter.ReadOnly = locks;
      _viewModel.AllowedAmountPresenter.ReadOnly = locks;
    }

    /// <summary>
    /// Lock Checkbox Checked
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void LockCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      // Only a CheckBox sender has its binding pushed; CheckLocks runs either way.
      if (sender is CheckBox)
      {
        CheckBox checkbox = sender as CheckBox;
        // The binding is pushed first, so the bound source holds the new checked state before
        // CheckLocks scans the rows.
        UpdateCheckBoxSource(checkbox);
      }
      CheckLocks();
    }

    /// <summary>
    /// UpdateCheckBoxSource()
    /// </summary>
    /// <param name="checkbox">CheckBox</param>
    private void UpdateCheckBoxSource(CheckBox checkbox)
    {
      // GetBindingExpression returns null when IsChecked is not data-bound on this checkbox, and
      // nothing is pushed then.
      BindingExpression be = checkbox.GetBindingExpression(CheckBox.IsCheckedProperty);

      if (be != null)
      {
        // UpdateSource writes the checkbox's current value to the bound property now, without
        // waiting for the binding's normal update trigger.
        be.UpdateSource();
      }
    }

    /// <summary>
    /// Partial Checkbox Checked
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void PartialCheckBox_Checked(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// _gridView_GroupRowIsExpandedChanged()
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">GroupRowEventArgs e</param>
    private void _gridView_GroupRowIsExpandedChanged(object sender, GroupRowEventArgs e)
    {
      // A header row that expands or collapses changes the layout, so every header row is re-sized
      // and this one's totals are recomputed.
      if (e.Row is GroupHeaderRow)
      {
        GroupHeaderRow ghRow = e.Row as GroupHeaderRow;
        SetGroupHeaderRowTitleWidth();
        SetGroupHeaderValues(ghRow);
      }
    }

    /// <summary>
    /// Dragging a column edge changes the widths the header contents are aligned to, so the whole
    /// header layout is recalculated as the width changes.
    /// </summary>
    private void _gridView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
    {
      SetGroupHeaderRowTitleWidth();
    }

    /// <summary>
    /// Lays out each realised group header row so its text blocks, number boxes and checkboxes sit
    /// under the matching grid columns, using each column's current ActualWidth, or zero when the
    /// column is hidden.
    /// </summary>
    private void SetGroupHeaderRowTitleWidth()
    {
      GridViewColumnCollection cols = _gridView.Columns;

      // The toggle button spans the Description, AdditionalCoverage and Qty columns together.
      // Example: widths 200 and 50 with AdditionalCoverage hidden give a toggle width of 250.
      double toggleWidth = 0;
      GetColumnWidth(cols, "Description", ref toggleWidth);
      GetColumnWidth(cols, "AdditionalCoverage", ref toggleWidth);
      GetColumnWidth(cols, "Qty", ref toggleWidth);

      // Each width starts at 0 and stays 0 if its column is hidden, which collapses the matching
      // header element.
      double baseAmountWidth = 0;
      GetColumnWidth(cols, "BaseAmount", ref baseAmountWidth);
      double bscWidth = 0;
      GetColumnWidth(cols, "BSC", ref bscWidth);
      double addOnsWidth = 0;
      GetColumnWidth(cols, "AddOns", ref addOnsWidth);
      double salesTaxWidth = 0;
      GetColumnWidth(cols, "SalesTax", ref salesTaxWidth);
      double replacementCostTotalWidth = 0;
      GetColumnWidth(cols, "ReplacementCostTotal", ref replacementCostTotalWidth);
      double recDepWidth = 0;
      GetColumnWidth(cols, "RecoverableDepreciation", ref recDepWidth);
      double nonRecDepWidth = 0;
      GetColumnWidth(cols, "NonRecoverableDepreciation", ref nonRecDepWidth);
      double acvWidth = 0;
      GetColumnWidth(cols, "ACV", ref acvWidth);
      double salRetInsWidth = 0;
      GetColumnWidth(cols, "SalRetIns", ref salRetInsWidth);
      double adjTotWidth = 0;
      GetColumnWidth(cols, "AdjTot", ref adjTotWidth);
      double priorARCWidth = 0;
      GetColumnWidth(cols, "PriorARC", ref priorARCWidth);

      // ActualReplacementCost is not switched off in ShowColumns, but its width is read the same
      // way, through its visibility.
      double actualReplacementCostWidth = 0;
      GetColumnWidth(cols, "ActualReplacementCost", ref actualReplacementCostWidth);

      double lockWidth = 0;
      GetColumnWidth(cols, "Lock", ref lockWidth);
      double partialWidth = 0;
      GetColumnWidth(cols, "Partial", ref partialWidth);
      double approvedOverrideAmountWidth = 0;
      GetColumnWidth(cols, "ApprovedOverrideAmount", ref approvedOverrideAmountWidth);
      double allowedReplacementCostWidth = 0;
      GetColumnWidth(cols, "AllowedReplacementCost", ref allowedReplacementCostWidth);

      // Only realised header rows are found; rows created later get their layout on the next
      // scroll, resize or data load.
      IEnumerable<GroupHeaderRow> ieGHRows = _gridView.ChildrenOfType<GroupHeaderRow>();
      if (ieGHRows != null && ieGHRows.Count() > 0)
      {
        foreach (GroupHeaderRow ghRow in ieGHRows)
        {
          IEnumerable<TextBlock> ieTextBlocks = ghRow.ChildrenOfType<TextBlock>();
          if (ieTextBlocks != null && ieTextBlocks.Count() > 0)
          {
            // left starts at -4 and becomes 0 after the first text block with a non-zero width, so
            // only the first visible block is shifted left. Hidden blocks before it also get -4,
            // while their width is 0.
            double left = -4;
            double top = 0;
            foreach (TextBlock tb in ieTextBlocks)
            {
              // Text blocks are matched by their Tag string; blocks with any other Tag keep their
              // width and margin.
              switch ((string)tb.Tag)
              {
                case "GroupHeaderRowEstimateAmountTextBlock":
                  tb.Width = baseAmountWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (baseAmountWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowBSCTextBlock":
                  tb.Width = bscWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (bscWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowAddOnsTextBlock":
                  tb.Width = addOnsWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (addOnsWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowSalesTaxTextBlock":
                  tb.Width = salesTaxWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (salesTaxWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowReplacementCostTotalTextBlock":
                  tb.Width = replacementCostTotalWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (replacementCostTotalWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowRecoverableDepreciationTextBlock":
                  tb.Width = recDepWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (recDepWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowNonRecoverableDepreciationTextBlock":
                  tb.Width = nonRecDepWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (nonRecDepWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowACVTextBlock":
                  tb.Width = acvWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (acvWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowSalRetInsTextBlock":
                  tb.Width = salRetInsWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (salRetInsWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowAdjTotTextBlock":
                  tb.Width = adjTotWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (adjTotWidth > 0)
                  {
                    left = 0;
                  }
                  break;

                case "GroupHeaderRowPriorARCTextBlock":
                  tb.Width = priorARCWidth;
                  tb.Margin = new Thickness(left, top, 0, 0);
                  if (priorARCWidth > 0)
                  {
                    left = 0;
                  }
                  break;
              }

              // Adjust the Toggle Button if this text block has a parent or if the parent has a parent, etc.
              StackPanel sp1 = tb.ParentOfType<StackPanel>();
              // The toggle is found two StackPanel levels above each text block, so the same width
              // is applied once for every text block that has such ancestors.
              if (sp1 != null)
              {
                StackPanel sp2 = sp1.ParentOfType<StackPanel>();
                if (sp2 != null)
                {
                  IEnumerable<ToggleButton> ieToggles = sp2.ChildrenOfType<ToggleButton>();
                  if (ieToggles != null && ieToggles.Count() > 0)
                  {
                    foreach (ToggleButton tgl in ieToggles)
                    {
                      // Only the toggle named ToggleButtonGroupingTool is resized; other toggle
                      // buttons in that panel are left unchanged.
                      if (tgl.Name == "ToggleButtonGroupingTool")
                      {
                        tgl.Width = toggleWidth;
                      }
                    }
                  }
                }
              }
            }
          }

          // Each header number box takes the width of its column. The actual replacement cost box
          // gets a 4-pixel left margin and the other two none.
          IEnumerable<NumberBoxWPF> ieNums = ghRow.ChildrenOfType<NumberBoxWPF>();
          if (ieNums != null && ieNums.Count() > 0)
          {
            foreach (NumberBoxWPF num in ieNums)
            {
              switch ((string)num.Tag)
              {
                case "GroupHeaderRowActualReplacementCostNumberBox":
                  num.Width = actualReplacementCostWidth;
                  num.Margin = new Thickness(4, 0, 0, 0);
                  break;

                case "GroupHeaderRowApprovedOverrideAmountNumberBox":
                  num.Width = approvedOverrideAmountWidth;
                  num.Margin = new Thickness(0, 0, 0, 0);
                  break;

                case "GroupHeaderRowAllowedReplacementCostNumberBox":
                  num.Width = allowedReplacementCostWidth;
                  num.Margin = new Thickness(0, 0, 0, 0);
                  break;
              }
            }
          }

          // Checkboxes are matched by Name, not Tag. Each one gets equal left and right margins of
          // half its column width minus 6.5; example: a 40-wide Lock column gives 13.5 on each
          // side.
          IEnumerable<CheckBox> ieCBs = ghRow.ChildrenOfType<CheckBox>();
          if (ieCBs != null && ieCBs.Count() > 0)
          {
            foreach (CheckBox cb in ieCBs)
            {
              switch (cb.Name)
              {
                case "GroupHeaderRowLockCheckbox":
                  double w1 = lockWidth / 2 - 6.5;
                  cb.Margin = new Thickness(w1, 0, w1, 0);
                  break;

                case "GroupHeaderRowPartialCheckbox":
                  double w2 = partialWidth / 2 - 6.5;
                  cb.Margin = new Thickness(w2, 0, w2, 0);
                  break;

                default:
                  break;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// GetColumnWidth()
    /// </summary>
    /// <param name="gvc">GridViewColumnCollection gvc</param>
    /// <param name="columnName">string columnName</param>
    /// <param name="left">ref double left</param>
    private void GetColumnWidth(GridViewColumnCollection gvc, string columnName, ref double left)
    {
      // The width is added to the ref accumulator only when the column is visible, so a caller can
      // add several columns into one total, as done for the toggle width.
      if (gvc[columnName].IsVisible)
      {
        // ActualWidth is the rendered width, so it can be 0 before the grid has laid out its
        // columns.
        left = left + (gvc[columnName].ActualWidth);
      }
    }

    /// <summary>
    /// SetGroupHeaderValues()
    /// </summary>
    /// <param name="ghRow">GroupHeaderRow ghRow</param>
    private void SetGroupHeaderValues(GroupHeaderRow ghRow)
    {
      // Header rows not yet bound to a group are skipped with nothing changed.
      if (ghRow == null || ghRow.Group == null) return;

      // Lock and partial start true and end true only if every non-deleted row has them set. With
      // an empty group, or only deleted rows, both stay true and all sums are 0. They never become
      // null here.
      bool? ghRowLocked = true;
      bool? ghRowPartial = true;
      // RC lock works the other way: one non-deleted RCLocked row is enough to disable the
      // override and allowed number boxes below.
      bool ghRCLocked = false;
      double ghRowBaseAmount = 0;
      double ghRowBSC = 0;
      double ghRowAddOns = 0;
      double ghRowSalesTax = 0;
      double ghRowRepCost = 0;
      double ghRowRecDep = 0;
      double ghRowNonRecDep = 0;
      double ghRowACV = 0;
      double ghRowSalRetIn = 0;
      double ghRowAdjTot = 0;
      double ghRowPriorARC = 0;
      double ghRowActualReplacementCost = 0;
      double ghRowOverride = 0;
      double ghRowAllowedReplacementCost = 0;

      if (ghRow != null && ghRow.Group != null)
      {
        foreach (var v in ghRow.Group.Items)
        {
          // Only PTGroupRow items count; other items in the group add nothing to the sums or
          // flags.
          if (v is PTGroupRow)
          {
            PTGroupRow r = v as PTGroupRow;
            // Deleted rows add nothing to any sum and do not affect the lock, partial or RC lock
            // flags.
            if (!r.Deleted)
            {
              ghRowBaseAmount = ghRowBaseAmount + r.BaseAmount;
              ghRowBSC = ghRowBSC + r.BSC;
              ghRowAddOns = ghRowAddOns + r.AddOns;
              ghRowSalesTax = ghRowSalesTax + r.SalesTax;
              ghRowRepCost = ghRowRepCost + r.RepCost;
              ghRowRecDep = ghRowRecDep + r.RecDep;
              ghRowNonRecDep = ghRowNonRecDep + r.NonRecDep;
              ghRowACV = ghRowACV + r.ACV;
              ghRowSalRetIn = ghRowSalRetIn + r.SalRetIns;
              ghRowAdjTot = ghRowAdjTot + r.AdjTot;
              ghRowPriorARC = ghRowPriorARC + r.PriorARC;
              ghRowActualReplacementCost = ghRowActualReplacementCost + r.ActRepCost;
              ghRowOverride = ghRowOverride + r.Override;
              ghRowAllowedReplacementCost = ghRowAllowedReplacementCost + r.AllowedRC;

              if (!r.UserLocked)
              {
                ghRowLocked = false;
              }

              if (!r.Partial)
              {
                ghRowPartial = false;
              }

              if (r.RCLocked)
              {
                ghRCLocked = true;
              }
            }
          }
        }
      }

      // Text blocks are matched by Tag, the same strings SetGroupHeaderRowTitleWidth uses for
      // sizing.
      IEnumerable<TextBlock> ieTextBlocks = ghRow.ChildrenOfType<TextBlock>();
      if (ieTextBlocks != null && ieTextBlocks.Count() > 0)
      {
        foreach (TextBlock tb in ieTextBlocks)
        {
          switch ((string)tb.Tag)
          {
            case "GroupHeaderRowEstimateAmountTextBlock":
              // "C2" formats as currency with two decimals in the current culture; for example
              // 1234.5 shows as "$1,234.50" under en-US.
              tb.Text = ghRowBaseAmount.ToString("C2");
              break;

            case "GroupHeaderRowBSCTextBlock":
              tb.Text = ghRowBSC.ToString("C2");
              break;

            case "GroupHeaderRowAddOnsTextBlock":
              tb.Text = ghRowAddOns.ToString("C2");
              break;

            case "GroupHeaderRowSalesTaxTextBlock":
              tb.Text = ghRowSalesTax.ToString("C2");
              break;

            case "GroupHeaderRowReplacementCostTotalTextBlock":
              tb.Text = ghRowRepCost.ToString("C2");
              break;

            case "GroupHeaderRowRecoverableDepreciationTextBlock":
              tb.Text = ghRowRecDep.ToString("C2");
              break;

            case "GroupHeaderRowNonRecoverableDepreciationTextBlock":
              tb.Text = ghRowNonRecDep.ToString("C2");
              break;

            case "GroupHeaderRowACVTextBlock":
              tb.Text = ghRowACV.ToString("C2");
              break;

            case "GroupHeaderRowSalRetInsTextBlock":
              tb.Text = ghRowSalRetIn.ToString("C2");
              break;

            case "GroupHeaderRowAdjTotTextBlock":
              tb.Text = ghRowAdjTot.ToString("C2");
              break;

            case "GroupHeaderRowPriorARCTextBlock":
              tb.Text = ghRowPriorARC.ToString("C2");
              break;
          }
        }
      }

      // Writing DoubleVal changes only what the header boxes display; the LostFocus handlers below
      // are what send edits back to the view model.
      IEnumerable<NumberBoxWPF> ieNumberBoxes = ghRow.ChildrenOfType<NumberBoxWPF>();
      if (ieNumberBoxes != null && ieNumberBoxes.Count() > 0)
      {
        foreach (NumberBoxWPF doubleNumeric in ieNumberBoxes)
        {
          switch ((string)doubleNumeric.Tag)
          {
            case "GroupHeaderRowActualReplacementCostNumberBox":
              doubleNumeric.DoubleVal = ghRowActualReplacementCost;
              break;

            case "GroupHeaderRowApprovedOverrideAmountNumberBox":
              doubleNumeric.DoubleVal = ghRowOverride;
              // The override box is disabled whenever any non-deleted row in the group is RC
              // locked.
              doubleNumeric.IsEnabled = !ghRCLocked;
              break;

            case "GroupHeaderRowAllowedReplacementCostNumberBox":
              doubleNumeric.DoubleVal = ghRowAllowedReplacementCost;
              // The allowed box follows the same RC lock rule as the override box.
              doubleNumeric.IsEnabled = !ghRCLocked;
              break;
          }
        }
      }

      IEnumerable<CheckBox> ieCheckBoxes = ghRow.ChildrenOfType<CheckBox>();
      if (ieCheckBoxes != null && ieCheckBoxes.Count() > 0)
      {
        foreach (CheckBox checkBox in ieCheckBoxes)
        {
          switch (checkBox.Name)
          {
            case "GroupHeaderRowLockCheckbox":
              // The flag is raised around the IsChecked assignment, so the Checked and Unchecked
              // handlers return early instead of writing the value back to every row in the group.
              _settingGroupHeaderCheckboxes = true;
              checkBox.IsChecked = ghRowLocked;
              _settingGroupHeaderCheckboxes = false;
              break;

            case "GroupHeaderRowPartialCheckbox":
              _settingGroupHeaderCheckboxes = true;
              // The same guard applies to Partial: the header shows true only when all non-deleted
              // rows are partial, and setting it must not rewrite the rows.
              checkBox.IsChecked = ghRowPartial;
              _settingGroupHeaderCheckboxes = false;
              break;
          }
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowActualReplacementCostNumberBox_GotFocus() saves off the Receipt ARC for group header row management.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowActualReplacementCostNumberBox_GotFocus(object sender, RoutedEventArgs e)
    {
      // The value at focus time is saved, so LostFocus can tell whether the user changed it; each
      // of the three header box kinds has its own saved field.
      if (sender != null)
      {
        NumberBoxWPF numBox = sender as NumberBoxWPF;
        if (numBox != null)
        {
          _groupHeaderRowActualReplacementCost = numBox.DoubleVal;
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowActualReplacementCostNumberBox_LostFocus() determines if this number box's group has been changed.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowActualReplacementCostNumberBox_LostFocus(object sender, RoutedEventArgs e)
    {
      if (sender != null)
      {
        NumberBoxWPF numBox = sender as NumberBoxWPF;
        if (numBox != null)
        {
          double receiptARC = numBox.DoubleVal;

          // Comparison is exact on doubles; when the value is unchanged on leaving the box,
          // nothing is sent to the view model.
          if (_groupHeaderRowActualReplacementCost != receiptARC)
          {
            // A header number box's DataContext is the grid's group object, whose Items are the
            // rows in that group.
            QueryableCollectionViewGroup qvcg = (numBox.DataContext) as QueryableCollectionViewGroup;
            if (qvcg != null)
            {
              ReadOnlyObservableCollection<object> qvc = qvcg.Items;

              // A null (indeterminate) or unchecked state of _chkbxApplyToOriginal both mean
              // false; only an explicit check passes true.
              bool applyToOriginal = false;
              if (_chkbxApplyToOriginal.IsChecked != null)
              {
                if (_chkbxApplyToOriginal.IsChecked.Value)
                {
                  applyToOriginal = true;
                }
              }

              // The new group total goes to the view model along with the group's items, to be
              // distributed over them.
              _viewModel.DistributeReceiptARCGroup(qvc, receiptARC, applyToOriginal);

              // Changed is set after the distribution, marking the view model as modified.
              _viewModel.Changed = true;

              PTGroupRow row;
              // Only the first PTGroupRow in the group is put into edit mode; the loop breaks
              // right after it, and the CommitEdit below ends that edit.
              foreach (var v in qvc)
              {
                if (v is PTGroupRow)
                {
                  row = v as PTGroupRow;
                  _gridView.Items.EditItem(row);
                  break;
                }
              }
              _gridView.Items.CommitEdit();

              // Footer aggregates are recomputed after the commit, so they include the distributed
              // values.
              _gridView.CalculateAggregates();

              // The box's own header row is found by walking up the visual tree, and its totals
              // are rebuilt from the updated rows.
              GroupHeaderRow ghRow = numBox.ParentOfType<GroupHeaderRow>();
              if (ghRow != null)
              {
                SetGroupHeaderValues(ghRow);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowApprovedOverrideAmountNumberBox_GotFocus() saves off the Override for group header row management.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowApprovedOverrideAmountNumberBox_GotFocus(object sender, RoutedEventArgs e)
    {
      if (sender != null)
      {
        NumberBoxWPF numBox = sender as NumberBoxWPF;
        if (numBox != null)
        {
          _groupHeaderRowApprovedOverrideAmount = numBox.DoubleVal;
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowApprovedOverrideAmountNumberBox_LostFocus() determines if this number box's group has been changed.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowApprovedOverrideAmountNumberBox_LostFocus(object sender, RoutedEventArgs e)
    {
      if (sender != null)
      {
        NumberBoxWPF numBox = sender as NumberBoxWPF;
        if (numBox != null)
        {
          double receiptOverride = numBox.DoubleVal;

          // Same change check as the replacement cost box, compared against the value saved in the
          // matching GotFocus handler.
          if (_groupHeaderRowApprovedOverrideAmount != receiptOverride)
          {
            QueryableCollectionViewGroup qvcg = (numBox.DataContext) as QueryableCollectionViewGroup;
            if (qvcg != null)
            {
              ReadOnlyObservableCollection<object> qvc = qvcg.Items;

              // The override total is sent to the view model together with the group's items.
              _viewModel.SetReceiptRCOverride(qvc, receiptOverride);

              _viewModel.Changed = true;

              // As in the other header handlers, editing and committing the first row of the
              // group, then recomputing aggregates, updates the grid's display.
              PTGroupRow row;
              foreach (var v in qvc)
              {
                if (v is PTGroupRow)
                {
                  row = v as PTGroupRow;
                  _gridView.Items.EditItem(row);
                  break;
                }
              }
              _gridView.Items.CommitEdit();

              _gridView.CalculateAggregates();

              // The header's own sums are rebuilt afterwards, so the box shows the value derived
              // from the rows.
              GroupHeaderRow ghRow = numBox.ParentOfType<GroupHeaderRow>();
              if (ghRow != null)
              {
                SetGroupHeaderValues(ghRow);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowAllowedReplacementCostNumberBox_GotFocus() saves off the AllowedReplacementCost for group header row management.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowAllowedReplacementCostNumberBox_GotFocus(object sender, RoutedEventArgs e)
    {
      if (sender != null)
      {
        NumberBoxWPF numBox = sender as NumberBoxWPF;
        if (numBox != null)
        {
          _groupHeaderRowAllowedReplacementCost = numBox.DoubleVal;
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowAllowedReplacementCostNumberBox_LostFocus() determines if this number box's group has been changed.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowAllowedReplacementCostNumberBox_LostFocus(object sender, RoutedEventArgs e)
    {
      if (sender != null)
      {
        NumberBoxWPF numBox = sender as NumberBoxWPF;
        if (numBox != null)
        {
          double receiptRC = numBox.DoubleVal;

          // The allowed replacement cost box uses the same change-detection pattern, with its own
          // saved value.
          if (_groupHeaderRowAllowedReplacementCost != receiptRC)
          {
            QueryableCollectionViewGroup qvcg = (numBox.DataContext) as QueryableCollectionViewGroup;
            if (qvcg != null)
            {
              ReadOnlyObservableCollection<object> qvc = qvcg.Items;

              // The allowed total is sent to the view model with the group's items; the grid and
              // header refresh then follow the same steps as the other two boxes.
              _viewModel.SetReceiptAllowedRC(qvc, receiptRC);

              _viewModel.Changed = true;

              PTGroupRow row;
              foreach (var v in qvc)
              {
                if (v is PTGroupRow)
                {
                  row = v as PTGroupRow;
                  _gridView.Items.EditItem(row);
                  break;
                }
              }
              _gridView.Items.CommitEdit();

              _gridView.CalculateAggregates();

              GroupHeaderRow ghRow = numBox.ParentOfType<GroupHeaderRow>();
              if (ghRow != null)
              {
                SetGroupHeaderValues(ghRow);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// GroupHeaderRowLockCheckBox_Checked() Handles the event generated by the group row checkbox for 'Lock'
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowLockCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      // Checked and Unchecked both go to one helper, which receives the new state as the check
      // argument.
      DoGroupCheckboxesForLock(e, true);
    }

    /// <summary>
    /// GroupHeaderRowLockCheckBox_Unchecked()Handles the event generated by the group row checkbox for 'Lock'
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowLockCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      DoGroupCheckboxesForLock(e, false);
    }

    /// <summary>
    /// GroupHeaderRowPartialCheckBox_Checked() Handles the event generated by the group row checkbox for 'Partial'
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowPartialCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      // Partial header checkbox events are handled the same way through
      // DoGroupCheckboxesForPartial.
      DoGroupCheckboxesForPartial(e, true);
    }

    /// <summary>
    /// GroupHeaderRowPartialCheckBox_Unchecked() Handles the event generated by the group row checkbox for 'Partial'
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">RoutedEventArgs e</param>
    private void GroupHeaderRowPartialCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      DoGroupCheckboxesForPartial(e, false);
    }

    /// <summary>
    /// DoGroupCheckboxesForLock() sets or unsets all values for lock at once for a group
    /// </summary>
    /// <param name="e">RoutedEventArgs e</param>
    /// <param name="check">bool check</param>
    private void DoGroupCheckboxesForLock(RoutedEventArgs e, bool check)
    {
      // Returns early when SetGroupHeaderValues is setting the checkbox, so displaying a state
      // does not overwrite the rows.
      if (_settingGroupHeaderCheckboxes) return;

      if (e != null && e.OriginalSource != null)
      {
        // The checkbox comes from OriginalSource, and its DataContext gives the group whose rows
        // are changed.
        CheckBox checkBox = e.OriginalSource as CheckBox;
        if (checkBox != null)
        {
          QueryableCollectionViewGroup qvcg = (checkBox.DataContext) as QueryableCollectionViewGroup;
          if (qvcg != null)
          {
            ReadOnlyObservableCollection<object> qvc = qvcg.Items;
            PTGroupRow row;
            foreach (var v in qvc)
            {
              row = v as PTGroupRow;
              if (row != null)
              {
                // Every PTGroupRow in the group is set, deleted ones included, even though deleted
                // rows are left out of the header's displayed lock state.
                row.UserLocked = check;
              }
            }
          }
        }
      }

      // CheckLocks runs even when no group was found, re-reading the lock state of all rows.
      CheckLocks();
    }

    /// <summary>
    /// DoGroupCheckboxesForPartial() sets or unsets all values for partial at once for a group
    /// </summary>
    /// <param name="e">RoutedEventArgs e</param>
    /// <param name="check">bool check</param>
    private void DoGroupCheckboxesForPartial(RoutedEventArgs e, bool check)
    {
      // Same early return as the lock helper, for checkbox changes made by SetGroupHeaderValues.
      if (_settingGroupHeaderCheckboxes) return;

      if (e != null && e.OriginalSource != null)
      {
        CheckBox checkBox = e.OriginalSource as CheckBox;
        if (checkBox != null)
        {
          QueryableCollectionViewGroup qvcg = (checkBox.DataContext) as QueryableCollectionViewGroup;
          if (qvcg != null)
          {
            ReadOnlyObservableCollection<object> qvc = qvcg.Items;
            PTGroupRow row;
            foreach (var v in qvc)
            {
              row = v as PTGroupRow;
              if (row != null)
              {
                // Every PTGroupRow in the group gets the new Partial value; unlike the lock
                // helper, no CheckLocks call follows.
                row.Partial = check;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// DialogBase_SizeChanged() handles changes to the dialog size that impact the headerrow width
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">SizeChangedEventArgs e</param>
    private void DialogBase_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // A window resize can change column widths, so the header layout is recalculated.
      SetGroupHeaderRowTitleWidth();
    }

    /// <summary>
    /// Refresh the size of the headerrows on a scroll event so it all always looks good.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">ScrollChangedEventArgs e</param>
    private void _gridView_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Scrolling can realise header rows that had no layout yet; re-running the sizing covers
      // them.
      SetGroupHeaderRowTitleWidth();
    }

    /// <summary>
    /// Opening event only cancels if the context menu was not opened on a row.
    /// </summary>
    /// <param name="sender">Object sender.</param>
    /// <param name="e">RadeRoutedEventArgs object.</param>
    private void _radContextMenuPTGroupingTool_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
    {
      RadContextMenu radContextMenu = (RadContextMenu)sender;
      // Each GetClickedElement call looks for an element of that type under the click; the menu is
      // allowed only over a column header cell, a data row, a group header row or a group footer
      // cell.
      GridViewHeaderCell clickedHeaderCell = radContextMenu.GetClickedElement<GridViewHeaderCell>();
      GridViewRow clickedRow = radContextMenu.GetClickedElement<GridViewRow>();
      GroupHeaderRow clickedGroupRow = radContextMenu.GetClickedElement<GroupHeaderRow>();
      GridViewGroupFooterCell clickedGroupFooterCell = radContextMenu.GetClickedElement<GridViewGroupFooterCell>();

      // Cancel the event if no rows were clicked.
      if (clickedHeaderCell == null && clickedRow == null && clickedGroupRow == null && clickedGroupFooterCell == null)
      {
        // Marking the event handled is how this handler stops the menu from opening when none of
        // those four elements was clicked.
        e.Handled = true;
      }
    }

    /// <summary>
    /// Called when the context menu is opened.  Use this to initialize the menu items.
    /// </summary>
    /// <param name="sender">Object sender.</param>
    /// <param name="e">RoutedEventArgs object.</param>
    private void _radContextMenuPTGroupingTool_Opened(object sender, RoutedEventArgs e)
    {
      RadContextMenu radContextMenu = (RadContextMenu)sender;

      // Column header cells are not tested here, so right-clicking a header cell opens the menu
      // but leaves its items unchanged.
      GridViewRow clickedRow = radContextMenu.GetClickedElement<GridViewRow>();
      GroupHeaderRow clickedGroupRow = radContextMenu.GetClickedElement<GroupHeaderRow>();
      GridViewGroupFooterCell clickedGroupFooterCell = radContextMenu.GetClickedElement<GridViewGroupFooterCell>();

      // Set the data source if a line was clicked.
      if (clickedRow != null || clickedGroupRow != null || clickedGroupFooterCell != null)
      {
        // A new item list is built on every opening; the items are not reused.
        ObservableCollection<RadMenuItem> contextMenuItems = new ObservableCollection<RadMenuItem>();

        // The Show Subtotals item is rebuilt each time, but it takes its IsChecked from the
        // previous item, so the check mark carries over between openings; the field starts
        // checked.
        _radMenuItemPTGroupingToolShowSubtotalOptions = CreateMenuItem(RS.PT_SHOW_SUBTOTALS, new RelayCommand(OnShowSubtotals), null, true, null, _radMenuItemPTGroupingToolShowSubtotalOptions.IsChecked);
        contextMenuItems.Add(_radMenuItemPTGroupingToolShowSubtotalOptions);
        contextMenuItems.Add(CreateMenuItem(RS.PT_COLLAPSE_ALL, new RelayCommand(CollapseAll), null, true, null, false));
        contextMenuItems.Add(CreateMenuItem(RS.PT_EXPAND_ALL, new RelayCommand(ExpandAll), null, true, null, false));

        // Assigning ItemsSource replaces the menu's previous items with the three built here.
        _radContextMenuPTGroupingTool.ItemsSource = contextMenuItems;
      }
    }

    /// <summary>
    /// Toggle context menus's Show Subtotals menu item.
    /// </summary>
    private void OnShowSubtotals()
    {
      // The menu check and the grid's group footers are flipped independently, so they stay
      // matched only as long as they were matched before the click.
      _radMenuItemPTGroupingToolShowSubtotalOptions.IsChecked = !_radMenuItemPTGroupingToolShowSubtotalOptions.IsChecked;
      _gridView.ShowGroupFooters = !_gridView.ShowGroupFooters;

      // The group headers display as blank right after being turned off (or on).  We found that reading them after the GroupFooters haven't been fully turned off (or on) will fix that issue.  50 ms seemed to be enough lag time to read the GroupFooters.
      _onShowSubTotalsTimer = new DispatcherTimer();
      // A new 50-millisecond timer is created on each click and released by its own tick handler.
      _onShowSubTotalsTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
      _onShowSubTotalsTimer.Tick += _onShowSubTotalsTimer_Tick;
      _onShowSubTotalsTimer.Start();
    }

    /// <summary>
    /// _onShowSubTotalsTimer_Tick is fired 50 ms after Show Subtotals is checked or unchecked.
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">EventArgs e</param>
    private void _onShowSubTotalsTimer_Tick(object sender, EventArgs e)
    {
      // The timer is stopped, detached and released on its first tick, so it fires once.
      _onShowSubTotalsTimer.Stop();
      _onShowSubTotalsTimer.Tick -= _onShowSubTotalsTimer_Tick;
      _onShowSubTotalsTimer = null;

      // All realised header rows get their totals again, then widths are set, because toggling the
      // footers changes the grid's rows.
      IEnumerable<GroupHeaderRow> ieGHRows = _gridView.ChildrenOfType<GroupHeaderRow>();
      if (ieGHRows != null && ieGHRows.Count() > 0)
      {
        foreach (GroupHeaderRow ghRow in ieGHRows)
        {
          SetGroupHeaderValues(ghRow);
        }
      }

      SetGroupHeaderRowTitleWidth();
    }

    /// <summary>
    /// Collapse context menu's menu item.
    /// </summary>
    private void CollapseAll()
    {
      // Menu command target; delegates to CollapseAllGroupings, which also refills header values
      // and widths.
      CollapseAllGroupings();
    }

    /// <summary>
    /// Expand context menu's menu item.
    /// </summary>
    private void ExpandAll()
    {
      // Menu command target; ExpandAllGroupings refills header values but does not recalculate
      // widths.
      ExpandAllGroupings();
    }

    /// <summary>
    /// Builds the content for the menu item.
    /// </summary>
    /// <param name="header">Display text.</param>
    /// <param name="command">Command to execute.</param>
    /// <param name="shortcut">Shortcut key.</param>
    /// <param name="enabled">Is item enabled.</param>
    /// <param name="parameter">Parameter to pass to command.</param>
    /// <param name="isChecked">Is item checked.</param>
    /// <returns>Context menu item.</returns>
    [NotNull]
    public static RadMenuItem CreateMenuItem([CanBeNull] string header, [CanBeNull] ICommand command = null, [CanBeNull] string shortcut = null, bool enabled = true, [CanBeNull] object parameter = null, bool isChecked = false)
    {
      // The header is a two-column grid: the text sits in column 0 and the optional shortcut in
      // column 1.
      Grid headerGrid = new Grid();
      headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
      headerGrid.ColumnDefinitions.Add(new ColumnDefinition());

      // Note: This is a relatively crude implementation of showing a shortcut next to a menu item. This assumes that there will be no submenus, and will only work if the shortcut key is not changing, etc. 
      TextBlock txtHeader = new TextBlock() { Text = header, HorizontalAlignment = HorizontalAlignment.Left };
      Grid.SetColumn(txtHeader, 0);
      headerGrid.Children.Add(txtHeader);

      // A null or empty shortcut leaves only the header text in the grid.
      if (!string.IsNullOrEmpty(shortcut))
      {
        TextBlock txtShortcut = new TextBlock()
        {
          Text = shortcut,
          HorizontalAlignment = HorizontalAlignment.Right
        };

        // Spacing between menu item text and shortcut key.
        txtShortcut.Margin = new Thickness(50, 0, 0, 0);
        // The shortcut goes in the second column, right-aligned, after the 50-pixel spacing.
        Grid.SetColumn(txtShortcut, 1);

        headerGrid.Children.Add(txtShortcut);
      }

      // Stretch lets the header grid fill the item's width, so the right-aligned shortcut lines up
      // at the item's right edge.
      RadMenuItem item = new RadMenuItem()
      {
        Header = headerGrid,
        Command = command,
        CommandParameter = parameter,
        HorizontalContentAlignment = HorizontalAlignment.Stretch,
        IsEnabled = enabled,
        IsChecked = isChecked
      };

      return item;
    }

    /// <summary>
    /// _gridView_CellValidating
    /// </summary>
    /// <param name="sender">object sender</param>
    /// <param name="e">GridViewCellValidatingEventArgs e</param>
    private void _gridView_CellValidating(object sender, GridViewCellValidatingEventArgs e)
    {
      // Only the three editable amount columns get this handling; other columns are validated
      // normally.
      if (e.Cell.Column.UniqueName == "ActualReplacementCost" ||
        e.Cell.Column.UniqueName == "ApprovedOverrideAmount" ||
        e.Cell.Column.UniqueName == "AllowedReplacementCost")
      {
        // An empty entry is replaced with "0" in the editor and marked valid, so clearing one of
        // these cells gives 0 instead of failing validation. The editor is cast to TextBox.
        if (e.NewValue.ToString().Length == 0)
        {
          ((TextBox)e.EditingElement).Text = "0";
          e.IsValid = true;
        }
      }
    }
    #endregion Public Methods
  }
}
