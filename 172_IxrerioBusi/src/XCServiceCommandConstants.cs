using System;

namespace Ixrerio.Busi
{
	/// <summary>
	/// Fixed settings for the local named-pipe command service; a client and the host must share
	/// the same protocol, host, endpoint and service name to reach each other.
	/// </summary>
	public class XCServiceCommandConstants
	{
		// -- XC Service "Protocol://Host+Endpoint"

		public const string PROTOCOL = "net.pipe";
		public const string HOST = "localhost";
		public const string ENDPOINT = "{846782F9-B6B1-4961-96CF-7DCA8287F63B}";
		/// <summary>
		/// Built at compile time from HOST and ENDPOINT, so it reads "localhost/" followed by the
		/// endpoint value; changing either constant changes this one too.
		/// </summary>
		public const string HOST_ENDPOINT = HOST + "/" + ENDPOINT;

		// -- XC Service Name

		public const string SERVICE = "xcservicecommands";
	
		// -- The Service Host defines two timeouts; The Activity Timeout defines the maximum duration 
		// -- a single operation can take when invoked by this host channel. If this Activity Timeout 
		// -- interval expires the "Fault" event on the communication object being invoked will be 
		// -- raised with the "TimeoutException" exception.
		// -- The "Transact" Timeout defines the maximum duration a transaction can take to commit.
		// -- If the actual transaction takes more than the "Transact" timeout to commit the service
		// -- throws a "Operation Aborted" exception.


		// When the XC Service Host opens a communications transaction where the local client 
		// initiated the transaction; this value will define the duration that data will be 
		// exchanged during the transaction. If the transaction has not completed it's work
		// within this interval the host service will throw an "Operation Aborted" exception.
		public const  int TRANSACT_TIMEOUT_HOURS = 0;
		/// <summary>
		/// With hours at 0 and minutes at 1, a transaction gets one minute to commit.
		/// </summary>
		public const  int TRANSACT_TIMEOUT_MINUTES = 1;

		// The activity timeout value defines the time limit a client object of the host service
		// will wait for a transaction to complete - if this interval expires the client object 
		// will receive the "Fault" event with the "TimeoutException" exception.
		// Note: This is not the amount of time the client will wait to get the data, but the 
		// amount of time the service host will allow operations or processes to complete.
		public const  int ACTIVITY_TIMEOUT_HOURS = 0;
		/// <summary>
		/// With hours at 0 and minutes at 10, a single operation gets ten minutes, ten times the
		/// transaction limit.
		/// </summary>
		public const  int ACTIVITY_TIMEOUT_MINUTES = 10;
	
	}
}
