/*
 * Collects script data per object id, with each id mapping to one ScripterData. Set replaces an
 * id's entry, while both Add overloads create the entry on first use and then append to it.
 * GetCollectedSetForObjects groups the records of one type across the selected objects by the
 * values of chosen key fields and returns them as a ScripterCombinedOutput sorted by lowest code
 * order.
 */
namespace Sketch.Busi
{
    using System;
    using System.Collections.Generic;
    using Sketch.Interface;

    public class ScripterOutput
    {
        private readonly Dictionary<long, ScripterData> _data = new Dictionary<long, ScripterData>();

        public void Set(long id, ScripterData data)
        {
            // Overwrites any data stored for the id, unlike Add, which appends.
            _data[id] = data;
        }

        public void Add(long id, ScripterDataObject dataObject)
        {
            ScripterData d;
            if (!_data.TryGetValue(id, out d))
            {
                d = new ScripterData();
                _data.Add(id, d);
            }
            d.Add(dataObject);
        }

        public void Add(long id, ScripterData data)
        {
            ScripterData d;
            if (!_data.TryGetValue(id, out d))
            {
                d = new ScripterData();
                _data.Add(id, d);
            }
            d.Add(data);
        }

        public bool TryGetData(long id, out ScripterData data)
        {
            return _data.TryGetValue(id, out data);
        }
        //  Used for data-check
        public ScripterCombinedOutput GetCollectedSetForObjects(ICollection<long>  selectedIDs, string dataType, ICollection<string> keyTypes)
        {
            var retValue = new ScripterCombinedOutput();
            var keyDataSets = new List<string>();
            foreach (long id in selectedIDs)
            {
                ScripterData objData;
                if (_data.TryGetValue(id, out objData))
                {
                    foreach (ScripterDataObject obj in objData.DataList)
                    {
                        if (dataType == obj.DataType)
                        {
                            var keyData = new ScripterDataObject(dataType);
                            var keyStr = string.Empty;

                            // Each record of the requested type is reduced to a key string built
                            // from the key fields it has, in keyTypes order. Keys A and B with
                            // values 1 and 2 give "A=1;B=2;", and a missing key is left out.
                            foreach (var key in keyTypes)
                            {
                                string value;
                                if (obj.TryGetValue(key, out value))
                                {
                                    keyStr += key + "=" + value + ";";
                                    keyData.AddOrChange(key, value);
                                }
                            }
                            keyData.CodeOrder = obj.CodeOrder;

                            bool exists = false;
                            // keyDataSets and retValue are appended together, so the index of a
                            // key string is also the index of its element in retValue.
                            for (int ii=0; ii < keyDataSets.Count; ii++)
                            {
                                if (keyDataSets[ii] == keyStr)
                                {
                                    exists = true;
                                    var ele = retValue[ii];
                                    if (ele == null)
                                    {
                                        break;
                                    }
                                    
                                    // A repeated key adds this object's record to the existing
                                    // group and lowers the group's order to the smallest CodeOrder
                                    // seen: 4 then 2 gives 2.
                                    ele.DataPerObject.Add(new ScripterCombinedOutputInstance(id, obj));
                                    ele.Order = Math.Min(ele.Order, obj.CodeOrder);
                                    break;
                                }
                            }
                            if (!exists)
                            {
                                // The first record with a given key creates the group, and its
                                // keyData holds only the key fields that were found.
                                var ele2 = new ScripterCombinedOutputElement(keyData)
                                {
                                    Order = obj.CodeOrder
                                };
                                ele2.DataPerObject.Add(new ScripterCombinedOutputInstance(id, obj));
                                retValue.Add(ele2);
                                keyDataSets.Add(keyStr);
                            }
                        }
                    }
                }
            }
            retValue.SortByOrder();
            return retValue;
        }

        public bool IsEqual(ScripterOutput peer)
        {
            // A null peer counts as equal only to an empty output.
            if (peer == null)
            {
                return (_data.Count == 0);
            }
            if (_data.Count != peer._data.Count)
            {
                return false;
            }
            foreach (KeyValuePair<long, ScripterData> kvp in _data)
            {
                long id = kvp.Key;
                ScripterData myData = kvp.Value;
                ScripterData peerData;
                // Every id here must also exist in the peer; with equal counts, both therefore
                // hold the same set of ids.
                if (!(peer.TryGetData(id, out peerData)))
                {
                    return false;
                }
                // A null entry here skips the content comparison for that id.
                if (myData != null)
                {
                    if (!myData.IsEqual(peerData)) return false;
                }
       
            }
            return true;
        }



    }
}
