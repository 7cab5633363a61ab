/*
 * Asks a yes/no question shown through Message and answers yes by itself if the user does not
 * respond before a countdown runs out. A one-second DispatcherTimer lowers a counter that starts
 * at 30 and publishes it through CountDown. Either command, or the timeout, sets DialogResult and
 * closes the window, and CleanUpMemory stops and detaches the timer.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;
using Core.MP.XactNet.Model;
using Core.Sys;

namespace Core.MP.XactNet.Presenter
{
    public class SkipLargeFilePresenter : PresenterDialog<SkipLargeFileModel>
    {
        private DispatcherTimer _timer;

        public ICommand YesCommand { get; private set; }

        public ICommand NoCommand { get; private set; }

        public string Message
        {
            get { return _model.Message; }
        }

        private string _countDown;
        private int _countDownTick = 30;

        public string CountDown
        {
            get { return _countDown; }
            set
            {
                _countDown = value;
                OnChange<string>(() => CountDown);
            }
        }

        public SkipLargeFilePresenter(SkipLargeFileModel model) : base(model)
        {
            _timer = new DispatcherTimer
                              {
                                  IsEnabled = true,
                                  Interval = new TimeSpan(0, 0, 0, 0, 1000)
                              };
            _timer.Tick += TimerOnTick;
            YesCommand = new RelayCommand(OnYesCommandExecute);
            NoCommand = new RelayCommand(OnNoCommandExecute);
            CountDown = _countDownTick.ToString();
        }

        void TimerOnTick(object sender, EventArgs eventArgs)
        {
            // The value is published before it is decremented, so the display repeats 30 on the
            // first tick. The counter reaches 0 on the 31st tick, which answers yes.
            if (_countDownTick == 0)
            {
                OnYesCommandExecute();
            }

            CountDown = _countDownTick.ToString();
            --_countDownTick;
        }

        public override void Initialized()
        {
            _timer.Start();
        }

        public override void CleanUpMemory()
        {
            _timer.Stop();
            // The handler is unhooked before the base cleanup, so a pending tick cannot reach this
            // presenter after disposal.
            _timer.Tick -= TimerOnTick;
            _timer = null;
            base.CleanUpMemory();
        }

        private void OnYesCommandExecute()
        {
            DialogResult = true;
            CloseWindow();
        }

        private void OnNoCommandExecute()
        {
            DialogResult = false;
            CloseWindow();
        }
    }
}
