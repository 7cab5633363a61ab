/*
 * Shows progress in a dialog built on XactDialogFragment, using one layout that holds both a bar
 * block and a wheel block and shows only the one the chosen style needs. The factory methods put
 * style, status, progress and cancelable into Arguments, and the base setter merges them with the
 * layout id and title set by the constructor. The base class inflates the layout and calls
 * Initialize, which finds the views and applies state from the saved instance or from Arguments.
 * OnSaveInstanceState writes the same keys back. Style, Progress and the status methods use the
 * found views, so they work only after Initialize has run.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Dialogs
{
    public class XactProgressDialogFragment : XactDialogFragment
    {
        protected const string BundleStyle = "Style";
        protected const string BundleProgress = "Progress";
        protected const string BundleStatus = "Status";
        protected const string BundleTitle = "Title";
        protected const string BundleCancelable = "Cancelable";

        /// <summary>
        /// Selects the visible block: the wheel for IndeterminateWheel, the bar for both bar
        /// styles; bundles store the value as an int.
        /// </summary>
        public enum ProgressStyle : int
        {
            DeterminateBar,
            IndeterminateBar,
            IndeterminateWheel
        }

        private ViewGroup _barLyt;
        private ProgressBar _barProgress;
        private TextView _barStatus;

        private ViewGroup _wheelLyt;
        private TextView _wheelStatus;

        private ProgressStyle _curStyle;

        /// <summary>
        /// Passes the progress layout to the base class, which inflates it and then calls
        /// Initialize.
        /// </summary>
        public XactProgressDialogFragment()
           : base(Resource.Layout.DialogProgress)
        {
        }

        protected XactProgressDialogFragment(string title)
           : base(Resource.Layout.DialogProgress, title)
        {
        }

        public XactProgressDialogFragment(System.IntPtr doNotUse, Android.Runtime.JniHandleOwnership owner)
           : base(doNotUse, owner)
        {
        }


        public static XactProgressDialogFragment Create(
            ProgressStyle style,
            string status, int progress = 0, bool cancelable = false)
        {
            // The initializer assigns Arguments after the constructor has run, so the merging
            // setter copies the constructor's layout id and title into this new bundle.
            var fragment = new XactProgressDialogFragment
            {
                Arguments = XactProgressDialogFragment.CreateStartingArguments(style, status, progress, cancelable)
            };
            return fragment;
        }

        public static XactProgressDialogFragment Create(
            ProgressStyle style,
            string title, string status, int progress, bool cancelable = false)
        {
            var fragment = new XactProgressDialogFragment(title)
            {
                Arguments = XactProgressDialogFragment.CreateStartingArguments(style, status, progress, cancelable)
            };
            return fragment;
        }

        protected static Bundle CreateStartingArguments(
            ProgressStyle style,
            string status, int progress = 0, bool cancelable = false)
        {
            Bundle bundle = new Bundle();
            bundle.PutInt(XactProgressDialogFragment.BundleStyle, (int)style);
            bundle.PutInt(XactProgressDialogFragment.BundleProgress, progress);
            bundle.PutString(XactProgressDialogFragment.BundleStatus, status);
            bundle.PutBoolean(XactProgressDialogFragment.BundleCancelable, cancelable);
            return bundle;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            //workaround  to make the content dialog expand as desired         
            view.SetMinimumWidth(0);

            _barLyt = view.FindViewById<ViewGroup>(Resource.Id.BarProgressBlock);
            _barStatus = view.FindViewById<TextView>(Resource.Id.Bar_ProgressText);
            _barProgress = view.FindViewById<ProgressBar>(Resource.Id.Bar_Progress);

            _wheelLyt = view.FindViewById<ViewGroup>(Resource.Id.WheelProgressBlock);
            _wheelStatus = view.FindViewById<TextView>(Resource.Id.Wheel_ProgressText);

            // Saved state takes priority over Arguments, so a recreated fragment shows the last
            // saved status and progress rather than the starting ones.
            Bundle args = savedInstanceState ?? Arguments;
            if (args != null)
            {
                // Style is applied before Progress because DeterminateBar resets the bar to 0; for
                // example, DeterminateBar with progress 40 first shows 0, then 40.
                this.Style = (ProgressStyle)args.GetInt(XactProgressDialogFragment.BundleStyle, (int)ProgressStyle.IndeterminateWheel);
                this.Progress = args.GetInt(XactProgressDialogFragment.BundleProgress, 0);
                // Sets the DialogFragment's Cancelable, which reads false when the key is missing.
                this.Cancelable = args.GetBoolean(XactProgressDialogFragment.BundleCancelable);

                UpdateStatus(args.GetString(XactProgressDialogFragment.BundleStatus));
            }
            else
            {
                this.Style = ProgressStyle.IndeterminateWheel;
            }
        }

        /// <summary>
        /// Saves the same keys that Initialize reads, so a restore goes through the same path as
        /// the first show.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(XactProgressDialogFragment.BundleStyle, (int)Style);
            outState.PutInt(XactProgressDialogFragment.BundleProgress, Progress);
            outState.PutString(XactProgressDialogFragment.BundleStatus, GetStatus());
            outState.PutBoolean(XactProgressDialogFragment.BundleCancelable, this.Cancelable);
        }

        public void UpdateStatus(int textId)
        {
            UpdateStatus(GetString(textId));
        }

        public void UpdateStatus(string msg)
        {
            _barStatus.Text = msg;
            _wheelStatus.Text = msg;
        }

        /// <summary>
        /// The bar's text stands for both views, because UpdateStatus always sets them together.
        /// </summary>
        public string GetStatus()
        {
            return _barStatus.Text;
        }

        /// <summary>
        /// The relative change is checked by the Progress setter: at 80, StepProgress(30) asks for
        /// 110, which is ignored, so the value stays 80.
        /// </summary>
        public void StepProgress(int offset)
        {
            Progress += offset;
        }

        /// <summary>
        /// The getter gives 0 before the bar is found; the setter ignores values outside 0 to 100
        /// instead of clamping them.
        /// </summary>
        public int Progress
        {
            get
            {
                return _barProgress != null ? _barProgress.Progress : 0;
            }
            set
            {
                if (_barProgress != null && value >= 0 && value <= 100)
                {
                    _barProgress.Progress = value;
                }
            }
        }

        public ProgressStyle Style
        {
            get { return _curStyle; }
            // Needs the views found by Initialize. Switching to DeterminateBar clears any
            // progress, while IndeterminateBar leaves the stored value untouched.
            set
            {
                _curStyle = value;

                if (_curStyle == ProgressStyle.IndeterminateWheel)
                {
                    _wheelLyt.Visibility = ViewStates.Visible;
                    _barLyt.Visibility = ViewStates.Gone;
                }
                else
                {
                    _wheelLyt.Visibility = ViewStates.Gone;
                    _barLyt.Visibility = ViewStates.Visible;

                    if (_curStyle == ProgressStyle.DeterminateBar)
                    {
                        _barProgress.Indeterminate = false;
                        _barProgress.Progress = 0;
                    }
                    else if (_curStyle == ProgressStyle.IndeterminateBar)
                    {
                        _barProgress.Indeterminate = true;
                    }

                    // PostInvalidate schedules a redraw of the bar after its mode changes.
                    _barProgress.PostInvalidate();
                }
            }
        }
    }
}
