/*
 * Code-behind for a window that edits a coverage limit through its presenter. On initialization it
 * builds a coverage options presenter from the main presenter's estimate data and coverage ID,
 * then wires that child into the main presenter's validate and save events so both are handled in
 * one pass. Button clicks and the Escape key forward to the presenter or close the window, and
 * closing notifies the presenter.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.EWD
{
    public partial class EditCovLimit : EditCovLimitWrapper
    {
        public Boolean OkClicked { get; set; }

        public String EditTitle { get; set; }

        public EditCovLimit()
        {
            InitializeComponent();

            LanguageReplacer.Replace( this );

            Closed += WindowBase_Closed;
        }

        protected override void OnInitialize( EditCovLimitPresenter presenter )
        {
            presenter.EventCloseWindow += _presenter_EventCloseWindow;

            // The child presenter is built from the same estimate data and coverage ID as the main
            // presenter, so both work on one coverage.
            var presenterCov = new Ixrerio.MP.CovLoss.Presenter.CovOptionsControlPresenter( new Ixrerio.MP.CovLoss.Model.CovOptionsControlModel( _presenter.EstimateData, _presenter.CoverageID ) );
            _covOptionsControl.Initialize( presenterCov );
            // When the main presenter raises these events, the options control's data is validated
            // and saved along with its own.
            _presenter.CovOptionsDataVal += presenterCov.ValidateData;
            _presenter.CovOptionsDataSave += presenterCov.SaveData;
            presenterCov.EventShowMessage += _presenter_EventShowMessage;

            // The flag is set before Reset so the reset sees it; Reset gets true here but false
            // from the reset button.
            this._presenter.IndexIsChecked = true;

            presenter.Reset( true );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );

            // Closing here raises Closed, so the presenter still gets WindowClosed.
            if( e.Key == Key.Escape )
            {
                Close();
            }
        }

        void _presenter_EventShowMessage( String obj )
        {
            MessageBoxNew.Info( this, obj );
        }

        private void _presenter_EventCloseWindow()
        {
            Close();
        }

        private void _resetBtn_Click( object sender, EventArgs e )
        {
            _presenter.Reset ( false );
        }

        private void _apply_Click( object sender, EventArgs e )
        {
            _presenter.ApplyClick();
        }

        private void _btnCancel_Click( object sender, RoutedEventArgs e )
        {
            Close();
        }

        private void _btnOk_Click( object sender, RoutedEventArgs e )
        {
            // OkClicked is set before OkClick, so it is already true if the presenter closes the
            // window through EventCloseWindow during that call.
            OkClicked = true;
            _presenter.OkClick();
        }

        private void WindowBase_Closed( object sender, EventArgs e )
        {
            // Guards against a close that happens while no presenter is assigned.
            if( _presenter != null )
            {
                _presenter.WindowClosed();
            }
        }

        private void TextBoxKeyDown( object sender, KeyEventArgs e )
        {
            // Both the main-keyboard and numeric-keypad minus keys are swallowed, so a minus sign
            // cannot be typed into the box.
            if( e.Key == Key.OemMinus || e.Key == Key.Subtract )
            {
                e.Handled = true;
            }
        }
    }
}
