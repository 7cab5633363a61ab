/*
 * Declares a single config document for a shared instance, with a settable version string
 * alongside existence, get, add, update and delete.
 */
using Core.Data;
using Core.Sys;
using System;

namespace Core.Interface.ITables
{
	public interface IConfig : ISharedInstanceTable
	{
		string Version { get; set; }

		bool Exists();
		bool Get(out ConfigDoc doc);
		/// <summary>
		/// Unlike Get, the callback receives raw bytes rather than a ConfigDoc.
		/// </summary>
		void GetAsync([NotNull] Action<bool, byte[]> onComplete);
		bool Add(ConfigDoc doc);
		bool Update(ConfigDoc doc);
		bool Delete();

		bool UpdateVersion(string oldVersion, string newVersion);
	}
}
