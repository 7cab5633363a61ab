/*
 * Code-behind for the deck rail framing preference page. The constructor loads the XAML and sets
 * the tab order before applying language replacement. Initialize notifies the presenter and then
 * binds the page to it.
 */
using System;
using System.Linq;
using Core.Sys;
using System.Windows.Controls;
using Sketch.Data.Res;
using Sketch.MP.Settings;

namespace Sketch.UI.Settings
{
    
    /// <summary>
    /// Interaction logic for DeckRailFraming.xaml
    /// </summary>
    public partial class DeckRailFraming :
        Core.UI.ControlBase, 
        IPreferencePageView<Sketch.MP.Settings.Presenter.DeckRailFramingPresenter, 
            Sketch.MP.Settings.Model.DeckRailFramingModel>
    {
        #region ~~~~~ Construction ~~~~~~
        public DeckRailFraming()
        {
            InitializeComponent();
            SetTabNavigation();
            Core.UI.LanguageReplacer.Replace( "Sketch.UI.Settings.DeckRailFraming", this );
        }

        /// <summary>
        /// Works like the floor framing page. Each control gets local Tab and Ctrl+Tab navigation,
        /// and its array index becomes its TabIndex. The railing group box at index 0 keeps its own
        /// TabIndex, and the nine other controls get 1 through 9.
        /// </summary>
        private void SetTabNavigation()
        {
            var tabOrder = new Control[]
            {
                _railingPropertiesGbx,
                _balusterTypeCbx,
                _railingCapCbx,
                _shoePlateCbx,
                _railHandRailCbx,
                _railPostCbx,
                _balSpacingSpn,
                _railPostSpacingSpn,
                _railingHeightSpn,
                _shoeHeightSpn
            };
            for ( int i = 0; i < tabOrder.Count(); ++i )
            {
                Control ctl = tabOrder[ i ];
                System.Windows.Input.KeyboardNavigation.SetTabNavigation( ctl, System.Windows.Input.KeyboardNavigationMode.Local );
                System.Windows.Input.KeyboardNavigation.SetControlTabNavigation( ctl, System.Windows.Input.KeyboardNavigationMode.Local );
                if ( i != 0 )
                    ctl.TabIndex = i;
            }
        }

        public void Initialize( Sketch.MP.Settings.Presenter.DeckRailFramingPresenter presenter )
        {
            // Initialized runs before the presenter becomes the DataContext, and the presenter is
            // not stored in a field.
            presenter.Initialized();
            DataContext = presenter;
        }
        #endregion

    }

}
