using System.Collections.Generic;
using Core.Data;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Collects and encapsulates all the static Profile information needed
    /// while a profile is open in CORE (mimic of the original behavior in ProfileClass
    /// + SupportClass.ZeroInstalledValuationTypes).
    /// 
    /// DOES NOT SUPPORT WCF due to the size and convoluted nature of the data included within Caches.
    /// </summary>
    public class ProfileMethodsData
    {
        /// <summary>
        /// A series of lookups into Base_Conv_Table for efficient string conversion.
        /// 
        /// ByteToText - allows a faster conversion to human-interpretable text from a byte value.
        /// 
        /// Entries ID in Base_Conv_Table stored as straight byte-indexable array for fastest conversion.
        /// Client data, Suite Options, and access to all other static lists (like names) all access here.
        /// 
        /// TextToByte - allows a faster conversion to byte form from human-interpretable text.
        /// 
        /// The query index - allows a very fast lookup of codes to byte values.  Dictionaries are
        /// somewhat faster access than searching.
        /// </summary>
        public Dictionary<string, ProfileMethodCacheLists> Caches { get; set; }

        /// <summary>
        /// A lookup of SuiteId-per-formula to ApplicationEnum, which is very important during Suite decoding.
        /// </summary>
        public Dictionary<int, ApplicationEnum> AllSuiteIds { get; set; }

        /// <summary>
        /// A mask of all valuation types currently installed and in use.
        /// </summary>
        public bool[] InstalledValuationTypes { get; set; }

        /// <summary>
        /// Only relevant to Mortgage profiles.  Mimics
        /// ProfileMethodClass.HistoricalId property.
        /// </summary>
        public int HistoricalId { get; set; }
    }
}
