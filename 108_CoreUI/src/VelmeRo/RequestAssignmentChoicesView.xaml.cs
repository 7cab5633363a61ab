namespace Core.UI.VelmeRo
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Core.Data.VelmeRo;
    using Core.MP.ViewModel;
    using Core.Sys.MVVM;
    using Telerik.Windows.Controls;

    /// <summary>
    /// A view model based window, not a presenter based one like the other dialogs here.
    /// </summary>
    public class RequestAssignmentChoicesViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, RequestAssignmentChoicesViewModel>
    {
    }

    /// <summary>
    /// Brings up a dialog containing a list of clients the client that matches any of the
    /// criteria entered for a new request. This allows the user to select the correct
    /// client that matches this new request.
    /// </summary>
    public partial class RequestAssignmentChoicesView : RequestAssignmentChoicesViewWrapper
    {
        readonly List<RequestAssignmentChoiceDoc> MySelectedItems;
        private bool _buttonClicked;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="RequestAssignmentChoicesView"/> class.
        /// </summary>
        public RequestAssignmentChoicesView()
        {
            // The buttons exist only after InitializeComponent, so their handlers are attached
            // after it.
            this.InitializeComponent();
            _buttonClicked = false;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.Closed += this.WindowClosed;
            _okButton.Click += this.ButtonClicked;
            _cancelButton.Click += this.ButtonClicked;
            this.MySelectedItems = new List<RequestAssignmentChoiceDoc>();
        }

        /// <summary>
        /// Runs once; it unhooks itself and the button handlers so the closed window holds no
        /// subscriptions.
        /// </summary>
        void WindowClosed(object sender, EventArgs e)
        {
            // When the user just closes the window with the [X], notify the presenter that this just happened so it treats the action as a
            // vote for the default option.
            if (!_buttonClicked && this.DataContext is RequestAssignmentChoicesViewModel)
            {
                ((RequestAssignmentChoicesViewModel)this.DataContext).WindowXoutCommand.Execute(null);
            }
            
            this.Closed -= this.WindowClosed;
            _okButton.Click -= this.ButtonClicked;
            _cancelButton.Click -= this.ButtonClicked;
        }

        /// <summary>
        /// Marks that OK or Cancel closed the window, so WindowClosed does not also run the [X]
        /// command.
        /// </summary>
        void ButtonClicked(object sender, RoutedEventArgs e)
        {
            _buttonClicked = true;
        }

        /// <summary>
        /// Keeps MySelectedItems in step with the grid's selection and hands it to the view model, whose OK passes
        /// the selected items to its callback. (The XAML names this handler; no version of the file held it.)
        /// </summary>
        void _list_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            foreach (RequestAssignmentChoiceDoc item in e.RemovedItems)
                MySelectedItems.Remove(item);
            foreach (RequestAssignmentChoiceDoc item in e.AddedItems)
                MySelectedItems.Add(item);
            if (this.DataContext is RequestAssignmentChoicesViewModel)
                ((RequestAssignmentChoicesViewModel)this.DataContext).SelectedItems = MySelectedItems;
        }
    }
}
