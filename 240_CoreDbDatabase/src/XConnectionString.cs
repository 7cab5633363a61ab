/*
 * Holds a driver kind and its connection text as two public, mutable fields.
 */
using System;
using Core.Sys;

namespace Core.Db.Database
{
    [Serializable]
    public class XConnectionString
    {
        public DriverEnum Driver;

        public String ConnectionString;

        public XConnectionString(DriverEnum driver, String connectionString)
        {
            Driver = driver;
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Copies both fields; the copy can then be changed without touching peer.
        /// </summary>
        public XConnectionString(XConnectionString peer)
        {
            Driver = peer.Driver;
            ConnectionString = peer.ConnectionString;
        }
    }
}
