/*
 * Shows a message with a link and OK and Cancel buttons. Initialize stores the message and two
 * optional callbacks. OK runs the main callback and then closes, Cancel only closes, and clicking
 * the link runs the more-info callback without closing the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Proj
{
    /// <summary>
    /// 航拍图下载确认对话框
    /// </summary>
    public partial class ConfirmImageDownloadDialog : Core.UI.UIWindowBase
    {
        public ConfirmImageDownloadDialog()
        {
            InitializeComponent();
            // Binding to the window itself lets the XAML read Message and LinkText.
            DataContext = this;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize(string msg,Action action,Action showMoreInfo)
        {
            // Either callback may be null; the handlers check before calling.
            this.Message = msg;
            this.CallBackAction = action;
            this.ShowMoreInfoAction = showMoreInfo;
        }

        private Action CallBackAction;
        private Action ShowMoreInfoAction;
        private string _message;

        /// <summary>
        /// 对话框消息
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
            }
        }

        public string LinkText
        {
            // Comes from the resource table, so it is not set through Initialize.
            get { return RS.PROJ_UI_AERIAL_DISCLAIMER_LINK_DESC; }
        }

        private void LinkLabelView_LinkClicked(object sender, RoutedEventArgs e)
        {
            ShowMoreInfo();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // With no callback, OK behaves like Cancel.
            if (CallBackAction != null)
            {
                CallBackAction();
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void ShowMoreInfo()
        {
            if (ShowMoreInfoAction != null)
            {
                ShowMoreInfoAction();
            }
        }
    }
}
