/*
 * A dictionary keyed by a bool, each value mapping strings to integer counts, plus string key
 * constants; MESSAGES_IN and MESSAGES_OUT join BOX_MESSAGES to TYPE_IN or TYPE_OUT with a
 * backslash.
 */
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	public class InboxUserCountList : Dictionary<bool, Dictionary<string, int>>
	{
		public const string BOX_MESSAGES = "MESSAGES";

		public const string TYPE_IN = "INBOX";
		public const string TYPE_OUT = "OUTBOX";

		public const string MESSAGES_IN = "MESSAGES\\INBOX";
        public const string MESSAGES_OUT = "MESSAGES\\OUTBOX";

        public const string PENDING_UPDATES = "PENDING_UPDATES";
    };
}
