namespace Shared.Logging
{
	/// <summary>
    /// Used to log events related to the <see cref="AnalyticsEventType.ApplicationState"/> event type
	/// </summary>
	public static class AppStateLogger
	{
        /// <summary>
        /// Called from the application when it comes to the foreground (OnResume)
        /// </summary>
        public static void EnteredForeground()
        {
            // Each state change is a parameterless event, so only the name distinguishes them in
            // the log.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.EnterForeground);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called from the application when it enters the background
        /// </summary>
		public static void EnteredBackground()
        {
            // Logged the moment it is called; nothing pairs it with the foreground event.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.EnterBackground);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called from the application when it receives a low memory warning
        /// </summary>
		public static void ReceivedMemoryWarning()
        {
            // Logged as a plain event, not through LogException, so no memory details are
            // attached.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.MemoryWarning);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called from the application when it is terminated (OnPause, which counts as terminated
        /// since Android has no notion of application backgrounds)
        /// </summary>
		public static void Terminated()
        {
            // Uses the same Log path, so it is sent only if the logger is still set at this point.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.Terminate);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user logs in (connects to a new instance). Instance data, such as the ID, name, and type are saved to the first
        /// event that is saved after the user logs in
        /// </summary>
        /// <param name="instanceId">The instance ID of the instance the user has logged onto</param>
        /// <param name="instanceName">The instance name of the instance the user has logged onto</param>
        /// <param name="instanceType">The instance type of the instance the user has logged onto</param>
        /// <param name="fromLogin">True if the Instance was set because the app just logged in (will also be true
        /// when the app logs back in after losing authentication state)</param>
		public static void Instance(int instanceId, string instanceName, string instanceType, bool fromLogin)
        {
            // The instance values go on this single event; later events do not repeat them.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.ApplicationState, ApplicationState.Instance);
            // The int is turned to text because parameters are strings; 42 becomes "42".
            analyticsEvent.AddParameter("Instance ID", instanceId.ToString());
            analyticsEvent.AddParameter("Instance Name", instanceName);
            analyticsEvent.AddParameter("Instance Type", instanceType);
            // bool.ToString gives "True" or "False".
            analyticsEvent.AddParameter("From Login", fromLogin.ToString());
            analyticsEvent.Log();
        }
	}
}
