using Core.Data;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Encapsulates a Price List filter doc.
    /// </summary>
    public class PLFilterDocData
    {
        public byte[]                 DocBytes; // Serialized PLFilterDoc.
        public string                 Name;
        public bool                   IsSystem;
        public PLFilterTypeEnum Type;

        /// <summary>
        /// Read the filter doc data.
        /// </summary>
        /// <returns>False if deserialization failed.</returns>
        public bool ToDoc([CanBeNull] out PLFilterDoc doc)
        {
            // A null DocBytes is treated as a valid empty filter, so success is returned with a
            // null doc rather than a failure.
            if (DocBytes == null)
            {
                doc = null;

                return true; // null is valid.
            }

            doc = new PLFilterDoc();

            if (doc.Load(DocBytes, true) == false)
            {
                // A partially loaded doc is discarded so callers never see half-read data
                // alongside a false result.
                doc = null;

                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Write the data to this object.
        /// </summary>
        /// <returns>False if serialization failed.</returns>
        public bool FromDoc([CanBeNull] PLFilterDoc doc)
        {
            // A null doc leaves every field of this object untouched and reports failure.
            if (doc == null)
                return false;

            Name     = doc.Name;
            IsSystem = doc.IsSystem;
            Type   = doc.Type;
            
            // Name, IsSystem and Type are assigned before saving, so they stay updated even when
            // Save returns false.
            return PLFilterDoc.Save(doc, out DocBytes);
        }
    }
}
