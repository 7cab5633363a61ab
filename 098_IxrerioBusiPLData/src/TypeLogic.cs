/*
 * Declares the callback type through which a search reports the instance type being scanned and
 * the results found so far.
 */
using System;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.PLData
{
	#region Delegates

	/// <summary>
	/// The callback must assign abortProcess before it returns, as C# requires of every out
	/// parameter.
	/// </summary>
	public delegate void SearchProgressNotify(PLInstanceType currentlyLookingThru, SearchResults resultsSoFar, out Boolean abortProcess);

	#endregion
}
