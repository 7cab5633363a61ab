/*
 * Emulates a registry on top of one INI file. Each key is a section whose name is the full key
 * path, with subkeys joined by a backslash, and each value is an entry in that section.
 * FileBasedRegistry creates the file with the three root sections if it is missing, and hands out
 * root keys, opening each for reading. A key loads its own copy of the file when opened and serves
 * reads from that copy. It writes the whole copy back on every SetValue, and subkey creation
 * reloads the file first.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    public class FileBasedRegistry : IRegistry
    {
        [NotNull]
        private readonly string _filename;
        /// <summary>
        /// The three root keys are built once and shared by all EnumToKey callers, so each keeps
        /// its loaded copy between calls.
        /// </summary>
        private readonly FileBasedRegistryKey ClassesRoot;
        private readonly FileBasedRegistryKey CurrentUser;
        private readonly FileBasedRegistryKey LocalMachine;

        public FileBasedRegistry()
            : this("registry.ini")
        {
        }

        public FileBasedRegistry([NotNull] string filename)
        {
            _filename = filename;
            ClassesRoot = new FileBasedRegistryKey(filename, "HKEY_CLASSES_ROOT");
            CurrentUser = new FileBasedRegistryKey(filename, "HKEY_CURRENT_USER");
            LocalMachine = new FileBasedRegistryKey(filename, "HKEY_LOCAL_MACHINE");
            string reason;
            // The file is created only when missing; an existing file is not checked for the root
            // sections.
            if (!File.Exists(filename) && !Create(out reason))
            {
                throw new Exception(reason);
            }
        }

        public bool Create([CanBeNull] out string reason)
        {
            using (new Mutex(false, "RegistryMutex"))
            {
                IniFile ini = new IniFile(_filename);
                // Load with create set writes an empty file when none exists, and then reads it.
                if (!ini.Load(out reason, true)) return false;
                ini.Sections.Add(new IniFile.Section(ClassesRoot.Name));
                ini.Sections.Add(new IniFile.Section(CurrentUser.Name));
                ini.Sections.Add(new IniFile.Section(LocalMachine.Name));
                // Save rewrites the file with the three root sections as empty headers.
                if (!ini.Save(out reason)) return false;
                reason = null;
                return true;
            }
        }

        [CanBeNull]
        public IRegistryKey EnumToKey(RegistryRootEnum root)
        {
            // Any other enum value leaves key null, and null is returned without opening anything.
            FileBasedRegistryKey key = null;

            switch (root)
            {
                case RegistryRootEnum.HKEY_CLASSES_ROOT:
                    key = ClassesRoot;
                    break;
                case RegistryRootEnum.HKEY_CURRENT_USER:
                    key = CurrentUser;
                    break;
                case RegistryRootEnum.HKEY_LOCAL_MACHINE:
                    key = LocalMachine;
                    break;
            }

            string reason;
            // Open for reading loads the file only if this key is not already open; a key that is
            // already open keeps its earlier loaded copy.
            if ((key != null) && !key.Open(false, out reason))
            {
                throw new Exception(reason);
            }

            return key;
        }
    }

    public class FileBasedRegistryKey : IRegistryKey
    {
        [NotNull]
        private readonly string _filename;
        [NotNull]
        private readonly string _key;
        /// <summary>
        /// Null means the key is closed. Each key instance holds its own loaded copy, so writes
        /// through one key are not seen by another open key until that key reloads.
        /// </summary>
        private IniFile _iniFile;
        private bool _writable;

        public FileBasedRegistryKey(
            [NotNull] string filename,
            [NotNull] string key)
        {
            _filename = filename;
            _key = key;
        }

        /// <summary>
        /// Succeeds only when a copy is loaded and, for a write request, when the key was opened
        /// writable. The reason names the key and ends up in the exception messages of the callers.
        /// </summary>
        private bool IsOpen(bool writable, [CanBeNull] out string reason)
        {
            if (_iniFile == null)
            {
                reason = $"Registry Key '{_key}' is not open";
                return false;
            }

            if (writable && !_writable)
            {
                reason = $"Registry Key '{_key}' is read-only";
                return false;
            }

            reason = null;
            return true;
        }

        public bool Open(bool writable, [CanBeNull] out string reason)
        {
            // An already open key skips reloading. A read-only key asked to become writable fails
            // the check, reloads the file and then becomes writable.
            if (!IsOpen(writable, out reason))
            {
                _iniFile = new IniFile(_filename);
                if (!_iniFile.Load(out reason))
                {
                    _iniFile = null;
                    return false;
                }

                // The section must already exist in the file, otherwise the key stays closed, so
                // opening a key never creates it.
                if (!_iniFile.GetSection(_key, out IniFile.Section _))
                {
                    _iniFile = null;
                    reason = $"Could not open Registry Key '{_key}'";
                    return false;
                }

                // This changes only on a reload, so a writable key stays writable when it is later
                // opened for reading.
                _writable = writable;
            }

            reason = null;
            return true;
        }

        [NotNull]
        public string Name
        {
            get
            {
                return _key;
            }
        }

        [CanBeNull]
        public object GetValue([NotNull] string name)
        {
            if (!IsOpen(false, out string reason))
            {
                throw new ObjectDisposedException(reason);
            }

            string value = null;
            // A missing section or entry returns null rather than throwing.
            if (_iniFile.GetValue(_key, name, ref value, out reason))
            {
                return value;
            }

            return null;
        }

        public void SetValue([NotNull] string name, [NotNull] object value)
        {
            if (!IsOpen(true, out string reason))
            {
                throw new ObjectDisposedException(reason);
            }

            // The value is stored as its ToString text and the file is saved at once; a null value
            // passes null, which removes the entry.
            if (!_iniFile.SetValue(_key, name, (value == null) ? null : value.ToString(), out reason))
            {
                throw new Exception(reason);
            }
        }

        public void DeleteValue([NotNull] string name)
        {
            if (!IsOpen(true, out string reason))
            {
                throw new ObjectDisposedException(reason);
            }

            string value = null;
            // Deleting requires the entry to exist; a missing entry throws ArgumentException with
            // the lookup reason.
            if (!_iniFile.GetValue(_key, name, ref value, out reason))
            {
                throw new ArgumentException(reason);
            }

            // Passing null as the text removes the entry and saves the file.
            if (!_iniFile.SetValue(_key, name, null, out reason))
            {
                throw new Exception(reason);
            }
        }

        [NotNull]
        public string[] GetSubKeyNames()
        {
            if (!IsOpen(false, out string reason))
            {
                throw new ObjectDisposedException(reason);
            }

            List<string> keyNames = new List<string>();
            // Only direct children count. For key "A", section "A\B" yields "B", while "A\B\C" and
            // "AB" are skipped. The prefix match ignores case, and returned names keep the
            // section's own casing.
            foreach (IniFile.Section section in _iniFile.Sections)
            {
                string s = section.Name;
                if (!s.StartsWith(_key, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                s = s.Substring(_key.Length);
                if (s.Length <= 0 || s[0] != '\\')
                {
                    continue;
                }

                s = s.Substring(1);
                if (s.IndexOf('\\') < 0)
                {
                    keyNames.Add(s);
                }
            }

            return keyNames.ToArray();
        }

        [CanBeNull]
        public IRegistryKey CreateSubKey([NotNull] string subkey)
        {
            // Drop the loaded copy so the file is reloaded and saving does not overwrite other keys' writes.
            Close();
            // Close cleared the copy, so this reloads the file and leaves this key writable.
            if (!Open(true, out string reason))
            {
                throw new Exception(reason);
            }

            // The subkey is appended after one backslash, so "Software" under HKEY_CURRENT_USER
            // becomes section "HKEY_CURRENT_USER\Software". A subkey that contains backslashes
            // makes the deeper path directly.
            string name = $"{_key}{'\\'}{subkey}";

            // Trying to open first lets an existing subkey be returned as is, without saving.
            FileBasedRegistryKey key = new FileBasedRegistryKey(_filename, name);
            if (!key.Open(true, out reason))
            {
                // The section is added to this key's freshly loaded copy and saved. The new key
                // then loads the file again, so the last Open succeeds only if the saved section
                // is present.
                _iniFile.Sections.Add(new IniFile.Section(name));
                if (!_iniFile.Save(out reason))
                {
                    throw new Exception(reason);
                }

                if (!key.Open(true, out reason))
                {
                    throw new Exception(reason);
                }
            }

            return key;
        }

        [CanBeNull]
        public IRegistryKey OpenSubKey([NotNull] string name, bool writable)
        {
            // The parent must be openable, and the child opens with the requested writability. Any
            // failure, including a missing section, returns null instead of throwing.
            if (!Open(false, out string reason))
            {
                return null;
            }

            name = $"{_key}{'\\'}{name}";

            FileBasedRegistryKey key = new FileBasedRegistryKey(_filename, name);
            if (!key.Open(writable, out reason))
            {
                return null;
            }

            return key;
        }

        public void Close()
        {
            // Only drops the loaded copy; nothing is saved here, because writes were already
            // flushed.
            _iniFile = null;
        }
    }
}
