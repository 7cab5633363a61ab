using System.IO;
using System.Text;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Jalterel.Core.Project;
using IDatabase = Core.Interface.IDatabase;

namespace Core.Busi
{
	/// <summary>
	/// Shared helpers for setting up the project recycle bin and attaching it to tables.
	/// </summary>
	public class Utils
	{
		#region Recycle Bin

		[NotNull]
		static readonly StringBuilder _recycleBinLog = new StringBuilder();

		/// <summary>
		/// Gets the RecycleBinDoc in the instance data table
		/// </summary>
		/// <param name="coreTables"></param>
		/// <param name="recycleBinDoc"></param>
		/// <returns>True if the instance data has the RecycleBin doc</returns>
		public static bool GetRecycleBinDoc(ICoreTables coreTables, out RecycleBinDoc recycleBinDoc)
		{
			recycleBinDoc = new RecycleBinDoc();
			// The path is always reset to ProjRecycle under the data path. A stored doc that
			// points elsewhere is rewritten to this path.
			var defaultPath = Paths.DataXM8Path + "\\" + "ProjRecycle" + "\\";
			if (coreTables != null)
			{
				//Try to get the instance document - first time we won't have one
				if (coreTables.InstanceData.Get(InstanceDataType.RecycleBin, out var doc))
				{
					// We have an instance of recycleBinDoc
					if (doc != null)
					{
						recycleBinDoc.CloneReferenceFrom(doc);
						if (recycleBinDoc.Path != defaultPath)
						{
							recycleBinDoc.Path = defaultPath;
							if (!coreTables.InstanceData.Update(InstanceDataType.RecycleBin, recycleBinDoc))
							{ return false; }
						}
					}
				}
				else
				{
					//Setup up default path and num days for the ProjRecycle
					recycleBinDoc.Path = defaultPath;
					// Only a new doc gets the 7-day default; an existing doc keeps its stored
					// NumDays.
					recycleBinDoc.NumDays = 7;//Default values for Recycle Bin is 7
					if (!coreTables.InstanceData.AddOrUpdate(false, InstanceDataType.RecycleBin, recycleBinDoc))
					{ return false; }
				}
			}

			// Directory creation failures are swallowed, so true can be returned even when the
			// folder does not exist. A null coreTables also skips storage and returns true.
			try
			{
				if (!Directory.Exists(recycleBinDoc.Path))
				{
					Directory.CreateDirectory(recycleBinDoc.Path);
				}
			}
			catch
			{
			}
			return true;
		}

		/// <summary>
		/// If this is the estimate then initialize the recycle bin setting
		/// </summary>
		public static void EnableRecycleBin(ICoreState coreState, IDatabase.ITable table)
		{
			// The bin is attached only when the RecycleBin feature is available and both arguments
			// are non-null.
			if(coreState != null && table != null && coreState.IsAvailable(AvailableEnum.RecycleBin))
			{
				table.RecycleBin = RecycleBinFactory.Current.CreateRecycleBin(coreState.CoreTables);
			}
		}

		/// <summary>
		/// If there's a recycle bin log then add it to our final log.
		/// Ideally the log would move with the recycle bin and so this log should eventually be discarded on new instances.
		/// </summary>
		public static void DisableRecycleBin(IDatabase.ITable table)
		{
			if(table != null)
			{
				var recycleBin = table.RecycleBin;
				// The bin is detached before its log is read, so the table no longer holds it even
				// when the log is empty.
				table.RecycleBin = null;
				// Only desktop builds keep the bin log, and it builds up in a process-wide buffer.
				if(recycleBin != null && BuildType.Online == BuildOnlineEnum.Desktop)
				{
					var log = recycleBin.GetLog();
					if(log != null && log.Length > 0)
					{
						_recycleBinLog.Append(log);
					}
				}
			}
		}
		#endregion
	}
}
