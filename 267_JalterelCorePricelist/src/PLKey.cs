/*
 * Serializable pricelist key of name and culture, compared through its "name|culture" text, with
 * null parts shown as "<null>".
 */
using System.Runtime.Serialization;

namespace Jalterel.Core.Pricelist
{
	[DataContract]
	public class PLKey
	{
		[DataMember]
		public readonly string Name;
		[DataMember]
		public readonly string Culture;

		public PLKey(string name, string culture)
		{
			Name = name;

			Culture = culture;
		}

		public override string ToString()
		{
			return string.Format("{0}|{1}", Name ?? "<null>", Culture ?? "<null>");
		}

		public override bool Equals(object obj)
		{
			// A non-PLKey argument becomes null here and so compares unequal to this key.
			return (this == (obj as PLKey));
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public static bool operator ==(PLKey a, PLKey b)
		{
			// Comparing the ToString results makes two null keys equal and a null key unequal to
			// any non-null key.
			return (a?.ToString() == b?.ToString());
		}

		public static bool operator !=(PLKey a, PLKey b)
		{
			return !(a == b);
		}
	}
}
