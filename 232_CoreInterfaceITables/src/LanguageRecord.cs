/*
 * Wraps a language code in two cultures. The specific culture is the one the code names. The
 * generic culture is its nearest neutral ancestor, and it supplies the native and localized
 * display names. Code keeps the caller's spelling unless it matches the culture name when case is
 * ignored.
 */
using System;
using System.Runtime.Serialization;

using Core.Sys;
using Core.Data;

using System.Globalization;

namespace Core.Interface.ITables
{
	[DataContract]
	public class LanguageRecord
	{
		[DataMember]
		public readonly string Code;
		[DataMember]
		private readonly CultureInfo _specificCulture;
		[DataMember]
		private readonly CultureInfo _genericCulture;

		public LanguageRecord(
			[NotNull] string code)
		{
			_specificCulture = CultureInfo.GetCultureInfo(code);
			_genericCulture = _specificCulture;
			// Walks up the parent chain, so fr-CA stops at fr; the self-parent test ends the loop
			// at the invariant culture, whose parent is itself.
			while (!_genericCulture.IsNeutralCulture && _genericCulture != _genericCulture.Parent)
			{
				_genericCulture = _genericCulture.Parent;
			}

			if (string.Compare(_specificCulture.Name, code, StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				// A case-only difference is normalized, so "FR-ca" is stored as fr-CA; any other
				// spelling is kept exactly as given.
				Code = _specificCulture.Name;
			}
			else
			{
				Code = code;
			}
		}

		public string NativeName
		{
			get
			{
				if (_genericCulture != null)
				{
					return _genericCulture.NativeName;
				}
				return string.Empty;
			}
		}

		public string DisplayName
		{
			get
			{
				if (_genericCulture != null)
				{
					return Data.Language.GetResourceStringForCulture(_genericCulture.Name);
				}
				return string.Empty;
			}
		}

		public CultureInfo CultureInfo
		{
			get { return _specificCulture; }
		}
	}
}
