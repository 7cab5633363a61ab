/*
 * Turns profile records into tab-separated text and back, and keeps a collection of them as
 * newline-separated key=value lines. SharedRecs.Serialize calls SharedProfileRecord.Serialize for
 * each entry, and SharedRecs.Deserialize splits the text and hands each value to
 * SharedProfileRecord.Deserialize. The CRC covers only the ID, application, code and folder, while
 * CheckCRC is set by TestCRC and travels with the text.
 */
using Core.Data;
using Core.Sys;
using System.Collections.Generic;
using System.Text;

namespace Core.Interface.ITables
{
    public class SharedProfileRecord
    {
        #region private fields

        const char SEPARATOR = '\t';

        int _id;
        ApplicationEnum _application;
        string _code;
        string _folder;

        #endregion //private fields

        #region ITable_fields

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public ApplicationEnum Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Indicates whether the profile being handled is the system profile
        /// </summary>
        public bool IsSystemProfile
        {
            get
            {
                return this._code == "00";
            }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Folder
        {
            get { return _folder; }
            set { _folder = value; }
        }

        /// <summary>
        /// Adds ID and application as numbers before appending the text, so ID 5 with application 2
        /// gives "7" + code + folder. Because of checked, an overflowing sum throws
        /// OverflowException, and a null code or folder adds nothing to the string.
        /// </summary>
        public int CRC
        {
            get
            {
                // create a CRC of the serialized contents of this object
                string serializedRec = checked(_id + (int)_application) + _code + _folder;
                var crc = CRCClass.GetCRC(serializedRec, 0u);

                // (on the theory that) int.Max + int.Max > uint.Max but int.Max + 1 < uint.Max,
                // modulo the CRC with int.Max to ensure the cast to int works
                int moddedCrc = unchecked((int)(crc % int.MaxValue));

                return moddedCrc;
            }
        }

        public bool CheckCRC { get; private set; }

        public bool TestCRC(int crc)
        {
            this.CheckCRC = (crc == this.CRC);
            return this.CheckCRC;
        }

        #endregion //ITable_fields

        /// <summary>
        /// Writes five fields in the order Deserialize reads them. For example, ID 12, application
        /// 3, code "01", folder "Main" and CheckCRC false give "12\t3\t01\tMain\tFalse".
        /// </summary>
        [NotNull]
        public string Serialize()
        {
            return string.Format(
                "{0}{1}{2}{1}{3}{1}{4}{1}{5}",
                _id,
                SEPARATOR,
                (int)_application,
                _code,
                _folder,
                this.CheckCRC);
        }
        public void Deserialize([NotNull] string serialized)
        {
            var parts = serialized.Split(new char[] { SEPARATOR });
            // A field containing a tab yields more than five parts, so the whole text is ignored
            // and every field keeps its previous value.
            if (parts.Length != 5)
                return;

            // A failed parse still assigns the out parameter, so an unreadable ID becomes 0. A bad
            // application or CheckCRC value, by contrast, leaves the old value in place.
            int.TryParse(parts[0], out _id);
            int profileId;
            if (int.TryParse(parts[1], out profileId))
                _application = (ApplicationEnum)profileId;
            _code = parts[2];
            _folder = parts[3];
            bool checkCRC;
            if (bool.TryParse(parts[4], out checkCRC))
                this.CheckCRC = checkCRC;
        }
    }

    public class SharedRecs : Dictionary<int, SharedProfileRecord>
    {
        const char LINE_SEPARATOR = '\n';
        const char KEY_VALUE_SEPARATOR = '=';

        /// <summary>
        /// Entries are written in the dictionary's enumeration order, each as the key, '=', the
        /// record's text and a newline, for example "12=12\t3\t01\tMain\tFalse\n".
        /// </summary>
        public string Serialize()
        {
            var sb = new StringBuilder();

            foreach (var rec in this)
            {
                sb.AppendFormat(
                    "{0}{1}{2}{3}",
                    rec.Key,
                    KEY_VALUE_SEPARATOR,
                    rec.Value.Serialize(),
                    LINE_SEPARATOR);
            }

            return sb.ToString();
        }
        public void Deserialize([NotNull] string serialized)
        {
            // Clearing first means entries are replaced, not merged. The trailing newline from
            // Serialize leaves an empty last piece, which fails the two-part check and is skipped,
            // as is any line whose record text contains '='.
            this.Clear();

            foreach (var line in serialized.Split(new[] { LINE_SEPARATOR }))
            {
                var parts = line.Split(new[] { KEY_VALUE_SEPARATOR });
                if (parts.Length != 2)
                    continue;

                int key;
                if (!int.TryParse(parts[0], out key))
                    continue;

                // A record whose text does not split into five fields is still added, with default
                // values.
                var rec = new SharedProfileRecord();
                rec.Deserialize(parts[1]);

                // Add throws ArgumentException if the same key appears on two lines. The key is
                // stored apart from the record's own ID and is not checked against it.
                this.Add(key, rec);
            }
        }
    }
}
