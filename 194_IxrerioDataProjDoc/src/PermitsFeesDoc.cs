/*
 * Manages the permit fee elements as a container: it hands out the next free numeric ID, finds or
 * removes a fee by ID, and reads or writes the amount of the first fee, creating one when none
 * exists.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified (NoMonetaryCalculations = true)]
	public partial class PermitsFeesDoc : XactDocContainer <PermitFeeDoc>
	{
	    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("PERMITS_FEES");

        public PermitsFeesDoc () : base (TAG_NAME) {}
		public PermitsFeesDoc ([NotNull] PermitsFeesDoc peer) : base (peer) {}
		public PermitsFeesDoc ([NotNull] XactDoc parent) : base (parent, TAG_NAME) {}

        public int NextAvailableID
        {
            [SchemaMethod (ExcludeFromSchema = true)]
            get
            {
                // Scans every fee for the highest ID and returns one past it, e.g. IDs 1, 4 and 2
                // give 5, and an empty container gives 1; gaps are never reused.
                int iMax = 0;
                PermitFeeDoc pmf;
                if (GetFirst (out pmf))
                {
                    do
                    {
                        int n = pmf.ID;
                        if (n > iMax)
                            iMax = n;
                    } while (GetNext (ref pmf));
                }
                return ++iMax;
            }
        }

        /// <summary>
        /// Gets the document for the given PMF ID.
        /// </summary>
        public bool GetByID (int permitFeeID, out PermitFeeDoc doc)
        {
            // Linear scan in child order, so the first fee with a matching ID wins.
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.ID == permitFeeID)
                        return true;
                } while (GetNext(ref doc));
            }
            return false;

        }
        /// <summary>
        /// Remove the permit fee doc with the given ID
        /// </summary>
        public void Remove (int permitFeeID)
        {
            PermitFeeDoc doc;
            // Does nothing when no fee has the given ID.
            if (GetByID (permitFeeID, out doc))
                Remove (doc);
        }

        /// <summary>
        /// Returns 0.0 when the container is empty.
        /// </summary>
        public double GetFirstAmount () { PermitFeeDoc pmf;   if (GetFirst (out pmf)) return pmf.Amount;  else return 0.0; }
        public void SetFirstAmount (double amount, PermitFeeCalcType? calcType) { SetFirstAmount (amount, null, calcType); }
        public void SetFirstAmount (double amount, string description, PermitFeeCalcType? calcType)
        {
            PermitFeeDoc pmf;
            // With no fee present, a new one gets the next free ID (1 in an empty container) and
            // is added before the values are written.
            if (!GetFirst (out pmf))
            {
                pmf = new PermitFeeDoc { ID = NextAvailableID };
                Add (pmf);
            }
            pmf.Amount = amount;
            // A null description or calcType leaves the stored value as it was, so the
            // two-argument overload changes only the amount and, if given, the type.
            if (description != null)
                pmf.Description = description;
            if (calcType.HasValue)
                pmf.CalculationType = calcType.Value;
        }
	}
}
