/*
 * Records a version number for a named table, checked only when the two-argument constructor is
 * used.
 */
using System;

namespace Ixrerio.Db.Windows.Records
{
    public class Version
    {
        public string TableName { get; set; }
        public int VersionNumber { get; set; }

        public Version(string tableName, int version)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException(string.Format("{0} cannot be null or empty", nameof(tableName)));
            }

            // Zero is rejected as well: version 0 throws, and 1 is the smallest accepted value.
            if (version <= 0)
            {
                throw new ArgumentException(string.Format("{0} must be >= 0", nameof(version)));
            }

            TableName = tableName;
            VersionNumber = version;            
        }

        /// <summary>
        /// Leaves TableName null and VersionNumber 0, and skips the checks above.
        /// </summary>
        public Version()
        {
        }
    }
}
