/*
 * Hosts a WebBrowser that the view model drives through a delegate set in Initialize, and an
 * address box whose Return key asks the view model to navigate. Navigating and LoadCompleted
 * bracket each load, so a request to blank the browser during a load waits until that load ends.
 * Completed loads feed the view model's history.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.ViewModel.XactContents.Search;

namespace Ixrerio.UI.EWD.XactContents.Search {
    /// <summary>
    /// This object is a ControlBase decendent created to hold the UI functionality for a particular feature
    /// </summary>
    public partial class ExternalItemSourcePane : ControlBase {

        private ExternalItemSourceViewModel _viewModel;
        /// <summary>
        /// Set by Navigating and cleared by LoadCompleted; while true, a blank request is deferred
        /// instead of interrupting the load.
        /// </summary>
        private bool _isNavigating = false;
        /// <summary>
        /// Pending request to show the empty page once the current load finishes.
        /// </summary>
        private bool _setBrowserToEmpty = false;
        private bool _isCurrentlyVisible;

        public bool IsCurrentlyVisible {
            get {
                return _isCurrentlyVisible;
            }
            set {
                if(_isCurrentlyVisible != value) {
                    _isCurrentlyVisible = value;
                }
            }
        }

        private readonly string emptyPageHTML = "<html><head></head><body></body></html>";

        public ExternalItemSourcePane() {
            InitializeComponent();
        }

        public void Initialize( [NotNull]ExternalItemSourceViewModel viewModel ) {
            _viewModel = viewModel;
            DataContext = _viewModel;

            _viewModel.SetBrowserSource = SetBrowserSource;
            _viewModel.IsHomeVisible = true;
        }


        #region ControlBase
        public override void CleanUpControl() {
            base.CleanUpControl();

            // Undoes the Navigating subscription made in the Loaded handler.
            browser.Navigating -= browser_Navigating;
        }
        #endregion

        #region UI Events
        
        /// <summary>
        /// A null uri means show nothing: the page is blanked at once if idle, otherwise flagged
        /// for LoadCompleted. A real uri cancels any pending blank.
        /// </summary>
        private void SetBrowserSource( Uri uri ) {
            if(uri != null) {
                _setBrowserToEmpty = false;
                browser.Source = uri;
                SuppressScriptErrors();
            } else {
                if(!_isNavigating) {
                    browser.NavigateToString(emptyPageHTML);
                } else {
                    _setBrowserToEmpty = true;
                }
            }
        }

        // Stop the script errors from appearing in the WebBrowser
        void SuppressScriptErrors() {
            // Reads the WebBrowser's non-public ActiveX field by reflection and sets its Silent
            // property to true; if the field or its value is missing, nothing is done.
            FieldInfo fiComWebBrowser = typeof( System.Windows.Controls.WebBrowser ).GetField( "_axIWebBrowser2",
             BindingFlags.Instance | BindingFlags.NonPublic );
            if(fiComWebBrowser == null)
                return;

            object objComWebBrowser = fiComWebBrowser.GetValue( browser );
            if(objComWebBrowser == null)
                return;

            objComWebBrowser.GetType().InvokeMember( "Silent", BindingFlags.SetProperty,
                null, objComWebBrowser, new object[] { true } );
        }

        private void ExternalItemSourcePane_Loaded( object sender, RoutedEventArgs e ) {
            browser.Navigating += browser_Navigating;
        }

        private void txtAddress_KeyDown( object sender, KeyEventArgs e ) {
            if(e.Key == Key.Return && !string.IsNullOrEmpty( txtAddress.Text )) {
                _viewModel.NavigateTo( txtAddress.Text );
            } 
        }

        void browser_Navigating( object sender, NavigatingCancelEventArgs e ) {
            _isNavigating = true;
        }

        void browser_LoadCompleted( object sender, NavigationEventArgs e ) {
            _isNavigating = false;
            if(e != null && e.Uri != null) {
                var uri = e.Uri;
                // A page is added to history only when the home view is hidden and its address
                // differs ordinally from WebPageUrl, so loading the address WebPageUrl already
                // holds adds no entry.
                if(!_viewModel.IsHomeVisible && (string.CompareOrdinal( _viewModel.WebPageUrl, uri.AbsoluteUri ) != 0)) {
                    _viewModel.AddUriToHistory( uri );
                }
            }

            // Carries out a blank that was requested while this load was running.
            if(_setBrowserToEmpty) {
                _setBrowserToEmpty = false;
                browser.NavigateToString( emptyPageHTML );
            }
        }
        #endregion




    }
}
