/*
 * Loads, edits and saves an INI file held in memory as sections of key/value entries, with keys
 * that ignore case. Loading parses the whole file into a fresh section list. GetValue loads on
 * first use, while SetValue loads (creating the file if needed), changes the copy and by default
 * rewrites the whole file. Lines before the first header go into a pseudo-section named "\n",
 * which is written back without a header. Lines without an equals sign after the first character
 * are not kept.
 */
namespace Core.Sys
{
    using NoRes;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Jalterel.Core.Collections;
    using Jalterel.Core.ResourceStrings.General;

    public class IniFile
    {
        private string _filename;
        /// <summary>
        /// Null before any load, and also after a load that fails before parsing begins.
        /// </summary>
        private SysSortedList<Key, Section> _sections;

        public IniFile(string filename)
        {
            _filename = filename;
        }

        public IList<Section> Sections
        {
            get
            {
                if (_sections != null)
                {
                    return _sections.Values;
                }

                return null;
            }
        }

        private bool LoadFromString(string text, out string reason, bool trim = false)
        {
            // Carriage returns are stripped and the text is split on newlines, so both CRLF and LF
            // files parse.
            return LoadFromLines(text?.Replace("\r", "").Split('\n'), out reason, trim);
        }

        public bool LoadFromLines(string[] lines, out string reason, bool trim = false)
        {
            // With trim off, surrounding spaces are kept, so " [A]" is not a header and "a = 1"
            // has key "a ".
            Func<string, string> TrimThisIfTrimIsSet = (str => trim ? str.Trim() : str);

            reason = null;
            try
            {
                _sections = new SysSortedList<Key, Section>();

                // Holds entries that appear before any header, and is added to the list once it
                // gets its first entry. A header can never produce the name "\n", because lines
                // are split on newlines.
                Section current = new Section("\n");
                Section section = current;
                foreach (string s in lines)
                {
                    string trimd = TrimThisIfTrimIsSet(s);

                    if (trimd.StartsWith("[") && trimd.EndsWith("]"))
                    {
                        string name = TrimThisIfTrimIsSet(trimd.Substring(1, trimd.Length - 2));
                        // A repeated header sets section to null, so entries under it are skipped
                        // until the next new header; the first occurrence wins.
                        if (_sections.ContainsKey(new Key(name)))
                        {
                            section = null;
                        }
                        else
                        {
                            section = new Section(name);
                            _sections.Add(new Key(section.Name), section);
                        }
                    }
                    else if (section != null)
                    {
                        int index = trimd.IndexOf('=');
                        // index > 0 requires a non-empty key, so "a=1" gives "a" and "1", while
                        // "=1" is ignored. Only the first '=' splits, so "a=b=c" gives the value
                        // "b=c".
                        if (index > 0)
                        {
                            string key = TrimThisIfTrimIsSet(trimd.Substring(0, index));
                            string val = TrimThisIfTrimIsSet(trimd.Substring(index + 1, trimd.Length - index - 1));
                            // A repeated key within one section overwrites the earlier value.
                            section.SetValue(key, val);
                        }
                    }

                    // Checked after every line; AddIfNotExists keeps the pseudo-section from being
                    // added twice.
                    if (current.SectionValues.Count == 0)
                    {
                        continue;
                    }

                    _sections.AddIfNotExists(new Key(current.Name), current);
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }

            return true;
        }

        public bool Load(out string reason)
        {
            return Load(out reason, false);
        }

        public bool Load(out string reason, bool create, bool trim = false)
        {
            // Cleared first, so a load that fails before parsing leaves no stale sections, and the
            // next GetValue or SetValue tries loading again.
            _sections = null;
            try
            {
                if (create && !File.Exists(_filename))
                {
                    // With create set, a missing file is first written empty, so the load then
                    // succeeds with no sections.
                    File.WriteAllText(_filename, string.Empty);
                }

                if (!File.Exists(_filename))
                {
                    reason = "Could not find file '" + _filename + "'.";
                    return false;
                }

                return LoadFromString(File.ReadAllText(_filename), out reason, trim);
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }
        }

        internal string[] SaveToLines()
        {
            List<string> list = new List<string>();
            foreach (Section item in _sections.Values)
            {
                // The "\n" pseudo-section gets no header line, so its entries are written as bare
                // key=text lines.
                if (item.Name != "\n")
                {
                    list.Add($"[{item.Name}]");
                }

                foreach (SectionValue sectionValue in item.SectionValues.Values)
                {
                    // Entries are written with the key's original casing, not the lowercased
                    // lookup key.
                    list.Add($"{sectionValue.Key}={sectionValue.Text}");
                }
            }

            return list.ToArray();
        }

        public bool Save(out string reason)
        {
            try
            {
                // The whole file is replaced. If nothing was loaded, _sections is null, and the
                // exception is returned as a failure with its message.
                File.WriteAllLines(_filename, SaveToLines());
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }

            reason = null;
            return true;
        }

        public bool GetSection([NotNull] string name, [CanBeNull] out Section section)
        {
            // Needs a prior load; the name lookup ignores case.
            return _sections.TryGetValue(new Key(name), out section);
        }

        public static bool GetValue(string filename, string section, string key, ref string value, out string reason)
        {
            // Builds a fresh instance on each call, so every static lookup reads the file from
            // disk.
            IniFile iniFile = new IniFile(filename);
            return iniFile.GetValue(section, key, ref value, out reason);
        }

        public bool GetValue(string section, string key, ref string value, out string reason)
        {
            reason = null;
            // Loads only when nothing is loaded yet, without creating the file; later calls read
            // the cached copy even if the file has changed.
            if (_sections == null && !Load(out reason))
            {
                return false;
            }

            Key key2 = new Key(section);
            if (_sections.TryGetValue(key2, out Section value2))
            {
                string value3 = value2.GetValue(key);
                if (value3 != null)
                {
                    value = value3;
                    return true;
                }

                // The ref value is left untouched on failure, so callers can preset a default.
                reason = RS.INI_FILE_KEY_NOT_FOUND_IN_SECTION(section, key);
                return false;
            }

            reason = RS.INI_FILE_SECTION_NOT_FOUND(section);
            return false;
        }

        public bool SetValue(string section, string key, string value, out string reason)
        {
            return SetValue(section, key, value, true, out reason);
        }

        public bool SetValue(string section, string key, string value, bool flush, out string reason)
        {
            reason = null;
            // Unlike GetValue, this creates an empty file when the file is missing before making
            // the change.
            if (_sections == null && !Load(out reason, true))
            {
                return false;
            }

            Key key2 = new Key(section);
            if (_sections.TryGetValue(key2, out Section value2))
            {
                // A null key removes the whole section, while a key with a null value removes just
                // that entry through Section.SetValue.
                if (key == null)
                {
                    _sections.Remove(key2);
                }
                else
                {
                    value2.SetValue(key, value);
                }
            }
            else if (key != null)
            {
                // A missing section is created only when a key is given. If the value is null, the
                // new section stays empty.
                Section section2 = new Section(section);
                _sections.Add(new Key(section2.Name), section2);
                section2.SetValue(key, value);
            }

            // With flush off, changes stay in memory until Save is called.
            if (!flush)
            {
                return true;
            }

            return Save(out reason);
        }

        /// <summary>
        /// Stores names lowercased so lookups ignore case. It compares against another Key's text
        /// or against a string lowercased on the fly, and any other type throws.
        /// </summary>
        public class Key : IComparable
        {
            private string _key;

            public Key(string key)
            {
                // Lowercasing uses the current culture; a null name throws here.
                _key = key.ToLower();
            }

            public int CompareTo(object obj)
            {
                if (obj is Key)
                {
                    // Another Key's ToString is already lowercase, so no further lowercasing is
                    // needed.
                    return _key.CompareTo(obj.ToString());
                }

                if (!(obj is string))
                {
                    throw new Exception("object is not a Key or string");
                }

                return _key.CompareTo(obj.ToString().ToLower());
            }

            public override string ToString()
            {
                return _key;
            }
        }

        public class SectionValue
        {
            public string Key
            {
                get;
                set;
            }

            public string Text
            {
                get;
                set;
            }

            public SectionValue(string key, string value)
            {
                Key = key;
                Text = value;
            }
        }

        public class Section
        {
            public string Name
            {
                get;
                set;
            }

            public SysSortedList<Key, SectionValue> SectionValues
            {
                get;
                private set;
            }

            public Section(string name)
            {
                SectionValues = new SysSortedList<Key, SectionValue>();
                Name = name;
            }

            public string GetValue(string key)
            {
                if (key != null)
                {
                    Key key2 = new Key(key);
                    // A null key or a missing entry returns null.
                    if (SectionValues.TryGetValue(key2, out SectionValue value) && value != null)
                    {
                        return value.Text;
                    }
                }

                return null;
            }

            public bool SetValue(string key, string value)
            {
                try
                {
                    Key key2 = new Key(key);
                    // For an existing key, a null value removes the entry; otherwise the text is
                    // replaced and the key keeps the casing from its first insertion.
                    if (SectionValues.TryGetValue(key2, out SectionValue value2))
                    {
                        if (value == null)
                        {
                            SectionValues.Remove(key2);
                        }
                        else
                        {
                            value2.Text = value;
                        }

                        return true;
                    }

                    // Removing an entry that does not exist counts as success.
                    if (value == null)
                    {
                        return true;
                    }

                    SectionValues.Add(key2, new SectionValue(key, value));
                    return true;
                }
                catch
                {
                    // ignored
                }

                // Reached only after an exception, such as a null key failing in the Key
                // constructor.
                return false;
            }
        }
    }
}
