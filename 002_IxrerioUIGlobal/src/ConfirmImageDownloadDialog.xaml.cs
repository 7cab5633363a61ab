using System;
using Ixrerio.MP.Global.Presenter;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Core.UI;
using Core.MP.Presenter.UI;
using Core.UI.WPF;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for ConfirmImageDownloadDialog.xaml
    /// </summary>
    public partial class ConfirmImageDownloadDialog : UIWindowBase
    {
        /// <summary>
        /// Stays null until Initialize runs; OK then only closes the window.
        /// </summary>
        private Action CallBackAction;
        private Action ShowMoreInfoAction;

        public ConfirmImageDownloadDialog()
        {
            InitializeComponent();
            DataContext = this; // Set the datacontext to this instance of the dialog so we can bind the Labels here.
        }

        /// <summary>
        /// Must be called first. A call to ShowDialog will only work after this has been initialized.
        /// </summary>
        /// <param name="msg">The message to display</param>
        /// <param name="action">The event handler to call on a Yes response.</param>
        /// <param name="showMoreInfo">The event handler to call when linking to more information about aerial images.</param>
        public void Initialize(string msg, Action action, Action showMoreInfo)
        {
            // Message raises no change notification, so it must be set before the window is shown
            // for the binding to pick it up.
            Message = msg;
            CallBackAction = action; 
            ShowMoreInfoAction = showMoreInfo;
        }
        private string _message;
        public string Message { get { return _message; } set { _message = value; } }
        /// <summary>
        /// String that is "Learn more about aerial images"
        /// </summary>
        public string LinkText { 
            get 
            { 
                return Ixrerio.Data.Res.RS.PROJ_UI_AERIAL_DISCLAIMER_LINK_DESC; 
            }
        }

        private void LinkLabelView_LinkClicked(object sender, RoutedEventArgs e)
        {
            ShowMoreInfo();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (CallBackAction != null)
            {
                // The callback runs while the dialog is still open and modal, so any window it
                // shows is stacked on top of this one.
                CallBackAction();
            }
            // Close runs even if no callback was given, so OK and Cancel behave the same in that
            // case.
            Close(); // close window last after calling callback
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Does nothing when no showMoreInfo action was passed to Initialize.
        /// </summary>
        public void ShowMoreInfo()
        {
            // Invoke the Action so the parent will know we clicked the link.
            if (ShowMoreInfoAction != null)
            {
                ShowMoreInfoAction();
            }
        }
    }
}
