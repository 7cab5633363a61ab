/*
 * WPF view for choosing a sound file and describing it. Initialize binds the view to its presenter
 * and hands the description box its own presenter. It routes the presenter's warning,
 * serious-error and date-validation callbacks to this view and its date control, then tells the
 * presenter it is ready and focuses the file button. The file button opens a file picker and
 * passes an accepted .wav path to the presenter, and Escape asks the presenter to cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using Core.UI;
using Core.Sys;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;
using System.Windows.Forms;
using System.IO;
using Core.UI.Extended;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Interaction logic for LinSoundPadView.xaml
	/// </summary>
	public partial class LinSoundPadView : ControlBase, IViewControl<LinSoundPadPresenter, LinSoundPadModel>
    {
        private LinSoundPadPresenter _presenter;

        public LinSoundPadView()
        {
            InitializeComponent();
        }

        public void Initialize(LinSoundPadPresenter presenter)
        {
			// A null presenter leaves the view unbound, with no handlers subscribed and no focus
			// set.
			if (presenter != null)
			{
				_presenter = presenter;
				DataContext = _presenter;
				_descriptionRTB.Initialize(_presenter.SoundDescriptionPresenter);
				_presenter.ShowWarning += new Action<string>(ShowWarning);
				_presenter.ShowSeriousError += new Action<string>(ShowSeriousError);
				_presenter.validateDate += new LinSoundPadModel.ValidateDateDelegate(_dtRecorded.ValidateDate);
				// Initialized is called only after every handler is attached, so callbacks raised
				// from it already reach this view.
				_presenter.Initialized();
                SetInitialFocus();
            }
        }
		internal void SetInitialFocus()
		{
		    _fileBtn.Focus();
		}

        private void _fileBtn_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new OpenFileDialog()
                {
                    Filter = (string)RS.EWD2_WAV_FILTER,
                    FilterIndex = 1,
                    Title = (string)RS.EWD2_SELECT_SOUND_FILE,
                };
            var result = WrappedFileDialog.ShowModal(null, fileDialog);
            if (result == DialogResult.OK)
            {
                var fileName = fileDialog.FileName;
                // The extension is lowered before comparing, so 'clip.WAV' passes while 'clip.mp3'
                // only shows a warning and the presenter is never told about that file.
                if (System.IO.Path.GetExtension(fileName).ToLower().CompareTo(".wav") != 0)
                {
                    MessageBoxOld.Warning(null, RS.EWD2_ONLY_WAV_ALLOWED);
                }
                else
                {
                    _presenter.FileButtonClicked(fileName);
                }
            }
            // Focus moves to the description box whether the dialog was accepted, cancelled or the
            // file was rejected.
            _descriptionRTB.Focus();
        }

        private void ControlBase_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                _presenter.CancelClicked();
        }

        private void ShowWarning(string message)
        {
            Core.UI.MessageBoxNew.Warning(this, message);
        }

        private void ShowSeriousError(string message)
        {
            Core.UI.MessageBoxNew.SeriousError(this, message);
        }
    }
}
