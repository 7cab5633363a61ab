using Core.Data;
using Core.Data.Res;
using Core.Sys;
using System;
using System.IO;
using System.Collections.Generic;

namespace Core.Busi
{
	[Serializable]
	public class RealTTrainBusi : IRealTTranBusinessLogic
	{
		//used for tooltip support, if it shows we do not want to update help tooltips.
		public const string CustomHelpPartialPath = "webhelp_allsf/english/help/cultureeng/html/mod/mod_SolveLio_Helps.htm";

		/// <summary>
		/// This flag is not atomic, so two threads can both pass the check. It only reduces
		/// duplicate copies.
		/// </summary>
		private static bool _settingUpOnlineHelps;
		private static readonly object _obj = new Object();

		/// <summary>
		/// we need to copy and setup html help folders for the products that are running.
		/// this setups the html folder for when the product has been built for Online
		/// </summary>
		private static string GetBuildTagString(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType )
		{
			List<string> buildTagValues = new List<string>();
			if (BuildType.Product == BuildProductEnum.Online)
			{
				if (instanceType == InstanceType.TTrainerOnline)
				{
					//when the instance type is TTrainer Online use PRO
					buildTagValues.Add("'|xco|'");
				}
				else if (instanceType == InstanceType.TTrainerOnlineSandBox)
				{
					//when the instance type is TTrainer Online Sandbox use SUPPORT
					buildTagValues.Add("'|xmo|'");
				}
				SetTagCodeBasedOther(buildTagValues, instanceProduct, companyType);
			}
			else
			{
				SetTagCodeBasedOther(buildTagValues, BuildType.Product, companyType);
			}

			return ContatenateValues(buildTagValues);
		}

		private static void SetTagCodeBasedOther(List<string> buildTags, BuildProductEnum type, CompanyTypeEnum companyType)
		{
			// The SF company overrides the product and always uses the sf tag.
			if (companyType == CompanyTypeEnum.SolveLio)
			{
				buildTags.Add("'|sf|'");
				return;
			}

			switch (type)
			{
				case BuildProductEnum.Remodelers:
					buildTags.Add("'|rem|'");
					break;
				case BuildProductEnum.SolveLio:
					buildTags.Add("'|sf|'");
					break;
				case BuildProductEnum.Global:
					buildTags.Add("'|uk|'");
					break;
				default:
					buildTags.Add("'|ixrerio|'");
					break;
			}
		}

		/// <summary>
		/// concatanate build tag values appropriately.
		/// </summary>
		internal static string ContatenateValues(List<string> buildTags)
		{
			// Any entries after the second are dropped; an empty list throws.
			if (buildTags.Count == 1) // we only support one or two entries in list
			{
				return buildTags[0];
			}

			return string.Format("{0},{1}", buildTags[0], buildTags[1]);
		}

