#region Using directives
using System;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.UI.WPF;
using Sketch.Interface;
using Sketch.MP;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Sketch.Sys;
using Sketch.UI.Logic;
using System.Windows;
#endregion

namespace Sketch.UI 
{
    /// <summary>
    /// Gives the XAML root a non-generic base type, since the XAML root element here is not written
    /// with generic type arguments.
    /// </summary>
    public class RoofFaceHeightWrapper : WindowBase<RoofFaceHeightPresenter, RoofFaceHeightModel> { }

    public partial class RoofFaceHeight : RoofFaceHeightWrapper
    {
        public const double MAX_HEIGHT = 150876;

        private WorkspaceController    _wc;
        private IDs                    _objs;

		// Initialization.
        public RoofFaceHeight()      
        {
			InitializeComponent();

			Loaded += new RoutedEventHandler(Form_Loaded);
			Closed += new EventHandler(Form_Closed);
		}

        public void Initialize(WorkspaceController wc, IDs objs, RoofFaceHeightPresenter presenter)
		{
            _presenter      = presenter;			
            _wc				= wc;
			// Copies the caller's IDs so later changes to the caller's collection do not change
			// the faces this dialog commits.
			_objs = new IDs(objs);
            	
			// Turns off the XAML SizeToContent setting once the dialog is initialized.
			SizeToContent = SizeToContent.Manual;
            FormInit();
		}
		
		// Event handlers.
		private void Form_Closed(object sender, EventArgs e)
		{
			// Detaching here releases the window's handlers on its own events once it is closed.
			Loaded -= new RoutedEventHandler(Form_Loaded);
			Closed -= new EventHandler(Form_Closed);
		}

        private void Form_Loaded(object sender, RoutedEventArgs e)
        {
			// cause the textbox to select all text
			_spHeight.SetFocusAndHighlightText(this);
		}

		private void _btnOK_Click(object sender, RoutedEventArgs routedEventArgs) 
		{
			FormExit(true);             
            this.Close();
		}

		private void _btnCancel_Click(object sender, RoutedEventArgs routedEventArgs) 
		{
			FormExit(false);
            this.Close();
		}

		// Functional methods.

		private void FormExit(bool commit)
		{
            // Unhooked before committing so a second click cannot commit the height twice.
            _okBtn.Click -= new RoutedEventHandler(_btnOK_Click);
			_cancelBtn.Click -= new RoutedEventHandler(_btnCancel_Click);

            // A null checkbox state counts as unchecked; the last commit argument is the negation
            // of the checkbox state.
            bool shouldOpenInFullScreen = _belowLevelChk.IsChecked.HasValue ? _belowLevelChk.IsChecked.Value : false;
			// Cancel still calls CommitAdjustRoofHeight, with commit false, so the controller
			// receives both outcomes.
#if false // 289's WorkspaceController has no face-height commit (only the left-out WorkspaceRecorder forwards to one); nothing in the tree opens this dialog.
			_wc.CommitAdjustRoofHeight(commit, _objs, _spHeight.Value, !shouldOpenInFullScreen);
#endif
		}

		private void FormInit()
		{
            bool isImperial = !_wc.IHost.HasFeature(ClientFeature.Metric);

            if (isImperial)
            {
                _spHeight.Unit = SketchDimensionUnit.Foot;
                // Spinner step sizes differ by unit: 50 for feet and 127 for meters.
                _spHeight.Increment = 50;
            }
            else
            {
                _spHeight.Unit = SketchDimensionUnit.Meter;
                _spHeight.Increment = 127;
            }

            // Height range is 0 to MAX_HEIGHT, and the spinner always starts at 0 rather than a
            // face's current height.
            _spHeight.Minimum = 0;
			_spHeight.Maximum = MAX_HEIGHT;
			_spHeight.Value = 0;
            _spHeight.DistoConnection = DistoConnectionHolder.DistoConnection;
            // Speech input is turned off, and its interface cleared, for this dialog.
            _spHeight.SpeechEnabled = false;
            _spHeight.SpeechInterface = null;
		}
	}
}
