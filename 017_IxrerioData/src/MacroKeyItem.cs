/*
 * Identifies a macro key by instance, xid and name. Equality, hashing and the text form are all
 * built from the same pipe-joined string, which FromString parses back.
 */
namespace Ixrerio.Data
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Value for instance, xid, and name
    /// </summary>
    [Serializable]
    [DataContract]
    public class MacroKeyItem : IEquatable<MacroKeyItem>
    {
        [DataMember]
        public int Instance { get; set; }

        [DataMember]
        public long Xid { get; set; }

        [DataMember]
        public string Name { get; set; }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            MacroKeyItem peer = obj as MacroKeyItem;
            return peer != null && Equals(peer);
        }

        public bool Equals(MacroKeyItem other)
        {
            return other != null && ToString().Equals(other.ToString());
        }

        /// <summary>
        /// For example, Instance 2, Xid 15 and Name A give 2|15|A; a null Name formats as empty, so
        /// it equals an empty Name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}|{1}|{2}", Instance, Xid, Name);
        }

        /// <summary>
        /// Needs exactly three parts, so a Name containing a pipe cannot be read back. Instance is
        /// assigned before Xid is parsed, so a bad xid returns false with Instance already changed.
        /// </summary>
        public bool FromString(string text)
        {
            if (text == null)
                return false;

            string[] split = text.Split('|');
            if (split.Length != 3)
                return false;

            int instance;
            if (!int.TryParse(split[0], out instance))
                return false;

            Instance = instance;

            long xid;
            if (!long.TryParse(split[1], out xid))
                return false;

            Xid = xid;
            Name = split[2];

            return true;
        }
    }
}
