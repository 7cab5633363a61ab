/*
 * Base class for intent services that records each service's running flag and status text in a
 * static table, keyed by name and shared by all subclasses. OnHandleIntent checks login before and
 * after the subclass's Run, keeps the flag set only while Run executes, and broadcasts a
 * completion intent on success. Static helpers let other code query status by service name.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Ixrerio.Interface.ITables;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Services
{
    public abstract class XactService : IntentService
    {
        private static readonly object _padlock = new object();
        /// <summary>
        /// An entry is added in the naming constructor and never removed, so status outlives
        /// individual service instances.
        /// </summary>
        private static Dictionary<string, ServiceStatus> _runningServices = new Dictionary<string, ServiceStatus>();

        public const string ARG_SERVICE_COMPLETION_URI = "EldeRex.abstracts.XactService.ServiceCompletionUri";

        /// <summary>
        ///  DO NOT USE - THIS IS NEEDED DUE TO A MONO FOR ANDROID LIMITATION
        /// </summary>
        [Obsolete("DO NOT USE - THIS IS NEEDED DUE TO A MONO FOR ANDROID LIMITATION", true)]
        protected XactService() { }

		protected XactService(string serviceName)
			: base(serviceName)
		{
			ServiceName = serviceName;
			if (!_runningServices.ContainsKey(serviceName))
				_runningServices.Add(serviceName, new ServiceStatus());
		}

		protected XactService(IntPtr javaRef, JniHandleOwnership transfer)
			: base(javaRef, transfer)
		{
		}

		/// <summary>
		/// Sealed so every subclass goes through the login check and status bookkeeping, and
		/// supplies its work through Run.
		/// </summary>
		protected sealed override void OnHandleIntent(Intent intent)
		{
            bool mustBeLoggedIn = MustBeLoggedIn(intent);
            if (!Preferences.Instance.IsLoggedIn && mustBeLoggedIn)
            {
                return;
            }

			// Pull the completion intent from the intent object
			Intent completedIntent = null;
			string serviceCompletionUriString = intent.GetStringExtra(ARG_SERVICE_COMPLETION_URI);

			if (!string.IsNullOrEmpty(serviceCompletionUriString))
			{
				completedIntent = BroadcastUtil.CreateServiceCompletedIntent(Android.Net.Uri.Parse(serviceCompletionUriString));
			}

            bool success;
            try
            {
                // The finally resets the flag and clears the text even if Run throws; the
                // exception then propagates and no broadcast is sent.
                ServiceRunning = true;
                success = Run(intent, completedIntent);
            }
            finally
            {
                ServiceRunning = false;
                StatusText = "";
            }

            // Checked again because the user may log out while Run executes; the completion
            // broadcast is then dropped.
            if (!Preferences.Instance.IsLoggedIn && mustBeLoggedIn)
            {
                return;
            }
            // Send completion broadcast on success
            if (success && completedIntent != null)
			{
				// Sticky, so a receiver registered after the service finished still gets the
				// completion intent.
				Application.Context.SendStickyBroadcast(completedIntent);
			}
		}

        protected virtual bool MustBeLoggedIn(Intent intent)
        {
            return true;
        }

		/// <summary>
		/// Returns an empty string for a name with no entry; IsRunning likewise returns false.
		/// </summary>
		protected static string GetDisplayStatus(string serviceName)
		{
			var result = "";
			lock (_padlock)
			{
				if (_runningServices.ContainsKey(serviceName))
					result = _runningServices[serviceName].DisplayStatus;
			}
			return result;
		}

		protected static bool IsRunning(string serviceName)
		{
			var result = false;
			lock (_padlock)
			{
				if (_runningServices.ContainsKey(serviceName))
					result = _runningServices[serviceName].Running;
			}
			return result;
		}

		public string ServiceName { get; private set; }
		protected abstract bool Run(Intent inputIntent, Intent resultIntent);

		protected string StatusText
		{
			set
			{
				lock (_padlock)
				{
					_runningServices[ServiceName].DisplayStatus = value;
				}
			}
		}

		private bool ServiceRunning
		{
			set
			{
				lock (_padlock)
				{
					_runningServices[ServiceName].Running = value;
				}
			}
		}

        /// <summary>
        /// The same static lock as the status table, so subclasses can synchronize with status
        /// updates.
        /// </summary>
        protected object Padlock => _padlock;

		public class ServiceStatus
		{
			public bool Running { get; set; }
			public string DisplayStatus { get; set; }

			public ServiceStatus()
			{
				Running = false;
				DisplayStatus = "";
			}
		}
    }
}
