namespace Shared.Res
{
    using System.Globalization;

    /// <summary>
    ///  Custom ResourceManager, reason being Xamarin don't like ResourceManager as a class member attribute.
    /// </summary>
    public class ResourceManager2 : System.Resources.ResourceManager
    {
        /// <summary>
        /// determine case sensitive or case insensitive.
        /// </summary>
        private bool ignoreCase;

        /// <summary>
        /// The neutral culture at which the lookup stops.
        /// </summary>
        private CultureInfo neutral_culture;

        /// <summary>
        /// Class data.
        /// </summary>
        private static readonly object thisLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceManager2"/> class.
        /// </summary>
        public ResourceManager2()
        {
        }

        /// <summary>
        /// get culture string
        /// </summary>
        /// <param name="name">string name</param>
        /// <param name="culture">culture info</param>
        /// <returns>string value</returns>
        public override string GetString(string name, CultureInfo culture)
        {
            // A missing name is rejected before any lookup or locking happens.
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }

            // A null culture means the current UI culture at the time of the call.
            if (culture == null)
            {
                culture = CultureInfo.CurrentUICulture;
            }

            // The lock is static, so lookups from every instance of this class run one at a time.
            lock (thisLock)
            {
                // The resource set may be created and loaded here, and it may fall back to a
                // parent set.
                var current = this.InternalGetResourceSet(culture, true, true);
                string value = null;
                if (current != null)
                {
                    value = current.GetString(name, this.ignoreCase);
                    if (value != null)
                    {
                        return value;
                    }
                }

                // |->(not found in explicit RB) [NO] -----|
                //                                          |
                //                                          V
                // |->(repeat (bubble up) till [NEUTRAL])--[NO]--(fallback[ON])-------|
                //    |                                                              |
                //    |->(not found in <Current> RB)--[YES]----->({TRY NEUTRAL})-----|
                do
                {
                    // This moves one level up the parent chain, for example fr-CA, then fr, then
                    // the invariant culture.
                    culture = culture.Parent;
                    current = this.InternalGetResourceSet(culture, true, true);
                    if (current != null)
                    {
                        value = current.GetString(name, this.ignoreCase);
                        if (value != null)
                        {
                            return value;
                        }
                    }
                }
                while (!culture.Equals(this.neutral_culture) && !culture.Equals(CultureInfo.InvariantCulture));
            }

            // Null is returned when no culture in the chain, including the neutral or invariant
            // culture, holds the name.
            return null;
        }
    }
}
