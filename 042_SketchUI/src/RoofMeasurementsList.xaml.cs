/*
 * Dialog that lists roofs by display name and lets the user pick one to import. Initialize binds
 * the list, the Import and Cancel buttons set DialogResult to true or false and close, and
 * SelectedItem gives the chosen entry afterwards.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.UI;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    /// <summary>
    /// Gives the XAML-backed partial class a non-generic base type.
    /// </summary>
    public class RoofMeasurementsListWrapper : WindowBase<PresenterDialog<EmptyModel>, EmptyModel>
    {
    }

    public partial class RoofMeasurementsList : RoofMeasurementsListWrapper
    {
        public RoofMeasurementsList()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        public void Initialize(IEnumerable<RoofNameAndId> roofs)
        {
            Initialize(new EmptyPresenter());
            _listBox.ItemsSource = roofs; 
        }

        private void _importBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
            Close(); 
        }

        private void _cancelBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public RoofNameAndId SelectedItem => _listBox.SelectedItem as RoofNameAndId ;
    }

    public class RoofNameAndId
    {
        public string DisplayName;
        public int ID;

        /// <summary>
        /// Makes an entry show as its DisplayName wherever it is rendered as text.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
