/*
 * Lazily builds and keeps lookup maps over one price-list document: supporting-event codes to IDs,
 * components by code and by ID, items by a category-plus-selector key with their sketch groups,
 * the last-used ID of each kind and a summed burden rate. Each map is filled from the document on
 * first read and afterwards changes only through this class's Add, Modify, Remove and Change
 * calls, so a caller editing the document must make the matching call here. Reset methods drop a
 * value so the next read loads it from the document again. Code clashes are raised as
 * DuplicateException carrying the clashing code and the next free code.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Busi
{
    public class Cache
    {
        /// <summary>
        /// Every last-used ID starts at -1, meaning not yet read, and the item and sketch-group
        /// maps start empty; the other maps stay null until their properties first build them.
        /// </summary>
        public Cache(IPLDoc plDoc)
        {
            this._plDoc = plDoc;
            this._lastUsedLabSptID = -1;
            this._lastUsedMatSptID = -1;
            this._lastUsedEquSptID = -1;
            this._lastUsedLabCmpID = -1;
            this._lastUsedMatCmpID = -1;
            this._lastUsedEquCmpID = -1;
            this._itemCodes = new Dictionary<string, IItemDoc>();
            this._sketchGroups = new Dictionary<int, List<string>>();
        }

        public IPLDoc PLDoc
        {
            get { return _plDoc; }
        }

        #region SupportingEvents
        private IPLDoc _plDoc;
        /// <summary>
        /// A value of -1 means not loaded, so the matching LastUsed property reads the document on
        /// its next call.
        /// </summary>
        private int _lastUsedLabSptID, _lastUsedMatSptID, _lastUsedEquSptID;
        /// <summary>
        /// Code-to-ID maps, null until first read through their properties and set back to null
        /// when a build fails.
        /// </summary>
        private Dictionary<string, int> _labSptCodes, _matSptCodes, _equSptCodes;
        #region LabSptCodes
        public int LastUsedLabSptID
        {
            get
            {
                // Only -1 triggers a read of the document's last-used ID; after that the cached
                // number is returned until a reset, or until an Add raises it.
                if (this._lastUsedLabSptID < 0)
                {
                    this._lastUsedLabSptID = 
                        this._plDoc.SupportingEvents.LaborSupportingEvents.GetLastUsedId();
                }
                return this._lastUsedLabSptID;
            }
        }
        public void ResetLastUsedLabSptID()
        {
            // Setting -1 makes the next LastUsedLabSptID read go to the document again; a field
            // already at -1 is left as it is.
            if (this._lastUsedLabSptID >= 0)
                this._lastUsedLabSptID = -1;
        }
        public Dictionary<string, int> LabSptCodes
        {
            get
            {
                // The lock covers only the lazy build and the return; the dictionary handed back
                // is changed by Add, Modify and Remove outside it.
                lock (_labSptCodesLock)
                {
                    if (this._labSptCodes == null)
                    {
                        try
                        {
                            // The map is assigned before it is filled; if a duplicate code
                            // throws, it is dropped again, so later reads rebuild it and throw
                            // too.
                            this._labSptCodes = new Dictionary<string, int>();
                            foreach (ILaborSupportingEventDoc eventDoc in
                                this._plDoc.SupportingEvents.LaborSupportingEvents.Items)
                            {
                                this._labSptCodes.Add(eventDoc.Code, eventDoc.ID);
                            }
                        }
                        catch
                        {
                            this._labSptCodes = null;
                            throw new Exception("Duplicate labor supporting event found in BuildLabSptIDCache");
                        }
                    }
                    return this._labSptCodes;
                }
            }
        }
        private object _labSptCodesLock = new object();

        public string GetLabSptCodeFromID(int id)
        {
            // Scans the document's events rather than the cached map and returns the code of the
            // first event with this ID, or null when none matches.
            var eventDoc = _plDoc.SupportingEvents.LaborSupportingEvents.Items.FirstOrDefault(t => t.ID == id);
            return eventDoc == null ? null : eventDoc.Code;
        }

        /// <summary>
        /// Look up an ID in the cache.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns -1 if not found in cache.</returns>
        public int GetLabSptIDFromCode(string code)
        {
            int retVal;
            // A null code gives -1 without building the map; any other code builds it on first
            // use, and that build can throw on duplicate codes in the document.
            return (code == null) ? -1 : this.LabSptCodes.TryGetValue(code, out retVal) ? retVal : -1;
        }

        public string GetNextAvailLabSptCode(string code)
        {
            // Returns a code at least one step past the given one that is not yet a key in the
            // map.
            return GetNextAvailSptCode(this.LabSptCodes, code);
        }
        public void AddLabSptCode(string code, int id)
        {
            // The code goes in first, so a clash throws before the last-used ID is touched.
            AddSptCode(this.LabSptCodes, code, id, "L");
            // Compares with the field, not the property, so the document's value is not loaded
            // here: an unread -1 is replaced by any id of 0 or more, e.g. adding id 7 before any
            // read makes LastUsedLabSptID return 7.
            if (id > this._lastUsedLabSptID)
                this._lastUsedLabSptID = id;
        }
        public void ModifyLabSptCode(string oldCode, string newCode)
        {
            if (oldCode == newCode)
                return;
            // A null or unknown oldCode gives -1 and so the exception below.
            int id = this.GetLabSptIDFromCode(oldCode);
            if (id < 0)
                throw new Exception("Unable to find oldCode in ModifyLabSptCode");
            
            try
            {
                // The new code is added before the old one is removed, so on a clash the map still
                // holds oldCode with its ID; the caught exception gets OldCode filled in and is
                // rethrown with its original stack.
                AddSptCode(this.LabSptCodes, newCode, id, "L");
            }
            catch (DuplicateException ex)
            {
                ex.OldCode = oldCode;
                throw;
            }
            this.LabSptCodes.Remove(oldCode);
        }
        public void RemoveLabSptCode(string code)
        {
            // Removing a code that is not there does nothing, and the last-used ID is never
            // lowered.
            this.LabSptCodes.Remove(code);
        }
        #endregion

        #region MatSptCodes

        public int LastUsedMatSptID
        {
            get
            {
                // Same lazy read as for labor, from the material events.
                if (this._lastUsedMatSptID < 0)
                {
                    this._lastUsedMatSptID =
                        this._plDoc.SupportingEvents.MaterialSupportingEvents.GetLastUsedId();
                }
                return this._lastUsedMatSptID;
            }
        }
        public void ResetLastUsedMatSptID()
        {
            // Sets -1 so LastUsedMatSptID reads the document again.
            if (this._lastUsedMatSptID >= 0)
                this._lastUsedMatSptID = -1;
        }

        public Dictionary<string, int> MatSptCodes
        {
            get
            {
                // Built and guarded like LabSptCodes, from the material events; a failed build
                // leaves the map null and throws a plain Exception.
                lock (_matSptCodesLock)
                {
                    if (this._matSptCodes == null)
                    {
                        try
                        {
                            this._matSptCodes = new Dictionary<string, int>();
                            foreach (IMaterialSupportingEventDoc xdoc in
                                this._plDoc.SupportingEvents.MaterialSupportingEvents.Items)
                            {
                                this._matSptCodes.Add(xdoc.Code, xdoc.ID);
                            }
                        }
                        catch
                        {
                            this._matSptCodes = null;
                            throw new Exception("Duplicate material supporting event found in BuildMatSptIDCache");
                        }
                    }
                    return this._matSptCodes;
                }
            }
        }
        private object _matSptCodesLock = new object();

        public string GetMatSptCodeFromID(int id)
        {
            // Linear scan of the document's material events; null when no event has the ID.
            var eventDoc = _plDoc.SupportingEvents.MaterialSupportingEvents.Items.FirstOrDefault(t => t.ID == id);
            return eventDoc == null ? null : eventDoc.Code;
        }

        /// <summary>
        /// Look up an ID in the cache.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns -1 if not found in cache.</returns>
        public int GetMatSptIDFromCode(string code)
        {
            int retVal;
            // Null gives -1 without building the map; unknown codes also give -1.
            return (code == null) ? -1 : this.MatSptCodes.TryGetValue(code, out retVal) ? retVal : -1;
        }
        
        public string GetNextAvailMatSptCode(string code)
        {
            return GetNextAvailSptCode(this.MatSptCodes, code);
        }
        public void AddMatSptCode(string code, int id)
        {
            // A clash throws before the last-used ID changes; the field is compared directly, as
            // in AddLabSptCode.
            AddSptCode(this.MatSptCodes, code, id, "M");
            if (id > this._lastUsedMatSptID)
                this._lastUsedMatSptID = id;
        }
        public void ModifyMatSptCode(string oldCode, string newCode)
        {
            if (oldCode == newCode)
                return;
            // Add-then-remove order, as in ModifyLabSptCode, keeps oldCode mapped when newCode
            // clashes.
            int id = this.GetMatSptIDFromCode(oldCode);
            if (id < 0)
                throw new Exception("Unable to find oldCode in ModifyMatSptCode");
            
            try
            {
                AddSptCode(this.MatSptCodes, newCode, id, "M");
            }
            catch (DuplicateException ex)
            {
                ex.OldCode = oldCode;
                throw;
            }
            this.MatSptCodes.Remove(oldCode);
        }
        public void RemoveMatSptCode(string code)
        {
            this.MatSptCodes.Remove(code);
        }
        #endregion

        #region EquSptCodes

        public int LastUsedEquSptID
        {
            get
            {
                // Same lazy read as for labor, from the equipment events.
                if (this._lastUsedEquSptID < 0)
                {
                    this._lastUsedEquSptID =
                        this._plDoc.SupportingEvents.EquipmentSupportingEvents.GetLastUsedId();
                }
                return this._lastUsedEquSptID;
            }
        }
        public void ResetLastUsedEquSptID()
        {
            // Sets -1 so LastUsedEquSptID reads the document again.
            if (this._lastUsedEquSptID >= 0)
                this._lastUsedEquSptID = -1;
        }

        public Dictionary<string, int> EquSptCodes
        {
            get
            {
                // Built and guarded like LabSptCodes, from the equipment events.
                lock (_equSptCodesLock)
                {
                    if (this._equSptCodes == null)
                    {
                        try
                        {
                            this._equSptCodes = new Dictionary<string, int>();
                            foreach (IEquipmentSupportingEventDoc sptDoc in
                                this._plDoc.SupportingEvents.EquipmentSupportingEvents.Items)
                            {
                                this._equSptCodes.Add(sptDoc.Code, sptDoc.ID);
                            }
                        }
                        catch
                        {
                            this._equSptCodes = null;
                            throw new Exception("Duplicate equipment supporting event found in BuildEquSptIDCache");
                        }
                    }
                    return this._equSptCodes;
                }
            }
        }
        private object _equSptCodesLock = new object();

        public string GetEquSptCodeFromID(int id)
        {
            // Linear scan of the document's equipment events; null when no event has the ID.
            var eventDoc = _plDoc.SupportingEvents.EquipmentSupportingEvents.Items.FirstOrDefault(t => t.ID == id);
            return eventDoc == null ? null : eventDoc.Code;
        }

        /// <summary>
        /// Look up an ID in the cache.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns -1 if not found in cache.</returns>
        public int GetEquSptIDFromCode(string code)
        {
            int retVal;
            // Null gives -1 without building the map; unknown codes also give -1.
            return (code == null) ? -1 : this.EquSptCodes.TryGetValue(code, out retVal) ? retVal : -1;
        }

        public string GetNextAvailEquSptCode(string code)
        {
            return GetNextAvailSptCode(this.EquSptCodes, code);
        }
        public void AddEquSptCode(string code, int id)
        {
            // A clash throws before the last-used ID changes; the field is compared directly, as
            // for labor.
            AddSptCode(this.EquSptCodes, code, id, "E");
            if (id > this._lastUsedEquSptID)
                this._lastUsedEquSptID = id;
        }
        public void ModifyEquSptCode(string oldCode, string newCode)
        {
            if (oldCode == newCode)
                return;
            // Add-then-remove order, as in ModifyLabSptCode, keeps oldCode mapped when newCode
            // clashes.
            int id = this.GetEquSptIDFromCode(oldCode);
            if (id < 0)
                throw new Exception("Unable to find oldCode in ModifyEquSptCode");
            
            try
            {
                AddSptCode(this.EquSptCodes, newCode, id, "E");
            }
            catch (DuplicateException ex)
            {
                ex.OldCode = oldCode;
                throw;
            }
            this.EquSptCodes.Remove(oldCode);
        }
        public void RemoveEquSptCode(string code)
        {
            this.EquSptCodes.Remove(code);
        }
        #endregion

        private static string GetNextAvailSptCode(IDictionary<string, int> ht, string code)
        {
            // The do-while steps once before the first check, so the input itself is never
            // returned even when it is free; stepping then goes on until the map lacks the code.
            string nextCode = code;
            do
            {
                IncrementSptCode(ref nextCode);
            }
            while (ht.ContainsKey(nextCode));
            return nextCode;
        }
        private static void AddSptCode(IDictionary<string, int> ht, string code, int id, string div)
        {
            try
            {
                // Dictionary.Add leaves the map unchanged when it throws; any exception from it,
                // not only a duplicate key, becomes a DuplicateException of type SupportingEvent
                // with the division letter, the clashing code and the next free one.
                ht.Add(code, id);
            }
            catch
            {
                string nextAvailCode = GetNextAvailSptCode(ht, code);
                throw new DuplicateException("", code, nextAvailCode, DuplicateException.DuplicateType.SupportingEvent, div);
            }
        }

        private static void IncrementSptCode(ref string code)
        {
            // Codes are stepped by XStrings.IncrementCode within PLSpec.SptCode_Len.
            XStrings.IncrementCode(ref code, PLSpec.SptCode_Len);
        }

        #endregion

        #region Components
        /// <summary>
        /// Same rule as the supporting-event IDs: -1 means not yet read from the document.
        /// </summary>
        private int _lastUsedLabCmpID, _lastUsedMatCmpID, _lastUsedEquCmpID;
        /// <summary>
        /// Component maps by code and by ID, each null until first read; a by-code map and its
        /// by-ID partner are built from the same document collection but separately, so one can
        /// exist while the other is still null.
        /// </summary>
        private Dictionary<string, ILaborComponentDoc> _labCmps;
        private Dictionary<string, IMaterialComponentDoc> _matCmps;
        private Dictionary<string, IEquipmentComponentDoc> _equCmps;
        private Dictionary<int, ILaborComponentDoc> _labCmpsByID;
        private Dictionary<int, IMaterialComponentDoc> _matCmpsByID;
        private Dictionary<int, IEquipmentComponentDoc> _equCmpsByID;
        /// <summary>
        /// Per-code labor prices; this class never fills it, it only removes a code from it in
        /// RemoveLabCmpCode and sets it to null on reset.
        /// </summary>
        public Dictionary<string, LabCmpPricesInstance> _labCmpPrices;
        #region LabCmpCodes

        public int LastUsedLabCmpID
        {
            get
            {
                if (this._lastUsedLabCmpID < 0)
                {
                    this._lastUsedLabCmpID =
                        this._plDoc.Components.LaborComponents.GetLastUsedId();
                }
                return this._lastUsedLabCmpID;
            }
        }
        public void ResetLastUsedLabCmpID()
        {
            if (this._lastUsedLabCmpID >= 0)
                this._lastUsedLabCmpID = -1;
        }

        public Dictionary<string, ILaborComponentDoc> LabCmps
        {
            get
            {
                // Shares _labCmpsLock with LabCmpsByID, so the two labor builds never run at the
                // same time.
                lock (_labCmpsLock)
                {
                    if (this._labCmps == null)
                    {
                        try
                        {
                            // As with the supporting-event maps, a failure while filling leaves
                            // nothing cached.
                            this._labCmps = new Dictionary<string, ILaborComponentDoc>();
                            foreach (ILaborComponentDoc xdoc in
                                this._plDoc.Components.LaborComponents.Items)
                            {
                                // Keyed by Code; a second component with the same code makes Add
                                // throw and the catch drops the map.
                                this._labCmps.Add(xdoc.Code, xdoc);
                            }
                        }
                        catch
                        {
                            this._labCmps = null;
                            throw new Exception("Duplicate labor component found in BuildLabCmpCodesCache");
                        }
                    }
                    return this._labCmps;
                }
            }
        }
        public Dictionary<string, IMaterialComponentDoc> MatCmps
        {
            get
            {
                // Material components by code, built like LabCmps under _matCmpCodesLock, which
                // MatCmpsByID also takes.
                lock (_matCmpCodesLock)
                {
                    if (this._matCmps == null)
                    {
                        try
                        {
                            this._matCmps = new Dictionary<string, IMaterialComponentDoc>();
                            foreach (IMaterialComponentDoc xdoc in
                                this._plDoc.Components.MaterialComponents.Items)
                            {
                                this._matCmps.Add(xdoc.Code, xdoc);
                            }
                        }
                        catch
                        {
                            this._matCmps = null;
                            throw new Exception("Duplicate material component found in BuildMatCmpCodesCache");
                        }
                    }
                    return this._matCmps;
                }
            }
        }
        public Dictionary<string, IEquipmentComponentDoc> EquCmps
        {
            get
            {
                // Equipment components by code, built like LabCmps under _equCmpCodesLock, which
                // EquCmpsByID also takes.
                lock (_equCmpCodesLock)
                {
                    if (this._equCmps == null)
                    {
                        try
                        {
                            this._equCmps = new Dictionary<string, IEquipmentComponentDoc>();
                            foreach (IEquipmentComponentDoc xdoc in
                                this._plDoc.Components.EquipmentComponents.Items)
                            {
                                this._equCmps.Add(xdoc.Code, xdoc);
                            }
                        }
                        catch
                        {
                            this._equCmps = null;
                            throw new Exception("Duplicate equipment component found in BuildEquCmpCodesCache");
                        }
                    }
                    return this._equCmps;
                }
            }
        }
        public Dictionary<int, ILaborComponentDoc> LabCmpsByID
        {
            get
            {
                // Same labor components keyed by ID; here a repeated ID, not a repeated code, is
                // what makes the build fail.
                lock (_labCmpsLock)
                {
                    if (this._labCmpsByID == null)
                    {
                        try
                        {
                            this._labCmpsByID = new Dictionary<int, ILaborComponentDoc>();
                            foreach (ILaborComponentDoc xdoc in
                                this._plDoc.Components.LaborComponents.Items)
                            {
                                this._labCmpsByID.Add(xdoc.ID, xdoc);
                            }
                        }
                        catch
                        {
                            this._labCmpsByID = null;
                            throw new Exception("Duplicate labor component found in BuildLabCmpCodesCache");
                        }
                    }
                    return this._labCmpsByID;
                }
            }
        }
        public Dictionary<int, IMaterialComponentDoc> MatCmpsByID
        {
            get
            {
                // Material components keyed by ID, built under the same lock as MatCmps.
                lock (_matCmpCodesLock)
                {
                    if (this._matCmpsByID == null)
                    {
                        try
                        {
                            this._matCmpsByID = new Dictionary<int, IMaterialComponentDoc>();
                            foreach (IMaterialComponentDoc xdoc in
                                this._plDoc.Components.MaterialComponents.Items)
                            {
                                this._matCmpsByID.Add(xdoc.ID, xdoc);
                            }
                        }
                        catch
                        {
                            this._matCmpsByID = null;
                            throw new Exception("Duplicate material component found in BuildMatCmpCodesCache");
                        }
                    }
                    return this._matCmpsByID;
                }
            }
        }
        public Dictionary<int, IEquipmentComponentDoc> EquCmpsByID
        {
            get
            {
                // Equipment components keyed by ID, built under the same lock as EquCmps.
                lock (_equCmpCodesLock)
                {
                    if (this._equCmpsByID == null)
                    {
                        try
                        {
                            this._equCmpsByID = new Dictionary<int, IEquipmentComponentDoc>();
                            foreach (IEquipmentComponentDoc xdoc in
                                this._plDoc.Components.EquipmentComponents.Items)
                            {
                                this._equCmpsByID.Add(xdoc.ID, xdoc);
                            }
                        }
                        catch
                        {
                            this._equCmpsByID = null;
                            throw new Exception("Duplicate equipment component found in BuildEquCmpCodesCache");
                        }
                    }
                    return this._equCmpsByID;
                }
            }
        }
        private object _labCmpsLock = new object();
        private object _matCmpCodesLock = new object();
        private object _equCmpCodesLock = new object();

        public string GetLabCmpCodeFromID(int id)
        {
            ILaborComponentDoc doc;
            // Code is read from the component object itself, so the result follows that object
            // rather than the key it sits under in LabCmps; an unknown id leaves doc null and
            // gives null.
            this.LabCmpsByID.TryGetValue(id, out doc);
            if (doc == null)
                return null;
            return doc.Code;
        }

        /// <summary>
        /// Look up a component in the cache.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns null if not found in cache.</returns>
        public ILaborComponentDoc GetLabCmpIDFromCode(string code)
        {
            ILaborComponentDoc retVal;
            // Returns the component document itself, or null for a null or unknown code.
            return (code == null) ? null : this.LabCmps.TryGetValue(code, out retVal) ? retVal : null;
        }

        public string GetNextAvailLabCmpCode(string code)
        {
            // ContainsKey is passed as a predicate so one search serves all three component maps,
            // whose value types differ.
            return GetNextAvailCmpCode(this.LabCmps.ContainsKey, code);
        }
        public void AddLabCmpCode(string code, ILaborComponentDoc cmp, int id)
        {
            // The code map is updated first, so a clash throws before the ID map changes; the ID
            // entry is then set with the indexer, which replaces any component already under that
            // id.
            AddCmpCode(this.LabCmps, code, cmp, "L");
            this.LabCmpsByID[id] = cmp;
            if (id > this._lastUsedLabCmpID)
                this._lastUsedLabCmpID = id;
        }
        public void ModifyLabCmpCode(string oldCode, string newCode)
        {
            if (oldCode == newCode)
                return;
            ILaborComponentDoc cmp = this.GetLabCmpIDFromCode(oldCode);
            if (cmp == null)
                throw new Exception("Unable to find oldCode in ModifyLabCmpCode");
            
            try
            {
                // Only the code map changes: the component keeps its ID, so LabCmpsByID needs no
                // update, and adding before removing keeps the old entry when newCode clashes.
                AddCmpCode(this.LabCmps, newCode, cmp, "L");
            }
            catch (DuplicateException ex)
            {
                ex.OldCode = oldCode;
                throw;
            }
            this.LabCmps.Remove(oldCode);
        }
        public void RemoveLabCmpCode(string code, int id)
        {
            // Both maps and, when prices have been built, the price entry for the code are
            // removed; missing keys are ignored.
            this.LabCmps.Remove(code);
            this.LabCmpsByID.Remove(id);
            if (_labCmpPrices != null)
            {
                _labCmpPrices.Remove(code);
            }
        }

        #endregion

        #region LabCmpPricesInstance class

        /// <summary>
        /// Three labor amounts kept per component code in _labCmpPrices, stored in the order the
        /// constructor takes them: base, markup, burden.
        /// </summary>
        public class LabCmpPricesInstance
        {
            public double LabBase;
            public double LabMarkup;
            public double LabBrd;
            public LabCmpPricesInstance(double baseAmt, double markup, double burden)
            {
                LabBase = baseAmt;
                LabMarkup = markup;
                LabBrd = burden;
            }
        }
        public object _lockLabCmpPricesForAdd = new object();
        public void ResetLaborComponentPrices()
        {
            // Dropping the whole map, rather than clearing it, puts it back in its unbuilt null
            // state.
            this._labCmpPrices = null;
        }
        #endregion // LabCmpPricesInstance class

        #region MatCmpCodes

        public string GetMatCmpCodeFromID(int id)
        {
            IMaterialComponentDoc doc;
            // As for labor, the code comes from the component object; an unknown id gives null.
            this.MatCmpsByID.TryGetValue(id, out doc);
            if (doc == null)
                return null;
            return doc.Code;
        }

        /// <summary>
        /// Look up a component in the cache.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns null if not found in cache.</returns>
        public IMaterialComponentDoc GetMatCmpIDFromCode(string code)
        {
            IMaterialComponentDoc retVal;
            // Returns the component document, or null for a null or unknown code.
            return (code == null) ? null : this.MatCmps.TryGetValue(code, out retVal) ? retVal : null;
        }

        public string GetNextAvailMatCmpCode(string code)
        {
            return GetNextAvailCmpCode(this.MatCmps.ContainsKey, code);
        }
        public void AddMatCmpCode(string code, IMaterialComponentDoc cmp, int id)
        {
            // Code map first, so a clash throws before the ID map changes; the indexer then
            // replaces any component under that id.
            AddCmpCode(this.MatCmps, code, cmp, "M");
            this.MatCmpsByID[id] = cmp;
            if (id > this._lastUsedMatCmpID)
                this._lastUsedMatCmpID = id;
        }
        public void ModifyMatCmpCode(string oldCode, string newCode)
        {
            if (oldCode == newCode)
                return;
            IMaterialComponentDoc cmp = this.GetMatCmpIDFromCode(oldCode);
            if (cmp == null)
                throw new Exception("Unable to find oldCode in ModifyMatCmpCode");
            
            try
            {
                // Only the code map changes, since the component's ID stays the same; the old
                // entry survives a clash.
                AddCmpCode(this.MatCmps, newCode, cmp, "M");
            }
            catch (DuplicateException ex)
            {
                ex.OldCode = oldCode;
                throw;
            }
            this.MatCmps.Remove(oldCode);
        }
        public void RemoveMatCmpCode(string code, int id)
        {
            // Unlike RemoveLabCmpCode there is no price map to touch here.
            this.MatCmps.Remove(code);
            this.MatCmpsByID.Remove(id);
        }

        #endregion

        #region EquCmpCodes

        public string GetEquCmpCodeFromID(int id)
        {
            IEquipmentComponentDoc doc;
            // As for labor, the code comes from the component object; an unknown id gives null.
            this.EquCmpsByID.TryGetValue(id, out doc);
            if (doc == null)
                return null;
            return doc.Code;
        }

        /// <summary>
        /// Look up a component in the cache.
        /// </summary>
        /// <param name="code"></param>
        /// <returns>Returns null if not found in cache.</returns>
        public IEquipmentComponentDoc GetEquCmpIDFromCode(string code)
        {
            IEquipmentComponentDoc retVal;
            // Returns the component document, or null for a null or unknown code.
            return (code == null) ? null : this.EquCmps.TryGetValue(code, out retVal) ? retVal : null;
        }

        public string GetNextAvailEquCmpCode(string code)
        {
            return GetNextAvailCmpCode(this.EquCmps.ContainsKey, code);
        }

        public void AddEquCmpCode(string code, IEquipmentComponentDoc cmp, int id)
        {
            // Code map first, so a clash throws before the ID map changes; the indexer then
            // replaces any component under that id.
            AddCmpCode(this.EquCmps, code, cmp, "E");
            this.EquCmpsByID[id] = cmp;
            if (id > this._lastUsedEquCmpID)
                this._lastUsedEquCmpID = id;
        }
        public void ModifyEquCmpCode(string oldCode, string newCode)
        {
            if (oldCode == newCode)
                return;
            IEquipmentComponentDoc cmp = this.GetEquCmpIDFromCode(oldCode);
            if (cmp == null)
                throw new Exception("Unable to find oldCode in ModifyEquCmpCode");
            
            try
            {
                // Only the code map changes, since the component's ID stays the same; the old
                // entry survives a clash.
                AddCmpCode(this.EquCmps, newCode, cmp, "E");
            }
            catch (DuplicateException ex)
            {
                ex.OldCode = oldCode;
                throw;
            }
            this.EquCmps.Remove(oldCode);
        }
        public void RemoveEquCmpCode(string code, int id)
        {
            this.EquCmps.Remove(code);
            this.EquCmpsByID.Remove(id);
        }

        #endregion

        public void ResetLastUsedMatCmpID()
        {
            // Sets -1 so LastUsedMatCmpID reads the document again.
            if (this._lastUsedMatCmpID >= 0)
                this._lastUsedMatCmpID = -1;
        }

        public void ResetLastUsedEquCmpID()
        {
            // Sets -1 so LastUsedEquCmpID reads the document again.
            if (this._lastUsedEquCmpID >= 0)
                this._lastUsedEquCmpID = -1;
        }

        public int LastUsedMatCmpID
        {
            get
            {
                // Read from the material components once, then cached until a reset.
                if (this._lastUsedMatCmpID < 0)
                {
                    this._lastUsedMatCmpID =
                        this._plDoc.Components.MaterialComponents.GetLastUsedId();
                }
                return this._lastUsedMatCmpID;
            }
        }

        public int LastUsedEquCmpID
        {
            get
            {
                // Read from the equipment components once, then cached until a reset.
                if (this._lastUsedEquCmpID < 0)
                {
                    this._lastUsedEquCmpID =
                        this._plDoc.Components.EquipmentComponents.GetLastUsedId();
                }
                return this._lastUsedEquCmpID;
            }
        }

        private static string GetNextAvailCmpCode(Func<string, bool> containsKey, string code)
        {
            // Same search as for supporting events: at least one step, then on until the predicate
            // reports the code free, stepping within PLSpec.CmpCode_Len.
            string nextCode = code;
            do
            {
                IncrementCmpCode(ref nextCode);
            }
            while (containsKey(nextCode));
            return nextCode;
        }

        private static void AddCmpCode<T>(IDictionary<string, T> ht, string code, T item, string div)
        {
            try
            {
                // Any exception from Add becomes a DuplicateException of type Component with the
                // code, the next free code and the division letter; the map is left as it was.
                ht.Add(code, item);
            }
            catch
            {
                string nextAvailCode = GetNextAvailCmpCode(ht.ContainsKey, code);
                throw new DuplicateException("", code, nextAvailCode, DuplicateException.DuplicateType.Component, div);
            }
        }

        private static void IncrementCmpCode(ref string code)
        {
            XStrings.IncrementCode(ref code, PLSpec.CmpCode_Len);
        }
        #endregion
        #region Items
        /// <summary>
        /// Static, so item-map builds are serialized across every Cache instance, not only this
        /// one.
        /// </summary>
        private static readonly object _itemCodesSyncObj = new object();
        /// <summary>
        /// Items keyed by Item.BuildCode(category, selector); an empty map is treated as not yet
        /// built.
        /// </summary>
        private Dictionary<string, IItemDoc> _itemCodes;
        /// <summary>
        /// Sketch group number to the item keys in it; filled during the build and kept in step by
        /// ChangeItem and RemoveItem.
        /// </summary>
        private Dictionary<int, List<string>> _sketchGroups;
        /// <summary>
        /// Sorted copy of the item keys, null when it must be rebuilt; adding, removing and
        /// changing items set it to null.
        /// </summary>
        private List<string> _itemList;
        public bool _actOnheaders;


        public bool GetItemFromKey(string cat, string sel, out IItemDoc item)
        {
            // Builds the item map if it is empty, then looks up the key formed from category and
            // selector; item is null when it is absent.
            this.BuildItemCodesCache();
            string key = Item.BuildCode(cat, sel);

            IItemDoc itemDoc;
            bool found = this._itemCodes.TryGetValue(key, out itemDoc);
            if (found)
            {
                item = itemDoc;
                return true;
            }
            item = null;
            return false;
        }

        public bool GetItemByItemId(string itemId, out IItemDoc item)
        {
            this.BuildItemCodesCache();
            // An empty itemId returns false without searching; any other value copies the values
            // to a list and scans for the first item with that ItemId, a pass over every cached
            // item.
            if (itemId != "")
            {
                var itemDoc = this._itemCodes.Values.ToList().FirstOrDefault(x => x.ItemId == itemId);
                if (itemDoc == null)
                {
                    item = null;
                    return false;
                }
                item = itemDoc;
                return true;
            }
            item = null;
            return false;
        }


        /// <summary>
        /// Look up an item in the cache.
        /// </summary>
        /// <param name="key"></param>
        /// <returns>Returns null if not found</returns>
        public IItemDoc GetItemFromKey(string key)
        {
            this.BuildItemCodesCache();
            IItemDoc item;
            // Builds the map first; a null key gives null without a lookup.
            return (key == null) ? null : this._itemCodes.TryGetValue(key, out item) ? item : null;
        }
        public bool GetItemCodesFromSketchGroup(int group, ref List<string > list)
        {
            // Hands back the cache's own list for the group, so changes the caller makes to it
            // change the cache; the item map is not built here, and list is left as passed when
            // the group is unknown.
            if (this._sketchGroups.ContainsKey(group))
            {
                list = this._sketchGroups[group];
                return true;
            }
            return false;

        }
        /// <summary>
        /// Checks to see if the item exists in the cache.
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="sel"></param>
        /// <returns>Returns false if not found</returns>
        public bool ItemExists(string cat, string sel)
        {
            // Builds the map first so the check sees the document's items.
            this.BuildItemCodesCache();
            string key = Item.BuildCode(cat, sel);
            return this._itemCodes.ContainsKey(key);
        }

        public string GetNextAvailItemCode(string itemCode)
        {
            // Works on the map as it stands, without building it; at least one step, then on while
            // the key is taken, within PLSpec.ItemCode_Len.
            string nextKey = itemCode;
            do
            {
                IncrementItemKey(ref nextKey);
            }
            while (this._itemCodes.ContainsKey(nextKey));
            return nextKey;
        }

        public void AddItem(IItemDoc item)
        {
            this.AddItem(item, true);
        }

        public void AddItem(IItemDoc item, bool allowRebuild)
        {
            // When the map is empty and rebuilding is allowed, the document is loaded first so the
            // new item is checked against the existing ones; with allowRebuild false the item can
            // become the only entry, and since an empty map means unbuilt, later lookups then skip
            // the build.
            if ((this._itemCodes.Count == 0) & allowRebuild)
            {
                this.BuildItemCodesCache();
            }
            string itemKey = Item.BuildCode(item.Category, item.Selector);
            try
            {
                // Only the code map is updated here; sketch-group lists are not touched, and a
                // clash leaves the map unchanged and is reported with the next free key.
                this._itemCodes.Add(itemKey, item);
            }
            catch
            {
                string nextAvailKey = this.GetNextAvailItemCode(itemKey);
                throw new DuplicateException("", itemKey, nextAvailKey, DuplicateException.DuplicateType.Item);
            }
            this._itemList = null;
        }

        public void AddItemFromBuildItemCodes(IItemDoc item)
        {

            // Items with an empty selector are skipped and so never appear in the cache.
            if (item.Selector.Length > 0)
            {
                // The code goes like: "categoryselector"
                string itemKey = Item.BuildCode(item.Category, item.Selector);
                var group = item.SketchGroup;

                try
                {
                    // The key goes in before the sketch-group list, so a duplicate throws before
                    // any group entry is made; a new group gets a fresh one-entry list.
                    this._itemCodes.Add(itemKey, item);
                    if (this._sketchGroups.ContainsKey(group))
                    {
                        this._sketchGroups[group].Add(itemKey);
                    }
                    else
                    {
                        var list = new List<string>();
                        list.Add(itemKey);
                        this._sketchGroups.Add(group, list);
                    }
                }
                catch
                {
                    string nextAvailKey = this.GetNextAvailItemCode(itemKey);
                    throw new DuplicateException("", itemKey, nextAvailKey, DuplicateException.DuplicateType.Item);
                }
            }
        }
        private static void IncrementItemKey(ref string key)
        {
            XStrings.IncrementCode(ref key, PLSpec.ItemCode_Len);
        }

        /// <summary>
        /// This function builds a cache of all Items within the plDoc.
        /// </summary>
        private void BuildItemCodesCache()
        {
            lock (_itemCodesSyncObj)
            {
                // Runs only while the map is empty, so a document with no cacheable items is
                // walked again on every call.
                if (this._itemCodes.Count == 0)
                {
                    IItemsDoc plItems = this._plDoc.ItemTree.Items;
                    try
                    {
                        BuildItemCodesCache(plItems);
                    }
                    catch
                    {
                        // Clearing both maps on any failure puts the cache back in its unbuilt
                        // state, so the next call retries the whole walk.
                        this._itemCodes.Clear();
                        this._sketchGroups.Clear();
                        throw;
                    }
                }
            }
        }

        private void BuildItemCodesCache(IItemsDoc items)
        {
            // Depth-first: the items at this level first, then each header's subtree in turn.
            foreach (IItemDoc item in items.Items)
            {
                this.AddItemFromBuildItemCodes(item);
            }
            foreach (IHeaderDoc header in items.Headers)
            {
                // L1 - RECURSION
                this.BuildItemCodesCache(header.Items);
            }
        }

        public List<string> GetCompleteItemList()
        {
            // The same list instance is returned until an add, remove or change sets it to null,
            // so all callers share it.
            if (this._itemList != null)
            {
                return this._itemList;
            }

            this.BuildItemCodesCache();
            this._itemList = new List<string>(this._itemCodes.Count);
            this._itemList.AddRange(this._itemCodes.Keys);
            // Sorted with the default string comparer.
            this._itemList.Sort();
            return this._itemList;
        }

        /// <summary>
        /// The Level 1 base burden uses a slightly different accumulation premise than most.
        /// This function returns the accumulated rate of all the L1 burdens.
        /// </summary>
        /// <returns></returns>
        private double CalculateBaseBurdenAccumRate()
        {
            List<double> hackaDoozie = new List<double>();

            // Collects every burden rate in document order and lets Calculate.GlobalBrdRateSum
            // combine them.
            foreach (IBurdenTaxDoc burdenDoc in this._plDoc.BurdenTaxes.Items)
            {
                hackaDoozie.Add(burdenDoc.Rate);
            }
            return Calculate.GlobalBrdRateSum(hackaDoozie);
        }

        public double BaseBurdenAccumRate
        {
            get
            {
                // Computed once and kept until ResetBurdenAccumRate sets it back to null.
                if (!this._baseBurdenAccumRate.HasValue)
                {
                    this._baseBurdenAccumRate = this.CalculateBaseBurdenAccumRate();
                }
                return this._baseBurdenAccumRate.Value;
            }
        }
        private double? _baseBurdenAccumRate;

        public void ResetBurdenAccumRate()
        {
            // Also drops the labor price map, so neither keeps values from before the reset.
            this._baseBurdenAccumRate = null;
            this.ResetLaborComponentPrices();
        }
        #endregion
        #region removecovers

        public void RemoveItem(IItemDoc itemDoc)
        {
            // Removes the key and its sketch-group entry; a missing key is ignored, and the map is
            // not built first.
            string key = Item.BuildCode(itemDoc.Category, itemDoc.Selector);
            var group = itemDoc.SketchGroup;
            this._itemCodes.Remove(key);
            if (this._sketchGroups.ContainsKey(group))
            {
                this._sketchGroups[group].Remove(key);
            }
            this._itemList = null;            
        }

        /// <summary>
        /// This function is used for actions that delete headers.  The children of the
        /// header will be removed recursively.
        /// </summary>
        /// <param name="hdr"></param>
        public void RemoveHeader(IHeaderDoc hdr)
        {
            // Walks the header's subtree depth-first and removes each item's cache entry; the
            // document itself is not changed.
            IItemsDoc items = hdr.Items;
            foreach (IItemDoc itemDoc in items.Items)
            {
                this.RemoveItem(itemDoc);
            }
            foreach (IHeaderDoc child in items.Headers)
            {
                // L1 - RECURSION
                this.RemoveHeader(child);
            }
        }

        /// <summary>
        /// This function is used for actions that modify items/item key dependent stuff,
        /// including the cache.  The children of the header will be changed recursively.
        /// It's possible for a change header operation to fail after some items have
        /// been changed if a duplicate item is found.
        /// </summary>
        /// <param name="hdr"></param>
        public void ChangeHeaderCategory(IHeaderDoc hdr, string oldCat, string newCat)
        {
            try
            {
                this.ChangeHeaderCategory(hdr.Items, oldCat, newCat);
            }
            catch (Exception)
            {
                // Undoes the change by running the same walk with the categories swapped. The item
                // that failed was never moved; the reverse walk stops at it with a duplicate error,
                // as the clashing item holds its new key, and that exception replaces the original
                // one.
                this.ChangeHeaderCategory(hdr.Items, newCat, oldCat);
                throw;
            }
        }

        private void ChangeHeaderCategory(IItemsDoc items, string oldCat, string newCat)
        {
            // Same depth-first walk as the build, moving each item's key from oldCat to newCat.
            foreach (IItemDoc itemDoc in items.Items)
            {
                this.ChangeItemCategory(itemDoc, oldCat, newCat);
            }
            foreach (IHeaderDoc child in items.Headers)
            {
                // L1 - RECURSION
                this.ChangeHeaderCategory(child.Items, oldCat, newCat);
            }
        }

        public void ChangeItemCategory(IItemDocBase item, string oldCat, string newCat)
        {
            // A base item that is not an IItemDoc has no selector, so an empty one is used on both
            // sides and only the category part of the key differs.
            var sel = (item is IItemDoc) ? ((IItemDoc)item).Selector : "";
            
            this.ChangeItem(oldCat, sel, newCat, sel);
        }

        private void ChangeItem(
            string oldCat, string oldSel,
            string newCat, string newSel)
        {
            // Built first so the lookups see the document's items.
            this.BuildItemCodesCache();
            string oldKey = Item.BuildCode(oldCat, oldSel);
            string newKey = Item.BuildCode(newCat, newSel);
            // Equal keys, e.g. when oldCat equals newCat, need no work.
            if (newKey == oldKey)
                return;
            // One might think that the item could've been deleted,
            // but that's only possible using EIS.  Otherwise change is
            // failed if the item field becomes invalid and deletion
            // through the UI is not allowed (at this point).
            IItemDoc item;
            // An old key that is not cached is left alone without error.
            if (!this._itemCodes.TryGetValue(oldKey, out item))
                return;
            try
            {
                // Adding the new key before removing the old one means a clash throws while the
                // item is still under oldKey; the new key joins the sketch-group list only if the
                // group already has one.
                this._itemCodes.Add(newKey, item);
                var group = item.SketchGroup;
                if (this._sketchGroups.ContainsKey(group))
                {
                    this._sketchGroups[group].Add(newKey);
                }
                this._itemCodes.Remove(oldKey);
                if (this._sketchGroups.ContainsKey(group))
                {
                    this._sketchGroups[group].Remove(oldKey);
                }
            }
            catch
            {
                // Finds the next free key after newKey, as GetNextAvailItemCode does, and reports
                // the old key as well as the wanted one.
                string nextAvailKey = newKey;
                do
                {
                    IncrementItemKey(ref nextAvailKey);
                }
                while (this._itemCodes.ContainsKey(nextAvailKey));
                throw new DuplicateException(oldKey, newKey, nextAvailKey, DuplicateException.DuplicateType.Item);
            }
            // Reached only after a successful move.
            this._itemList = null;
        }
        #endregion
    }
}
