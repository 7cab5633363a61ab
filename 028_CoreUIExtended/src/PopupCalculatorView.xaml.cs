using System;
using System.Windows;
using System.Windows.Input;
using static Core.Data.CalculatorData;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.UI.WPF;

namespace Core.UI.Extended
{
    /// <summary>
    /// Non-generic base named in the XAML root, since XAML cannot declare the generic WindowBase
    /// type directly.
    /// </summary>
    public class PopupCalculatorViewWrapper : WindowBase<PopupCalculatorPresenter, PopupCalculatorModel>
    {
    }

    /// <summary>
    /// Interaction logic for PopupCalculatorView.xaml
    /// </summary>
    public partial class PopupCalculatorView
    {
        /// <summary>
        /// Creates the Popup Caluculator view.
        /// </summary>
        public PopupCalculatorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the view, passing the presenter as a maintype of the view type.
        /// </summary>
        /// <param name="presenter"></param>
        protected override void OnInitialize(PopupCalculatorPresenter presenter)
        {
            // Events are wired before the base initialize runs, so presenter events raised during
            // it already reach this window.
            WirePresenterEvents(presenter);
            _calculator.Initialize(presenter.CalcPresenter);
            base.OnInitialize(presenter);
            // The sub-room panel starts collapsed in XAML and is shown only when there is list
            // data; the presenter can toggle it later.
            if (presenter.ListData != null && presenter.ListData.Count > 0)
                _subroomContainer.Visibility = Visibility.Visible;
            ConfigureListDblClick();
        }

        /// <summary>
        /// Wires up presenter events.
        /// </summary>
        /// <param name="presenter">The presenter class.</param>
        private void WirePresenterEvents(PopupCalculatorPresenter presenter)
        {
            KeyDown += OnKeyDown;
            presenter.EventCloseWindow += new PresenterDialog<PopupCalculatorModel>.CloseWindowAction(CloseWindow);
            presenter.ToggleSubroomListVisibility += new PopupCalculatorPresenter.ToggleSubroomListVisibilityDelegate(ToggleSubroomListVisible);
        }

        private void ConfigureListDblClick()
        {
            _subroomList.AddHandler(Telerik.Windows.Controls.GridView.GridViewCellBase.CellDoubleClickEvent, new EventHandler<Telerik.Windows.RadRoutedEventArgs>(OnCellDoubleClick));
        }

        /// <summary>
        /// Toggles visibility of subroom list of rooomdata has multiple versions depending on subroom.
        /// </summary>
        /// <param name="visible">visible if true, collapsed if false.</param>
        private void ToggleSubroomListVisible(bool visible)
        {
            _subroomContainer.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            _presenter.CancelPressed();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            _presenter.OKPressed();
        }

        private void OnCellDoubleClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var cell = e.OriginalSource as Telerik.Windows.Controls.GridView.GridViewCellBase;

            if (cell != null)
            {
                // A cell whose data is not a ListMember passes null to ListDataItemChosen.
                ListMember data = cell.DataContext as ListMember;
                _presenter.ListDataItemChosen(data);
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // The presenter decides whether the key was consumed, given whether focus sits inside
            // a button.
            bool handled = _presenter.OnKeyDown(e.Key, IsSourceInButton(e.OriginalSource));
            e.Handled = handled;
        }

        /// <summary>
        /// Return True if the control that was clicked was a button
        /// </summary>
        private static bool IsSourceInButton(object sender)
        {
            FrameworkElement el = sender as FrameworkElement;
            while (el!= null)
            {
                if (el is System.Windows.Controls.Button)
                    return true;
                // Parent is the logical parent; an element with none ends the walk and the result
                // is false.
                el = el.Parent as FrameworkElement;
                if (el is WindowBase<PopupCalculatorPresenter, PopupCalculatorModel>)
                    el = null;
            }
            return false;
        }

        private void CloseWindow()
        {
            Close();
        }
    }
}
