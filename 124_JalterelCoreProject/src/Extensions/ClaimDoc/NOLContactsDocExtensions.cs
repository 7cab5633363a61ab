/*
 * Builds primary and secondary notice-of-loss contacts from caller-supplied factories, stamping
 * each with the Primary flag and Type it needs, and copies both contacts of a contact set.
 */
using System;
using Jalterel.Core.Project.ClaimDoc;
using IAddressDoc = Jalterel.Core.Project.Contact.IAddressDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class NOLContactsDocExtensions {


        /// <summary>
        /// The factory's result is changed in place and returned; its Type of "primary" also
        /// becomes its Key.
        /// </summary>
        public static T GetPrimaryWithAttributesSet<T>(this INOLContactsDoc source, Func<T> GetPrimary) where T : INOLContactDoc {
            var primaryContact = GetPrimary();
            primaryContact.Primary = true;
            primaryContact.Type = "primary";
            return primaryContact;

        }

        /// <summary>
        /// Type is set to "Secondary" with a capital S while the primary gets lower case, so
        /// anything matching on Key must use these exact strings.
        /// </summary>
        public static T GetSecondaryWithAttributesSet<T>(this INOLContactsDoc source, Func<T> GetSecondary) where T : INOLContactDoc {
            var secondaryContact = GetSecondary();
            secondaryContact.Primary = false;
            secondaryContact.Type = "Secondary";
            return secondaryContact;

        }

        /// <summary>
        /// The receiver is the destination, as in NOLContactDocExtensions.CopyTo, which each line
        /// calls with the source contact as argument.
        /// </summary>
        public static void CopyTo(this INOLContactsDoc dest, INOLContactsDoc source) {
            dest.PrimaryContact.CopyTo(source.PrimaryContact);
            dest.SecondaryContact.CopyTo(source.SecondaryContact);
        }
    }
}
