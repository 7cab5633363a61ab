/*
 * Holds one named override element whose child value elements are scanned in order until one
 * accepts an instance, company type and profile. The first child that accepts them supplies the
 * true or false value.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
	public class IsAvailableOverrideDoc: XactDocContainer<IsAvailableOverrideValueDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IS_AVAILABLE_OVERRIDE");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

		public IsAvailableOverrideDoc(): base(TAG_NAME)
		{
		}

		public override string GetKey()
		{
			return Name;
		}

		/// <summary>
		/// Returns at the first matching child, so when two children match, the earlier one wins.
		/// With no children or no match, value is false and the result is false.
		/// </summary>
		public bool HasOverrideValue(int instance, int companyType, string profile, out bool value)
		{
			IsAvailableOverrideValueDoc valueDoc;
			if (GetFirst(out valueDoc))
			{
				do
				{
					if (valueDoc.IsMatch(instance, companyType, profile))
					{
						value = valueDoc.Value;
						return true;
					}
				}
				while (GetNext(ref valueDoc));
			}
			value = false;
			return false;
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		[NotNull]
		public string Name
		{
			get
			{
				return ReadString(ATTR_NAME);
			}
		}
	}
}
