/*
 * Search box control for a RadGridView whose logic lives in a FindRowsViewModel, which the
 * constructor creates and uses as DataContext. The change callbacks of the ResetEnabled, GridView
 * and MatchEvaluator dependency properties copy each value into the view model, and GridView hands
 * over the grid's Items as the rows to search. The view model calls back through FocusFind and
 * SelectRow to focus the search box and to select and scroll to a matching row. Show, Close and
 * ResetControl forward to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for Find.xaml
    /// </summary>
    public partial class Find : ControlBase
    {
        private readonly FindRowsViewModel _viewModel;

        /// <summary>
        /// Registered under the name "ResetEnabled". The callback pushes each new value into the
        /// view model, but the default false is never pushed, because callbacks run only when the
        /// value changes.
        /// </summary>
        public static readonly DependencyProperty ResetProperty =
            DependencyProperty.Register("ResetEnabled",
                                        typeof(bool),
                                        typeof(Find),
                                        new PropertyMetadata(false, ResetHandler));

        private static void ResetHandler(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            ((Find)dependencyObject)._viewModel.ResetEnabled = (bool)e.NewValue;
        }

        public bool ResetEnabled
        {
            get { return (bool)GetValue(ResetProperty); }
            set { SetValue(ResetProperty, value); }
        }

        /// <summary>
        /// Defines the <see cref="GridView"/> to be processed. May be <c>null</c>.
        /// </summary>
        public static readonly DependencyProperty GridViewProperty =
            DependencyProperty.Register("GridView",
                                        typeof(RadGridView),
                                        typeof(Find),
                                        new PropertyMetadata(null, GridViewChanged));

        /// <summary>
        /// When the new value is null, the view model's Rows stay as they were, so unsetting
        /// GridView does not clear the searched rows.
        /// </summary>
        private static void GridViewChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var grid = e.NewValue as RadGridView;
            if (grid != null)
            {
                ((Find)dependencyObject)._viewModel.Rows = grid.Items;
            }
        }

        [CanBeNull]
        public RadGridView GridView
        {
            get { return (RadGridView)GetValue(GridViewProperty); }
            set { SetValue(GridViewProperty, value); }
        }

        /// <summary>
        /// Defines a <see cref="Func{T1,T2,TResult}"/> used to check whether a value matches the search criteria. May be <c>null</c>.
        /// </summary>
        /// <remarks>
        /// First parameter is the search string typed in the search box.
        /// The second parameter is the object to be checked.
        /// 
        /// The return value defines if the object matches the search. It's <c>true</c> if it matches, <c>false</c> otherwise.
        /// </remarks>
        public static readonly DependencyProperty MatchEvaluatorProperty =
            DependencyProperty.Register("MatchEvaluator",
                                        typeof(Func<string, object, bool>),
                                        typeof(Find),
                                        new PropertyMetadata(null, MatchEvaluatorChanged));

        /// <summary>
        /// Any value that is not a Func&lt;string, object, bool&gt;, including null, reaches the
        /// view model as null.
        /// </summary>
        private static void MatchEvaluatorChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            ((Find)dependencyObject)._viewModel.MatchEvaluator = e.NewValue as Func<string, object, bool>;
        }

        [CanBeNull]
        public Func<string, object, bool> MatchEvaluator
        {
            get { return (Func<string, object, bool>)GetValue(MatchEvaluatorProperty); }
            set { SetValue(MatchEvaluatorProperty, value); }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Find()
        {
            this.InitializeComponent();

            LanguageReplacer.Replace(this);

            // The change callbacks above dereference _viewModel, which is assigned here, after
            // InitializeComponent and before DataContext is set.
            _viewModel = new FindRowsViewModel();

            _viewModel.FocusFind = FocusFind;
            _viewModel.SelectRow = SelectRow;

            DataContext = _viewModel;
        }

        public void ResetControl()
        {
            _viewModel.ResetControl();
        }

        public void Show()
        {
            _viewModel.Show();
        }

        public void Close()
        {
            _viewModel.CloseCommand.Execute(null);
        }

        /// <summary>
        /// A null row clears the grid's selection without scrolling, and nothing happens while
        /// GridView is unset.
        /// </summary>
        private void SelectRow([CanBeNull] object row)
        {
            var gridView = GridView;
            if (gridView != null)
            {
                gridView.SelectedItem = row;
                if (row != null)
                {
                    gridView.ScrollIntoView(row);
                }
            }
        }

        /// <summary>
        /// Detaches the key handler before the base cleanup runs.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_searchBox != null)
            {
                _searchBox.KeyUp -= _searchBox_KeyUp;
            }

            base.CleanUpControl();
        }

        /// <summary>
        /// Focus and select-all are queued on the dispatcher at Render priority instead of running
        /// inline, so they run after any queued work of higher priority, such as data binding.
        /// </summary>
        private void FocusFind()
        {
            Action a = () =>
            {
                _searchBox.Focus();
                _searchBox.SelectAll();
            };
            Dispatcher.BeginInvoke(a, DispatcherPriority.Render);
        }

        /// <summary>
        /// Forces the search text binding to write to the view model on every key release, rather
        /// than waiting for the binding's own update trigger.
        /// </summary>
        private void _searchBox_KeyUp(object sender, KeyEventArgs e)
        {
            _searchBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
        }
    }
}
