using System;
using System.IO;
using Core.Data;
using Core.Sys;

namespace Core.Busi.SmartObjects
{
	/// <summary>
	/// Wraps a department search-index package: the first constructor reads a received package, the
	/// second starts an empty one that AddLuceneIndexesAsZipFile and CreateHeaderFile fill.
	/// </summary>
	public class XCMILSmartObject : Busi.SmartObjects.SmartObject
	{
		#region Constructors/Finaliser
		/// <summary>
		/// Initialises a new instance of the <see cref="XCMILSmartObject"/> class.
		/// </summary>
		/// <param name="hdrFilePath"> Path to header file.</param>
		public XCMILSmartObject([NotNull] string hdrFilePath) : base(hdrFilePath)
		{
			var valid = false;
			var failReason = "Smart Object not found";
			// Check it's an XCMIL Smart Object
			var path = Path.GetDirectoryName(hdrFilePath);
			if (path != null)
			{
				HeaderPath = hdrFilePath;
				failReason = "No XactContents recipient tag";
				if (Recipients.Contains(XACTCONTENTS_RECIPIENT))
				{
					failReason = "No Catalog '.000' file";
					// Search for the catalog file from the back
					for (int i = Files.Count - 1; i >= 0; i--)
					{
						AttachedFile file = Files[i];
						if (file.Extension == CATALOG_EXTENSION)
						{
							valid = true;
							// Remove it from attached file list
							Files.Remove(file);

							// Get catalog file contents
							var bytes = File.ReadAllBytes(file.FullName);
							// Parse it for contents
							DepartmentsDoc = new XCMILUpdateDepartmentsDoc();
							// A catalogued department with no matching attachment keeps no
							// FilePath, and GetPathForDepartment then returns that empty value.
							DepartmentsDoc.Load(bytes, false);
							// Merge against attachments by searching for doc with the same department ID
							foreach (XCMILUpdateDepartmentDoc doc in DepartmentsDoc)
							{
								foreach (AttachedFile att in Files)
								{
									// Make sure file name not null
									if (att != null && att.FullName != null && att.OriginalName != null)
									{
										// Match departmentID
										if (doc.ID.ToLower() == DepartmentID(att.OriginalName).ToLower())
										{	// Merge file path into Doc
											doc.FilePath = att.FullName;
											// The first matching attachment wins; later ones with
											// the same department ID are ignored.
											break;
										}
									}
								}
							}
							break;
						}
					}
				}
			}
			// Each check above sets failReason before it is tried, so the message names the first
			// check that failed.
			if (!valid)
			{
				throw new XCMILSmartObjectException(failReason);
			}
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="XCMILSmartObject"/> class.
		/// Used to create a new so.
		/// </summary>
		/// <param name="instanceID"> The instance ID.</param>
		/// <param name="countryType">Type of country.</param>
		public XCMILSmartObject([NotNull] string instanceID, CountryType countryType)
		{
			DepartmentsDoc = new XCMILUpdateDepartmentsDoc(countryType, instanceID);
			Filename = XCMIL_NAME;
			Sender = XACTCONTENTS_SENDER;
			Recipients.Add(XACTCONTENTS_RECIPIENT);
			SourceApplication = DestinationApplication = XACTCONTENTS_APPLICATION;
			Type = Interface.ITables.SmartObjectTypeEnum.Download;
			AddProperty(PropertyID.ProtocolVersion, XACTCONTENTS_VERSION, true);
			AddProperty(PropertyID.Handling, "00", true);
			AddProperty(PropertyID.ExternalControl, instanceID, true);
			AddProperty(PropertyID.ScenarioTest, "Yes", true);
			AddProperty(PropertyID.ACIFVersion, "2.9.4", true);
			InstanceID = instanceID;
			Country = countryType;
			_extension = 1;
		}
		#endregion

		#region Public Member Variables/Enums
		/// <summary>
		/// Gets the departments document.
		/// </summary>
		[NotNull]
		public XCMILUpdateDepartmentsDoc DepartmentsDoc { get; private set; }

		/// <summary>
		/// Gets the header path.
		/// </summary>
		[NotNull]
		public string HeaderPath { get; private set; }

		/// <summary>
		/// Gets the country.
		/// </summary>
		public CountryType Country
		{
			// Returns NONE when no country property is set.
			get
			{
				var result = CountryType.UNKNOWN;
				var countryCode = Properties[PropertyID.XCMILCountry].Value;
				if (!string.IsNullOrEmpty(countryCode))
				{
					result = CountryCode.GetFromCode2(countryCode);
				}
				return result;
			}

			private set
			{
				RemoveProperty(PropertyID.XCMILCountry);
				// The old property is removed first so the object never holds two country
				// properties.
				AddProperty(PropertyID.XCMILCountry, CountryCode.GetCode2(value), true);
			}
		}

		/// <summary>
		/// Gets the instance ID.
		/// </summary>
		public string InstanceID
		{
			get
			{
				var instanceID = Properties[PropertyID.XCMILInstance].Value;
				if (string.IsNullOrEmpty(instanceID))
				{
					// A missing region property reads as fourteen zeros.
					instanceID = "00000000000000";
				}
				return instanceID;
			}

			private set
			{
				RemoveProperty(PropertyID.XCMILInstance);
				AddProperty(PropertyID.XCMILInstance, value, true);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Add a department index to the object.
		/// </summary>
		/// <param name="isDirectory"> The departmentFile parameter is a directory?</param>
		/// <param name="departmentID"> The department identifier.</param>
		/// <param name="departmentName"> The department name.</param>
		/// <param name="isHierarchy"> The department is a hierarchy.</param>
		/// <param name="indexPath"> The department index to add.</param>
		/// <param name="outPath"> Output directory for the merged file.</param>
		public void AddLuceneIndexesAsZipFile(bool isDirectory, [NotNull] string departmentID, [NotNull] string departmentName, bool isHierarchy, [NotNull] string indexPath, [NotNull] string outPath)
		{
			// The zip takes the department's name, but the attachment on disk is renamed to the
			// next numbered extension, e.g. the third index added becomes attachment "003".
			string zipFile = FormulateZipFileName(departmentID);
			string zipPath;
			string extension;
			string file;
			// Reserve the attached file name.
			lock (_addLuceneIndexesAsZipFileLock)
			{
				// Setup a file path
				zipPath = Path.Combine(outPath, zipFile);
				// Numbering starts at 1 in the build constructor because "000" is kept for the
				// catalog file written by CreateHeaderFile.
				extension = _extension.ToString("D3");
				file = Path.Combine(outPath, FormulateAttachedFileName(extension));
				_extension++;
			}
			// Process
			var cat = new FenraTor.ZipArchive(new Xceed.FileSystem.DiskFile(zipPath));
			if (isDirectory)
			{
				var catalog = new Xceed.FileSystem.DiskFolder(indexPath);
				// Files are moved, not copied, so the source index folder is emptied by this call.
				catalog.MoveFilesTo(cat, true, true, null);
			}
			else
			{
				var catItem = new Xceed.FileSystem.DiskFile(indexPath);
				catItem.MoveTo(cat, true);
			}
			File.Move(zipPath, file);
			// Files and DepartmentsDoc are shared lists, so adding to them is locked like the
			// numbering; the zipping itself runs outside the lock so departments can be packed at
			// the same time.
			lock (_addLuceneIndexesAsZipFileLock)
			{
				// Add attachment file info
				Files.Add(new AttachedFile(zipFile, ZIP_EXTENSION, extension, false, false));
				FileInfo fileInfo = new FileInfo(file);
				long size = fileInfo.Length;
				// Add the department document to the container.
				var doc = new XCMILUpdateDepartmentDoc(departmentID, departmentName, false, false, isHierarchy, size, "", "");
				DepartmentsDoc.Add(doc);
			}
		}

		/// <summary>
		/// Formulate the zip file name for a department from its identifier.
		/// </summary>
		/// <param name="departmentID"> The department identifier.</param>
		[return: NotNull]
		public static string FormulateZipFileName([NotNull] string departmentID)
		{
			return FormulateFileName(departmentID, ZIP_EXTENSION);
		}

		/// <summary>
		/// Formulate the file name for a department from its identifier.
		/// </summary>
		/// <param name="departmentID"> The department identifier.</param>
		/// <param name="extension"> The extension.</param>
		[return: NotNull]
		static string FormulateFileName([NotNull] string departmentID, [NotNull] string extension)
		{
			return string.Format("{0}_{1}.{2}", XCMIL_NAME, departmentID, extension);
		}

		/// <summary>
		/// Create the Header/Catalogue file for this Smart Object.
		/// </summary>
		/// <param name="outPath"> The directory to output the file to.</param>
		public void CreateHeaderFile([NotNull] string outPath)
		{
			// Create the header file and catalogue
			byte[] bytes;
			// The catalog is saved only after all departments are added; departments added later
			// are not in the written file.
			DepartmentsDoc.Save(out bytes, false);

			// Create catalog file
			string fileName = FormulateFileName(CATALOG_FILENAME, XML_EXTENSION);
			string catalogFile = Path.Combine(outPath, fileName);
			// The catalog is listed as an attachment with the "000" extension, which the reading
			// constructor looks for.
			Files.Add(new AttachedFile(catalogFile, XML_EXTENSION, CATALOG_EXTENSION, false, false));

			// output file
			string file = Path.Combine(outPath, FormulateAttachedFileName(CATALOG_EXTENSION));
			File.WriteAllBytes(file, bytes);
			// Generate header
			DumpHeader(outPath, false);
		}

		/// <summary>
		/// Get the path for a specified department.
		/// </summary>
		/// <param name="id"> The department identifier.</param>
		[return: CanBeNull]
		public string GetPathForDepartment([NotNull] string id)
		{
			// Returns null when no department has a matching ID, ignoring case.
			if (id != null)
			{
				foreach (XCMILUpdateDepartmentDoc doc in DepartmentsDoc)
				{
					if (doc.ID.ToLower() == id.ToLower())
					{
						return doc.FilePath;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the department identifier from an attached file name.
		/// </summary>
		/// <param name="fileName"> The file name.</param>
		[return: NotNull]
		public static string DepartmentID([NotNull] string fileName)
		{
			var departmentID = "";
			// Skip xcmil name
			int start = fileName.LastIndexOf('_') + 1;
			// Get extension.
			int end = fileName.LastIndexOf('.');
			// A name with no '.', or with the last '.' before the last '_', gives an empty ID.
			if (start < end && start >= 0 && end != -1)
			{
				// Remove extra
				departmentID = fileName.Substring(start, end - start);
			}
			return departmentID;
		}
		#endregion

		#region Fields/Constants
		/// <summary>
		/// SO Identifier.
		/// </summary>
		public const string XCMIL_NAME = "XC_MIL_DEPARTMENT";
		/// <summary>
		/// Header File Name.
		/// </summary>
		public const string HEADER_NAME = "XC_MIL_DEPARTMENT.HDR";
		/// <summary>
		/// SmartObject sender.
		/// </summary>
		public const string XACTCONTENTS_SENDER = "XCHTTP";
		/// <summary>
		/// SmartObject source application.
		/// </summary>
		public const string XACTCONTENTS_APPLICATION = "XactContents";
		/// <summary>
		/// SmartObject recipient.
		/// </summary>
		public const string XACTCONTENTS_RECIPIENT = "XCMIL";
		/// <summary>
		/// SmartObject version.
		/// </summary>
		public const string XACTCONTENTS_VERSION = "2012";
		/// <summary>
		/// Catalog extension.
		/// </summary>
		public const string CATALOG_EXTENSION = "000";
		/// <summary>
		/// Zip archive extension.
		/// </summary>
		const string ZIP_EXTENSION = "ZIP";
		/// <summary>
		/// Xml extension.
		/// </summary>
		const string XML_EXTENSION = "XML";
		/// <summary>
		/// Catalog file name.
		/// </summary>
		const string CATALOG_FILENAME = "Catalog";
		/// <summary>
		/// The extension.
		/// </summary>
		int _extension;

		/// <summary>
		/// Locker for the attached file numbering and department list.
		/// </summary>
		readonly object _addLuceneIndexesAsZipFileLock = new object();
		#endregion
	}
}
