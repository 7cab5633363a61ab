/*
 * Builds the XML error report as an XmlDocument subclass. An ERROR_REPORT root carries the contact
 * and application attributes. DETAIL holds the user's description as CDATA. ENVIRONMENT holds
 * locale, OS, memory, .NET, CPU, video and disk facts. ERR_FILES holds the contents of .err files
 * from a temp folder. Most probes sit in catch-all blocks, so a probe that throws just leaves its
 * attributes out. Files records which .err files were embedded so the upload can delete them after
 * a successful send.
 */
using System;
using System.Xml;
using Core.Sys;
using Core.Win32;
using System.Windows.Forms;
using System.Reflection;
using System.Management;
using System.Collections.Generic;
using Core.Data;
using System.IO;
using System.Text;

namespace Core.App.QualityAgent.Models
{
	public class ErrorReport : XmlDocument
	{
		#region ERROR_REPORT XML

		/// <summary>
		/// appName is written only when non-empty; userInit becomes "1" or "0".
		/// </summary>
		public static ErrorReport BuildErrorReport(string appName, bool userInit, MainFormModel model)
		{
			ErrorReport errorReport = new ErrorReport();
			XmlElement errorReportElement = errorReport.CreateElement("ERROR_REPORT");
			errorReport.AppendChild(errorReportElement);
			if (!string.IsNullOrEmpty(appName))
			{
				errorReportElement.SetAttribute("app", appName);
			}
			errorReportElement.SetAttribute("name", model.Name);		// model values could be null at this point
			errorReportElement.SetAttribute("email", model.Email);
			errorReportElement.SetAttribute("phone", model.Phone);
			// Local time with the 12-hour "hh" and no AM/PM marker.
			errorReportElement.SetAttribute("date", DateTime.Now.ToString("MM-dd-yyyy hh:mm:ss"));
			errorReportElement.SetAttribute("version", Application.ProductVersion);
			errorReportElement.SetAttribute("userInit", userInit ? "1" : "0");
			bool isInternal = false;
			if (!string.IsNullOrEmpty(Environment.UserDomainName))
			{
				// The flag is "1" only when the lowercased user domain equals one fixed name.
				isInternal = (Environment.UserDomainName.ToLower() == "exampledom");
			}
			errorReportElement.SetAttribute("internal", isInternal ? "1" : "0");

			XmlElement detail = errorReport.CreateElement("DETAIL");
			errorReportElement.AppendChild(detail);

			XmlElement env = errorReport.CreateElement("ENVIRONMENT");
			errorReportElement.AppendChild(env);

			env.SetAttribute("dtShort", Cultures.CurrentInfo.DateTimeFormat.ShortDatePattern);
			env.SetAttribute("dtFull", Cultures.CurrentInfo.DateTimeFormat.FullDateTimePattern);
			// Formatting fixed sample values records how the current culture renders currency and
			// numbers, such as its negative sign or parentheses, separators and decimal places.
			env.SetAttribute("cur", (999999999.55555).ToString("C"));
			env.SetAttribute("curNeg", (-999999999.55555).ToString("C"));
			env.SetAttribute("num", (999999999.55555).ToString());
			env.SetAttribute("numNeg", (-999999999.55555).ToString());
			env.SetAttribute("isWorkstation", ApplicationData.IsWorkStation ? "1" : "0");
			env.SetAttribute("os", Environment.OSVersion.VersionString);
			env.SetAttribute("osSP", Environment.OSVersion.ServicePack);
			env.SetAttribute("osPlatform", Environment.OSVersion.Platform.ToString());
			string osName = Registry.GetValue(RegistryRootEnum.LocalMachine, "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName");
			if (osName != null)
			{
				env.SetAttribute("osProdName", osName);
			}
			env.SetAttribute("procCount", Environment.ProcessorCount.ToString());
			env.SetAttribute("isTerm", SystemInformation.TerminalServerSession ? "1" : "0");
			env.SetAttribute("monitorCount", SystemInformation.MonitorCount.ToString());
			env.SetAttribute("primScreenSize", string.Format("{0}x{1}", SystemInformation.PrimaryMonitorSize.Width, SystemInformation.PrimaryMonitorSize.Height));
			env.SetAttribute("virtScreenSize", string.Format("{0}x{1}", SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height));
			try
			{
				Core.Win32.Kernel32.MEMORYSTATUSEX status = new Core.Win32.Kernel32.MEMORYSTATUSEX();
				if (Kernel32.GlobalMemoryStatusEx(status))
				{
					// Integer division by MEG (1,048,576) drops the remainder, so 8,589,934,592
					// bytes is written as "8,192M" under N0 grouping.
					ulong totalMem = status.TotalPhys / MEG;
					ulong availMem = status.AvailPhys / MEG;
					env.SetAttribute("totalMem", totalMem.ToString("N0") + "M");
					env.SetAttribute("availMem", availMem.ToString("N0") + "M");
				}
			}
			catch
			{
			}
			// The 64-bit flag is inferred from the presence of the Wow6432Node key and is written
			// as "True"/"False", unlike the "1"/"0" flags elsewhere.
			bool is64OS = Registry.DoesPathExist(RegistryRootEnum.LocalMachine, "SOFTWARE\\Wow6432Node");
			env.SetAttribute("is64OS", is64OS.ToString());

			// Dot NET version
			try
			{
				Assembly mscorlibAssembly = typeof(object).Assembly;						// hack to get reference to mscorlib.dll
				ProcessorArchitecture arch = mscorlibAssembly.GetName().ProcessorArchitecture;
				env.SetAttribute("dotNetArch", arch.ToString());
				string dotNetVersion = GetAlldotNetVersions();
				// as a last resort get the version from the assembly's reference
				if (string.IsNullOrEmpty(dotNetVersion))
				{
					dotNetVersion = mscorlibAssembly.ImageRuntimeVersion;
				}
				env.SetAttribute("dotNetVer", dotNetVersion);
			}
			catch
			{
			}

			string strVal = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
			if (!string.IsNullOrEmpty(strVal))
			{
				env.SetAttribute("procId", strVal);
			}
			strVal = Environment.GetEnvironmentVariable("PROCESSOR_LEVEL");
			if (!string.IsNullOrEmpty(strVal))
			{
				env.SetAttribute("procLevel", strVal);
			}
			strVal = Environment.GetEnvironmentVariable("PROCESSOR_REVISION");
			if (!string.IsNullOrEmpty(strVal))
			{
				env.SetAttribute("procRev", strVal);
			}

			// Processor and video read only the first object, giving names like procName. Fixed
			// disks (DriveType 3) are all read and numbered from 1, as in driveName1 or
			// driveSize2. A trailing "!" marks a byte count to convert to megabytes.
			GetValuesFromManagementApi(env, true, "Select * from Win32_Processor", "proc", new string[] { 
				"Manufacturer", "Name", "MaxClockSpeed", "NumberOfCores", "NumberOfLogicalProcessors", "L2CacheSize", "L3CacheSize" });
			GetValuesFromManagementApi(env, true, "Select * from Win32_VideoController", "video", new string[] { 
				"Name", "DriverDate", "DriverVersion", "AdapterRAM!" });
			GetValuesFromManagementApi(env, false, "Select * from Win32_LogicalDisk where DriveType=3", "drive", new string[] { 
				"Name", "Size!", "FreeSpace!" });

			// Description entered by the user
			XmlCDataSection desc = errorReport.CreateCDataSection(model.Desc);
			detail.AppendChild(desc);

			XmlElement errFiles = errorReport.CreateElement("ERR_FILES");
			errorReportElement.AppendChild(errFiles);
			// Must run after ERR_FILES is attached; it also refills Files for this report.
			GetErrFiles(errFiles, errorReport);

			return errorReport;
		}


