/*
 * Turns a note model into a ready NoteEditor control for data binding, building a new
 * NoteEditorPresenter around each model; converting back yields null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    public class NotesViewConverter : IValueConverter
    {
        [CanBeNull]
        public object Convert([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] System.Globalization.CultureInfo culture)
        {
            // A null value casts to a null model and skips the editor build; a non-null value of
            // another type throws InvalidCastException.
            NoteEditorModel model = (NoteEditorModel) value;
            if (value != null)
            {
                var presenter = new NoteEditorPresenter(model);
                NoteEditor noteEditor = new NoteEditor();
                // Initialize gives the inner editor the presenter's RTF editor presenter and sets
                // the control's DataContext.
                noteEditor.Initialize(presenter);
                return noteEditor;

            }
            return null;
        }

        [CanBeNull]
        public object ConvertBack([NotNull] object value, [NotNull] Type targetType, [NotNull] object parameter, [NotNull] System.Globalization.CultureInfo culture)
        {
            // Both branches return null, so no value flows back through this converter.
            NoteEditor noteEditor = (NoteEditor) value;
            if (noteEditor != null)
            {
                return null;
            }

            return null;
        }
    }
}