		/// <summary>
		/// Generates the bulid-product-script.js for the instance/compnay provided.
		/// </summary>
		public static void GenerateBuildProductScript(string dataPath, BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType)
		{
			// nothing to do
			if (!Directory.Exists(dataPath))
			{
				return;
			}
			// for non XC builds, only generate once
			if ((BuildType.Product != BuildProductEnum.Online) && File.Exists(Path.Combine(dataPath, @"webhelp_all/onload-script-file-info.txt")))
			{
				return;
			}

			// find all the html files that need the update
			DirectoryInfo di = new DirectoryInfo(dataPath);
			List<string> files = new List<string>();
			foreach (FileInfo fi in di.EnumerateFiles("*onload-script.js", SearchOption.AllDirectories))
			{
				files.Add(fi.FullName);
			}
			if (files.Count == 0)
			{
				return;
			}

			// write information to all the files
			foreach (var file in files)
			{
				// The lock serializes writes across threads. An IOException on one file is ignored
				// and the next file is still written.
				lock (_obj)
				{
					try
					{
						GenerateTheBuildProductScript(file, instanceProduct, instanceType, companyType);
					}
					catch (IOException){}
				}
			}

			// not needed for development as build are not copied over day by day
			if (BuildType.Product == BuildProductEnum.Online)
			{
				return;
			}

			// update info file so that we know we have already run
			lock (_obj)
			{
				// no checking as a false positive does not harm anyting
				try
				{
					File.WriteAllText(Path.Combine(dataPath, @"webhelp_all/onload-script-file-info.txt"),
						string.Format("Generated {0}  {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()));
				}
				catch (IOException){}
			}
		}

		/// <summary>
		/// uses _settingUpOnlineHelps to ensure only one thread is attempting to copy the helps.
		/// concern with copying and editing files except when during daily operations, do not
		/// attempt to check if it is already or not already there,
		/// but instead keep the process as simple and straigh foward as possible.
		/// </summary>
		public static void DoCopyHelpsFor(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType)
		{
			// The NA copy always happens; the SF copy is made for every product except the global
			// one.
			if (!_settingUpOnlineHelps)
			{
				_settingUpOnlineHelps = true;
				try
				{
				// every product needs this non-sf copy
				CopyHelpsFor(instanceProduct, instanceType, CompanyTypeEnum.Unknown);

				// global products don't need the sf copy
				if (instanceProduct != BuildProductEnum.Global)
				{
					CopyHelpsFor(instanceProduct, instanceType, CompanyTypeEnum.SolveLio);
				}

				}
				finally
				{
					_settingUpOnlineHelps = false;
				}
			}
		}

		/// <summary>
		/// The target is rebuilt only when it is missing, or when the source index.htm has a
		/// different write time. Any difference, older or newer, triggers a full delete and copy.
		/// </summary>
		private static void CopyHelpsFor(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType)
		{
			DirectoryInfo sourceDirectoryInfo = new DirectoryInfo(Path.Combine(Paths.DataXM8HelpPath, "WebHelp_All"));
			if (!sourceDirectoryInfo.Exists)
			{
				return;
			}

			FileInfo sourceHtmFile = new FileInfo(Path.Combine(sourceDirectoryInfo.FullName, @"index.htm"));
			if (!sourceHtmFile.Exists)
			{
				return;
			}

			DirectoryInfo targetDirectoryInfo = new DirectoryInfo(GenerateFolderNameFor(instanceProduct, instanceType, companyType));
			if (!targetDirectoryInfo.Exists)
			{
				CopyHelps(sourceDirectoryInfo, targetDirectoryInfo);

				GenerateBuildProductScript(targetDirectoryInfo.FullName, instanceProduct, instanceType, companyType);
			}
			else
			{
				//check target date to ensure we always have the latest ... only files with different dates
				FileInfo targetHtmFile = new FileInfo(Path.Combine(targetDirectoryInfo.FullName, @"index.htm"));
				if (!targetHtmFile.Exists || sourceHtmFile.LastWriteTime != targetHtmFile.LastWriteTime)
				{
					Directory.Delete(targetDirectoryInfo.FullName, true);

					CopyHelps(sourceDirectoryInfo, targetDirectoryInfo);

					GenerateBuildProductScript(targetDirectoryInfo.FullName, instanceProduct, instanceType, companyType);
				}
			}
		}

		internal static void CopyHelps(DirectoryInfo source, DirectoryInfo target)
		{
			if (!Directory.Exists(target.FullName))
			{
				Directory.CreateDirectory(target.FullName);
			}

			IEnumerable<FileInfo> files = source.EnumerateFiles();
			foreach (var file in files)
			{
				// Existing files are overwritten; files that exist only in the target are kept.
				file.CopyTo(Path.Combine(target.ToString(), file.Name), true);
			}

			IEnumerable<DirectoryInfo> directories = source.EnumerateDirectories();
			foreach (var directory in directories)
			{
				DirectoryInfo subDirectory = target.CreateSubdirectory(directory.Name);
				CopyHelps(directory, subDirectory);
			}
		}

		/// <summary>
		/// Local builds always use a bare "WebHelp_All". Otherwise the name joins the position and
		/// the inner path, for example "WebHelp_Allxcosf" for an online SF instance.
		/// </summary>
		private static string GenerateFolderNameFor(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType)
		{
			string innerPath = String.Empty;	// support for sf, rem and global
			string position = String.Empty;		// any instance, but xc that is detectable by active directory
			if (BuildType.Online != BuildOnlineEnum.NotOnline)
			{
				position = (instanceType == InstanceType.TTrainerOnline) ? "xco" : "xmo";
				innerPath = "ixrerio";
				if (companyType == CompanyTypeEnum.SolveLio)
				{
					innerPath = "sf";
				}
				else if (instanceProduct == BuildProductEnum.Remodelers)
				{
					innerPath = "rem";
				}
				else if (instanceProduct == BuildProductEnum.Global)
				{
					innerPath = "global";
				}
			}

			var versionlessPath = string.Format("{0}{1}{2}", "WebHelp_All", position, innerPath);

			return string.Format("{0}/{1}", Paths.DataXM8HelpPath, versionlessPath);
		}

		private static string[] GetTemplateLines()
		{
			List<string> list = new List<string>
			{
				"function hookEvents()",
				"{",
				"	window.onload = function()",
				"	{",
				"		setDisplayProduct();",
				"	};",
				"}",

				"function setDisplayProduct() ",
				"{",
				"	DoElements(\"div\");",
				"	DoElements(\"span\");",
				"}",

				"function DoElements(nodeName)",
				"{",
				"	var products = [BUILD_TAG_LIST];",
				"	var productsLen = products.length;",

				"	var elements = document.getElementsByTagName(nodeName);",
				"	for (i=0; i < elements.length; i++)",
				"	{",
				"		var ele = elements[i];",
				"		if (ele.className == null)",
				"			continue;",

				"		var name = ele.className.toLowerCase();",

				"		if(nodeName == \"span\" && name.indexOf(\"prodname\") > -1)",
				"		{",
				"			ele.innerHTML = \"PROD_NAME\";",
				"			continue;",
				"		}",

				"		if (name.indexOf(\"iso\") < 0)",
				"			continue;",

				"		var isNegation = name.indexOf(\"isoff\") > -1;",

				"		var iter;",
				"		var buildType;",
				"		if (isNegation)",
				"		{",
				"			for (iter = 0; iter < productsLen; iter++)",
				"			{",
				"				buildType = products[iter];",
				"				if (name.indexOf(buildType) > -1)",
				"				{",
				"					ele.style.display = 'none';",
				"					break;",
				"				}",
				"			}",
				"			continue;",
				"		}",
				"		else ",
				"		{",
				"			var hasTag = false;",
				"			for (iter = 0; iter < productsLen; iter++) ",
				"			{",
				"				buildType = products[iter];",
				"				if (name.indexOf(buildType) > -1) ",
				"				{",
				"					hasTag = true;",
				"					break;",
				"				}",
				"			}",
				"			if (!hasTag) ",
				"			{",
				"				ele.style.display = 'none';",
				"			}",
				"			continue;",
				"		}",
				"	}",
				"}",
				"hookEvents();"
			};

			return list.ToArray();
		}

		/// <summary>
		/// temporary solution to providing online file to servers at first without using BuildPlus.
		/// </summary>
		private static void GenerateTheBuildProductScript(string onLoadScriptFile, BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType)
		{
			string buildTags = GetBuildTagString(instanceProduct, instanceType, companyType);
			string[] templateLines = GetTemplateLines();
			if (templateLines == null || templateLines.Length == 0)
			{
				return;
			}

			// The loop stops after the PROD_NAME line, so BUILD_TAG_LIST must come earlier in the
			// template, as it does.
			for (int index = 0, len = templateLines.Length; index < len; ++index)
			{
				string line = templateLines[index];
				if (line.Contains("BUILD_TAG_LIST"))
				{
					templateLines[index] = line.Replace("BUILD_TAG_LIST", buildTags);
				}
				else if (line.Contains("PROD_NAME"))
				{
					templateLines[index] = line.Replace("PROD_NAME", ApplicationData.GetProductBuildName(instanceProduct, instanceType));
					break;
				}
			}
			File.WriteAllLines(onLoadScriptFile, templateLines);
		}

		[NotNull]
		public static string GetWebHelpFilePath([CanBeNull] string culture)
		{
			// default culture is always suppossed to be in the index.htm file
			string value = Path.Combine(Paths.DataXM8HelpPath, @"WebHelp_All/index.htm");
			return MakeURLCompatible(value);
		}

		[NotNull]
		public static void GetOnlineWebHelpFilePath(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType, Action<string> onComplete)
		{
			Action runner = () =>
			{
				var pathToHelp = GenerateFolderNameFor(instanceProduct, instanceType, companyType);
				SysAction.RunAction(onComplete, pathToHelp == null ? null : MakeURLCompatible(Path.Combine(pathToHelp, @"index.htm")));
			};

			runner();
		}

		public static string MakeURLCompatible(string path)
		{
			return path.Replace('\\', '/');
		}

		public string CurrentCulture { get; private set; }

		public static void GetOnlineAerialSketchHelpPath(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType, Action<string> onComplete)
		{
			Action runner = () =>
			{
				var pathToHelp = GenerateFolderNameFor(instanceProduct, instanceType, companyType);
				SysAction.RunAction(onComplete, pathToHelp != null ? MakeURLCompatible(Path.Combine(pathToHelp, @"english/help/cultureeng/swf/swf_aerial_sketch_import.html")) : null);
			};

			runner();
		}

		[NotNull]
		public static string GetAerialSketchHelpPath()
		{
			string value = Path.Combine(Paths.DataXM8HelpPath, @"WebHelp_All/english/help/cultureeng/swf/swf_aerial_sketch_import.html");
			return MakeURLCompatible(value);
		}
	}
}
