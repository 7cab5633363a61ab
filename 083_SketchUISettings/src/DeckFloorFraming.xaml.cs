/*
 * Code-behind for the deck floor framing preference page. The constructor loads the XAML, applies
 * language replacement for this page's key and fixes the keyboard tab order. Initialize then takes
 * the presenter, keeps a reference to it and makes it the page's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sketch.MP.Settings;
using Core.Sys;
using Sketch.Data.Res;

namespace Sketch.UI.Settings
{
    /// <summary>
    /// Interaction logic for DeckFloorFraming.xaml
    /// </summary>
    public partial class DeckFloorFraming : 
        Core.UI.ControlBase, 
        IPreferencePageView<Sketch.MP.Settings.Presenter.DeckFloorFramingPresenter, 
            Sketch.MP.Settings.Model.DeckFloorFramingModel>
    {
        Sketch.MP.Settings.Presenter.DeckFloorFramingPresenter _presenter;
        
        public DeckFloorFraming()
        {
            InitializeComponent();
            Core.UI.LanguageReplacer.Replace( "Sketch.UI.Settings.DeckFloorFraming", this );
            SetTabNavigation();
        }

        /// <summary>
        /// List position decides tab order. Every listed control keeps Tab and Ctrl+Tab navigation
        /// local to itself, and its TabIndex becomes its index in the list.
        /// </summary>
        private void SetTabNavigation()
        {
            List<Control> tabOrder = new List<Control>
            {
                _deckingItemsGbx,
                _plankCbx,
                _plankingAngleSpn,
                _plankSpacingSpn,
                _joistCbx,
                _joistSpacingCbx,
                _faceBoardCbx,
                _beamsCbx,
                _beamMemNumSpn,
                _beamSpacingCbx,
                _beamFramingCbx,
                _boltSpacingSpn,
                _holeFrameTypeCbx
            };
            for ( int i = 0; i < tabOrder.Count; ++i )
            {
                Control ctl = tabOrder[ i ];
                KeyboardNavigation.SetTabNavigation( ctl, KeyboardNavigationMode.Local );
                KeyboardNavigation.SetControlTabNavigation( ctl, KeyboardNavigationMode.Local );
                // The first entry, the group box, is skipped and keeps whatever TabIndex it
                // already has. The other twelve controls get 1 through 12.
                if ( i != 0 )
                    ctl.TabIndex = i;
            }

        }

        public void Initialize( Sketch.MP.Settings.Presenter.DeckFloorFramingPresenter presenter )
        {
            _presenter = presenter;
            // The presenter becomes the source for every binding on the page that does not set its
            // own source.
            DataContext = _presenter;
        }
        
    }

}
