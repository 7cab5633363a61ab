using Android.OS;
using Java.Lang;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Base async task that forwards its pre-execute, post-execute and progress callbacks
    /// to an optional listener.
    /// </summary>
    public class XactAsyncTask : AsyncTask
    {
        private readonly VelroFenAsyncTaskListener _listener;

        /// <summary>
        /// Listener may be null; every callback then does nothing.
        /// </summary>
        public XactAsyncTask(VelroFenAsyncTaskListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Does no work and yields null; subclasses supply the background body.
        /// </summary>
        protected override Object DoInBackground(params Object[] @params)
        {
            return null;
        }

        protected override void OnPreExecute()
        {
            _listener?.OnPreExecute(this);
        }

        protected override void OnPostExecute(Object result)
        {
            _listener?.OnPostExecute(this);
        }

        protected override void OnProgressUpdate(params Object[] values)
        {
            _listener?.OnProgressUpdate(this, values);
        }

        /// <summary>
        /// Strings and percentages share one progress channel, so listeners must check the value
        /// type.
        /// </summary>
        protected void PublishMessage(string message)
        {
            base.PublishProgress(message);
        }

        protected void PublishPercentage(float percentage)
        {
            // Scales a 0..1 fraction to a whole percent, truncating: 0.456 gives 45.
            base.PublishProgress((int)(percentage * 100));
        }
    }

	/// <summary>
	/// Centralized XactAsyncTask utility class that handles the base setup to determine the culture
	/// because Xamarin.Forms and Xamarin.Android do not share the same app domain.
	/// </summary>
	public class XactAsyncTaskOld : AsyncTask
    {
        /// <summary>
        /// Background threads do not see the culture set on the UI side, so the stored preference
        /// is reapplied before work runs.
        /// </summary>
        protected override Object DoInBackground(params Object[] parameters)
        {
            if (Core.Sys.Cultures.Current != Preferences.Instance.CultureCode)
            {
                Core.Sys.Cultures.Current = Preferences.Instance.CultureCode;
            }

            return null;
        }
    }

    public class XactAsyncTaskOld<TParams, TProgress, TResult> : AsyncTask<TParams, TProgress, TResult>
    {
        /// <summary>
        /// Same culture sync as the non-generic form; subclasses should call this before their own
        /// work.
        /// </summary>
        protected override TResult RunInBackground(params TParams[] parms)
        {
            if (Core.Sys.Cultures.Current != Preferences.Instance.CultureCode)
            {
                Core.Sys.Cultures.Current = Preferences.Instance.CultureCode;
            }

            return default(TResult);
		}

        protected override void OnPostExecute(Java.Lang.Object result)
		{
			base.OnPostExecute(result);
		}
	}
}
