/*
 * Combo box that shows read-only text in place of its editable text box and, while the drop-down
 * is open, a borderless filter text box two-way bound to FilterString. On the first template
 * application it adds a row under the item scroll viewer holding DropDownExtensionTemplate applied
 * to the data context, and swaps the editable box for the text block and filter box. Opening the
 * drop-down clears the filter and moves focus to the filter box shortly afterwards. Left clicks
 * toggle the drop-down, and Up or Down opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using System.Threading;

namespace Ixrerio.UI.EWD.XactContents.ItemComparison
{
    /// <summary>
    /// Telerik Combo Box with custom drop down extension template and options
    /// </summary>
    public class RefineByFeatureComboBox : RadComboBox
    {
        #region Fields

        #region UI Elements
        private TextBox _filterTextBox;
        #endregion        
        #region Bools
        /// <summary>
        /// Set by a left-button press on this control; OnMouseLeftButtonUp reads it to mark
        /// releases as handled.
        /// </summary>
        private bool _isMouseDown;
        /// <summary>
        /// Guards OnApplyTemplate so the extension row, filter box and DropDownOpened handler are
        /// added once even if the template is applied again. A second pass would add duplicate
        /// elements and duplicate subscriptions.
        /// </summary>
        private bool _templateApplied;
        #endregion

        #endregion

        #region Constructor

        public RefineByFeatureComboBox()
            : base()
        {
            
        }

        #endregion

        #region Dependency Properties

        #region Dropdown Extension Template

        public static readonly DependencyProperty DropDownExtensionTemplateProperty =
            DependencyProperty.Register("DropDownExtensionTemplate", typeof(DataTemplate),
                typeof(RefineByFeatureComboBox), new PropertyMetadata(null));

        public DataTemplate DropDownExtensionTemplate
        {
            get { return (DataTemplate)GetValue(DropDownExtensionTemplateProperty); }
            set { SetValue(DropDownExtensionTemplateProperty, value); }
        }
        #endregion        
        #region Filter String

        public static readonly DependencyProperty FilterStringProperty =
            DependencyProperty.Register("FilterString", typeof(string), typeof(RefineByFeatureComboBox), new PropertyMetadata(null));

        public string FilterString
        {
            get { return (string)GetValue(FilterStringProperty); }
            set { SetValue(FilterStringProperty, value); }
        }

        #endregion

        #endregion

        #region UI Helpers

        #region ScrollBar

        /// <summary>
        /// Template parts are looked up on every access, and the methods below dereference the
        /// result directly, so both named parts must exist in the template with these types.
        /// </summary>
        private ScrollViewer ScrollViewer
        {
            get { return GetTemplateChild("PART_ScrollViewer") as ScrollViewer; }
        }
        #endregion
        #region Editable TextBox

        private TextBox EditableTextBox
        {
            get { return GetTemplateChild("PART_EditableTextBox") as TextBox; }
        }
        #endregion

        #endregion
        #region ViewModel

        private IEnumerable<FeatureValueAdapter> FeatureValues
        {
            get { return ItemsSource.Cast<FeatureValueAdapter>(); }
        }

        #endregion

        #region Override Methods

        #region Apply Template
        /// <summary>
        /// When Template is Applied add a Dropdown extension
        /// and prevent typing in editable textbox
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (!_templateApplied)
            {
                AddExtension();
                PreventTyping();
                _templateApplied = true;

                DropDownOpened += OnDropDownOpened;
            }
        }

        /// <summary>
        /// Clears the filter each time the list opens so it starts unfiltered. It then waits 100 ms
        /// on a thread-pool thread and posts the focus call back through the dispatcher, because
        /// the filter box may only be touched on the UI thread.
        /// </summary>
        private void OnDropDownOpened(object sender, EventArgs eventArgs)
        {
            FilterString = string.Empty;

            ThreadPool.QueueUserWorkItem(
                obj =>
                    {
                        Thread.Sleep(100);
                        Dispatcher.BeginInvoke(
                            new System.Action(
                                () =>
                                    {
                                        _filterTextBox.Focus();
                                    }));
                    });
        }
        #endregion
        #region Prevent Typing

        /// <summary>
        /// Prevent typing into the editable textbox
        /// and add a textblock that has the same text as
        /// the editable textbox. 
        /// </summary>
        private void PreventTyping()
        {
            // Collapsing rather than removing keeps the part in the tree, so EditableTextBox still
            // resolves for the lookups below.
            EditableTextBox.Visibility = Visibility.Collapsed;                       

            // The part's parent must be a Grid, or this cast throws; its background is set to
            // white beneath the added elements.
            Grid parent = (Grid)EditableTextBox.Parent;
            parent.Background = new SolidColorBrush(Colors.White);

            var textContent = new TextBlock();            
            // OneWay binding follows later changes to the editable text box's text.
            textContent.SetBinding(TextBlock.TextProperty, new Binding("Text")
            {
                Source = EditableTextBox,
                Mode = BindingMode.OneWay
            });
            // Neither added element gets a row or column, so both sit in the parent's first cell.
            // The two opposite converters make them take turns: the text block shows while the
            // list is closed, the filter box while it is open.
            textContent.SetBinding(VisibilityProperty, new Binding("IsDropDownOpen")
            {
                Source = this,
                Converter = new Core.UI.Converters.InvertedBoolToVisibilityConverter()
            });
            textContent.VerticalAlignment = VerticalAlignment.Center;
            textContent.HorizontalAlignment = HorizontalAlignment.Left;
            parent.Children.Add(textContent);
            textContent.Margin = new Thickness(5, 2, 5, 2);

            _filterTextBox = new TextBox();
            _filterTextBox.BorderBrush = null;
            _filterTextBox.BorderThickness = new Thickness();
            _filterTextBox.SetBinding(VisibilityProperty, new Binding("IsDropDownOpen")
            {
                Source = this,
                Converter = new System.Windows.Controls.BooleanToVisibilityConverter()
            });

            parent.Children.Add(_filterTextBox);
            _filterTextBox.Margin = new Thickness(5, 0, 0, 0);

            // PropertyChanged pushes every keystroke into FilterString at once rather than when
            // focus leaves.
            _filterTextBox.SetBinding(TextBox.TextProperty, new Binding("FilterString")
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                Source = this
            });
        }
        #endregion
        #region Adding Extension

        /// <summary>
        /// Adds an Auto-height row to the grid holding the scroll viewer and puts a presenter in
        /// row 2, which assumes that grid already has two rows; with fewer rows, WPF clamps the
        /// index to the last row. Content is the DataContext as it is now, set once rather than
        /// bound, while the template follows changes to DropDownExtensionTemplate.
        /// </summary>
        private void AddExtension()
        {
            var parent = ScrollViewer.Parent as Grid;
            parent.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto,
            });

            var extensionContent = new ContentPresenter();
            extensionContent.Content = DataContext;
            extensionContent.SetBinding(ContentPresenter.ContentTemplateProperty, new Binding("DropDownExtensionTemplate")
                {
                    Source = this,
                });
            
            parent.Children.Add(extensionContent);
            Grid.SetRow(extensionContent, 2);
        }
        #endregion
        
        #region Key Down / Key Up

        /// <summary>
        /// On Mouse Click, toggle the drop down visiblity
        /// and track that the mouse event was on the parent
        /// drop down. 
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // The toggle runs after the base handler, so a press flips whatever open state the
            // base left.
            IsDropDownOpen = !IsDropDownOpen;

            _isMouseDown = true;
        }
        /// <summary>
        /// If the mouse was clicked on this drop down
        /// mark the event as handled.
        /// </summary>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (_isMouseDown)
                e.Handled = true;

            base.OnMouseLeftButtonUp(e);
        }
        /// <summary>
        /// If the up or down key was pressed open the drop down
        /// and mark the event as handled.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Runs after base handling, so whatever the base did with Up or Down, the list ends up
            // open.
            base.OnKeyDown(e);
            switch(e.Key)
            {
                case System.Windows.Input.Key.Up:
                case System.Windows.Input.Key.Down:
                    IsDropDownOpen = true;
                    e.Handled = true;
                    break;
            }
            
            
        }
        #endregion
        #endregion
    }
}
