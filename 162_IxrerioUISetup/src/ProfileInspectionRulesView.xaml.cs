/*
 * An inspection-rules view that binds a Telerik grid to a SystemProfileInspectionRulesPresenter
 * and filters its rows as the user types. Each text change restarts a 250 ms DispatcherTimer, so
 * the filter is applied only once typing pauses. When the timer ticks, the presenter's FilterText
 * is pushed into a contains filter over the grid's bound columns. The helper class exposes
 * resource strings as properties so that bindings can show localized labels.
 */
namespace Ixrerio.UI.Setup {
  using System;
  using System.Windows;
  using System.Windows.Controls;
    using Core.UI;
    using Core.Data.Res;
    using Core.Sys;
    using Ixrerio.Data.Res;
    using System.Windows.Threading;
    using Telerik.Windows.Controls.GridView;
    using Core.UI.Extended;
    using System.Linq;
    using Ixrerio.MP.Proj.Presenter.Preferences.System;
    using Ixrerio.MP.Proj.Model.Preferences.System;

    /// <summary>
    /// Add and Remove come from Core.Data.Res; the other labels come from Ixrerio.Data.Res.
    /// </summary>
    public class ProfileInspectionRulesViewTranslationHelper
    {
        public string Add
        {
            get { return Core.Data.Res.RS.ADD; }
        }

        public string Remove
        {
            get { return Core.Data.Res.RS.REMOVE; }
        }

        public string Details
        {
            get { return Ixrerio.Data.Res.RS.DETAILS_LABEL; }
        }

        public string RunAutomatically
        {
            get { return Ixrerio.Data.Res.RS.RUN_AUTOMATICALLY; }
        }

        public string SelectedCategoryCodes
        {
            get { return Ixrerio.Data.Res.RS.SELECTED_CAT_CODES; }
        }

        public string ExcludedCategoryCodes
        {
            get { return Ixrerio.Data.Res.RS.EXCLUDED_CAT_CODES; }
        }

        public string TypeOfLossCodes
        {
            get { return Ixrerio.Data.Res.RS.TYPE_OF_LOSS_CODES_LABEL; }
        }
    }

  public partial class ProfileInspectionRulesView : ControlBase, IViewControl<SystemProfileInspectionRulesPresenter, SystemProfileInspectionRulesModel>
  {
    #region IViewControl<SystemProfileInspectionRulesPresenter,SystemProfileInspectionRulesModel> Members

      private SystemProfileInspectionRulesPresenter _presenter;

      public ProfileInspectionRulesView()
    {
      InitializeComponent();
    }

    public void Initialize(SystemProfileInspectionRulesPresenter presenter) {
        _presenter = presenter;
        DataContext = _presenter;
    }

    #endregion

      private GridRowContainsFilterDescriptor _customFilterDescriptor;
      /// <summary>
      /// The descriptor is created on first use, not in the constructor, and added to the grid's
      /// FilterDescriptors once. Later reads reuse it, so only FilterValue changes between
      /// searches. It covers the bound columns that exist when it is first built.
      /// </summary>
      private GridRowContainsFilterDescriptor CustomFilterDescriptor
      {
          get
          {
              if (_customFilterDescriptor == null)
              {
                  // Create the filter descriptor now
                  _customFilterDescriptor = new GridRowContainsFilterDescriptor(_inspectionRulesGrid.Columns.OfType<Telerik.Windows.Controls.GridViewBoundColumnBase>());
                  _inspectionRulesGrid.FilterDescriptors.Add(_customFilterDescriptor);
              }
              return _customFilterDescriptor;
          }
      }


      private void SearchTimerTick(object sender, EventArgs e)
      {
          // The timer fires once: stopping it, detaching the handler and dropping the reference
          // keep it from ticking again.
          if (_searchTimer != null)
          {
              _searchTimer.Stop();
              _searchTimer.Tick -= SearchTimerTick;
              _searchTimer = null;
          }

          // The filter value comes from the presenter's FilterText, not from the text box itself.
          CustomFilterDescriptor.FilterValue = _presenter.FilterText;
          // Fixes the cursor moving bug...it's a bit of a hack but it works
          _searchTB.Focus();
          // The selection has zero length at the end of the text. For example, for "roof" the
          // caret ends up at index 4.
          _searchTB.Select(_presenter.FilterText.Length, 0);
      }

      private void _eraseBtn_Click(object sender, RoutedEventArgs e)
      {
          // Only the presenter's text is cleared here; the grid filter is not changed directly in
          // this handler.
          _presenter.FilterText = "";
          _searchTB.Focus();
      }

      private DispatcherTimer _searchTimer;
      private void _searchTB_TextChanged(object sender, TextChangedEventArgs e)
      {
          // Any pending timer is discarded, so rapid typing keeps postponing the search. For
          // example, keys pressed 100 ms apart never let 250 ms pass, so the filter runs 250 ms
          // after the last key.
          if (_searchTimer != null)
          {
              _searchTimer.Stop();
              _searchTimer.Tick -= SearchTimerTick;
              _searchTimer = null;
          }

          _searchTimer = new DispatcherTimer();
          _searchTimer.Interval = new TimeSpan(0, 0, 0, 0, 250);
          _searchTimer.Tick += SearchTimerTick;
          _searchTimer.Start();
      }

        internal bool SaveData(out bool modified)
        {
            // The result and the modified flag both come straight from the presenter.
            return _presenter.SaveData(out modified);
        }
      private void _inspectionRulesGrid_Deleting(object sender, Telerik.Windows.Controls.GridViewDeletingEventArgs e)
      {
        // Every Deleting event is cancelled, so the grid never removes a row on its own.
        e.Cancel = true;
      }
  }
}
