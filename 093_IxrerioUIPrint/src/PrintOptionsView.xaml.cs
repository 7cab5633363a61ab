/*
 * A WPF control that shows a PrintOptionsPresenter. The constructor binds the three paper-type
 * radio buttons to PaperType. It also gives the select and deselect buttons their parameters, and
 * routes mouse and key release on the print-selection list to the presenter. Initialize stores the
 * presenter and hands it callbacks that open filter and smart-list dialogs modally. It then makes
 * the presenter the DataContext, so the PaperType bindings resolve against it.
 */
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Converters;
using System;
using System.Windows.Input;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.CovLoss;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Print
{
  public partial class PrintOptionsView : ControlBase, IViewControl<PrintOptionsPresenter, PrintOptionsModel>
  {

    /// <summary>
    /// Set only by Initialize. The list handlers and OnShowEditFilter read it, so Initialize must
    /// run before they fire.
    /// </summary>
    private PrintOptionsPresenter _presenter;

    public PrintOptionsView()
    {
      InitializeComponent();

      //set up onetime bindings for radiobuttons to LetterHeadEnum 
      var converter = new EnumToBoolConverter<LetterHeadEnum>();

      // Each radio's IsChecked is true when PaperType equals its enum value, and checking it
      // writes that value back. Together the three radios act as one PaperType selector.
      _plainRadio.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty,
                          converter.CreateTwoWayBinding("PaperType", LetterHeadEnum.Plain)); //Plain
      _letterheadRadio.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty,
                          converter.CreateTwoWayBinding("PaperType", LetterHeadEnum.LetterHead)); //Letterhead
      _pageOneLetterheadRadio.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty,
                          converter.CreateTwoWayBinding("PaperType", LetterHeadEnum.PageOneLetterHead)); //PageOneLetterhead

      //set up onescheck attributes for selectall and deselectall buttons
      _selectAllButton.CommandParameter = true;
      // The two buttons differ only by this parameter: true for select all, false for deselect
      // all.
      _deselectAllButton.CommandParameter = false;

      //handle mousedown, key events
      _printSelectionCheckBoxes.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ItemsControl_MouseLeftButtonUp), true);
      // The final argument true makes these handlers run even when a child checkbox has already
      // marked the event handled.
      _printSelectionCheckBoxes.AddHandler(KeyUpEvent, new KeyEventHandler(ItemsControl_KeyUp), true);
    }


    #region Public Functions
    public void Initialize(PrintOptionsPresenter presenter)
    {
      _presenter = presenter;
      presenter.ShowEditFilter = OnShowEditFilter;
      presenter.ShowCoverageSL = OnShowCoverageSL;
      presenter.ShowCategoriesSL = OnShowCategoriesSL;
      presenter.ShowActivitySL = OnShowActivitySL;
      presenter.ShowScenarioSL = OnShowScenarioSL;
      presenter.ShowEstimateProfileSL = OnShowEstimateProfileSL;
      // Unlike the delegate properties above, which are replaced on each call, this is an event
      // subscription added with +=.
      presenter.ShowMessage += ShowMessage;
      DataContext = presenter;
    }
    #endregion

    private void OnShowEditFilter(FilterDlgPresenter pres)
    {
      var view = new FilterDlgView();
      pres.Initialized(); // makes the dialog's commands, before the window binds to them
      view.Initialize(pres);
      //always set up the Tagfilters props
      // do this because may have selected from filter combo
      var tfs = _presenter.GetTagFilters();
      // When GetTagFilters returns null, the dialog presenter keeps its own TagFilters.
      if (tfs != null)
      {
        pres.TagFilters = tfs;
      }
      // ShowDialog blocks until the filter dialog closes, so the presenter's callback returns only
      // after the user is done.
      view.ShowDialog();
    }

    private void OnShowCoverageSL(CoverageSLPresenter pres)
    {
      // Each smart-list handler follows the same steps: a new view, Initialize with the given
      // presenter, then a modal ShowDialog. Results come back through the presenter, not a return
      // value.
      var coverageSLView = new CoverageSmartList();
      coverageSLView.Initialize(pres);
      coverageSLView.ShowDialog();
    }

    private void OnShowCategoriesSL(CatSLPresenter pres)
    {
      var view = new CatSLView();
      view.Initialize(pres);
      view.ShowDialog();
    }

    private void OnShowActivitySL(ActivitySLPresenter pres)
    {
      var view = new ActivitySLView();
      view.Initialize(pres);
      view.ShowDialog();
    }

    private void OnShowScenarioSL(ScenarioSLPresenter presenter)
    {
      var view = new ScenarioSLView();
      view.Initialize(presenter);
      view.ShowDialog();
    }

    private void OnShowEstimateProfileSL(EstimateProfileSLPresenter presenter)
    {
      var view = new EstimateProfileSLView();
      view.Initialize(presenter);
      view.ShowDialog();
    }

    private void ItemsControl_KeyUp(object sender, KeyEventArgs e)
    {
      // Neither list handler passes its event arguments on. The presenter learns only that a key
      // or the left button was released over the list.
      _presenter.PrintSelectionKeyUp();
    }

    private void ItemsControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      _presenter.PrintSelectionMouseUp();
    }

    /// <summary>
    /// Shows the text in a warning box owned by this control; callers must pass a non-null message.
    /// </summary>
    public void OnShowWarningMessage([NotNull]String message)
    {
      ShowMessage(
          MessageType.Warning,
          message,
          new MessageBoxInfo
          {
            Owner = this
          }
      );
    }
  }
}
