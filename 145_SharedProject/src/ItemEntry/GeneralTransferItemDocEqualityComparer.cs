/*
 * Compares transfer item docs by their GetCode value, so docs with the same code are equal; a null
 * on either side never counts as equal.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;

namespace Shared.Project.ItemEntry
{
    public class GeneralTransferItemDocEqualityComparer: IEqualityComparer<TransferItemDoc>
    {
        public bool Equals(TransferItemDoc doc1, TransferItemDoc doc2)
        {
            if (doc1 == null || doc2 == null) return false;

            return doc1.GetCode()==doc2.GetCode();
        }

        public int GetHashCode(TransferItemDoc obj)
        {
            return obj.GetCode().GetHashCode();
        }
    }
}
