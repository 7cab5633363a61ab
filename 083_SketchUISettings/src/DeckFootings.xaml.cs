/*
 * Code-behind for the deck footings preference page. The constructor loads the XAML and applies
 * language replacement. Initialize hands the presenter over.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Sketch.MP.Settings;
using Core.Sys;

namespace Sketch.UI.Settings
{
    /// <summary>
    /// Interaction logic for DeckFootings.xaml
    /// </summary>
    public partial class DeckFootings :
        Core.UI.ControlBase, 
        IPreferencePageView<Sketch.MP.Settings.Presenter.DeckFootingsPresenter, 
            Sketch.MP.Settings.Model.DeckFootingsModel>
    {
        #region ~~~~~ Construction ~~~~~~
        public DeckFootings()
        {
            InitializeComponent();
            Core.UI.LanguageReplacer.Replace( "Sketch.UI.Settings.DeckFootings", this );
        }
        #endregion

        #region ~~~~~~ IPreferencePageView Implementation ~~~~~~

        public void Initialize( Sketch.MP.Settings.Presenter.DeckFootingsPresenter presenter )
        {
            // The presenter is told it is initialized before it becomes the DataContext. No
            // reference to it is kept here.
            presenter.Initialized();
            DataContext = presenter;
        }
        #endregion


    }

}
