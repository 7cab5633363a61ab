/*
 * Holds the popup message's buttons. The archive button opens the remote migration data folder in
 * Explorer, and OK runs the close callback passed in by the creator, which in PopupMessage is the
 * window's Close.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using DataMigrationTool.Model;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.UI.Low;

namespace DataMigrationTool.View
{
    public partial class MigrationMessage : UserControl
    {
        private readonly Action _close;
        public MigrationMessage(Action close)
        {
            InitializeComponent();
            _close = close;
        }

        private void Archive_Click(object sender, RoutedEventArgs e)
        {
            // If the folder does not exist, the click does nothing.
            if (Directory.Exists(DbConnect.DataPathMigrationRemote))
            {
                Process.Start("explorer.exe", DbConnect.DataPathMigrationRemote);
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The close callback is run through SysAction.RunAction.
            SysAction.RunAction(_close);
        }
    }
}
