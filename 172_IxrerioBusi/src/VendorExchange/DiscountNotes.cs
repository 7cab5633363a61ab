/*
 * Produces at most one import note describing a discount, and wraps it as a NoteDoc on each
 * enumeration.
 */
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using System.Linq;

namespace Ixrerio.Busi.VendorExchange
{
    public class DiscountNotes
    {
        private IEnumerable<string> Notes { get; } = new string[0];

        public DiscountNotes(double discount)
        {
            if (discount > 0)
            {
                // The 0.0% format scales the fraction, so 0.125 is passed as 12.5%; a zero or
                // negative discount leaves the list empty.
                Notes = new[] { RS.IMPORT_DISCOUNT(discount.ToString("0.0%")) };
            }
        }

        public IEnumerable<NoteDoc> AsNoteDocs()
        {
            return Notes.Select(note => new NoteDoc { Text = note});
        }
    }
}
