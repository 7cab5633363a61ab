/*
 * Code-behind for the company header edit window. OnInitialize attaches the presenter's busy,
 * not-busy and error events, limits the text boxes and binds to the presenter. Buttons, image
 * import and load completion each forward to a presenter call. Two text-changed handlers let the
 * presenter accept or reject each edit, then reposition the caret. CleanUp detaches the three
 * events attached in OnInitialize.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.MP.Model;
using Core.UI;
using Microsoft.Win32;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for CompanyHeaderView.xaml
    /// </summary>
    public partial class CompanyHeaderView
    {
        /// <summary>
        /// Reentrancy guards: while a text-changed handler runs, further TextChanged events for the
        /// same box, such as from assigning Text, return at once.
        /// </summary>
        private bool _infoChanging;
        private bool _codeTBChanging;

        public CompanyHeaderView()
        {
            InitializeComponent();
            // Only the height follows the content; the width keeps its set value.
            SizeToContent = SizeToContent.Height;
        }

        protected override void OnInitialize(CompanyHeaderPresenter presenter)
        {
            _presenter = presenter;
            if (_presenter == null)
            {
                // Returning early also skips base.OnInitialize, so with no presenter nothing is
                // attached or bound.
                return;
            }
            _presenter.EventSetBusy += SetBusy;
            _presenter.EventSetNotBusy += SetNotBusy;
            _presenter.EventErrorOccured += ShowErrorMessage;
            // The events are attached before Initialized, so busy or error notices raised during
            // it are already handled.
            _presenter.Initialized();

            _companyNameTextBox.MaxLines = 1;
            _infoTextBox.MaxLines = _presenter.InfoMaxLines;

            DataContext = _presenter;

            base.OnInitialize(presenter);  
        }

        public void CleanUp()
        {
            if (_presenter != null)
            {
                _presenter.EventSetBusy -= SetBusy;
                _presenter.EventSetNotBusy -= SetNotBusy;
                _presenter.EventErrorOccured -= ShowErrorMessage;
            }
        }
        #region Event Handlers

        #region button handlers
        private void OKButtonClick(object sender, RoutedEventArgs e)
        {
            _presenter.OkClicked();
        }
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            _presenter.Cancel();
        }
        #endregion

        private void ShowErrorMessage(string msg)
        {
            MessageBoxNew.Warning(this, msg);
        }

        private void _importImageBtn_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog
                                            {
                                                Title = RS.EWD2_SELECT_IMG_FILE,
                                                DefaultExt = "*.jpg",
                                                Filter = RS.IMAGE_FILTER,
                                                Multiselect = false
                                            };
            bool? result = fileDialog.ShowDialog();
            // Both null and false mean the dialog was cancelled, and nothing is imported.
            if (result == null || !(bool) result)
            {
                return;
            }

            // Only the selected path is wrapped here; reading and checking the file is left to the
            // presenter.
            System.IO.FileInfo imageFile = new System.IO.FileInfo(fileDialog.FileName);
            _presenter.ImportImage(imageFile);
        }

        #region SetBusy/NotBusy
        private void SetBusy()
        {
            EnableControl(false);
        }
        private void SetNotBusy()
        {
            EnableControl(true);
        }
        private void EnableControl(bool enable)
        {
            // Disabling the window disables every child control, so no input reaches the presenter
            // while it is busy.
            IsEnabled = enable;
        }
        #endregion

        private void InfoTextChanged(object sender, TextChangedEventArgs e)
        {
            if( _infoChanging )
                return;

            _infoChanging = true;
            int selectionStart = _infoTextBox.SelectionStart;
            bool tooMuchOnLines;
            bool tooMuchTextOverall;
            // A false return means the edit was rejected. Trace with the caret at 10: if
            // tooMuchOnLines is false, the caret goes to 8. If only tooMuchOnLines is true, it
            // goes to 9. If both flags are true, it stays at 10.
            if (!_presenter.InfoTextChanged(_infoTextBox.Text, out tooMuchOnLines, out tooMuchTextOverall))
            {
                if (!tooMuchOnLines)
                {
                    _infoTextBox.SelectionStart = selectionStart - 2;
                }
                else if (!tooMuchTextOverall)
                {
                    _infoTextBox.SelectionStart = selectionStart - 1;
                }
            }
            _infoChanging = false;
        }


        #endregion

        private void _codeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_codeTBChanging)
                return;

            _codeTBChanging = true;
            int startCaret = _codeTextBox.SelectionStart;
            int selectionLen = _codeTextBox.SelectionLength;
            // The code is captured before the push, so a rejected edit can be spotted by comparing
            // it afterwards.
            string cachedText = _presenter.Code;
            BindingExpression be = _codeTextBox.GetBindingExpression(TextBox.TextProperty);
            // UpdateSource pushes the box text into the presenter now, so its Code property is
            // read back within this same event.
            if( be != null )
                be.UpdateSource();

            string newText = _presenter.Code;
            // An unchanged Code means the presenter did not take the new text, so the previous
            // text is put back.
            if( newText == cachedText )
            {
                _codeTextBox.Text = cachedText;
                --startCaret;
                // The caret lands at the larger of the text length and one before the old caret.
                // For example, restoring "AB" after typing at position 1 gives 2; after typing a
                // third character at position 3, it also gives 2.
                _codeTextBox.SelectionStart = cachedText.Length > startCaret ? cachedText.Length : startCaret;
            }
            else
            {
                // An accepted edit keeps the caret and selection captured before the push, in case
                // the binding rewrote the box.
                _codeTextBox.SelectionStart = startCaret;
                _codeTextBox.SelectionLength = selectionLen;
            }
            _codeTBChanging = false;
        }

        private void OnFinishedLoading(object sender, RoutedEventArgs e)
        {
            _presenter.ViewLoaded();
            // The presenter is told first; then focus goes to the code box, so typing starts
            // there.
            _codeTextBox.Focus();
        }

    }
}
