/*
 * Keeps registry-shaped data in one ini file: each key is a section whose name is the full key
 * path, a root name followed by backslash-separated sub-key names, and values are entries in that
 * section. FileBasedRegistry makes sure the file holds the three root sections and hands out root
 * keys. Sub-keys are opened or created from those roots by building the child's section name. Each
 * key object loads its own copy of the file when opened, and the methods that add or remove
 * sections close and reload first, then save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using Core.Trail;

namespace Core.Sys
{
	/// <summary>
	/// A wrapper class to the IRegistryKey interface, that operated on the ini file abstraction.
	/// </summary>
	public class FileBasedRegistryKey : IRegistryKey
	{
		[NotNull]
		private readonly String _filename;
		[NotNull]
		private readonly String _key;
		/// <summary>
		/// The loaded copy of the file; null means closed, and the value and sub-key queries and
		/// writes throw ObjectDisposedException while it is null.
		/// </summary>
		private IniFile _iniFile;
		/// <summary>
		/// The access the current copy was opened with; IsOpen checks it only when write access is
		/// asked for.
		/// </summary>
		private Boolean _writable;

		public FileBasedRegistryKey([NotNull] String filename, [NotNull] String key)
		{
			_filename = filename;
			_key = key;
		}

		/// <summary>
		/// A read-only open satisfies a read request; a write request needs a writable open.
		/// </summary>
		private Boolean IsOpen(Boolean writable, [CanBeNull] out String reason)
		{
			if (_iniFile == null)
			{
				reason = String.Format("Registry Key '{0}' is not open", _key);
				return false;
			}
			if (writable && !_writable)
			{
				reason = String.Format("Registry Key '{0}' is read-only", _key);
				return false;
			}
			reason = default(String);
			return true;
		}

		internal Boolean Open(Boolean writable, [CanBeNull] out String reason)
		{
			// A copy with enough access is kept without reloading; otherwise the file is loaded
			// again, so a read-only key asked for write access rereads the file.
			if (!IsOpen(writable, out reason))
			{
				_iniFile = new IniFile(_filename);
				if (!_iniFile.Load(out reason))
				{
					_iniFile = null;
					return false;
				}
				IniFile.Section section;
				// Loading can succeed when this key has no section, so this check is what makes a
				// missing key fail to open and leaves it closed.
				if (!_iniFile.GetSection(_key, out section))
				{
					_iniFile = null;
					reason = String.Format("Could not open Registry Key '{0}'", _key);
					return false;
				}
				_writable = writable;
			}
			reason = default(String);
			return true;
		}

		#region IRegistryKey Members

		[NotNull]
		public String Name
		{
			get { return _key; }
		}

		[NotNull]
		public String[] GetValueNames()
		{
			String reason;
			if (!IsOpen(false, out reason))
				throw new ObjectDisposedException(reason);

			String[] valueNames;
			if (!_iniFile.GetValueNames(_key, out valueNames, out reason) || valueNames == null)
				return new String[0];

			return valueNames;
		}

		[CanBeNull]
		public Object GetValue([NotNull] String name)
		{
			String reason;
			if (!IsOpen(false, out reason))
				throw new ObjectDisposedException(reason);

			String result = null;
			// A failed lookup, including a missing entry, gives null rather than an exception.
			if (!_iniFile.GetValue(_key, name, ref result, out reason))
				return null;

			return result;
		}

		public void SetValue([NotNull] String name, [NotNull] Object value)
		{
			String reason;
			if (!IsOpen(true, out reason))
				throw new ObjectDisposedException(reason);

			// Values are stored as their ToString text, so an integer written here is read back as
			// a string.
			if (!_iniFile.SetValue(_key, name, value == null ? null : value.ToString(), out reason))
				throw new Exception(reason);
		}

		public void DeleteValue([NotNull] String name)
		{
			String reason;
			if (!IsOpen(true, out reason))
				throw new ObjectDisposedException(reason);

			String result = null;
			// Checked first so that a missing value throws ArgumentException; the removal itself
			// is done by passing null to IniFile.SetValue.
			if (!_iniFile.GetValue(_key, name, ref result, out reason))
				throw new ArgumentException(reason);

			if (!_iniFile.SetValue(_key, name, null, out reason))
				throw new Exception(reason);
		}

		[NotNull]
		public String[] GetSubKeyNames()
		{
			String reason;
			if (!IsOpen(false, out reason))
				throw new ObjectDisposedException(reason);

			List<String> result = new List<String>();
			// Lists only direct children, ignoring case: with key "HKEY_CURRENT_USER\\Software",
			// section "HKEY_CURRENT_USER\\Software\\App" gives "App",
			// "HKEY_CURRENT_USER\\Software\\App\\Sub" is skipped as a grandchild, and
			// "HKEY_CURRENT_USER\\SoftwareX" is skipped because no separator follows the prefix.
			foreach (IniFile.Section section in _iniFile.Sections)
			{
				String name = section.Name;
				if (name.StartsWith(_key, StringComparison.CurrentCultureIgnoreCase))
				{
					name = name.Substring(_key.Length);
					if (name.Length > 0 && name[0] == Registry.PATH_SEPARATOR)
					{
						name = name.Substring(1);
						if (name.IndexOf(Registry.PATH_SEPARATOR) < 0)
						{
							result.Add(name);
						}
					}
				}
			}
			return result.ToArray();
		}

		[CanBeNull]
		public IRegistryKey CreateSubKey([NotNull] String subkey)
		{
			String reason;
			// Drop the loaded copy so the file is reloaded and saving does not overwrite other keys' writes.
			Close();
			if (!Open(true, out reason))
				throw new Exception(reason);

			// The sub-key path is joined as given, so "A\\B" makes the single section "...\\A\\B"
			// and adds no section for "A".
			String fullName = String.Format("{0}{1}{2}", _key, Registry.PATH_SEPARATOR, subkey);
			FileBasedRegistryKey returnValue = new FileBasedRegistryKey(_filename, fullName);
			// An existing section is simply opened; only a missing one is added, the file saved,
			// and the new key opened from the saved file.
			if (!returnValue.Open(true, out reason))
			{
				_iniFile.Sections.Add(new IniFile.Section(fullName));
				if (!_iniFile.Save(out reason))
					throw new Exception(reason);

				if (!returnValue.Open(true, out reason))
					throw new Exception(reason);
			}
			return returnValue;
		}

		[CanBeNull]
		public IRegistryKey OpenSubKey([NotNull] String name, bool writable)
		{
			String reason;
			// The parent needs its own section, or the result is null; the child then loads its
			// own copy of the file.
			if (!Open(false, out reason))
				return null;

			String fullName = String.Format("{0}{1}{2}", _key, Registry.PATH_SEPARATOR, name);

			FileBasedRegistryKey returnValue = new FileBasedRegistryKey(_filename, fullName);
			if (!returnValue.Open(writable, out reason))
				return null;

			return returnValue;
		}

		public void DeleteSubKeyTree([NotNull] String subkey)
		{
			String reason;
			// Drop the loaded copy so the file is reloaded and saving does not overwrite other keys' writes.
			Close();
			if (!Open(true, out reason))
				throw new Exception(reason);

			String fullName = String.Format("{0}{1}{2}", _key, Registry.PATH_SEPARATOR, subkey);

			// Matching sections are collected first so that Sections is not changed while it is
			// being enumerated.
			List<IniFile.Section> sectionsToRemove = new List<IniFile.Section>();
			foreach (IniFile.Section section in _iniFile.Sections)
			{
				String name = section.Name;
				// Matches the named key and everything below it, ignoring case: with fullName
				// "X\\A" it removes "X\\A" and "X\\A\\B" but not "X\\AB".
				if (name.StartsWith(fullName, StringComparison.CurrentCultureIgnoreCase))
				{
					if (name.Length == fullName.Length ||
						(name.Length > fullName.Length && name[fullName.Length] == Registry.PATH_SEPARATOR))
						sectionsToRemove.Add(section);
				}
			}

			if (sectionsToRemove.Count == 0)
				throw new ArgumentException(String.Format("Registry Key '{0}' not found", fullName));

			foreach (IniFile.Section section in sectionsToRemove)
				_iniFile.Sections.Remove(section);

			if (!_iniFile.Save(out reason))
				throw new Exception(reason);
		}

		public void Close()
		{
			_iniFile = null;
		}

		#endregion
	}

	/// <summary>
	/// A wrapper class to the IRegistry interface, that operated on the ini file abstraction.
	/// </summary>
	public class FileBasedRegistry : IRegistry
	{
		/// <summary>
		/// A relative name, so the file is found through the process's current directory.
		/// </summary>
		public const String DEFAULT_FILENAME = "registry.ini";

		[NotNull]
		private readonly String _filename;

		private readonly FileBasedRegistryKey ClassesRoot;
		private readonly FileBasedRegistryKey CurrentUser;
		private readonly FileBasedRegistryKey LocalMachine;

		public FileBasedRegistry() : this(DEFAULT_FILENAME)
		{
		}

		public FileBasedRegistry([NotNull] String filename)
		{
			_filename = filename;
			ClassesRoot = new FileBasedRegistryKey(filename, "HKEY_CLASSES_ROOT");
			CurrentUser = new FileBasedRegistryKey(filename, "HKEY_CURRENT_USER");
			LocalMachine = new FileBasedRegistryKey(filename, "HKEY_LOCAL_MACHINE");

			String reason;
			// The file is created with its root sections only when it does not exist; an existing
			// file is used as it is.
			if (!File.Exists(filename))
				if (!Create(out reason))
					throw new Exception(reason);
		}

		/// <summary>
		/// Deletes the file and recreates it holding only the three empty root sections, losing
		/// every stored key; exceptions become false with their message.
		/// </summary>
		public Boolean Reset([CanBeNull] out String reason)
		{
			try
			{
				if (File.Exists(_filename))
					File.Delete(_filename);

				return Create(out reason);
			}
			catch (Exception e)
			{
				reason = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Creates the initial set of registry key headings in the ini file structure
		/// </summary>
		/// <param name="reason">receives an error message if unsucessful</param>
		/// <returns>true if successful</returns>
		public Boolean Create([CanBeNull] out String reason)
		{
			IniFile iniFile = new IniFile(_filename);
			if (!iniFile.Load(out reason, true, false))
				return false;

			// Section names are taken from the root keys, so that EnumToKey's Open finds them.
			iniFile.Sections.Add(new IniFile.Section(ClassesRoot.Name));
			iniFile.Sections.Add(new IniFile.Section(CurrentUser.Name));
			iniFile.Sections.Add(new IniFile.Section(LocalMachine.Name));

			if (!iniFile.Save(out reason))
				return false;

			reason = default(String);
			return true;
		}

		[CanBeNull]
		public IRegistryKey EnumToKey(RegistryRootEnum root)
		{
			FileBasedRegistryKey result = null;
			switch (root)
			{
				case RegistryRootEnum.ClassesRoot:
					result = ClassesRoot;
					break;
				case RegistryRootEnum.CurrentUser:
					result = CurrentUser;
					break;
				case RegistryRootEnum.LocalMachine:
					result = LocalMachine;
					break;
			}
			String reason;
			// Roots are opened read-only here; writes go through CreateSubKey or DeleteSubKeyTree,
			// which reopen for writing. Install and any unmapped root give null.
			if (result != null && !result.Open(false, out reason))
				throw new Exception(reason);

			return result;
		}
	}
}
