/*
 * A dialog view model that lists request assignment choices for a claim and closes itself after a
 * countdown. A one-second DispatcherTimer starts in the constructor and lowers SecondsToClose,
 * whose setter rebuilds the countdown text; at zero it raises RequestClose and runs the callback
 * with null. OK raises RequestClose and hands the selected items to the callback, and Cancel does
 * the same with null. The window X path only stops the timer and calls the callback with null.
 * CloseCleanUp is where the timer stops and the callback runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Data;
using Core.Data.Res;
using Core.Data.XactNet;

namespace Core.MP.ViewModel
{
    public class RequestAssignmentChoicesViewModel : ViewModelDialog<ViewModelBaseEventArgs>
    {
        private BatchObservableCollection<RequestAssignmentChoiceDoc> _doc;
        private int _secondsToClose;

        private string _windowClosingCountdown;
        private readonly string _claimNumber;
        private readonly Action<IEnumerable<RequestAssignmentChoiceDoc>> _callback;
        private IEnumerable<RequestAssignmentChoiceDoc> _selectedItems;
        private readonly DispatcherTimer _timer;

        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand WindowXoutCommand { get; private set; }

        public event EventHandler RequestClose;
        
        public RequestAssignmentChoicesViewModel( IEnumerable<RequestAssignmentChoiceDoc> doc, string claimNumber, Action<IEnumerable<RequestAssignmentChoiceDoc>> callback )
        {
            if( doc != null )
            {
                // With a null doc the property is never set and stays null.
                Doc = new BatchObservableCollection<RequestAssignmentChoiceDoc>( doc );
            }

            _claimNumber = claimNumber;
            // Set through the property so the countdown text is filled in before the first tick;
            // from 30 the dialog closes after thirty ticks.
            SecondsToClose = 30;
            _callback = callback;

            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan( 0, 0, 0, 1 ); // set the interval to trigger the next tick every second
            // Tick runs on the dispatcher of the thread that created the timer.
            _timer.Tick += OneSecondElapsed;
            _timer.Start();
            OKCommand = new RelayCommand(OnOK);
            CancelCommand = new RelayCommand(OnCancel);
            WindowXoutCommand = new RelayCommand( OnXout );
        }
        public BatchObservableCollection<RequestAssignmentChoiceDoc> Doc
        {
            get
            {
                return _doc;
            }
            set
            {
                _doc = new BatchObservableCollection<RequestAssignmentChoiceDoc>(value);
                OnChange("Doc");
            }
        }

        public string MultipleMatchMessage
        {
            get
            {
                return RS.REQUEST_ASSIGNMENT_MULTIPLE_MATCHES;
            }
        }

        public string Title
        {
            get
            {
                return RS.REQUEST_ASSIGNMENT( ( _claimNumber ?? string.Empty) );
            }
        }

        public string WindowClosingCountdown
        {
            get { return _windowClosingCountdown; }
            set
            {
                _windowClosingCountdown = value;
                OnChange("WindowClosingCountdown");
            }
        }

        public IEnumerable<RequestAssignmentChoiceDoc> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value;
                OnChange("SelectedItem");
            }
        }

        private int SecondsToClose
        {
            get { return _secondsToClose; }
            set
            {
                _secondsToClose = value;
                WindowClosingCountdown = string.Format( RS.WINDOW_CLOSING_COUNTDOWN( _secondsToClose ) );
            }
        }

        private void OneSecondElapsed( object o_, EventArgs sender )
        {
            // Goes through the setter so the countdown text refreshes every tick.
            SecondsToClose--;
            if( _secondsToClose <= 0)
            {
                // The handler is detached before RequestClose so later ticks cannot repeat the
                // close; CloseCleanUp detaches it again and stops the timer.
                _timer.Tick -= OneSecondElapsed;
                RequestClose( this, new EventArgs() );
                CloseCleanUp();
            }
        }

        public void OnCancel()
        {
            RequestClose( this, new EventArgs() );
            CloseCleanUp();
        }

        public void OnXout()
        {
            // Only cleans up: RequestClose is not raised, and the callback receives null, as on
            // cancel.
            CloseCleanUp();
        }

        public void OnOK()
        {
            RequestClose(this, new EventArgs());
            CloseCleanUp(_selectedItems);
        }

        private void CloseCleanUp(IEnumerable<RequestAssignmentChoiceDoc> doc = null)
        {
            _timer.Tick -= OneSecondElapsed;
            _timer.Stop();
            // doc defaults to null, so every path except OK reports no selection to the callback.
            SysAction.RunAction(_callback, doc);
        }
    }
}
