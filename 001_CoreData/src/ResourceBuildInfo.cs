using System;
using System.Diagnostics;
using System.Reflection;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Pricelist;
using Core.Sys;
using Jalterel.Core.Project;

namespace Core.Data
{
  /// <summary>
	/// This class establishes major, minor, and build information for the current product. 
	/// 
	/// For example: 27.160
	/// -Major version   = 27
	/// -Minor version   = 160
	/// -Build number    = taken from the assembly version.
	/// -Build revision  = taken from the assembly version.
	/// </summary>
	public class ResourceBuildInfo
	{
		private string exeVersion;
		private string versionControl;
		private string copyRightDates;
		private string displayApplication;
		private string displayProduct;

		#region SourceResources
		private string XactNetExeVersion { set { exeVersion = value; } }
		private string RevisionControl { set { versionControl = value; } }
		private string CopyrightYears { set { copyRightDates = value; } }
		[NotNull]
		private string DisplayApplication { set { displayApplication = value; } }
		private string DisplayProduct { set { displayProduct = value; } }
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourceBuildInfo"/> class.
		/// </summary>
		public ResourceBuildInfo(BuildProductEnum product)
		{
			Initialize(product);
		}


		/// <summary>
		/// Gets the build number.
		/// </summary>
		public string BuildNumber { get; private set; }

		/// <summary>
		/// Gets the build revision.
		/// </summary>
		public string BuildRevision { get; private set; }

		/// <summary>
		/// Gets the exe version.
		/// </summary>
		public string ExeVersion { get; private set; }

		/// <summary>
		/// Gets the major version.
		/// </summary>
		public int MajorVersion { get; private set; }

		/// <summary>
		/// Gets the minor version.
		/// </summary>
		public int MinorVersion { get; private set; }

		/// <summary>
		/// Gets the minor version as it was first set.
		/// </summary>
		public string BaseMinorVersion { get; private set; }

		/// <summary>
		/// Gets the XactNet major version.
		/// </summary>
		public string XactNetMajor { get; private set; }

		#region private Methods
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize(BuildProductEnum product)
		{
			SetVersion(product);
		}

		/// <summary>
		/// Takes a copyright string and returns the year(s).
		/// Test cases:
		/// July 2008
		/// Copyright (c)1996-2008 Company. All rights reserved.
		/// Copyright (c)2008 Company. All rights reserved.
		/// (2008) XYZ Software. Released under AGPL License
    /// July 2008
		/// All rights reserved (2008) XYZ Software. Released under AGPL License
		/// </summary>
		private static string GetCopyrightYears(string copyright)
		{
			string range = null, single = null;
			// Splitting only on spaces means "(c)1996-2008" or "(2008)" is not read as a year,
			// because the glued characters make the number parse fail.
			var pieces = copyright.Split(new[] { ' ' });
			foreach (var piece in pieces)
			{
				var ranges = piece.Split(new[] { '-' });

				int tmpi;
				// Both halves must parse as integers, so "1996-2008." with trailing punctuation is
				// not taken as a range.
				if (ranges.Length == 2 && int.TryParse(ranges[0], out tmpi) && int.TryParse(ranges[1], out tmpi))
				{
					range = piece;
				}
				else if (int.TryParse(piece, out tmpi))
				{
					single = piece;
				}
			}

			// A range such as "1996-2008" wins over any single year; among several of one kind the
			// last one in the text is kept. With no year at all the current year is returned.
			return range ?? single ?? DateTime.Now.Year.ToString();
		}

		/// <summary>
		/// Sets the version from the assembly version info.
		/// </summary>
		private void SetVersion(BuildProductEnum product)
		{
			DisplayApplication = DisplayProduct = "Jalterel";

			string copyright;
			int major, minor, build, revision;

			// Passing null always takes the assembly path; the file-version path is reached only
			// with a non-null FileVersionInfo.
			GetVersionInfo(null, out copyright, out major, out minor, out build, out revision);

			major = 28;
			minor = 300;
			

			if (!copyright.IsNullOrEmpty())
			{
				CopyrightYears = GetCopyrightYears(copyright);
			}
			MajorVersion = major;
			MinorVersion = minor;
			BaseMinorVersion = MinorVersion.ToString();
			XactNetMajor = "2008";
			BuildNumber = build.ToString();
			BuildRevision = revision.ToString();
			SetMinor(MinorVersion);
		}

		/// <summary>
		/// Sets the minor.
		/// </summary>
		internal void SetMinor(int minorVersion)
		{
			MinorVersion = minorVersion;
			RevisionControl = MinorVersion.ToString();
			// Uses XactNetMajor, so calling this before SetVersion has run would leave the prefix
			// empty.
			XactNetExeVersion = XactNetMajor + "." + MinorVersion;
			ExeVersion = MajorVersion + "." + MinorVersion + "." + BuildNumber + "." + BuildRevision;
		}

		private static void GetVersionInfo(FileVersionInfo fileVersionInfo, 
                                       out string copyright, out int major, 
                                       out int minor, out int build, out int revision)
		{
			if (fileVersionInfo != null)
			{
				GetVersionInfoFromFileVersionInfo(fileVersionInfo, out copyright, out major, out minor, out build, out revision);
				return;
			}

			// The entry assembly can be null when the code is hosted without one, so the executing
			// assembly is used instead.
			GetVersionInfoFromAssembly(Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly(),
				out copyright, out major, out minor, out build, out revision);
		}

		private static void GetVersionInfoFromFileVersionInfo(FileVersionInfo fileVersionInfo, 
                                       out string copyright, out int major, 
                                       out int minor, out int build, out int revision)
		{
			if (fileVersionInfo == null)
			{
				copyright = null;
				major = minor = build = revision = 0;
				return;
			}

			copyright = fileVersionInfo.LegalCopyright;
			major = fileVersionInfo.FileMajorPart;
			minor = fileVersionInfo.FileMinorPart;
			build = fileVersionInfo.FileBuildPart;
			revision = fileVersionInfo.FilePrivatePart;
		}

		private static void GetVersionInfoFromAssembly(Assembly assembly, 
                                       out string copyright, out int major, 
                                       out int minor, out int build, out int revision)
		{
			copyright = null;
			if (assembly == null)
			{
				major = minor = build = revision = 0;
				return;
			}

			// Copyright
			object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			if (attributes.Length > 0)
			{
				copyright = ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}

			// Use the AssemblyName class to get version information
			Version version = new AssemblyName(assembly.FullName).Version;
			
			major = version.Major;
			minor = version.Minor;
			build = version.Build;
			revision = version.Revision;
		}

		#endregion
	}
}
