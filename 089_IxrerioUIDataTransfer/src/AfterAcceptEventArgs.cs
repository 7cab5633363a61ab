/*
 * Event arguments that carry a SmartObjectResults value, set once in the constructor and then
 * exposed read-only.
 */
using System;

using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.UI.DataTransfer
{
	public class AfterAcceptEventArgs : EventArgs
	{
		public readonly SmartObjectResults SOResults;

		public AfterAcceptEventArgs(SmartObjectResults soResults)
		{
			SOResults = soResults;
		}
	}
}
