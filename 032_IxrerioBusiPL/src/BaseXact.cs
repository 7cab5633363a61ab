/*
 * Holds static helpers for transaction code: one checks filter names against filter data, the
 * other saves a document under a LifeRaft folder in the local data path without overwriting
 * existing files.
 */
using System;
using System.IO;

using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Data = Ixrerio.Data;
using Monetary = Ixrerio.Busi.Monetary;
using Interface = Ixrerio.Interface;
using Res = Ixrerio.Data.Res;
using ProjShared = Ixrerio.Data.ProjPLShared;
using SystemDoc = Ixrerio.Data.SystemDoc;
using PLDoc = Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.PL
{
	/// <summary>
	/// Encapsulates functions that are common to most Transaction classes.
	/// </summary>
    [ClassCertified(NoMonetaryCalculations=true)]
	public class BaseXact
	{
		public static bool IsValidPlFilter(PLFilterData plFilterData, string[] name)
		{
			// A lone name matching the none string, ignoring case, passes at once; otherwise any
			// name the filter data reports available fails, and an empty array passes.
			if(name.Length == 1 
				&& string.Compare(name[0], Strings.NoneString, true) == 0)
				return true;

			foreach(string n in name)
			{
				if(plFilterData.IsNameAvailable(n))
					return false;
			}
			return true;
		}

		public static string EmergencySave(
			XactDoc doc,
			string name,
			bool compressed)
		{
			string dir = Path.Combine(Paths.LocalDataPath, "LifeRaft");
			if(! Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			string path = Path.Combine(dir, name);
			if(File.Exists(path))
			{
				// The number goes before the last dot, or at the end if none, starting at 2:
				// plan.xml becomes plan2.xml, then plan3.xml.
				int index = name.LastIndexOf('.');
				if(index < 0)
					index = name.Length;
				int appendNum = 1;
				while(File.Exists(path))
				{
					++appendNum;
					path = Path.Combine(dir, name.Insert(index, appendNum.ToString()));
				}
			}

			// Callers get null instead of a path when the save fails.
			if(! doc.Save(path, compressed))
				return null;

			return path;
		}
	}
}
