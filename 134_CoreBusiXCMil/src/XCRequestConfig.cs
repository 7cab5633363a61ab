/*
 * Holds a list of per-country settings and a list of integrated search domains, and moves both to
 * and from XML with a DataContractSerializer. Load reads a file (Config.xml unless another name is
 * given) and remembers its path, and Save writes back to that path when no folder is passed, so a
 * parameterless Save needs an earlier Load. Both Load and the XML-string constructor go through
 * CreateFromXmlStream, which replaces both lists on success. On a missing file, an I/O error or
 * unparsable XML, only the country list is reset to empty; the domain list keeps whatever it held.
 * Saving an empty country list deletes the file instead of writing one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using Core.Data.XCMil;
using Core.Sys;

namespace Core.Busi.XCMil
{
    [DataContract(Namespace = "")]
    public class XCRequestConfig
    {
        private const string CONFIG_FILENAME = "Config.xml";
        /// <summary>
        /// Set only by Load, and used by Save as the fallback target when no folder is given.
        /// </summary>
        private string _configFilePath;

        [DataMember(Name="CountryConfigs", IsRequired=true)]
        public List<CountryConfig> CountryConfigs;
        [DataMember(Name = "IntegratedSearchDomains", IsRequired = true)]
        public List<SiteDomain> IntegratedSearchDomains;

        public XCRequestConfig()
        {
            CountryConfigs = new List<CountryConfig>();
            IntegratedSearchDomains = new List<SiteDomain>();
        }

        /// <summary>
        /// Chains to the default constructor first, so both lists exist even if parsing the string
        /// fails.
        /// </summary>
        public XCRequestConfig(string xml) : this()
        {
            using(var stream = new MemoryStream( Encoding.UTF8.GetBytes(xml) ) )
            {
                CreateFromXmlStream(stream);
            }
        }

        public int Count
        {
            get
            {
                return CountryConfigs.Count;
            }
        }

        public CountryConfig this[int i]
        {
            get
            {
                return CountryConfigs[i];
            }
            set
            {
                // An index at or past the end is silently ignored rather than appended, while the
                // getter throws for the same index.
                if(CountryConfigs.Count > i)
                {
                    CountryConfigs[i] = value;
                }
            }
        }

        public void Load( string folderPath, string fileName = null )
        {
            // A null fileName falls back to Config.xml; for example, Load("cfg") reads
            // cfg/Config.xml.
            _configFilePath = Path.Combine( folderPath, fileName ?? CONFIG_FILENAME );

            try
            {
                // Read the file from disk.
                using(var fileStream = new FileStream( _configFilePath, FileMode.Open, FileAccess.Read ) )
                {
                    CreateFromXmlStream(fileStream);
                }
            }
            catch(FileNotFoundException)
            {
                CountryConfigs = new List<CountryConfig>();
            }
            catch(IOException)
            {
                CountryConfigs = new List<CountryConfig>();
            }
        }

        public void Save( string folderPath = null, string fileName = null )
        {
            // An empty folderPath also ignores fileName and targets the path remembered by Load.
            var savePath = string.IsNullOrEmpty(folderPath) ? _configFilePath : Path.Combine( folderPath, fileName ?? CONFIG_FILENAME );

            if(string.IsNullOrEmpty(savePath))
            {
                throw new ArgumentNullException("folderPath cannot be null, because object not loaded with a filepath");
            }

            // With no countries the file is removed rather than written, so any domains in memory
            // are not saved. Errors from the delete are swallowed.
            if(CountryConfigs.Count == 0)
            {
                try
                {
                    File.Delete( savePath );
                }
                catch { }
                return;
            }

            var xml = GetXml();

            File.WriteAllBytes( savePath, Encoding.UTF8.GetBytes( xml ) );
        }

        public string GetXml()

        {
            var serializer = new DataContractSerializer(typeof(XCRequestConfig));
            var memStream = new MemoryStream();
            var settings = new XmlWriterSettings { Indent = true };
            using(var writer = XmlWriter.Create(memStream, settings))
            {
                serializer.WriteObject(writer, this);
            }
            // Rewinds the stream, which was left at its end by the writer, so ReadToEnd returns
            // the whole document.
            memStream.Position = 0;
            var xml = new StreamReader(memStream).ReadToEnd();
            // Strips the schema-instance namespace declaration the serializer adds when no nil
            // attribute uses it, so saved files carry no unused xmlns attribute.
            return xml.Contains(" i:nil=") ? xml : new StringBuilder(xml).Replace(" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"", "").ToString();
        }



        /// <summary>
        /// Countries are unique by CountryType: the first entry added wins, and later ones are
        /// dropped without notice.
        /// </summary>
        public void AddConfig( CountryConfig country )
        {
            var existingCountry = CountryConfigs.Any(countryConfig => countryConfig.CountryType == country.CountryType);

            if(existingCountry)
            {
                return;
            }

            CountryConfigs.Add(country);
        }

        public void AddConfig(CountryType countryType, string instanceID, bool isDownloadable, string defaultLanguage)
        {
            AddConfig(new CountryConfig { CountryType = countryType, InstanceID = instanceID, Downloadable = isDownloadable, DefaultLanguage = defaultLanguage });
        }

        public void RemoveConfig( CountryType countryType )
        {
            var countries = CountryConfigs.Where(entity => entity.CountryType == countryType);

            // Where is lazy, so removing while enumerating would invalidate the enumerator; the
            // break stops after the first match, which removes at most one entry.
            foreach (var country in countries)
            {
                CountryConfigs.Remove(country);
                break;
            }
        }

        public void AddDomain( SiteDomain siteDomain )
        {
            // Domains count as duplicates when both CountryType and SiteName match; the Domain and
            // OptionalParameter values are not compared.
            var alreadyHasSite = IntegratedSearchDomains.Any(site => site.CountryType == siteDomain.CountryType && site.SiteName == siteDomain.SiteName);

            if(alreadyHasSite)
            {
                return;
            }

            IntegratedSearchDomains.Add(siteDomain);
        }
        /// <summary>
        /// Appends without the CountryType/SiteName duplicate check the other overload applies. A
        /// null parameter is stored as an empty string.
        /// </summary>
        public void AddDomain( CountryType countryType, string siteName, string domain, string domainParameter = null )
        {
            IntegratedSearchDomains.Add(new SiteDomain { CountryType = countryType, SiteName = siteName, Domain = domain, OptionalParameter = domainParameter ?? String.Empty });
        }

        public void RemoveDomain(CountryType countryType, string siteName)
        {
            var sites = IntegratedSearchDomains.Where(site => site.CountryType == countryType && site.SiteName == siteName);

            foreach (var site in sites)
            {
                // As with RemoveConfig, the break removes only the first match and avoids changing
                // the list under the lazy query.
                IntegratedSearchDomains.Remove(site);
                break;
            }

        }


        /// <summary>
        /// Non-generic, over the country list only, so foreach over this object yields
        /// CountryConfig items typed as object.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return CountryConfigs.GetEnumerator();
        }


        /// <summary>
        /// Deserializes into a separate instance and copies its lists over, so on success both
        /// current lists are replaced. A parse or contract failure resets only CountryConfigs, and
        /// other exceptions propagate.
        /// </summary>
        private void CreateFromXmlStream(Stream reader)
        {
            try
            {
                var serializer = new DataContractSerializer(typeof(XCRequestConfig));
                var config = (XCRequestConfig)serializer.ReadObject(reader);
                
                CountryConfigs = config.CountryConfigs;
                IntegratedSearchDomains = config.IntegratedSearchDomains;
            }
            catch(XmlException)
            {
                CountryConfigs = new List<CountryConfig>();
            }
            catch(SerializationException)
            {
                CountryConfigs = new List<CountryConfig>();
            }
        } 
    }
}
