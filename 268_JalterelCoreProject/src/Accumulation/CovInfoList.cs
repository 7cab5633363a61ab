/*
 * Keeps one CovInfo per coverage ID in a sorted list and merges whole lists entry by entry. Add
 * and Subtract match entries by ID and create any that are missing. GetByCovID creates an empty
 * entry on a miss, so a lookup can grow Count.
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

        public CovInfoList(CovInfoList peer)
        {
            // Keys and values are read at the same position, which relies on the sorted list
            // keeping them aligned. Each CovInfo is rebuilt, so the new list holds its own CovInfo
            // instances.
            for (int i = 0; i < peer.Count; i++)
            {
                int id = peer._data.Keys[i];
                CovInfo cov = new CovInfo(peer.GetNth(i));
                Set(id, cov);
            }
        }

        public int Count
        {
            get
            {
                return _data.Count;
            }
        }

        public void Set(int covID, CovInfo covInfo)
        {
            _data[covID] = covInfo;
        }

        public void Add(CovInfoList covInfoList)
        {
            for (int i = 0; i < covInfoList.Count; i++)
            {
                int id = covInfoList._data.Keys[i];
                CovInfo info = covInfoList._data.Values[i];
                CovInfo curInfo;
                // Existing entries accumulate in place. An unmatched ID gets a new CovInfo built
                // from the peer's entry, not the peer's object itself.
                if (_data.TryGetValue(id, out curInfo))
                {
                    curInfo.Add(info);
                }
                else
                {
                    _data[id] = new CovInfo(info);
                }
            }
        }

        public void Subtract(CovInfoList covInfoList)
        {
            for (int i = 0; i < covInfoList.Count; i++)
            {
                int id = covInfoList._data.Keys[i];
                CovInfo info = covInfoList._data.Values[i];
                CovInfo curInfo;
                // An ID missing here starts from an empty CovInfo before the subtraction.
                if (!_data.TryGetValue(id, out curInfo))
                {
                    curInfo = new CovInfo();
                    _data[id] = curInfo;
                }
                curInfo.Subtract(info);
            }
        }

        public CovInfo GetByCovID(int covID)
        {
            CovInfo ret;
            if (_data.TryGetValue(covID, out ret))
            {
                return ret;
            }
            ret = new CovInfo();
            _data.Add(covID, ret);
            return ret;

        }

        public CovInfo GetNth(int pos)
        {
            return _data.Values[pos];
        }
    }
}
