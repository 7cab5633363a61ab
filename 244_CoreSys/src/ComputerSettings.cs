/*
 * Holds per-computer connection pool options, plus a dictionary of them keyed by computer name.
 * Each option is nullable, so an unset option stays distinct from zero. Both types have copy
 * constructors. The collection's constructor copies each entry through the settings copy
 * constructor, so the new dictionary holds new settings objects.
 */
namespace Core.Sys
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ComputerSettings
    {
        public readonly string ComputerName;
        public int? MinPoolSize;
        public int? MaxPoolSize;
        public int? ConnectionLifetime;
        public int? ConnectionTimeout;
        public int? IncrementPoolSize;
        public int? DecrementPoolSize;

        public ComputerSettings(string computerName)
        {
            ComputerName = computerName;
        }

        public ComputerSettings(ComputerSettings peer)
        {
            // A null peer leaves every field unset, including the readonly ComputerName, which
            // stays null.
            if (peer == null)
            {
                return;
            }

            ComputerName = peer.ComputerName;
            MinPoolSize = peer.MinPoolSize;
            MaxPoolSize = peer.MaxPoolSize;
            ConnectionLifetime = peer.ConnectionLifetime;
            ConnectionTimeout = peer.ConnectionTimeout;
            IncrementPoolSize = peer.IncrementPoolSize;
            DecrementPoolSize = peer.DecrementPoolSize;
        }
    }

    public class ComputerSettingsCollection : Dictionary<string, ComputerSettings>
    {
        public ComputerSettingsCollection()
        {
        }

        public ComputerSettingsCollection(ComputerSettingsCollection peer)
        {
            // A null peer yields an empty collection.
            if (peer == null)
            {
                return;
            }

            foreach (KeyValuePair<string, ComputerSettings> item in peer)
            {
                Add(item.Key, new ComputerSettings(item.Value));
            }
        }
    }
}
