/*
 * Reads one override value element: a boolean value plus three optional comma-separated lists, of
 * instances, company types and profiles, each with a flag that turns it from an allow list into a
 * block list. IsMatch succeeds only when all three lists accept the given values. Each list
 * property reparses its attribute on every read, so no parsed state is kept between calls.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Interface.ITables
{
	public class IsAvailableOverrideValueDoc: XactDocContained
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IS_AVAILABLE_OVERRIDE_VALUE");
		private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
		private static readonly XMLTag ATTR_COMPANY_TYPES = XMLTagStrings.GetTag("companyTypes");
		private static readonly XMLTag ATTR_COMPANY_TYPES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("companyTypesAreExclusions");
		private static readonly XMLTag ATTR_INSTANCES = XMLTagStrings.GetTag("instances");
		private static readonly XMLTag ATTR_INSTANCES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("instancesAreExclusions");
		private static readonly XMLTag ATTR_PROFILES = XMLTagStrings.GetTag("profiles");
		private static readonly XMLTag ATTR_PROFILES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("profilesAreExclusions");

		public IsAvailableOverrideValueDoc(): base(TAG_NAME)
		{
		}

		public override string GetKey()
		{
			// The key is the value as text, "True" or "False", so sibling value elements have at
			// most two distinct keys.
			return Value.ToString();
		}

		/// <summary>
		/// Splits on commas, drops empty pieces and anything int.TryParse rejects, and keeps the
		/// first of any duplicates. For example "3, 5,x,,3" yields 3 and 5, since TryParse accepts
		/// the space around 5.
		/// </summary>
		private static SysDictionary<int> StringToIntDictionary(string text)
		{
			SysDictionary<int> dictionary = new SysDictionary<int>();
			foreach (string s in text.Split(new[]{ ',' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				int x;
				if (int.TryParse(s, out x))
				{
					dictionary.AddIfNotExists(x);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Uses the same split as the integer version, but pieces are upper-cased and otherwise
		/// kept as written, spaces included. So "a, B" gives "A" and " B", and " B" will not match
		/// a profile "B".
		/// </summary>
		private static SysDictionary<string> StringToStringDictionary(string text)
		{
			SysDictionary<string> dictionary = new SysDictionary<string>();
			foreach (string s in text.Split(new[]{ ',' }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				if (s != null)
				{
					dictionary.AddIfNotExists(s.ToUpper());
				}
			}
			return dictionary;
		}

		/// <summary>
		/// An absent or empty list accepts every value. Otherwise, with areExclusions false the
		/// list names the only accepted values, and with it true it names the rejected ones: list
		/// {2,4} accepts 4 as an inclusion list and rejects it as an exclusion list.
		/// </summary>
		private static bool ValueMatches<T>(T value, SysDictionary<T> dictionary, bool areExclusions) where T: System.IComparable
		{
			if (dictionary == null || dictionary.Count == 0)
			{
				return true;
			}
			if (!dictionary.Contains(value))
			{
				return areExclusions;
			}
			return !areExclusions;
		}

		public bool InstanceMatches(int instance)
		{
			return ValueMatches(instance, Instances, InstancesAreExclusions);
		}

		public bool CompanyTypeMatches(int companyType)
		{
			return ValueMatches(companyType, CompanyTypes, CompanyTypesAreExclusions);
		}

		/// <summary>
		/// A null profile is compared as the empty string. A nonempty list can never contain the
		/// empty string, since empty pieces are dropped, so null passes only empty lists or
		/// exclusion lists.
		/// </summary>
		public bool ProfileMatches([CanBeNull] string profile)
		{
			return ValueMatches(profile == null ? string.Empty : profile.ToUpper(), Profiles, ProfilesAreExclusions);
		}

		/// <summary>
		/// All three tests must pass. The &amp;&amp; operator stops at the first failing test, and
		/// profile is checked first.
		/// </summary>
		public bool IsMatch(int instance, int companyType, string profile)
		{
			return ProfileMatches(profile) && CompanyTypeMatches(companyType) && InstanceMatches(instance);
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		[NotNull]
		public bool Value
		{
			get
			{
				return ReadBool(ATTR_VALUE);
			}
		}

		[NotNull]
		public SysDictionary<int> CompanyTypes
		{
			get
			{
				// A missing attribute becomes an empty string and so an empty list, which matches
				// every company type.
				return StringToIntDictionary(ReadString(ATTR_COMPANY_TYPES) ?? string.Empty);
			}
		}


		[NotNull]
		public bool CompanyTypesAreExclusions
		{
			get
			{
				return ReadBool(ATTR_COMPANY_TYPES_ARE_EXCLUSIONS);
			}
		}


		[NotNull]
		public SysDictionary<int> Instances
		{
			get
			{
				return StringToIntDictionary(ReadString(ATTR_INSTANCES) ?? string.Empty);
			}
		}


		[NotNull]
		public bool InstancesAreExclusions
		{
			get
			{
				return ReadBool(ATTR_INSTANCES_ARE_EXCLUSIONS);
			}
		}


		[NotNull]
		public SysDictionary<string> Profiles
		{
			get
			{
				return StringToStringDictionary(ReadString(ATTR_PROFILES) ?? string.Empty);
			}
		}


		[NotNull]
		public bool ProfilesAreExclusions
		{
			get
			{
				return ReadBool(ATTR_PROFILES_ARE_EXCLUSIONS);
			}
		}
	}
}
