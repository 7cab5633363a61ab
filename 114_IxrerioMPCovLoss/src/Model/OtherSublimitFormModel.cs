/*
 * Checks a new "other" sublimit name by wrapping it in the resource format and rejecting it if the
 * result is already in the given list. DialogAccepted records the outcome, and SubLimitName keeps
 * the accepted wrapped name.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.CovLoss.Model
{
	public class OtherSublimitFormModel : IModel
	{
		private readonly ObservableCollection<string> _subLimitList;
		#region Constructors
		const int MAX_SUBLIMIT_LENGTH = 35;
		public OtherSublimitFormModel(ObservableCollection<string> subLimitList)
		{
			_subLimitList = subLimitList;
		}
		#endregion

		/// <summary>
		/// The room left for the user's text is 35 minus the length of the format applied to an
		/// empty string. For example, if the wrapper adds 8 characters, the user gets 27.
		/// </summary>
		public int MaxSublimitLength { get { return MAX_SUBLIMIT_LENGTH - RS.SUBLIMIT_OTHER_STRING((object)string.Empty).Length; } }

		public bool SetIfValid(string sublimit)
		{
			sublimit = RS.SUBLIMIT_OTHER_STRING((object) sublimit);
			// The list's Contains is used on the wrapped text, so a name that differs only in case
			// from an existing entry is accepted. On rejection SubLimitName keeps its earlier
			// value.
			DialogAccepted = (!_subLimitList.Contains(sublimit));
			if (!DialogAccepted)
			{
				return false;
			}

			SubLimitName = sublimit;
			return true;
		}

		public bool DialogAccepted { get; private set; }
		public string SubLimitName { get; private set; }
	}
}
