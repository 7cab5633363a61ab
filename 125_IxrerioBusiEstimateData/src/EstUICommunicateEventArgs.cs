/*
 * Holds a CommunicateMessage value and a payload array, with helpers that test that value against
 * a flag mask.
 */
using System;

namespace Ixrerio.Busi.EstimateData
{
	public class EstUICommunicateEventArgs : EventArgs
	{
		public EstUICommunicateEventArgs(CommunicateMessage id, object[] data)
		{
			ID = id;
			Data = data;
		}
		public CommunicateMessage ID { get; private set; }

		public object[] Data { get; private set; }

		public bool HasAnyFlagsSet(CommunicateMessage flags)
		{
			return (ID & flags) != 0;
		}

		public bool HasFlagsSet(CommunicateMessage flags)
		{
			return (ID & flags) == flags;
		}

		public bool HasOnlyFlagsSet(CommunicateMessage flags)
		{
			// XOR gives zero only when ID and flags have identical bits, so this is an
			// exact-equality test.
			return (ID ^ flags) == 0;
		}
	}
}
