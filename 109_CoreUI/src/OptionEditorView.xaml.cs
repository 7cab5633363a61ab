/*
 * Hosts the option grid and gives its editing cells special behaviour. A drop-down button cell is
 * filled with a shared SketchMeasureDropDownView driven by a new per-row presenter, combo boxes
 * open at once and text boxes lose their selection. Initialize must be called before editing
 * starts, because SetUpDropDownButton asks _presenter for the drop-down presenter. CellEditEnded
 * undoes what PreparedCellForEdit set up, unhooking DropDownClosed and CloseDropDown so each edit
 * holds one subscription.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.Data.Res;
using System;
using Core.MP.Model;
using Core.MP.Presenter;

namespace Core.UI
{
  public partial class OptionEditorView : ControlBase, IViewControl<OptionEditorPresenter, OptionEditorModel>
  {
    OptionEditorPresenter _presenter;
    SketchMeasureDropDownPresenter _sketchMeasureDropDownPresenter;
    SketchMeasureDropDownView _sketchMeasureDropDownView;
    RadDropDownButton _currentDropDownButton;

    // ReSharper disable once NotNullMemberIsNotInitialized - Initialize method called from outside code.
    public OptionEditorView()
    {
      this.InitializeComponent();
    }

    public void Initialize(OptionEditorPresenter presenter)
    {
      if(presenter == null)
      {
        throw new ArgumentNullException("presenter");
      }

      // presenter.Initialized runs before DataContext is set, so the bindings attach to a
      // presenter that has already run it.
      presenter.Initialized();
      DataContext = presenter;
      _presenter = presenter;
    }

    void _grid_PreparedCellForEdit(object sender, [NotNull]GridViewPreparingCellForEditEventArgs e)
    {
      var editingElement = e.EditingElement;
      var dropDownButton = editingElement as RadDropDownButton;

      if(dropDownButton != null)
      {
        // If the row's DataContext is not an OptionDataRow, row is null and is passed on as null.
        var row = ((FrameworkElement)e.Row).DataContext as OptionDataRow;
        SetUpDropDownButton(dropDownButton, row);
      }
      else
      {
        var comboBox = editingElement as RadComboBox;

        if(comboBox != null)
        {
          // Opening the list at once shows the choices as soon as editing begins.
          comboBox.IsDropDownOpen = true;
        }
        else
        {
          var textBox = editingElement as TextBox;

          if(textBox != null)
          {
            // A zero selection length leaves only the caret, with no text selected, when editing
            // begins.
            textBox.SelectionLength = 0;
          }
        }
      }
    }

    void _grid_CellEditEnded(object sender, [NotNull]GridViewCellEditEndedEventArgs e)
    {
      var editingElement = e.EditingElement;
      var dropDownButton = editingElement as RadDropDownButton;

      if(dropDownButton != null)
      {
        // Detaching the view frees the shared _sketchMeasureDropDownView, so it can become the
        // next button's DropDownContent.
        dropDownButton.DropDownContent = null;
        dropDownButton.IsOpen = false;
        dropDownButton.DropDownClosed -= DropDownClosed;

        if(this._sketchMeasureDropDownPresenter != null)
        {
          this._sketchMeasureDropDownPresenter.CloseDropDown -= CloseDropDown;
          this._sketchMeasureDropDownPresenter = null;
        }

        this._currentDropDownButton = null;
      }
    }

    void SetUpDropDownButton([NotNull]RadDropDownButton dropDownButton, OptionDataRow row)
    {
      _currentDropDownButton = dropDownButton;
      // The view is created once and reused for every row. Only its presenter changes with each
      // edit.
      var dropDownView = this._sketchMeasureDropDownView ?? new SketchMeasureDropDownView();
      this._sketchMeasureDropDownView = dropDownView;

      var dropDownPresenter = this._presenter.CreatbrimeRelMeasureDropDownPresenter(row);
      dropDownPresenter.CloseDropDown += CloseDropDown;
      this._sketchMeasureDropDownPresenter = dropDownPresenter;

      dropDownView.Initialize(dropDownPresenter);
      dropDownButton.DropDownContent = dropDownView;
      dropDownButton.IsOpen = true;

      dropDownButton.DropDownClosed += DropDownClosed;
    }

    void DropDownClosed(object sender, RoutedEventArgs e)
    {
      // Resets the presenter's data when the close event arrives.
      if(this._sketchMeasureDropDownPresenter != null)
      {
        this._sketchMeasureDropDownPresenter.ResetData();
      }
    }

    /// <summary>
    /// Raised by the drop-down presenter. It closes the button stored by the last
    /// SetUpDropDownButton call.
    /// </summary>
    void CloseDropDown()
    {
      _currentDropDownButton.IsOpen = false;
    }
    
    void FillColumnHeaders(object sender, RoutedEventArgs e)
    {
      // Fill in column headers
      var grid = (RadGridView)sender;

      // Headers are set by position from resource strings, so the grid must already have at least
      // two columns when this runs.
      grid.Columns[0].Header = RS.OPTION_EDITOR_PROP_NAME;
      grid.Columns[1].Header = RS.OPTION_EDITOR_VALUE;
    }
  }
}
