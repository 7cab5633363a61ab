using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;
using Core.Data;						// Log
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.WorkOrder;
using Core.Data.ThirdPartyApps;			// MBDef.CostDivTypeEnum

namespace Ixrerio.Rpt.ProjAB
{
	public class OfficeBusi
	{
		public const string IXRERIO_TOKEN_START ="IXRERIO_";
		public const char OPEN_BRACKET = '[';
		public const char CLOSE_BRACKET = ']';
				

		/// <summary>
		/// Starts as "code name"; if taken, tries "code name2.ext", "code name3.ext" and on until a
		/// free name exists.
		/// </summary>
		public static string CreateUniqueReportFileName(string templateDocFileName, string projectCode)
		{
			string outputPath = Paths.OfficeFinalReportsPath;
			string outputFileName = Path.Combine(outputPath, string.Format("{0} {1}", projectCode, templateDocFileName));

			string outputFileNameWithoutExtension = Path.GetFileNameWithoutExtension(templateDocFileName);
			string outputFileExtension = Path.GetExtension(templateDocFileName);

			int count = 2;
			while (File.Exists(outputFileName))
			{
				outputFileName = Path.Combine(outputPath, string.Format("{0} {1}{2}{3}", projectCode, outputFileNameWithoutExtension, count, outputFileExtension));
				count = checked(count + 1);
			}

			return outputFileName;
		} // End of CreateUniqueReportFileName


		[NotNull]
		public static string BuildTokenPlaceholder ([NotNull] string tokenName)
		{
			// Example: "Total" gives "[IXRERIO_Total]".
			return string.Format("{0}{1}{2}{3}", OPEN_BRACKET, IXRERIO_TOKEN_START, tokenName, CLOSE_BRACKET);
		}


		[CanBeNull]
		public static string GetValue([CanBeNull] string token, [NotNull] ProjAB projAB)
		{
			return projAB.GetTokenValue(token);
		}
		

		public static void MoveTemplatesToMyDocuments()
		{
			// Checks the templates path name but lists files from the templates path; nothing is
			// copied when any folder is missing.
			if ((!Directory.Exists(Paths.SoftwareXm8TemplatesPathName)) || (Paths.OfficeTemplatesPath == null)
				|| (!Directory.Exists(Paths.OfficeTemplatesPath)))
			{
				return;
			}

			{
				// Get the directory the user is using.
				DirectoryInfo toDir = new DirectoryInfo(Paths.OfficeTemplatesPath);
				// Identify files in the distributed directory 
				string [] files = Directory.GetFiles(Paths.SoftwareXm8TemplatesPath);

				foreach ( string file in files )
				{
					FileInfo info = new FileInfo(file);
					MoveFileIfNewer(info, toDir);
				}
			}
		}
		
		
		/// <summary>
		/// Renames a copied .dot or .xlt to .doc or .xls in place and updates fileName to match;
		/// other extensions are left alone.
		/// </summary>
		public static void ChangeFromTemplate(ref string fileName)
		{
			FileInfo info = new FileInfo(fileName);

			// If we can't determine the folder (which is weird), just punt
			if (info.DirectoryName == null)
				return;

			// File was a template, so change the extension, because template can't be opened
			if (info.Extension.ToLower() == ".dot")
			{
				fileName = Path.Combine(info.DirectoryName, Path.GetFileNameWithoutExtension(fileName) + ".doc");
				// Throws if a file with the new name already exists.
				info.MoveTo(fileName);
			} 
			else if(info.Extension.ToLower() == ".xlt") 
			{
				fileName = Path.Combine(info.DirectoryName, Path.GetFileNameWithoutExtension(fileName) + ".xls");
				info.MoveTo(fileName);
			}
		} // End of ChangeFromTemplate


		private static void MoveFileIfNewer(FileInfo file, DirectoryInfo toDir)
		{
			bool move = true;

			string moveTo = Path.Combine(toDir.FullName, file.Name);

			if (File.Exists(moveTo))
			{
				FileInfo existingFileInfo = new FileInfo(moveTo);
				// If the file that we are moving is already the same don't move it.
				move = existingFileInfo.LastWriteTime < file.LastWriteTime;
			}

			if (move)
			{
				try
				{
					file.CopyTo(moveTo, true);
				}
				catch (IOException e)
				{
					Log.LogException(e);
				}

			}
		}
	} // End of class OfficeBusi
	


} // End of namespace Ixrerio.Rpt.ProjAB
