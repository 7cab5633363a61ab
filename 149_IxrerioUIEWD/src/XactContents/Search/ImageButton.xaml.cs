/*
 * Image that acts as a button: pressing the left mouse button dims it, and releasing over it runs
 * Command with a null parameter if CanExecute allows. A _mousedown flag ties the release to a
 * press that began on this control. Leaving the control resets both the flag and the opacity.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.EWD.XactContents.Search {
    public partial class ImageButton : ControlBase {
        //############################################
        //#########     Dependency Properties    #####
        //############################################

        [NotNull]
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register( "Source", typeof( Uri ), typeof( UIElement ) );
        /// <summary>
        /// Backed by ImageSourceProperty, which is registered under the name Source.
        /// </summary>
        [CanBeNull]
        public Uri Source {
            get {
                return (Uri)GetValue( ImageSourceProperty );
            }
            set {
                SetValue( ImageSourceProperty, value );
            }
        }

        [CanBeNull]
        public ICommand Command { get; set; }

        private bool _mousedown;

        public ImageButton() {
            InitializeComponent();
        }

        protected override void OnMouseLeftButtonDown( [NotNull]MouseButtonEventArgs e ) {
            if(_image != null) {
                _mousedown = true;
                _image.Opacity = 0.8;
                // Handling the event keeps the press from bubbling to parent elements.
                e.Handled = true;
            }
        }

        protected override void OnMouseLeftButtonUp( [NotNull]MouseButtonEventArgs e ) {
            if(_image != null) {
                var c = Command;
                // A release without a matching press here, such as one dragged in from elsewhere,
                // runs nothing.
                if(_mousedown) {
                    if(c != null && c.CanExecute( null )) {
                        c.Execute( null );
                    }
                }
                _mousedown = false;
                _image.Opacity = 1;
                e.Handled = true;
            }
        }

        protected override void OnMouseEnter( [NotNull]MouseEventArgs e ) {
            if(_image != null) {
                // Entering with the left button up clears any stale press, so a later release here
                // runs nothing.
                if(e.LeftButton != MouseButtonState.Pressed) {
                    _mousedown = false;
                }

                if(_mousedown) {
                    _image.Opacity = 0.8;
                }
            }
        }

        protected override void OnMouseLeave( [NotNull]MouseEventArgs e ) {
            if(_image != null) {
                _image.Opacity = 1;
                _mousedown = false;
            }
        }
    }
}
