/*
 * Keeps a list of SiteDomain entries and persists it as XML through DataContractSerializer, with
 * the list as its only data member. Load and Save remember the last path given, so later calls may
 * omit it. A missing, unreadable or malformed document yields an empty list, and saving an empty
 * list deletes the file instead of writing it.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;
using System.Xml;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data.XCMil
{
    [DataContract(Namespace = "")]
    public class IntegratedSearchDomains : IEnumerable
    {
        #region Construction

        public IntegratedSearchDomains()
        {
            _integratedSearchDomains = new List<SiteDomain>();
        }

        /// <summary>
        /// This constructor does not run the parameterless one; CreateFromXmlStream assigns the
        /// list both on success and on the failures it catches.
        /// </summary>
        public IntegratedSearchDomains(string xml)
        {
            using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                CreateFromXmlStream(memoryStream);
        }

        #endregion

        #region Properties
        public int Count
        {
            get { return _integratedSearchDomains.Count; }
        }

        /// <summary>
        /// Reading out of range throws from List. Writing at an index at or past Count is ignored
        /// instead of appending, and a negative index still throws.
        /// </summary>
        public SiteDomain this[int i]
        {
            get
            {
                return _integratedSearchDomains[i];
            }
            set
            {
                if (_integratedSearchDomains.Count > i)
                    _integratedSearchDomains[i] = value;
            }
        }
        #endregion

        #region Public Functions
        public void Load(string filePath = null)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                // get default value from previous load/save call
                if (string.IsNullOrEmpty(_filePath))
                    // ensure valid value
                    throw new ArgumentNullException("filePath not specified in this or previous Load/Save call");
            }
            else
                _filePath = filePath;

            // FileNotFoundException derives from IOException and is caught first; both leave an
            // empty list. Other failures, such as UnauthorizedAccessException, propagate.
            try
            {
                using (var fileStream = new FileStream(_filePath, FileMode.Open, FileAccess.Read))
                    CreateFromXmlStream(fileStream);
            }
            catch (FileNotFoundException)
            {
                // First run notfication
                _integratedSearchDomains = new List<SiteDomain>();
            }
            catch (IOException)
            {
                // not accessible
                _integratedSearchDomains = new List<SiteDomain>();
            }
        }

        public void Save(string filePath = null)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                // get default value from previous load/save call
                if (string.IsNullOrEmpty(_filePath))
                    // ensure valid value
                    throw new ArgumentNullException("filePath not specified in this or previous Load/Save call");
            }
            else
                _filePath = filePath;

            // An empty list is stored as no file at all, and any error deleting it is ignored;
            // Load maps the missing file back to an empty list.
            if (_integratedSearchDomains.Count == 0)
            {
                try
                {
                    File.Delete(_filePath);
                }
                catch
                {}
                return;
            }

            var xmlOut = GetXml();
            File.WriteAllBytes(_filePath, Encoding.UTF8.GetBytes(xmlOut));
        }

        public string GetXml()
        {
            var formatter = new DataContractSerializer(typeof(IntegratedSearchDomains));
            var stream = new MemoryStream();
            var settings = new XmlWriterSettings { Indent = true };
            using (var xmlWriter = XmlWriter.Create(stream, settings))
                formatter.WriteObject(xmlWriter, this);
            // Rewinds after the writer is disposed, which flushes it, so the reader sees the whole
            // document.
            stream.Position = 0;
            // Removes only this exact xsi namespace declaration text; a declaration written any
            // other way stays.
            return new StringBuilder(new StreamReader(stream).ReadToEnd())
                        .Replace(" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"", "").ToString();
        }

        /// <summary>
        /// Entries match on CountryType and SiteName only; a later entry with the same pair is
        /// ignored, so the first one's Domain and other values stay.
        /// </summary>
        public void Add(SiteDomain siteDomain)
        {
            if (_integratedSearchDomains.Any(site => site.CountryType == siteDomain.CountryType
                && site.SiteName == siteDomain.SiteName))
                return;
            _integratedSearchDomains.Add(siteDomain);
        }

        /// <summary>
        /// A null domainParameter is stored as an empty string.
        /// </summary>
        public void Add(CountryType countryType, string siteName, string domain, string domainParameter = null)
        {
            Add(new SiteDomain { CountryType = countryType, SiteName = siteName, Domain = domain, OptionalParameter = domainParameter ?? "" });
        }

        public void Remove(CountryType countryType, string siteName)
        {
            // Removes only the first match; the break leaves the loop right after the list
            // changes, before the Where enumerator would move on over a modified list.
            foreach (var sd in _integratedSearchDomains.Where(site => site.CountryType == countryType
                        && site.SiteName == siteName))
            {
                _integratedSearchDomains.Remove(sd);
                break;
            }
        }

        #endregion

        #region IEnumberable interface

        /// <summary>
        /// Enumerates the live list, which must not change during enumeration.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return ((IEnumerable)_integratedSearchDomains).GetEnumerator();
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Replaces the whole list with the one read; an XmlException, such as an empty stream,
        /// or a SerializationException yields an empty list.
        /// </summary>
        private void CreateFromXmlStream(Stream reader)
        {
            try
            {
                // A whole instance is deserialized and only its list is kept; because the member
                // is marked IsRequired, a document without that element fails with
                // SerializationException.
                var formatter = new DataContractSerializer(typeof(IntegratedSearchDomains));
                var me = (IntegratedSearchDomains)formatter.ReadObject(reader);
                _integratedSearchDomains = me._integratedSearchDomains;
            }
            catch (XmlException) // File not initialized
            {
                _integratedSearchDomains = new List<SiteDomain>();
            }
            catch (SerializationException)
            {
                _integratedSearchDomains = new List<SiteDomain>();
            }
        }
        #endregion

        #region Serializables
        /// <summary>
        /// The XML element name comes from Name, so renaming the field keeps stored files readable,
        /// while changing Name would not.
        /// </summary>
        [DataMember(Name = "IntegratedSearchDomains", IsRequired = true)]
        public List<SiteDomain> _integratedSearchDomains;
        #endregion

        #region Privates
        private string _filePath;
        #endregion
    }
}
