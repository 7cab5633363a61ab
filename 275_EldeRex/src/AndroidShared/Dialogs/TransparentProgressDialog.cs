/*
 * Shows a borderless overlay holding a progress bar and a caption, which the user cannot dismiss
 * by pressing back or touching outside. Callers build its Arguments with ArgumentsBuilder, which
 * stores colours as ints and text under keys prefixed with the class name. OnCreateView applies
 * these arguments once the layout is inflated. UpdateProgress and UpdateText then change the views
 * while the dialog is showing, and they do nothing before the views exist.
 */
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;

namespace EldeRex.AndroidShared.Dialogs
{
    public class TransparentProgressDialog : DialogFragment
    {
        /// <summary>
        /// Every key starts with the class name, so these entries cannot collide with other keys in
        /// the same bundle.
        /// </summary>
        public const string DialogFragmentTag = nameof(TransparentProgressDialog);
        public const string ProgressTextKey = nameof(TransparentProgressDialog) + ".ProgressText";
        public const string ProgressTextColorKey = nameof(TransparentProgressDialog) + ".ProgressTextColor";
        public const string IsDeterminateKey = nameof(TransparentProgressDialog) + ".IsDeterminate";
        public const string ProgressBarColorKey = nameof(TransparentProgressDialog) + ".ProgressBarColor";
        public const string ProgressBarBackgroundColorKey = nameof(TransparentProgressDialog) + ".ProgressBarBackgroundColor";

        private ProgressBar _progressBar;
        private TextView _progressText;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The title feature must be dropped and the window background made transparent before
            // the content is shown, so only the inflated layout is visible.
            Dialog.RequestWindowFeature((int) WindowFeatures.NoTitle);
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            Cancelable = false;
            Dialog.SetCanceledOnTouchOutside(false);
            var rootView = inflater.Inflate(Resource.Layout.TransparentProgressbar, container, false);

            InitializeViews(rootView, Arguments);

            return rootView;
        }

        private void InitializeViews(View rootView, Bundle state)
        {
            _progressBar = rootView.FindViewById<ProgressBar>(Resource.Id.progressbar);
            _progressText = rootView.FindViewById<TextView>(Resource.Id.progressbar_text);

            if (state != null)
            {
                // The determinate flag defaults to false, so a bar without that key spins as
                // indeterminate.
                _progressBar.Indeterminate = !(state.GetBoolean(IsDeterminateKey, false));
                if (state.ContainsKey(ProgressBarColorKey))
                {
                    var defaultColor = new Color(ContextCompat.GetColor(Context, Resource.Color.primaryColorTeal));
                    var colorStateList = new ColorStateList(new[] { StateSet.WildCard.ToArray() },
                        new[] { state.GetInt(ProgressBarColorKey, defaultColor) });
                    // One colour list with a wildcard state set tints the bar in every state, and
                    // it is applied to both the determinate and the indeterminate drawables.
                    _progressBar.ProgressTintList = _progressBar.IndeterminateTintList = colorStateList;
                    _progressBar.ProgressTintMode = _progressBar.IndeterminateTintMode = PorterDuff.Mode.SrcIn;
                }
                if (state.ContainsKey(ProgressBarBackgroundColorKey))
                {
                    var colorStateList = new ColorStateList(new[] { StateSet.WildCard.ToArray() },
                        new[] { state.GetInt(ProgressBarBackgroundColorKey, Color.LightGray) });
                    _progressBar.ProgressBackgroundTintList = colorStateList;
                    _progressBar.ProgressBackgroundTintMode = PorterDuff.Mode.SrcIn;
                }

                _progressText.Text = state.GetString(ProgressTextKey, null);
                // The text is white unless a colour was stored.
                _progressText.SetTextColor(state.ContainsKey(ProgressTextColorKey) ? new Color(state.GetInt(ProgressTextColorKey)) : Color.White);
            }
        }

        public void UpdateProgress(int progress)
        {
            // Progress only moves forward: if the bar is at 40, a call with 30 is ignored and a
            // call with 55 sets it to 55.
            if (_progressBar == null ||
                progress < _progressBar.Progress)
            {
                return;
            }

            _progressBar.Progress = progress;
        }

        public void UpdateText(string text)
        {
            if (_progressText == null)
            {
                return;
            }

            _progressText.Text = text;
        }

        /// <summary>
        /// Every setter returns the builder so calls can be chained. Resource variants turn a
        /// colour resource id into a colour through the context given to the constructor.
        /// </summary>
        public class ArgumentsBuilder
        {
            private readonly Bundle _arguments;
            private readonly Context _context;

            public ArgumentsBuilder(Context context)
            {
                _arguments = new Bundle();
                _context = context;
            }

            public ArgumentsBuilder SetProgressColor(Color color)
            {
                // The colour is stored as its packed int value, which InitializeViews reads back
                // with GetInt.
                _arguments.PutInt(TransparentProgressDialog.ProgressBarColorKey, color);
                return this;
            }

            public ArgumentsBuilder SetProgressColorResource(int colorResourceId)
            {
                SetProgressColor(new Color(ContextCompat.GetColor(_context, colorResourceId)));
                return this;
            }

            public ArgumentsBuilder SetProgressBackgroundColor(Color color)
            {
                _arguments.PutInt(TransparentProgressDialog.ProgressBarBackgroundColorKey, color);
                return this;
            }

            public ArgumentsBuilder SetProgressBackgroundColorResource(int colorResourceId)
            {
                SetProgressBackgroundColor(new Color(ContextCompat.GetColor(_context, colorResourceId)));
                return this;
            }

            public ArgumentsBuilder SetProgressText(string text)
            {
                _arguments.PutString(TransparentProgressDialog.ProgressTextKey, text);
                return this;
            }

            public ArgumentsBuilder SetProgressTextColor(Color color)
            {
                _arguments.PutInt(TransparentProgressDialog.ProgressTextColorKey, color);
                return this;
            }

            public ArgumentsBuilder SetProgressTextColorResource(int colorResourceId)
            {
                SetProgressTextColor(new Color(ContextCompat.GetColor(_context, colorResourceId)));
                return this;
            }

            public ArgumentsBuilder SetIsDeterminate(bool isDeterminate)
            {
                _arguments.PutBoolean(TransparentProgressDialog.IsDeterminateKey, isDeterminate);
                return this;
            }

            public Bundle Build()
            {
                // Returns the builder's own bundle rather than a copy, so setter calls made after
                // Build still change it.
                return _arguments;
            }
        }
    }
}
