/*
 * Shows errors and warnings in a tree, with a count beside each kind, and closes when OK is
 * pressed.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    /// <summary>
    /// Interaction logic for ErrorLogDialog.xaml
    /// </summary>
    public partial class ErrorLogDialog : UIWindowBase
    {
        public ErrorLogDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds one root node headed by the errors text and count, with one child per message,
        /// expanded so errors show at once; null or empty input adds no node and sets the count to
        /// 0. Each call appends another root, so calling twice lists the messages twice.
        /// </summary>
        public void SetErrors( List<string> errors )
        {
            if( errors != null && errors.Count > 0 )
            {
                RadTreeViewItem errorRoot = new RadTreeViewItem();
                errorRoot.Header = Sketch.Data.Res.RS.ERRORS + " " + errors.Count;
                _treeErrors.Items.Add( errorRoot );

                foreach( string error in errors )
                {
                    RadTreeViewItem errorItem = new RadTreeViewItem();
                    errorItem.Header = error;
                    errorRoot.Items.Add( errorItem );
                }

                errorRoot.IsExpanded = true;

                lblNumErrors.Content = errors.Count.ToString();
            }
            else
            {
                lblNumErrors.Content = "0";
            }
        }

        /// <summary>
        /// Works like SetErrors, but the warnings root starts collapsed.
        /// </summary>
        public void SetWarnings( List<string> warnings )
        {
            if( warnings != null && warnings.Count > 0 )
            {
                RadTreeViewItem errorRoot = new RadTreeViewItem();
                errorRoot.Header = Sketch.Data.Res.RS.WARNINGS + " " + warnings.Count;
                _treeErrors.Items.Add( errorRoot );

                foreach( string error in warnings )
                {
                    RadTreeViewItem errorItem = new RadTreeViewItem();
                    errorItem.Header = error;
                    errorRoot.Items.Add( errorItem );
                }

                errorRoot.IsExpanded = false;

                lblNumWarnings.Content = warnings.Count.ToString();
            }
            else
            {
                lblNumWarnings.Content = "0";
            }

        }

        /// <summary>
        /// Closes the dialog without setting any result.
        /// </summary>
        private void _btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
