namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using System.Linq;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Contact Dates Document Extensions
    /// </summary>
    public static class ContactDatesDocExtensions
    {
        /// <summary>
        /// Copies the source doc to the destination doc
        /// </summary>
        /// <param name="source">The source doc.</param>
        /// <param name="dest">The desitnation doc.</param>
        public static void CopyTo(this IContactDatesDoc source, IContactDatesDoc dest)
        {
            // The destination is cleared before the copy, so any dates it already holds are lost.
            dest.Items.Clear();
            foreach (IContactDateDoc sourceItem in source.Items)
            {
                IContactDateDoc destItem = dest.CreateItem();
                ContactDateDocExtensions.CopyTo(sourceItem, destItem);
                dest.Items.Add(destItem);
            }
        }

        /// <summary>
        /// Adds the provided document to the Dates document.
        /// </summary>
        /// <param name="datesDoc">The dates document.</param>
        /// <param name="docToAdd">The document to add.</param>
        public static void Add(this IContactDatesDoc datesDoc, IContactDateDoc docToAdd)
        {
            // Only one date is kept for each Type. Any existing date of that type is removed, and
            // the new date always goes to the front.
            var existingDoc = datesDoc.Items.FirstOrDefault(x => x.Type == docToAdd.Type);
            if (existingDoc != null)
            {
                datesDoc.Items.Remove(existingDoc);
            }

            datesDoc.Items.Insert(0, docToAdd);
        }
    }
}
