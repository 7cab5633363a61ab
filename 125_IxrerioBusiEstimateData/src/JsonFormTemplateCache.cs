/*
 * Caches custom form JSON records by version id, plus a map from each template id to its version
 * id, so repeat lookups answer straight from memory. A lookup that misses puts its callback in a
 * queue under the requested id, fetches through RemoveMe_CustomFormsCacheStub, stores the result
 * and then drains that id's queue. A request for an id whose fetch is still pending only joins
 * that queue instead of fetching again. Selection items are loaded from the profile code given to
 * the constructor; they also seed the template-to-version map, and selection callbacks queued
 * before that load returns are answered when it does.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.EstimateData
{
    public class JsonFormTemplateCache
    {
        /// <summary>
        /// Stays null until the profile load returns, and also if that load yields null;
        /// GetSelectionItemsAsync reports success only when this is non-null.
        /// </summary>
        private List<CustomFormJsonSelectionItem> _selectionItems;
        /// <summary>
        /// Set once the selection-item load has run, whether or not it produced items; until then,
        /// callers are queued instead of answered.
        /// </summary>
        private bool _selectionItemsCallReturned;
        /// <summary>
        /// Records as fetched, keyed by version id; entries are only added, never replaced.
        /// </summary>
        private readonly Dictionary<string, CustomFormJsonRecord> _customFormRecordByVersionId = new Dictionary<string, CustomFormJsonRecord>();
        /// <summary>
        /// Seeded from selection items and overwritten by each template-id fetch that yields a
        /// version id.
        /// </summary>
        private readonly Dictionary<string, string> _mostRecentVersionIdByTemplateId = new Dictionary<string, string>();
        private readonly Queue<Action<bool, List<CustomFormJsonSelectionItem>>> _selectionItemOnCompleteQueue = new Queue<Action<bool, List<CustomFormJsonSelectionItem>>>();
        /// <summary>
        /// A key exists only while a fetch for that id is pending and is removed after its
        /// callbacks run.
        /// </summary>
        private readonly Dictionary<string, Queue<Action<bool, CustomFormJsonRecord>>> _templateIdOnCompleteQueueByTemplateId = new Dictionary<string, Queue<Action<bool, CustomFormJsonRecord>>>();
        private readonly Dictionary<string, Queue<Action<bool, CustomFormJsonRecord>>> _versionIdCompleteQueueByVersionId = new Dictionary<string, Queue<Action<bool, CustomFormJsonRecord>>>();

        private readonly object _selectionItemOnCompleteQueueLock = new object();
        private readonly object _templateIdOnCompleteQueueLock = new object();
        private readonly object _versionIdOnCompleteQueueLock = new object();

        public JsonFormTemplateCache(string profileCode)
        {
            if (!string.IsNullOrEmpty(profileCode))
            {
                SetSelectionItemsAsync(profileCode);
            }
        }

        public JsonFormTemplateCache()
        {

        }

        public void GetByTemplateIdAsync(string templateId, Action<bool, CustomFormJsonRecord> onComplete)
        {
            // A hit needs both the version mapping and the record itself; a mapping seeded only
            // from selection items still falls through to a fetch.
            if (_mostRecentVersionIdByTemplateId.ContainsKey(templateId) && _customFormRecordByVersionId.ContainsKey(_mostRecentVersionIdByTemplateId[templateId]))
            {
                var recordToReturn = _mostRecentVersionIdByTemplateId[templateId];
                onComplete(true, _customFormRecordByVersionId[recordToReturn]);
                return;
            }

            // A fetch for this template is already pending, so wait for its result.
            if (_templateIdOnCompleteQueueByTemplateId.ContainsKey(templateId))
            {
                _templateIdOnCompleteQueueByTemplateId[templateId].Enqueue(onComplete);
                return;
            }

            var queue = new Queue<Action<bool, CustomFormJsonRecord>>();
            queue.Enqueue(onComplete);
            _templateIdOnCompleteQueueByTemplateId.Add(templateId, queue);

            // The template id is passed as both arguments; the result is processed right away,
            // which also runs this caller's callback.
            var record = RemoveMe_CustomFormsCacheStub.GetCustomFormJsonRecordById(templateId, templateId);
            ProcessTemplateReceivedByTemplateId(templateId, record);
        }

        public void GetByVersionIdAsync(string versionId, string templateId, Action<bool, CustomFormJsonRecord> onComplete)
        {
            if (_customFormRecordByVersionId.ContainsKey(versionId))
            {
                onComplete(true, _customFormRecordByVersionId[versionId]);
                return;
            }

            if (_versionIdCompleteQueueByVersionId.ContainsKey(versionId))
            {
                _versionIdCompleteQueueByVersionId[versionId].Enqueue(onComplete);
                return;
            }

            var queue = new Queue<Action<bool, CustomFormJsonRecord>>();
            queue.Enqueue(onComplete);
            _versionIdCompleteQueueByVersionId.Add(versionId, queue);

            // ProcessTemplateReceivedByVersionId stores the record and runs every callback queued
            // for this version, this caller's included.
            var record = RemoveMe_CustomFormsCacheStub.GetCustomFormJsonRecordById(versionId, templateId);
            ProcessTemplateReceivedByVersionId(versionId, record);
        }

        public void GetSelectionItemsAsync(Action<bool, List<CustomFormJsonSelectionItem>> onComplete)
        {
            if (_selectionItemsCallReturned)
            {
                onComplete(_selectionItems != null, _selectionItems);
                return;
            }

            _selectionItemOnCompleteQueue.Enqueue(onComplete);
        }

        private void SetSelectionItemsAsync(string profileCode)
        {
            var items = RemoveMe_CustomFormsCacheStub.GetSelectionItems(profileCode);
            _selectionItems = items;

            // The first item per template wins and existing entries stay: items (T1,V2) then
            // (T1,V1) map T1 to V2.
            _selectionItems?.ForEach((item) =>
            {
                if (!_mostRecentVersionIdByTemplateId.ContainsKey(item.TemplateId))
                {
                    _mostRecentVersionIdByTemplateId.Add(item.TemplateId, item.VersionId);
                }
            });

            _selectionItemsCallReturned = true;

            lock (_selectionItemOnCompleteQueueLock)
            {
                while (_selectionItemOnCompleteQueue.Count != 0)
                {
                    var onComplete = _selectionItemOnCompleteQueue.Dequeue();
                    // A null list reaches every waiter as (false, null).
                    onComplete(items != null, items);
                }
            }
        }

        private void ProcessTemplateReceivedByVersionId(string versionId, CustomFormJsonRecord record)
        {
            // The record is stored as returned, even if null, so later lookups of this version get
            // it from the cache.
            if (!_customFormRecordByVersionId.ContainsKey(versionId))
            {
                _customFormRecordByVersionId.Add(versionId, record);
            }

            lock (_versionIdOnCompleteQueueLock)
            {
                while (_versionIdCompleteQueueByVersionId[versionId].Count != 0)
                {
                    var onComplete = _versionIdCompleteQueueByVersionId[versionId].Dequeue();
                    onComplete(true, record);
                }

                _versionIdCompleteQueueByVersionId.Remove(versionId);
            }
        }

        private void ProcessTemplateReceivedByTemplateId(string templateId, CustomFormJsonRecord record)
        {
            // Only a record with a template id is cached, that id serving as its version id;
            // otherwise nothing is stored, but waiters still get (true, record).
            if (record?.Template?.Id != null)
            {
                var versionId = record.Template.Id;

                if (!_customFormRecordByVersionId.ContainsKey(versionId))
                {
                    _customFormRecordByVersionId.Add(versionId, record);
                }

                // Unlike the selection-item seeding, a fetch replaces the mapping: fetching T1
                // that returns version V7 makes T1 point at V7 from then on.
                if (!_mostRecentVersionIdByTemplateId.ContainsKey(templateId))
                {
                    _mostRecentVersionIdByTemplateId.Add(templateId, versionId);
                }
                else
                {
                    _mostRecentVersionIdByTemplateId[templateId] = versionId;
                }
            }

            lock (_templateIdOnCompleteQueueLock)
            {
                while (_templateIdOnCompleteQueueByTemplateId[templateId].Count != 0)
                {
                    var onComplete = _templateIdOnCompleteQueueByTemplateId[templateId].Dequeue();
                    onComplete(true, record);
                }

                // Removing the queue lets the next miss for this template start a new fetch.
                _templateIdOnCompleteQueueByTemplateId.Remove(templateId);
            }
        }
    }
}