		/// <summary>
		/// Builds a list like "v3.5.SP1,v4.SP0," with a trailing comma. The service pack is read
		/// from the key itself for v3.0/v3.5 and from its Full subkey for v4, with a missing value
		/// written as 0. When no key matches, the result is empty, which makes the caller fall back
		/// to ImageRuntimeVersion.
		/// </summary>
		private static string GetAlldotNetVersions()
		{
			const string DOTNET_REGSETUP = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP";
			StringBuilder sb = new StringBuilder();
			string[] subKeys = Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, DOTNET_REGSETUP);

			foreach (string subKey in subKeys)
			{
				if (subKey.Contains("v3.0") || subKey.Contains("v3.5"))
				{
					object ver = Registry.GetObject(RegistryRootEnum.LocalMachine,
						Registry.CombinePaths(DOTNET_REGSETUP, subKey), "SP") ?? 0;
					sb.Append(subKey + ".SP" + ver + ",");
				}
				else if (subKey.Contains("v4"))
				{
					object ver = Registry.GetObject(RegistryRootEnum.LocalMachine,
						Registry.CombinePaths(Registry.CombinePaths(DOTNET_REGSETUP, subKey), "Full"), "SP") ?? 0;
					sb.Append(subKey + ".SP" + ver + ",");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// 1024 squared = 1,048,576 bytes per megabyte.
		/// </summary>
		private static readonly ulong MEG = (ulong)Math.Pow(1024, 2);

		/// <summary>
		/// Runs a WMI query and copies the requested properties of the results into attributes.
		/// With stopOnFirst, only the first object is read and the names are unsuffixed. Otherwise
		/// the 1-based object index is appended to each name. Null or empty values are skipped, and
		/// any exception ends the query quietly, keeping attributes already written.
		/// </summary>
		private static void GetValuesFromManagementApi(XmlElement env, bool stopOnFirst, string cmd, string attrPrefix, params string[] fields)
		{
			try
			{
				int count = 0;
				ManagementObjectSearcher search = new ManagementObjectSearcher(cmd);
				foreach (ManagementObject mgtObj in search.Get())
				{
					count++;		// each cpu, vidcard, and harddrive gets an index (1-n)
					foreach (string field in fields)
					{
						string name = field.TrimEnd('!');
						object obj = mgtObj.GetPropertyValue(name);
						if (obj != null)
						{
							string val = obj.ToString();
							if (!string.IsNullOrEmpty(val))
							{
								ulong ulongVal;
								// For "!" fields a numeric value becomes whole megabytes, e.g.
								// AdapterRAM "268435456" gives "256". A value that does not parse
								// is kept as text.
								if (field.EndsWith("!") && ulong.TryParse(val, out ulongVal))
								{
									try		// even though we've attempted to parse the number to a ulong, it could still overflow when we do the math...
									{
										ulongVal = ulongVal / MEG;
										val = ulongVal.ToString();
									}
									catch
									{
									}
								}
								if (stopOnFirst)
								{
									env.SetAttribute(attrPrefix + name, val);
								}
								else
								{
									env.SetAttribute(attrPrefix + name + count, val);
								}
							}
						}
					}
					if (stopOnFirst)
					{
						break;
					}
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Clears Files, then returns without adding anything if the folder is missing. Each
		/// readable .err file becomes an ERR_FILE element with its file name and its contents as
		/// CDATA, and its full path is added to Files. A file that fails to read is skipped and
		/// left out of Files, so a later successful upload does not delete it.
		/// </summary>
		private static void GetErrFiles(XmlNode errFiles, ErrorReport errorReport)
		{
			errorReport.Files.Clear();
			const string PATH_SEGMENT = "IXRERIO_QA";
			string errDir = Path.Combine(Paths.SystemTempPath, PATH_SEGMENT);
			if (!Directory.Exists(errDir))
			{
				return;
			}
			string[] errFileNames = Directory.GetFiles(errDir, "*.err");
			foreach (string errFileName in errFileNames)
			{
				try
				{
					string errContents = File.ReadAllText(errFileName);
					XmlElement errFileNode = errorReport.CreateElement("ERR_FILE");
					errFileNode.SetAttribute("name", Path.GetFileName(errFileName));
					errFiles.AppendChild(errFileNode);
					XmlCDataSection desc = errorReport.CreateCDataSection(errContents);
					errFileNode.AppendChild(desc);
					errorReport.Files.Add(errFileName);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Full paths of the .err files embedded in this report, filled by GetErrFiles.
		/// </summary>
		public readonly List<string> Files = new List<string>();

		/// <summary>
		/// Renders the document with tab indentation and each attribute on its own line; returns ""
		/// if the writer cannot be created.
		/// </summary>
		public string PrettyPrint()
		{
			using (StringWriter sw = new StringWriter())
			{
				XmlNodeReader nr = new XmlNodeReader(this);
				XmlWriterSettings xws = new XmlWriterSettings()
				{
					Indent = true,
					IndentChars = "\t",
					NewLineOnAttributes = true,
				};
				using (XmlWriter xw = XmlWriter.Create(sw, xws))
				{
					if (xw == null)
					{
						return "";
					}
					xw.WriteNode(nr, true);
					// Flushing before reading the StringWriter makes sure buffered output is
					// included.
					xw.Flush();
					return sw.ToString();
				}
			}
		}

		#endregion
	}
}
