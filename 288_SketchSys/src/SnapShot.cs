using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using Sketch.Interface;

namespace Sketch.Sys
{
    /// <summary>Abstraction of the snap shot runner results XML.</summary>
    [Serializable, XmlRoot ("SnapShot")]
    public class SnapShot : ISnapShot
    {
        /// <summary>
        /// Entries are keyed by ObjectID plus Name so duplicates are rejected on add.
        /// </summary>
        private Dictionary<string, SnapShotEntry> _entries = new Dictionary<string, SnapShotEntry> ();

        /// <summary>Constructor</summary>
        public SnapShot ()
        {
        }

        /// <summary>ISnapShot Interface</summary>
        [XmlAttribute ("originalFilePath")]
        public string FilePath { get; set; }

        /// <summary>Serialization method.</summary>
        /// <remarks>To serialize entries to XML we need an array, a dictionary won't work so use an array</remarks>
        [XmlElement("Entry", IsNullable = true)]
        public SnapShotEntry [ ] entries
        {
            // XmlSerializer cannot handle dictionaries, so entries go through an array; order
            // follows dictionary enumeration.
            get { return _entries.Values.ToArray (); }
            set
            {
                // The setter replaces the whole set and applies the same filtering as Add; a null
                // array throws.
                _entries.Clear ();
                foreach (var e in value)
                {
                    Add (e);
                }
            }
        }

        /// <summary>Adds a snapshot entry to the list.</summary>
        /// <param name="e">A <see cref="SnapShotEntry"/>.</param>
        public void Add (SnapShotEntry e)
        {
            // Entries whose ObjectID ends with "|CODE" are silently dropped, and the first entry
            // for a key wins.
            if (e.ObjectID.EndsWith ("|CODE")) return;
            if (!_entries.ContainsKey (e.Key))
                _entries.Add (e.Key, e);
        }

        /// <summary>The file name.</summary>
        [XmlAttribute]
        public string Id { get; set; }

        /// <summary>Retrieves the date the snapshot was saved.</summary>
        [XmlAttribute ("dateSaved")]
        public DateTime DateSaved { get; set; }

        /// <summary>Retrieves the user name used to generate the snapshot entry.</summary>
        [XmlAttribute ("userName")]
        public string UserName { get; set; }

        /// <inheritdoc />
        public override string ToString ()
        {
            // Building the entries array here copies all values just to count them.
            return $"<Snapshot: {Path.GetFileName (FilePath)}, Entries={entries.Length} >";
        }
    }

    /// <summary>Snapshot entry.</summary>
    [Serializable]
    public class SnapShotEntry
    {
        /// <summary>The object ID (this is the unique part of the 'key' to the snapshot map.</summary>
        [XmlAttribute ("objectID")]
        public string ObjectID = "";

        /// <summary>The name of the SktValue (e.g. snapshot-named "PA").</summary>
        [XmlAttribute ("name")]
        public string Name = "";

        /// <summary>The value of the object/name pair.</summary>
        [XmlAttribute ("entryValue")]
        public string EntryValue = "";

        /// <summary>Constructor</summary>
        public SnapShotEntry () {}

        /// <summary>Sets the ObjectID.</summary>
        [XmlIgnore]
        public string EntryObjectID
        {
            set { ObjectID = value; }
        }

        /// <summary>Retrieves the unique snapshot map key.</summary>
        public string Key
        {
            // "+" joins the parts, so an ObjectID or Name containing "+" can make two different
            // pairs share a key.
            get { return ObjectID + "+" + Name; }
        }

        /// <summary>Sets the name.</summary>
        [XmlIgnore]
        public string EntryName
        {
            set { Name = value; }
        }

        /// <summary>Creates string representation of object.</summary>
        public override string ToString ()
        {
            return $"<SnapShotEntry ID={ObjectID}, name={Name} value={EntryValue}>";
        }
    }

    /// <summary>Abstraction of all snap shot data</summary>
    [XmlRoot ("Snapshots")]
    public class SnapShotsDoc : List<SnapShot>
    {
        /// <summary>Constructor</summary>
        public SnapShotsDoc()
        {
        }
    }
}
