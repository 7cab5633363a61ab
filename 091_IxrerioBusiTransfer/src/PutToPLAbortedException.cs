/*
 * Defines a parameterless exception for an aborted put-to-PL step.
 */
using System;

namespace Ixrerio.Busi.Transfer
{
	public class PutToPLAbortedException : Exception
	{
		public PutToPLAbortedException() : base()
		{
		}
	}
}
