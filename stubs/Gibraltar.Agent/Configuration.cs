// More of the Loupe (Gibraltar) agent stand-in, for CustomUI (191), whose Initializing handler sets the agent's
// configuration (error prompts, product and application names, the session server): the configuration's sections with
// the members it sets. No session is sent anywhere, so nothing reads them.
using System;

namespace Gibraltar.Agent
{
    /// <summary>Args of Log.Initializing: the configuration the agent will start with.</summary>
    public class LogInitializingEventArgs : EventArgs
    {
        public LogInitializingEventArgs(Configuration.AgentConfiguration configuration) { Configuration = configuration; }

        public Configuration.AgentConfiguration Configuration { get; private set; }

        /// <summary>True keeps the agent from starting.</summary>
        public bool Cancel { get; set; }
    }
}

namespace Gibraltar.Agent.Configuration
{
    public class AgentConfiguration
    {
        public ListenerConfiguration Listener { get; } = new ListenerConfiguration();
        public PublisherConfiguration Publisher { get; } = new PublisherConfiguration();
        public ServerConfiguration Server { get; } = new ServerConfiguration();
    }

    public class ListenerConfiguration
    {
        public bool ReportErrorsToUser { get; set; } = true;
    }

    public class PublisherConfiguration
    {
        public Version ApplicationVersion { get; set; }
        public string ProductName { get; set; }
        public string ApplicationName { get; set; }
    }

    public class ServerConfiguration
    {
        public string Server { get; set; }
        public bool UseSsl { get; set; }
        public bool UseGibraltarService { get; set; }
        public bool AutoSendSessions { get; set; }
        public bool SendAllApplications { get; set; }
    }
}
