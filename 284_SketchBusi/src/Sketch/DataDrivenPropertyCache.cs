/*
 * Keeps string values keyed by name paths from the root, each with a validity flag, in one flat
 * list that every method scans linearly. Paths match element by element with ordinal string
 * equality, so order and case matter. SetValue adds or overwrites entries, GetValue and
 * GetAncestorValue read them, and MakePathValid and MakeOnlyImmediateDecendantsValid only change
 * the flags that IsValid later reports. Write packs all entries into one text field and Read
 * rebuilds the list from it.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch;
using Sketch.Sys;

namespace Sketch
{
    namespace Busi
    {
        /// <summary>
        /// The whole point of this class is to be able to easily flag arithmetic return values
        /// of 'DataDrivenProperty' invalid (because the property value was manually set) and easily
        /// be able to flag both all the arithmetic return values and the manual overrides valid again
        /// (that is, when a property is changed via the robust ui in the detail tab).  The instances of this
        /// class are individual, on access, infinitely deep caches.  They keep only what they're accessed with.
        /// They don't pre-cache, they don't pre-fetch. Cache entries are either invalidated manually or
        /// validated manually (this is to make sure you have the ability to add expressions back only when
        /// the data driven value has been changed manually.  In other words, an individual unit that doesn't
        /// happen to currently be driven by an expression can be modified in the robust ui once, and that doesn't
        /// automatically mean that it will never realize what is driving it.
        /// </summary>
        public class DataDrivenPropertyCache
        {
            /// <summary>
            /// One record: the full path from the root, the value stored for it, and whether that
            /// value is currently marked valid.
            /// </summary>
            class DDPCacheEntry
            {
                public DDPCacheEntry(List<string> path, string value, bool isValid)
                {
                    Path = path;
                    Value = value;
                    IsValid = isValid;
                }

                public List<string> Path;
                public string Value;
                public bool IsValid;
            }

            /// <summary>
            /// Entries in insertion order. Through SetValue each distinct path appears once,
            /// because a matching entry is overwritten; a stream loaded by Read can hold
            /// duplicates, and every lookup then uses the first.
            /// </summary>
            List<DDPCacheEntry> _cache;

            public DataDrivenPropertyCache()
            {
                _cache = new List<DDPCacheEntry>(); //an empty list
            }

            /// <summary>
            /// Returns the value of the first entry whose path equals path exactly, regardless of
            /// its validity flag. For path [A,B], entries [A] and [A,B,C] are passed over and only
            /// [A,B] matches; null comes back when nothing matches or path is null.
            /// </summary>
            public object GetValue(List<string> path)
            {
                if (_cache == null) return null;
                if (path == null) return null;
                int numPathElems = path.Count;
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    DDPCacheEntry item = _cache[nItem];
                    List<string> itemPath = item.Path;
                    if (numPathElems == itemPath.Count)
                    {
                        bool isTheOne = true;
                        for (int nPathElem = 0; nPathElem < path.Count; nPathElem++)
                        {
                            if (path[nPathElem] != itemPath[nPathElem])
                            {
                                isTheOne = false;
                                break;
                            }
                        }
                        if (isTheOne)
                        {
                            return item.Value;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Finds the entry for the prefix of path that is generation + 1 names long, generation
            /// 0 being the root name. For path [A,B,C], generation 1 returns the value at [A,B],
            /// generation 2 the value at [A,B,C], and generation 3 or higher returns null.
            /// </summary>
            public object GetAncestorValue(List<string> path, int generation)
            {
                if (_cache == null || path == null) return null;
                int numPathElems = path.Count;
                if (generation >= numPathElems) return null;
                int numElemsNeeded = generation + 1; //0 based
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    DDPCacheEntry item = _cache[nItem];
                    List<string> itemPath = item.Path;
                    if (itemPath.Count == numElemsNeeded)
                    {
                        bool isTheOne = true;
                        // The range check above keeps generation below path.Count, so indexing
                        // path up to generation stays in bounds.
                        for (int nPathElem = 0; nPathElem <= generation; nPathElem++)
                        {
                            if (path[nPathElem] != itemPath[nPathElem])
                            {
                                isTheOne = false;
                                break;
                            }
                        }
                        if (isTheOne)
                        {
                            return item.Value;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// An exact-path match gets the new value and keeps its flag. Otherwise a new entry
            /// holding a copy of path is appended, so later edits to the caller's list leave the
            /// key alone; it starts valid only for a single-name path, matching how IsValid treats
            /// root paths.
            /// </summary>
            public void SetValue(List<string> path, string value)
            {
                if (_cache == null || path == null) return;
                int numPathElems = path.Count;
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    DDPCacheEntry item = _cache[nItem];
                    List<string> itemPath = item.Path;
                    if (numPathElems == itemPath.Count)
                    {
                        bool isTheOne = true;
                        for (int nPathElem = 0; nPathElem < path.Count; nPathElem++)
                        {
                            if (path[nPathElem] != itemPath[nPathElem])
                            {
                                isTheOne = false;
                                break;
                            }
                        }
                        if (isTheOne)
                        {
                            _cache[nItem].Value = value;
                            return;
                        }
                    }
                }
                DDPCacheEntry newItem = new DDPCacheEntry(path.ToList(), value, path.Count == 1);
                _cache.Add(newItem);
            }

            /// <summary>
            /// Rewrites flags only for entries that DataDrivenProperty.ADecendsFromB places under
            /// path. A child exactly one name deeper is marked valid when its last name is in
            /// modNamesAtPath and invalid otherwise; deeper matches are marked invalid. With path
            /// [A] and modNamesAtPath [x], [A,x] becomes valid while [A,y] and [A,x,z] become
            /// invalid; a null or empty modNamesAtPath marks every match invalid.
            /// </summary>
            public void MakeOnlyImmediateDecendantsValid(List<string> path, List<string> modNamesAtPath)
            {
                if (_cache == null || path == null) return;
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    var item = _cache[nItem];
                    List<string> itemPath = item.Path;
                    if (DataDrivenProperty.ADecendsFromB(itemPath, path))
                    {
                        if (itemPath.Count == path.Count + 1 && modNamesAtPath != null && modNamesAtPath.Count > 0)
                        {
                            bool stillInvalid = false;
                            string downElemName = itemPath[itemPath.Count - 1];
                            for (int nEle = 0; nEle < modNamesAtPath.Count; nEle++)
                            {
                                if (downElemName == modNamesAtPath[nEle])
                                {
                                    stillInvalid = true;
                                    break;
                                }
                            }
                            _cache[nItem].IsValid = stillInvalid;
                        }
                        else
                        {
                            _cache[nItem].IsValid = false;
                        }
                    }
                }
            }

            /// <summary>
            /// Marks valid each entry whose path is a prefix of path, path itself included, and
            /// touches no other flag. For path [A,B,C], entries [A], [A,B] and [A,B,C] become valid
            /// while [A,B,D] and [A,B,C,D] keep their flags; an entry with an empty path counts as
            /// a prefix of every path.
            /// </summary>
            public void MakePathValid(List<string> path)
            {
                if (_cache == null || path == null) return;
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    DDPCacheEntry item = _cache[nItem];
                    List<string> itemPath = item.Path;
                    if (itemPath.Count <= path.Count)
                    {
                        bool isOne = true;
                        for (int nPathEl = 0; nPathEl < itemPath.Count; nPathEl++)
                        {
                            if (path[nPathEl] != itemPath[nPathEl])
                            {
                                isOne = false;
                                break;
                            }
                        }
                        if (isOne)
                        {
                            item.IsValid = true;
                        }
                    }
                }
            }

            /// <summary>
            /// For paths of two or more names, reports the flag of the first entry with exactly
            /// that path, and false when none exists, so a path never set reads as invalid.
            /// </summary>
            public bool IsValid(List<string> path)
            {
                if (path == null) return false;
                if (_cache == null) return false;
                //if the path is only 1 deep, it is always valid
                if (path.Count == 1) return true;
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    DDPCacheEntry item = _cache[nItem];
                    List<string> itemPath = item.Path;
                    if (itemPath.Count == path.Count)
                    {
                        bool isOne = true;
                        for (int nPathEl = 0; nPathEl < path.Count; nPathEl++)
                        {
                            if (itemPath[nPathEl] != path[nPathEl])
                            {
                                isOne = false;
                                break;
                            }
                        }
                        if (isOne)
                        {
                            return item.IsValid;
                        }
                    }
                }
                return false;
            }

            public bool IsEmpty()
            {
                return _cache == null || _cache.Count == 0;
            }

            /// <summary>
            /// Joins entries with ';', each written as its names joined by ',', then '_', the
            /// value, '_', and T or F. Entries [A,B] = 5 valid and [C] = 2 invalid give
            /// A,B_5_T;C_2_F. An empty cache writes no field.
            /// </summary>
            public void Write(OutStream stream)
            {
                if (_cache == null || _cache.Count == 0) return;
                string cacheStr = "";
                for (int nItem = 0; nItem < _cache.Count; nItem++)
                {
                    DDPCacheEntry item = _cache[nItem];
                    List<string> path = item.Path;
                    string pathStr = "";
                    for (int nEl = 0; nEl < path.Count - 1; nEl++)
                    {
                        pathStr += (path[nEl] + ",");
                    }
                    if (path.Count > 0)
                    {
                        pathStr += path[path.Count - 1];
                    }
                    string isValidStr = item.IsValid ? "T" : "F";
                    cacheStr += pathStr + "_" + item.Value + "_" + isValidStr;
                    if (nItem < _cache.Count - 1)
                    {
                        cacheStr += ";";
                    }
                }
                stream.WriteField(SketchTag.ATTR_SKT_FN_DDPC_ENTRY, cacheStr, false);
            }

            /// <summary>
            /// Clears the list first, so earlier entries are gone whatever the stream holds. A ';'
            /// piece is kept only if it splits on '_' into exactly three parts, so a value or name
            /// containing '_' loses that entry, and a name containing ',' comes back as two names.
            /// Only an exact T reads as valid.
            /// </summary>
            public bool Read(InStream stream)
            {
                _cache.Clear();
                string cacheStr = "";
                stream.ReadField(SketchTag.ATTR_SKT_FN_DDPC_ENTRY, ref cacheStr);
                if (string.IsNullOrEmpty(cacheStr)) return true;
                string[] cacheItems = cacheStr.Split(';');
                for (int nItem = 0; nItem < cacheItems.Length; nItem++)
                {
                    string itemStr = cacheItems[nItem];
                    string[] items = itemStr.Split('_');
                    if (items.Length == 3)
                    {
                        string[] pathEles = items[0].Split(',');
                        string value = items[1];
                        bool isValid = items[2] == "T";
                        DDPCacheEntry newItem = new DDPCacheEntry(pathEles.ToList(), value, isValid);
                        _cache.Add(newItem);
                    }
                }
                return true;
            }
        }
    }
}
