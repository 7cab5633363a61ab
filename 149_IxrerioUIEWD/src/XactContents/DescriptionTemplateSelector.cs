/*
 * Supplies two helpers for inventory grid rows: a control that runs a bound command on a
 * double-click, and a selector that picks one of three description templates for each row.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents
{
    public class CommentIndicator : Control
    {
        public static readonly DependencyProperty DoubleClickCommandProperty =
            DependencyProperty.Register("DoubleClickCommand", 
            typeof (RelayCommand<InventoryGridRow>), 
            typeof (CommentIndicator));

        public CommentIndicator() { IsTabStop = false; }

        [CanBeNull]
        public RelayCommand<InventoryGridRow> DoubleClickCommand
        {
            get { return (RelayCommand<InventoryGridRow>) GetValue(DoubleClickCommandProperty); }
            set { SetValue(DoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Every left press is marked handled so it goes no further. Only the second click of a
        /// double-click runs the command, with the DataContext as its parameter.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (e.ClickCount != 2)
                return;

            var cmd = DoubleClickCommand;
            if (cmd != null)
                cmd.Execute(DataContext);
        }
    }

    public class DescriptionTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// A non-null OriginalDescription wins even when IsDetachedNote is also set. Any item that
        /// is not an InventoryGridRow gets NormalDescription.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var model = item as InventoryGridRow;
            if(HasOrigDescNote(model))
                return OrigDescription;

            if (model != null && model.IsDetachedNote)
                return DetachedNote;

            return NormalDescription;
        }

        static bool HasOrigDescNote([CanBeNull] InventoryGridRow row)
        {
            if (row == null) return false;
            return row.OriginalDescription != null;
        }

        public DataTemplate NormalDescription { get; set; }
        public DataTemplate OrigDescription { get; set; }
        public DataTemplate DetachedNote { get; set; }
    }
}
