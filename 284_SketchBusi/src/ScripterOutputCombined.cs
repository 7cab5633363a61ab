/*
 * Shapes the grouped result of a data check: each element pairs a key record with the per-object
 * records that share that key. The whole list can be sorted in ascending order of each element's
 * Order, which holds the lowest CodeOrder in the group.
 */
using Sketch.Interface;
using System.Collections.Generic;

namespace Sketch.Busi
{
    public class ScripterCombinedOutputInstance
    {
        internal ScripterCombinedOutputInstance(long objID, ScripterDataObject data)
        {
            ObjectID = objID;
            this.Data = data;
        }
        public long ObjectID { get; set; }
        public IScripterDataObject Data { get; set; }

    }

    public class ScripterCombinedOutputElement
    {
        internal ScripterCombinedOutputElement(ScripterDataObject keyDataSet)
        {
            KeyDataSet = keyDataSet;
            DataPerObject = new List<ScripterCombinedOutputInstance>();
        }
        public IScripterDataObject KeyDataSet { get; internal set; }
        public List<ScripterCombinedOutputInstance> DataPerObject { get; internal set; }
        internal int Order { get; set; }
        
    }

    public class ScripterCombinedOutput : List<ScripterCombinedOutputElement>
    {
        internal void SortByOrder()
        {
            Sort(CompareOrderFunc);
        }
        private static int CompareOrderFunc(ScripterCombinedOutputElement x, ScripterCombinedOutputElement y)
        {
            // Sorts in ascending order of Order; List.Sort is not stable, so groups with equal
            // Order may end up in any relative order.
            if (x.Order < y.Order) return -1;
            if (x.Order > y.Order) return 1;
            return 0;
        }
    }
}
