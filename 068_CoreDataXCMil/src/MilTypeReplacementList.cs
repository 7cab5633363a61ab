/*
 * Maps each source mil type number to a list of replacement types with weights, kept in a
 * SerializableDictionary and written as XML. DataContractSerializer handles the list through its
 * IXmlSerializable members, which hand off to the dictionary's own reader and writer. File Save
 * and Load wrap the stream work in XCMilUseTracker Increment and Decrement on the path from
 * XCMilPaths. The string forms skip that, and LoadFromString returns an empty list on any failure.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Core.Data.XCMil
{
    [DataContract]
    public class MilTypeReplacement
    {
        [DataMember]
        public int ReplacementType { get; set; }
        [DataMember]
        public int ReplacementWeight { get; set; }
    }

    [XmlRoot("MilTypeReplacementList")]
    public class MilTypeReplacementList : IXmlSerializable
    {
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader starts on the list's own element. An empty one is consumed and leaves the
        /// dictionary empty; otherwise the inner dictionary is read, then the list's end element,
        /// so the reader ends after it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var serializer = new DataContractSerializer(typeof(SerializableDictionary<int, List<MilTypeReplacement>>));

            var wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;

            _typeReplacements = (SerializableDictionary<int, List<MilTypeReplacement>>) serializer.ReadObject(reader);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the dictionary; the caller writes the enclosing element, which ReadXml
        /// expects.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            var serializer = new DataContractSerializer(typeof(SerializableDictionary<int, List<MilTypeReplacement>>));
            serializer.WriteObject(writer, _typeReplacements);
        }
        #endregion

        #region API's
        [XmlIgnore]
        public int Count
        {
            get { return _typeReplacements.Count; }
        }

        public void Add(int milType, int replacementMilType, int replacementWeight)
        {
            Add(milType, new MilTypeReplacement { ReplacementType = replacementMilType, ReplacementWeight = replacementWeight });
        }

        /// <summary>
        /// Creates the list on first use and keeps one entry per replacement type. Add(5, 7, 10)
        /// then Add(5, 7, 20) leaves one entry of weight 20 by changing the stored object, and
        /// Add(5, 8, 3) appends a second entry.
        /// </summary>
        public void Add(int milType, MilTypeReplacement milTypeReplacement)
        {
            if (!_typeReplacements.ContainsKey(milType))
                _typeReplacements.Add(milType, new List<MilTypeReplacement>());

            foreach (var typeReplacement in _typeReplacements[milType])
                if (typeReplacement.ReplacementType == milTypeReplacement.ReplacementType)
                {
                    typeReplacement.ReplacementWeight = milTypeReplacement.ReplacementWeight;
                    return;
                }
            _typeReplacements[milType].Add(milTypeReplacement);
        }

        public bool Contains(int milType)
        {
            return _typeReplacements.ContainsKey(milType);
        }

        public bool Remove(int milType)
        {
            return _typeReplacements.Remove(milType);
        }

        /// <summary>
        /// Get returns null for an unknown type. Setting null removes the type; any other value
        /// replaces its list without the one-entry-per-type check that Add applies.
        /// </summary>
        public List<MilTypeReplacement> this[int milType]
        {
            get
            {
                return GetTypeReplacements(milType);
            }
            set
            {
                if (value == null)
                    Remove(milType);
                else
                _typeReplacements[milType] = value; 
            }
        }

        /// <summary>
        /// Get list of replacement mil types for a given source type.
        /// </summary>
        public List<MilTypeReplacement> GetTypeReplacements(int milType)
        {
            // Returns the stored list itself, so changes to it change this object.
            return !_typeReplacements.ContainsKey(milType) ? null : _typeReplacements[milType];
        }

        #endregion

        #region Factory methods
        /// <summary>
        /// Serializer and save to file
        /// </summary>
        public void Save(string filePath)
        {
            var depInstancePath = XCMilPaths.GetDepartmentInstancePathFromIndexPath(filePath);

            // The tracked path is derived from the index file path; FileMode.Create truncates an
            // existing file, and Decrement follows once the stream is closed.
            XCMilUseTracker.Increment(depInstancePath);

            var serializer = new DataContractSerializer(typeof(MilTypeReplacementList));
            using (var outStream = new FileStream(filePath, FileMode.Create))
                serializer.WriteObject(outStream, this);

            XCMilUseTracker.Decrement(depInstancePath);
        }

        /// <summary>
        /// Serializer to an XML string
        /// </summary>
        public string SaveToString()
        {
            var formatter = new DataContractSerializer(typeof(MilTypeReplacementList));
            using (var memoryStream = new MemoryStream())
            {
                // Writing to a stream produces UTF-8, which the StreamReader reads from the
                // rewound start.
                formatter.WriteObject(memoryStream, this);
                memoryStream.Position = 0;
                return new StreamReader(memoryStream).ReadToEnd();
            }
        }

        /// <summary>
        /// Unlike LoadFromString, a missing file or bad XML throws here; Decrement is called after
        /// reading, before the stream closes.
        /// </summary>
        public static MilTypeReplacementList Load(string filePath)
        {
            var depInstancePath = XCMilPaths.GetDepartmentInstancePathFromIndexPath(filePath);

            XCMilUseTracker.Increment(depInstancePath);

            var serializer = new DataContractSerializer(typeof(MilTypeReplacementList));
            using (var fileStream = new FileStream(filePath, FileMode.Open))
            {
                var milTypeReplacementList = (MilTypeReplacementList)serializer.ReadObject(fileStream);
                XCMilUseTracker.Decrement(depInstancePath);
                return milTypeReplacementList;
            }
        }

        /// <summary>
        /// Load from an inline string instead of a file (DN #31125)
        /// </summary>
        public static MilTypeReplacementList LoadFromString(string xmlData)
        {
            // Any failure, null input included, returns an empty list rather than throwing.
            try
            {
                var formatter = new DataContractSerializer(typeof(MilTypeReplacementList));
                using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlData)))
                    return (MilTypeReplacementList)formatter.ReadObject(memoryStream);
            }
            catch (Exception)
            {
                return new MilTypeReplacementList();
            }
        }

        #endregion

        /// <summary>
        /// Initialised here so every new instance, including one the serializer creates before
        /// ReadXml, starts with an empty dictionary.
        /// </summary>
        [XmlIgnore]
        private SerializableDictionary<int, List<MilTypeReplacement>> _typeReplacements = new SerializableDictionary<int, List<MilTypeReplacement>>();
    }
}
