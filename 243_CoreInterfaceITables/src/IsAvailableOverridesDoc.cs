using System;
using System.Collections.Concurrent;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
	public class IsAvailableOverridesDoc: XactDocContainer<IsAvailableOverrideDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IS_AVAILABLE_OVERRIDES");

		// Don't save these via the doc serialization stuff.
		// These exist to handle cache invalidation.
		public DateTime LastChecked;
		public DateTime LastModified;

		private ConcurrentDictionary<AvailableEnum, IsAvailableOverrideDoc> _lookup = new ConcurrentDictionary<AvailableEnum, IsAvailableOverrideDoc>();

		public IsAvailableOverridesDoc(): base(TAG_NAME)
		{
			// Unlike the IhToDoOverrideDoc, it is very important that we check for corrupted xml here!
			// Otherwise, when these files get corrupted, they start to scramble "available" information for
			// features and individual states, throwing the data integrity of all of util into question.
			CheckCRC = true;
		}

		protected override void DestroySubElements()
		{
			_lookup = new ConcurrentDictionary<AvailableEnum, IsAvailableOverrideDoc>();
			base.DestroySubElements();
		}

		public bool HasOverrideValue(AvailableEnum name, int instance, int companyType, string profile, out bool value)
		{
			IsAvailableOverrideDoc doc;
			if (_lookup.TryGetValue(name, out doc))
			{
				// It is totally possible that a document will not exist.
				if (doc != null)
				{
					// OK! We have already checked this feature for this instance, user, and state,
					// and found that there is an element
					return doc.HasOverrideValue(instance, companyType, profile, out value);;
				}
				value = false;
				return false;
			}
			if (Get(name.ToString(), ref doc))
			{
				// OK! I found the file for the requested feature, and I'll cache it for next time,
				// so that we don't have to search, even if no override value or file exists
				_lookup[name] = doc;
				return doc.HasOverrideValue(instance, companyType, profile, out value);
			}
			_lookup[name] = null;
			value = false;
			return false;
		}
	}
}
