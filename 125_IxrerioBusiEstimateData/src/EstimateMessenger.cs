using System.Collections.Generic;
using Core.Sys;
using GalaSoft.MvvmLight.Messaging;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Hands out one shared Messenger per project GUID so that all views of the same estimate
	/// exchange messages.
	/// </summary>
	public class EstimateMessenger
	{
		[NotNull]
		private static readonly Dictionary<string, Messenger> _messengers = new Dictionary<string, Messenger>();

		[NotNull]
		private static readonly object _syncRoot = new object();

		[NotNull]
		public static Messenger GetMessenger([NotNull] EstData estData)
		{
			// All data and views associated with an estimate are associated through a common instance of a
			// messenger. We use this instance to relay messages between views.
			if (estData == null)
			{
				// Without an estimate there is no key, so the caller gets an unshared messenger
				// that is not stored in the map.
				return new Messenger();
			}

			var projCode = estData.Info.ProjectGUID;
			Messenger result;

			lock (_syncRoot)
			{
				// Create the messenger associated with this instance of a project, if necessary.
				if (!_messengers.ContainsKey(projCode))
				{
					_messengers[projCode] = new Messenger();
				}

				// Return the requested messenger...
				result = _messengers[projCode];
			}

			return result;
		}

		/// <summary>
		/// Removes the messenger shared by all EstData sharing this project GUID; callers that
		/// still hold it keep a detached instance.
		/// </summary>
		public static void CleanUpMessenger([NotNull] EstData estData)
		{
			// When the estData instance gets disposed of, remove the associated messenger instance.
			var projCode = estData.Info.ProjectGUID;

			lock (_syncRoot)
			{
				_messengers.Remove(projCode);
			}
		}
	}
}
