/*
 * Keeps DatedHeaderInfo items in ascending order by inserting each new item before the first
 * stored item that compares greater.
 */
namespace Ixrerio.Busi.DataTransfer
{
    using System.Collections;

    internal class DatedHeaderInfoCollection : CollectionBase
    {
        public DatedHeaderInfo this[int index]
        {
            get
            {
                return (DatedHeaderInfo)this.List[index];
            }

            set
            {
                this.List[index] = value;
            }
        }

        public void Add(DatedHeaderInfo info)
        {
            foreach (DatedHeaderInfo listInfo in this.List)
            {
                if (info < listInfo)
                {
                    // Equal items land after those already stored, which keeps insertion order
                    // among ties. The method returns right after the insert, so the changed list
                    // is not enumerated further. The indexer setter places values without this
                    // ordering.
                    this.List.Insert(this.List.IndexOf(listInfo), info);
                    return;
                }
            }

            this.List.Add(info);
        }
    }
}
