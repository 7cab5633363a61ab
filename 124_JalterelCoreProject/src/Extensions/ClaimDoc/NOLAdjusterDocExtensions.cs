/*
 * Copies a notice-of-loss adjuster's type and name by assignment, passes its contact methods and
 * address to their own CopyTo helpers, and supplies a lookup key for the adjuster.
 */
using System;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NOLAdjusterDocExtensions {
        public static void CopyTo(this INOLAdjusterDoc source, INOLAdjusterDoc dest) {
            dest.Type = source.Type;
            dest.Name = source.Name;
            dest.ContactMethods.CopyTo(source.ContactMethods);
            source.Address.CopyTo(dest.Address);
        }

        /// <summary>
        /// The key is the Type string, so two adjusters of the same type share a key.
        /// </summary>
        public static String Key(this INOLAdjusterDoc source) {
            return source.Type;
        }
    }
}
