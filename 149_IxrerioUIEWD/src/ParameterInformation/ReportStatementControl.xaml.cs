/*
 * Wraps a rich text editor that is built once, after the control first loads, and then becomes the
 * content of a busy indicator. Commands and values are exposed as dependency properties for the
 * markup. The editor's read-only state and text are bound back to StatementReadOnly and
 * StatementValue through the element name "_statementControl". CleanUpControl cleans up the editor
 * only if it was built.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Collections.ObjectModel;
using Core.UI;
using Core.UI.Extended;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.EWD.ParameterInformation
{
    /// <summary>
    /// Interaction logic for StatementsControl.xaml
    /// </summary>
    public partial class StatementsControl : ControlBase
    {
        #region Fields

        /// <summary>
        /// Stays null until the deferred setup runs after the first Loaded, so every use has to
        /// allow for null.
        /// </summary>
        private RtfEditorControl _rtfDataProvider;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// The registered name must match the wrapper property name, or bindings to
        /// ModelButtonCommand will not find it.
        /// </summary>
        private static readonly DependencyProperty ModelButtonCommandProperty =
            DependencyProperty.Register("ModelButtonCommand", typeof(System.Windows.Input.ICommand),
                                        typeof(StatementsControl),
                                        new PropertyMetadata(null)
                                        );

        public System.Windows.Input.ICommand ModelButtonCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(ModelButtonCommandProperty); }
            set { SetValue(ModelButtonCommandProperty, value); }
        }

        private static readonly DependencyProperty EditButtonCommandProperty =
            DependencyProperty.Register("EditButtonCommand", typeof(System.Windows.Input.ICommand),
                                        typeof(StatementsControl),
                                        new PropertyMetadata(null)
                                        );

        public System.Windows.Input.ICommand EditButtonCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(EditButtonCommandProperty); }
            set { SetValue(EditButtonCommandProperty, value); }
        }

        /// <summary>
        /// Defaults to null and is carried two-way to the editor's RtfText, so edits in the editor
        /// flow back out through this property.
        /// </summary>
        private static readonly DependencyProperty StatementValueProperty =
            DependencyProperty.Register("StatementValue", typeof(string), typeof(StatementsControl),
                                        new PropertyMetadata(null)
                                        );

        public string StatementValue
        {
            get { return (string)GetValue(StatementValueProperty); }
            set { SetValue(StatementValueProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so the edit button is on unless it is turned off.
        /// </summary>
        private static readonly DependencyProperty ShowEditButtonProperty =
            DependencyProperty.Register("ShowEditButton", typeof(bool), typeof(StatementsControl), 
            new PropertyMetadata(true));

        public bool ShowEditButton
        {
            get { return (bool)GetValue(ShowEditButtonProperty); }
            set { SetValue(ShowEditButtonProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so the editor starts read-only until a binding or the markup sets this
        /// to false.
        /// </summary>
        private static readonly DependencyProperty StatementReadOnlyProperty =
            DependencyProperty.Register("StatementReadOnly", typeof(bool), typeof(StatementsControl), 
            new PropertyMetadata(true)
            );

        public bool StatementReadOnly
        {
            get { return (bool)GetValue(StatementReadOnlyProperty); }
            set
            {
                SetValue(StatementReadOnlyProperty, value); 
            }
        }
        #endregion

        public StatementsControl()
        {
            InitializeComponent();
            // Building the editor waits until Loaded, so the constructor only loads the markup.
            Loaded += SetupRTFControl;
        }

        private void SetupRTFControl(object sender, System.Windows.RoutedEventArgs e)
        {
            // In WPF, Loaded can fire again after unloading or reparenting; detaching first makes
            // sure only one editor is ever built.
            Loaded -= SetupRTFControl;

            Action a = () =>
                           {
                               // MaxLength 0x7fff allows 32767 characters. The size limits are in
                               // device-independent units, and the XML export button is removed
                               // from the toolbar.
                               _rtfDataProvider = new RtfEditorControl
                                                      {
                                                          MaxLength = 0x7fff,
                                                          Margin = new Thickness(2.0),
                                                          MaxWidth = 392,
                                                          MaxHeight = 60,
                                                          MinHeight = 40,
                                                          ButtonsToRemove = new ObservableCollection<RtfButtonType>
                                                                                {
                                                                                    RtfButtonType.
                                                                                        ExportToXMLDocument
                                                                                }
                                                      };

                               // Both bindings find their source by the element name
                               // "_statementControl". Read-only is one-way so the editor cannot
                               // change it; text is two-way.
                               _rtfDataProvider.SetBinding(RtfEditorControl.IsReadOnlyProperty, new Binding("StatementReadOnly"){ElementName="_statementControl", Mode=BindingMode.OneWay});
                               _rtfDataProvider.SetBinding(RtfEditorControl.RtfTextProperty, new Binding("StatementValue") { ElementName = "_statementControl", Mode = BindingMode.TwoWay });

                               // The indicator shows as busy until this point; the editor is
                               // swapped in first, then the busy state is cleared.
                               _busyIndicator.Content = _rtfDataProvider;
                               _busyIndicator.IsBusy = false;
                           };

            // BeginInvoke queues the build on the dispatcher instead of running it inside the
            // Loaded handler, so the current load pass finishes first.
            Dispatcher.BeginInvoke(a, null);
        }

        public override void CleanUpControl()
        {
            // The editor is absent if the control was never loaded or the queued build has not run
            // yet.
            if (this._rtfDataProvider != null)
            {
                this._rtfDataProvider.CleanUpControl();
            }

            base.CleanUpControl();
        }
    }
}
