using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI.WPF;

namespace Core.UI.Extended
{   
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true) ]
    public partial class MultiSmartListView : ControlBase, IViewControl<MultiSmartListPresenter, MultiSmartListModel>
    {
        #region Properties

        public static DependencyProperty ComboBoxHorizontalAlignmentProperty = DependencyProperty.Register("ComboBoxHorizontalAlignment", typeof(HorizontalAlignment), typeof(MultiSmartListView), new PropertyMetadata(HorizontalAlignment.Left));
        public HorizontalAlignment ComboBoxHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ComboBoxHorizontalAlignmentProperty); }
            set { SetValue(ComboBoxHorizontalAlignmentProperty, value); }
        }

        public static DependencyProperty ComboBoxMarginProperty = DependencyProperty.Register("ComboBoxMargin", typeof(Thickness), typeof(MultiSmartListView), new PropertyMetadata(new Thickness(0)));
        public Thickness ComboBoxMargin
        {
            get { return (Thickness)GetValue(ComboBoxMarginProperty); }
            set { SetValue(ComboBoxMarginProperty, value); }
        }

        public static readonly DependencyProperty MultiComboBoxWidthProperty = DependencyProperty.Register("MultiComboBoxWidth", typeof(int), typeof(MultiSmartListView), new PropertyMetadata(150));
        public int MultiComboBoxWidth
        {
            get { return (int)GetValue(MultiComboBoxWidthProperty); }
            set { SetValue(MultiComboBoxWidthProperty, value); }
        }

        #endregion

        #region ISmartListView Members
        
        /// <summary>
        /// Cleans up every child list, including ones never shown, before the base cleanup runs.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_smartLists != null)
            {
                foreach (SmartListView sl in _smartLists)
                {
                    sl.CleanUpControl();
                }
            }

            base.CleanUpControl();
        }
        #endregion

        #region Declarations

        private MultiSmartListPresenter _presenter;
        private List<SmartListView> _smartLists = new List<SmartListView>();
        private Dictionary<string, SmartListView> _slDictionary = new Dictionary<string, SmartListView>();
        private SmartListView _currentSmartList;
        #endregion        

        #region MultiSmartListView

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiSmartListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the presenter as data context and wires its events.
        /// </summary>
        /// <param name="presenter"></param>
        public void Initialize(MultiSmartListPresenter presenter)
        {
            DataContext = _presenter = presenter;
            InitEvents();
        }

        /// <summary>
        /// Initializes the SmartLists.
        /// </summary>
        /// <param name="presenter">The presenter for the overall MultiSmartList.</param>
        /// <param name="smartListViews">List of SmartListViews for the Multi.</param>
        /// <param name="slNames">List of SmartList names</param>
        public void Initialize(MultiSmartListPresenter presenter, List<SmartListView> smartListViews, List<string> slNames)
        {
            // The presenter must be set and SLNames assigned before AddSmartLists, which reads
            // names from the presenter by index.
            Initialize(presenter);
            _presenter.SLNames = slNames;
            AddSmartLists(smartListViews);
            // Views stay hidden until the combo box selects one; none is placed in the grid until
            // then.
            HideAllSmartListViews(); //Hide them all until on is selected
        }

        #endregion

        #region Init Methods
        /// <summary>
        /// Initializes the events.
        /// </summary>
        private void InitEvents()
        {
            _presenter.DisplayWarning += delegate(string msg)
            {
                MessageBoxNew.Warning(this, msg, null);
            };
        }

        /// <summary>
        /// Adds the smart lists.
        /// </summary>
        /// <param name="smartListViews">The smart list views.</param>
        private void AddSmartLists(List<SmartListView> smartListViews)
        {
            if (smartListViews == null)
            {
                return;
            }
            int i = 0;
            foreach (SmartListView sl in smartListViews)
            {
                _smartLists.Add(sl);
                // Names pair with views by position, so slNames must hold at least as many entries
                // as there are views or the index runs past its end; a repeated name makes
                // Dictionary.Add throw partway through, leaving earlier views already added.
                _slDictionary.Add(_presenter.SLNames[i++], sl);
            }
        }
        /// <summary>
        /// Hides all smart lists and their user controls.
        /// </summary>
        private void HideAllSmartListViews()
        {
            foreach (SmartListView sl in _smartLists)
            {
                sl.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Event Handling
        private void SlComboBoxSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Selection can change with nothing added, such as when the selection is cleared; the
            // current list then stays as it is.
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                HideAllSmartListViews();
                // The selected item's ToString() is the lookup key, so it must match the name
                // passed in slNames exactly.
                string slName = e.AddedItems[0].ToString();
                // An unknown name gives null, which SetCurrrentSmartList ignores, so after the
                // hide above no list is visible.
                SetCurrrentSmartList(GetSmartList(slName));
                // The presenter is told of the selection even when no view matched the name.
                _presenter.SelectionChanged(slName);
            }
        }
        #endregion

        #region Utility

        /// <summary>
        /// Returns the smartlistview for that name, or null
        /// </summary>
        /// <param name="slName">Name for SmartList</param>
        /// <returns></returns>
        private SmartListView GetSmartList(string slName)
        {
            SmartListView smartListView = null;
            if (_slDictionary != null)
            {
                _slDictionary.TryGetValue(slName, out smartListView);
            }
            return smartListView;
        }

        /// <summary>
        /// Replaces the smartlist in the second row of the grid with the new one (removes the old if it exists) and shows the current one only.
        /// </summary>
        /// <param name="smartListView">The smart list view.</param>
        private void SetCurrrentSmartList(SmartListView smartListView)
        {
            if( smartListView == null )
            {
                return;
            }
            //We have to remove the old SL and return the new one rather then
            //   just hiding the old one becuase it causes no end of grief with
            //   overlaps and input going to the old SL.
            if( _currentSmartList != null )
            {
                // Only one list occupies row 1 at a time; the previous one is taken out of the
                // grid rather than just hidden.
                _mainGrid.Children.Remove( _currentSmartList );
            }
            _currentSmartList = smartListView;
            _mainGrid.Children.Add( _currentSmartList );
            Grid.SetRow( _currentSmartList, 1 );
            // Called after the view joins the grid and its row is set, so it runs with the view
            // already in the visual tree.
            smartListView.SelectedFromComboOnMulti();
            _currentSmartList.Visibility = Visibility.Visible;
            _currentSmartList.VerticalAlignment = VerticalAlignment.Stretch;
        }
        #endregion
    }
}
