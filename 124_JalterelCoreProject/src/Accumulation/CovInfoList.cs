/*
 * Maps coverage IDs to CovInfo entries in a sorted list, so positional access follows ascending
 * coverage ID. Entries are created on demand by GetByCovID, Add and Subtract.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
    public class CovInfoList
    {
        private SysSortedList<int, CovInfo> _data = new SysSortedList<int, CovInfo>();

        public CovInfoList()
        {
        }

        /// <summary>
        /// Deep-copies each entry so that neither list shares a CovInfo with the other.
        /// </summary>
        public CovInfoList(CovInfoList peer)
        {
            for (int i = 0; i < peer.Count; i++)
            {
                int covID = peer._data.Keys[i];
                var covInfo = new CovInfo(peer.GetNth(i));
                Set(covID, covInfo);
            }
        }

        public int Count => _data.Count;

        public void Set(int covID, CovInfo covInfo) => _data[covID] = covInfo;

        /// <summary>
        /// Merges into an existing entry for a matching ID; for a new ID it stores a copy, so later
        /// changes to the peer do not reach this list.
        /// </summary>
        public void Add(CovInfoList covInfoList)
        {
            for (int i = 0; i < covInfoList.Count; i++)
            {
                int covID = covInfoList._data.Keys[i];
                var covInfo = covInfoList._data.Values[i];

                if (_data.TryGetValue(covID, out var curCovInfo))
                {
                    curCovInfo.Add(covInfo);
                }
                else
                {
                    _data[covID] = new CovInfo(covInfo);
                }
            }
        }

        /// <summary>
        /// An ID missing here starts from an empty entry, so the result holds the negated peer
        /// amounts.
        /// </summary>
        public void Subtract(CovInfoList covInfoList)
        {
            for (int i = 0; i < covInfoList.Count; i++)
            {
                int covID = covInfoList._data.Keys[i];
                var covInfo = covInfoList._data.Values[i];

                if (!_data.TryGetValue(covID, out var curCovInfo))
                {
                    curCovInfo = new CovInfo();
                    _data[covID] = curCovInfo;
                }

                curCovInfo.Subtract(covInfo);
            }
        }

        /// <summary>
        /// Never returns null: an unknown ID gets an empty entry, which is also stored.
        /// </summary>
        public CovInfo GetByCovID(int covID)
        {
            if (_data.TryGetValue(covID, out var covInfo))
            {
                return covInfo;
            }

            covInfo = new CovInfo();
            _data.Add(covID, covInfo);
            return covInfo;
        }

        /// <summary>
        /// The position is an index in ascending coverage ID order, not a coverage ID.
        /// </summary>
        public CovInfo GetNth(int pos) => _data.Values[pos];
    }
}
