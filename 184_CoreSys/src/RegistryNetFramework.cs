/*
 * Adapts the .NET Microsoft.Win32 registry API to the IRegistry and IRegistryKey interfaces used
 * by Registry. MicrosoftRegistry maps each root value to one wrapper around the matching Win32
 * root key, shared by all instances. Each sub-key call returns a new wrapper around the key that
 * Win32 opened or created.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Microsoft.Win32;
using Core.Trail;

namespace Core.Sys
{
	// Implementation of IRegistryKey for the Microsoft.Win32.RegistryKey API

	/// <summary>
	/// A wrapper class to the Microsoft RegistryKeyClass.
	/// </summary>
	public class MicrosoftRegistryKey : IRegistryKey, IDisposable
	{
		[NotNull]
		private readonly Microsoft.Win32.RegistryKey _key;

		public MicrosoftRegistryKey([NotNull] Microsoft.Win32.RegistryKey key)
		{
			_key = key;
		}

		[NotNull]
		public String Name
		{
			get { return _key.Name; }
		}

		[NotNull]
		public String[] GetValueNames()
		{
			return _key.GetValueNames();
		}

		[CanBeNull]
		public object GetValue([NotNull] String name)
		{
			return _key.GetValue(name);
		}

		public void SetValue([NotNull] String name, [NotNull] Object value)
		{
			_key.SetValue(name, value);
		}

		public void DeleteValue([NotNull] String name)
		{
			_key.DeleteValue(name);
		}

		[NotNull]
		public String[] GetSubKeyNames()
		{
			return _key.GetSubKeyNames();
		}

		[CanBeNull]
		public IRegistryKey CreateSubKey([NotNull] String subkey)
		{
			// Win32 CreateSubKey opens the key if it exists or creates it, writable either way; a
			// null result is passed on as null.
			Microsoft.Win32.RegistryKey RegistryKey = _key.CreateSubKey(subkey);
			return RegistryKey == null ? null : new MicrosoftRegistryKey(RegistryKey);
		}

		[CanBeNull]
		public IRegistryKey OpenSubKey([NotNull] String name, bool writable)
		{
			// Win32 returns null for a missing key, and that null is passed on so callers can test
			// for absence.
			Microsoft.Win32.RegistryKey RegistryKey = _key.OpenSubKey(name, writable);
			return RegistryKey == null ? null : new MicrosoftRegistryKey(RegistryKey);
		}

		public void DeleteSubKeyTree([NotNull] String subkey)
		{
			_key.DeleteSubKeyTree(subkey);
		}

		public void Close()
		{
			// Registry calls Close only on keys it got from OpenSubKey or CreateSubKey, never on
			// the shared roots below.
			_key.Close();
			Dispose();
		}

		#region IDisposable Members

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}
		#endregion
	}

	/// <summary>
	/// A wrapper class to the Microsoft RegistryClass.
	/// </summary>
	public class MicrosoftRegistry : IRegistry
	{
		#region Registry roots

		/// <summary>
		/// Static, so every MicrosoftRegistry instance, including one rebuilt after Registry.Reset,
		/// shares these three wrappers.
		/// </summary>
		private static readonly MicrosoftRegistryKey ClassesRoot = new MicrosoftRegistryKey(Microsoft.Win32.Registry.ClassesRoot);
		private static readonly MicrosoftRegistryKey CurrentUser = new MicrosoftRegistryKey(Microsoft.Win32.Registry.CurrentUser);
		private static readonly MicrosoftRegistryKey LocalMachine = new MicrosoftRegistryKey(Microsoft.Win32.Registry.LocalMachine);
		#endregion

		[CanBeNull]
		public IRegistryKey EnumToKey(RegistryRootEnum root)
		{
			// Registry resolves Install before calling here; any root not listed gives null.
			switch (root)
			{
				case RegistryRootEnum.ClassesRoot:
					return MicrosoftRegistry.ClassesRoot;
				case RegistryRootEnum.CurrentUser:
					return MicrosoftRegistry.CurrentUser;
				case RegistryRootEnum.LocalMachine:
					return MicrosoftRegistry.LocalMachine;
			}
			return null;
		}
	}
}
