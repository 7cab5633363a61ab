/*
 * Copies a notice-of-loss contact and offers two small queries on it: its lookup key, which is its
 * Type, and whether it may be marked the same as the client's primary contact, which is simply its
 * Primary flag.
 */
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.ClaimDoc;
using IContactMethodsDoc = Jalterel.Core.Project.Contact.IContactMethodsDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NOLContactDocExtensions {
        /// <summary>
        /// Unlike most CopyTo helpers here, the receiver is the destination: values flow from the
        /// argument into the instance the method is called on.
        /// </summary>
        public static void CopyTo(this INOLContactDoc dest, INOLContactDoc source) {
            dest.Type = source.Type;
            dest.Name = source.Name;
            dest.BestTimeToContact = source.BestTimeToContact;
            dest.SameAsClientPrimary = source.SameAsClientPrimary;
            dest.ContactMethods.CopyTo(source.ContactMethods);
            dest.Primary = source.Primary;
        }

        public static string Key(this INOLContactDoc source) {
            return source.Type;
        }

        public static bool CanBeTheSameAsClientPrimary(this INOLContactDoc source) {
            return source.Primary;
        }

    }
}
