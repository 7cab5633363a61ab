/*
 * Holds per-computer connection pool and timeout numbers, with copy constructors and comparisons,
 * plus a string-keyed dictionary of them. The numbers are nullable, and Equal counts null as a
 * value: null equals null but not 0.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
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
		/// <summary>
		/// A null peer leaves every field at its default, so ComputerName and all six numbers stay
		/// null.
		/// </summary>
		public ComputerSettings(ComputerSettings peer)
		{
			if (null == peer) return;

			ComputerName = peer.ComputerName;
			MinPoolSize = peer.MinPoolSize;
			MaxPoolSize = peer.MaxPoolSize;
			ConnectionLifetime = peer.ConnectionLifetime;
			ConnectionTimeout = peer.ConnectionTimeout;
			IncrementPoolSize = peer.IncrementPoolSize;
			DecrementPoolSize = peer.DecrementPoolSize;
		}

		public static bool Equal(ComputerSettings a, ComputerSettings b)
		{
			if (null == a) { return b == null; }
			if (null == b) { return false; }
			if (a.ComputerName != b.ComputerName) { return false; }
			if (a.MinPoolSize != b.MinPoolSize) { return false; }
			if (a.MaxPoolSize != b.MaxPoolSize) { return false; }
			if (a.ConnectionLifetime != b.ConnectionLifetime) { return false; }
			if (a.ConnectionTimeout != b.ConnectionTimeout) { return false; }
			if (a.IncrementPoolSize != b.IncrementPoolSize) { return false; }
			if (a.DecrementPoolSize != b.DecrementPoolSize) { return false; }
			return true;
		}
	}

	public class ComputerSettingsCollection : Dictionary<string, ComputerSettings>
	{
		public ComputerSettingsCollection() { }
		/// <summary>
		/// Each value is copied through the ComputerSettings copy constructor, so editing an entry
		/// in the copy leaves the peer's entry unchanged. A null value becomes an entry whose
		/// fields are all null.
		/// </summary>
		public ComputerSettingsCollection(ComputerSettingsCollection peer)
		{
			if (null == peer) return;

			foreach (System.Collections.Generic.KeyValuePair<string, ComputerSettings> kvp in peer)
			{
				Add(kvp.Key, new ComputerSettings(kvp.Value));
			}
		}

		/// <summary>
		/// Only the key sets are compared, by checking equal counts and that every key of a is
		/// found in b. Values are not examined, so two collections with the same keys but different
		/// pool sizes compare as equal.
		/// </summary>
		public static bool Equal(ComputerSettingsCollection a, ComputerSettingsCollection b)
		{
			if (null == a) { return b == null; }
			if (null == b) { return false; }
			if (a.Count != b.Count) { return false; }
			foreach (string key in a.Keys)
			{
				if (!b.ContainsKey(key)) { return false; }
			}
			return true;
		}
	}
}
