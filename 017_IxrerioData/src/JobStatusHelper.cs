/*
 * Finds and parses job status metadata held as DATASET_GROUP elements, and keeps a static cache of
 * those groups keyed by dataset name. GetDatasetGroup locates a group in a loaded document,
 * UnmarshallJobStatusData turns a group into plain arrays and dictionaries, and the cache methods
 * let later lookups skip the document. Every cache write raises CacheChanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixrerio.Data
{
    public class JobStatusHelper
    {
        public static event System.Action CacheChanged;

        private static Dictionary<string, XElement> _cachedDatasetGroups;

        public static XElement GetDatasetGroup(string dataset, XDocument document)
        {
            // Searches groups at any depth but checks only their direct DATASET children. The
            // first group holding an exact value match wins, and a null document yields null.
            return document?.Descendants("DATASET_GROUP").FirstOrDefault(
                dsGroup =>
                {
                    IEnumerable<XElement> matches = from element in dsGroup.Elements("DATASET") where element.Value == dataset select element;
                    return matches.Any();
                });
        }

        public static void UnmarshallJobStatusData(
                                                XElement datasetGroup,
                                                    out string[] datasets,
                                                    out Dictionary<string, string> labelTranslations,
                                                    out Dictionary<int, Dictionary<string, string>> selections)
        {
            datasets = null;
            labelTranslations = null;
            selections = null;
            if (datasetGroup == null)
            {
                return;
            }

            datasets =
                (from el in datasetGroup.Elements("DATASET") select el.Value).Where(val => val.Length > 0).ToArray();

            // The group needs a LABEL child, since Attributes is called on it directly. Attributes
            // with empty values are dropped, and keys use the local name without namespace.
            labelTranslations =
                (from a in datasetGroup.Element("LABEL").Attributes()
                 where a.Value.Length > 0
                 select a).ToDictionary(a => a.Name.LocalName, a => a.Value);

            selections = new Dictionary<int, Dictionary<string, string>>();
            // Each SELECTION needs an integer id attribute, or int.Parse throws, and ids must be
            // unique, or Add throws. For example, a SELECTION with id 3, en set to Open and fr
            // empty yields selections[3] mapping only en to Open.
            foreach (XElement selement in datasetGroup.Descendants("SELECTION"))
            {
                int id = int.Parse(selement.Attribute("id").Value);
                Dictionary<string, string> translations = new Dictionary<string, string>();
                selections.Add(id, translations);
                foreach (XAttribute attr in selement.Attributes())
                {
                    if (attr.Name.LocalName != "id" && attr.Value.Length > 0)
                    {
                        translations.Add(attr.Name.LocalName, attr.Value);
                    }
                }
            }
        }

        public static void CacheDatasetGroup(string dataset, XElement datasetGroup)
        {
            if (_cachedDatasetGroups == null)
            {
                _cachedDatasetGroups = new Dictionary<string, XElement>();
            }
            // The indexer overwrites any group already cached for this dataset, and the event
            // still fires.
            _cachedDatasetGroups[dataset] = datasetGroup;
            if (CacheChanged != null)
            {
                CacheChanged();
            }
        }

        /// <summary>
        /// Returns null both when the dataset is absent and when null was cached for it;
        /// CheckCacheContainsDataset tells these two cases apart.
        /// </summary>
        public static XElement GetCachedDatasetGroup(string dataset)
        {
            if (!CheckCacheContainsDataset(dataset))
            {
                return null;
            }
            return _cachedDatasetGroups[dataset];
        }

        public static bool CheckCacheContainsDataset(string dataset)
        {
            if (_cachedDatasetGroups == null)
            {
                return false;
            }
            if (!_cachedDatasetGroups.ContainsKey(dataset))
            {
                return false;
            }
            return true;
        }
    }
}
