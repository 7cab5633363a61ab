using Core.Sys;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace Core.UI
{
    /// <summary>
    /// Printable text dialog.
    /// </summary>
    public partial class PrintableTextDialog
        : RadWindow
    {
        #region Private Field
        /// <summary>
        /// Text to print.
        /// </summary>
        private string _txt;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes new instance of PrintDialog
        /// </summary>
        public PrintableTextDialog()
        {
            InitializeComponent();
            // The check stops the shared dictionary being merged twice if it is already present.
            if (!Resources.MergedDictionaries.Contains(Core.UI.ResourceDictionaryBase.SharedDirectory))
            {
                Resources.MergedDictionaries.Add(Core.UI.ResourceDictionaryBase.SharedDirectory);
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Sets text to print.
        /// </summary>
        /// <param name="text">Text to print</param>
        public void SetText([CanBeNull] string text)
        {
            // The text is kept in a separate field as well, because printing builds its document
            // from that field rather than from the text box.
            _text.Text = _txt=text;
        }//func
        #endregion

        #region Event Handler
        /// <summary>
        /// Called when close button is clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void _closeBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called when print button is clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        private void _printBtn_Click([CanBeNull] object sender, [CanBeNull] RoutedEventArgs e)
        {
            PrintWPF();
        }
        private void PrintWPF()
        {
            var gui = Application.Current.Dispatcher;
            // The outer action is moved to the application dispatcher, and the inner one to the
            // main window's dispatcher, because the print dialog must be shown and printed from
            // the thread that owns the UI.
            Action act1 = () =>
            {
                Action act2 = () =>
                {
                    var printDlg = new System.Windows.Controls.PrintDialog();
                    printDlg.PageRangeSelection = System.Windows.Controls.PageRangeSelection.AllPages;
                    // The user may choose a page range, but PrintDocument sends the whole
                    // paginator regardless.
                    printDlg.UserPageRangeEnabled = true;
                    var doPrint = printDlg.ShowDialog();
                    // ShowDialog returns bool?, so both a cancel (false) and a null result skip
                    // printing.
                    if (doPrint == true)
                    {
                        // A padding of 96 device-independent units is one inch on every side.
                        var doc = new FlowDocument(new Paragraph(new Run(_txt))) { PagePadding = new Thickness(96) };
                        var idocument = (doc as IDocumentPaginatorSource).DocumentPaginator;
                        printDlg.PrintDocument(idocument, string.Empty);
                    }
                }; //end:act2

                var mainDispatchObj = Application.Current.MainWindow.Dispatcher;
                if (mainDispatchObj.CheckAccess())
                {
                    SysAction.RunAction(act2);
                }
                else //we are not on main thread, so invoke 
                {
                    // BeginInvoke at Send priority queues the action ahead of other pending work
                    // but does not wait for it, so PrintWPF can return before printing has
                    // started.
                    mainDispatchObj.BeginInvoke(DispatcherPriority.Send, act2);
                }

            };//end:act1
            
            if (gui.CheckAccess())
            {
                SysAction.RunAction(act1);
            }
            else //we are not on main thread, so invoke 
            {
                gui.BeginInvoke(DispatcherPriority.Send, act1);
            }
        }
        #endregion
    }//end:class
}//end:namespace
