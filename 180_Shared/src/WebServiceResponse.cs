/*
 * Outcome of a web service call: success and authentication flags, a payload, extra keyed values
 * and the kind of connection failure.
 */
using System;

namespace Shared
{
	public class WebServiceResponse
	{
		public bool success;
		public bool authenticationError;
		public Object data;

		public ExtrasHolder Extras;

		public Abstracts.NetworkConnectionStateBase.ConnectionFailure ConnectionFailureType;
	}
}
