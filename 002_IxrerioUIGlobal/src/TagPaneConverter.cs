/*
 * WPF value converter that turns a bound TagEditorModel into a ready-to-use TagEditor view. Each
 * call to Convert builds a new presenter around the model and a new view initialized with it. A
 * null value yields null.
 */
using System;
using System.Windows.Data;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    public class TagPaneConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            TagEditorModel model = (TagEditorModel)value;

            if (value != null)
            {
                TagEditorPresenter pres = new TagEditorPresenter(model);

                TagEditor view = new TagEditor();

                view.Initialize(pres);
                return view;
            }

            return null;
        }

        /// <summary>
        /// Editing through the view is not pushed back through the binding; this method returns
        /// null whether or not a view is passed.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            TagEditor view = (TagEditor)value;

            if (view != null)
            {
                return null;
            }
            return null;
        }
    }
}
