/*
 * Identifies a price list by name and culture, and is serializable through data contracts.
 * Equality, inequality and hashing all go through ToString's "Name|Culture" text, in which a null
 * part is written as "<null>". Two keys are therefore equal exactly when those texts match.
 * ToDisplay gives the readable form, adding the culture in parentheses only when it is not null or
 * empty.
 */
namespace Jalterel.Core.Pricelist
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Structure used to represent an identifier for a PriceList.
    /// The full ID is combination of the Name+Description (sometimes called Region), and
    /// Culture (Locale).
    /// </summary>

    [DataContract()]
    public class PLKey
    {
        [DataMember()]
        public readonly string Name;

        [DataMember()]
        public readonly string Culture;

        public PLKey(string name, string culture)
        {
            this.Name = name;
            this.Culture = culture;
        }

        public string ToDisplay()
        {
            return 
                this.Name + 
                (string.IsNullOrEmpty(this.Culture) ? "" : string.Format(" ({0})", this.Culture));
        }

        public override string ToString()
        {
            return string.Format(
                    "{0}|{1}",
                    this.Name ?? "<null>",
                    this.Culture ?? "<null>");
        }

        public override bool Equals(object obj)
        {
            // A non-PLKey argument becomes null through the as-cast, so it compares unequal to
            // this key.
            return this == obj as PLKey;
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public static bool operator ==(PLKey a, PLKey b)
        {
            // A null key gives null text, so two null keys are equal, and a null key is unequal to
            // any non-null key.
            return a?.ToString() == b?.ToString();
        }

        public static bool operator !=(PLKey a, PLKey b)
        {
            return a?.ToString() != b?.ToString();
        }
    }
}
