/*
 * Attaches image and document files to an estimate held in an EstData, then saves the estimate
 * back through the estimate table. A helper wraps an EstData, and both constructors start its XSS
 * cache. AttachFile screens a path by extension and existence. An image goes to AttachImage, which
 * loads it into a PhotoObject and stores its bytes as a new ProjImageDoc; any other accepted file
 * goes to AttachDocument, which adds it to the attached documents and copies in any embedded
 * title. SaveEstimateData writes the estimate, then unlocks it and closes the cache whatever the
 * outcome, while UnlockEstimate only releases the lock; static helpers read titles from Word,
 * Excel, PDF and Office zip files.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Zip;
using Core.Sys.XactDocs;
using Core.Data;
using Core.Data.Res;
using Sketch.CoreInterface;
using Sketch.Interface;
using Core.Interface.IDatabase;
using Ixrerio.Data.SystemDoc;
using Jalterel.MSOffice;
using Jalterel.Core.Collections;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using iTextSharp.text.pdf;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Linq;
using Ixrerio.Data;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using RS = Ixrerio.Data.Res.RS;
using XactZip = Core.Sys.Zip.XactZip;


namespace Ixrerio.Busi
{
	public partial class AttachmentHelper
	{
		/// <summary>
		/// Matches the XMP metadata title: group 1 is the text of the x-default language
		/// alternative inside dc:title, and the quote around x-default may be single or double.
		/// </summary>
		public const string XmlTitlePattern = "<dc:title>.*?<rdf:Alt>.*?<rdf:li xml:lang=(?:\"|')x-default(?:\"|')>(.*?)</rdf:li>";
		/// <summary>
		/// The lookbehind rejects a closing parenthesis preceded by a backslash, so for "/Title
		/// (Report \(draft\))" the escaped one is skipped and group 1 is "Report \(draft\)".
		/// </summary>
		public const string DictionaryTitlePattern = @"<<.*?/Title ?\((.*?)(?<=[^\\])\).*?>>";
		/// <summary>
		/// Finds a Title entry that is an indirect reference and captures its object and generation
		/// numbers, so "/Title 5 0 R" yields "5 0" for GetMagicTitlePattern.
		/// </summary>
		public const string magicNumberPattern = @"<<.*?/Title (\d+ \d+)";
		public bool Cancel { get; set; }

		public IXm8State Xm8State { get; private set; }
		public EstData ED { get; set; }
		public string ProfileCode { get; private set; }
		public string ProjectName { get; private set; }

		/// <summary>
		/// Takes an EstData the caller has already loaded and starts its XSS cache, which
		/// SaveEstimateData closes.
		/// </summary>
		public AttachmentHelper(EstData ed)
		{
			ED = ed;
			Xm8State = ED.Xm8State;
			ProfileCode = ED.EstimateDoc.Info.ProjCode;
			ProjectName = ED.EstimateDoc.Info.ProfileCode;
			ED.InitXSSCache();
		}

		/// <summary>
		/// Wraps a bare EstimateDoc in a new EstData, writes the given codes into the document's
		/// Info and keeps them for the later save and unlock calls.
		/// </summary>
		public AttachmentHelper(IXm8State state, EstimateDoc estDoc, string profileCode, string projectName)
		{
			ED = new EstData(estDoc, true, state);
			Xm8State = state;
			ProfileCode = ED.EstimateDoc.Info.ProjCode = profileCode;
			ProjectName = ED.EstimateDoc.Info.ProfileCode = projectName;
			ED.InitXSSCache();
		}

		/// <summary>
		/// Attaches each file in order and drops the per-file results and reasons; true only means
		/// both arguments were non-null, and nothing is saved here.
		/// </summary>
		public static bool AttachFilesQuietly(EstData ed, List<string> files)
		{
			if (ed == null || files == null)
				return false;

			AttachmentHelper helper = new AttachmentHelper(ed);
			string error;
			foreach (string file in files)
			{
				helper.AttachFile(file, out error);
			}
			return true;
		}

		/// <summary>
		/// Uses the same pattern for PhotoObjects the caller has built: failures are dropped, and
		/// true comes back whenever both arguments are present.
		/// </summary>
		public static bool AttachImagesQuietly(EstData ed, List<PhotoObject> photos)
		{
			if (ed == null || photos == null)
				return false;

			AttachmentHelper helper = new AttachmentHelper(ed);
			string error;
			foreach (PhotoObject photo in photos)
			{
				helper.AttachImage(photo, out error);
			}
			return true;
		}

		public bool AttachFile(string fileName, out string reason)
		{
			reason = "";
			// The extension is checked before the file's existence, so a missing file with an
			// unsupported extension reports the format error; the image and document lists share
			// no entry.
			if (!AcceptImageExtension(fileName) && !AcceptExtension(fileName))
			{
				reason = RS.UNSUPPORTED_FILE_FORMAT;
				return false;
			}

			if (!File.Exists(fileName))
			{
				reason = RS.PRINT_UI_CD_UPLOAD_FILE_NOT_FOUND;
				return false;
			}

			if (AcceptImageExtension(fileName))
			{
				return AttachImage(fileName, out reason);
			}
			else if (AcceptExtension(fileName))
			{
				return AttachDocument(fileName, out reason);
			}

			return false;
		}

		/// <summary>
		/// Gets the title from pdf-based OR zip-based files.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <returns>System.String.</returns>
		public static string GetPDFOrOfficeZipTitle(FileInfo file)
		{
			// The extension is lower-cased before the PDF test, and any other extension, known or
			// not, is read as an Office zip package.
			return file.Extension.ToLowerInvariant().Map(Core.Sys.SysFile.IsPDFFileExt)
				? GetPDFTitle(file)
				: GetOfficeZipTitle(file);
		}

		/// <summary>
		/// Gets the title from docx, pptx, xlsx
		/// These filetypes are .zip files which contain an XML component
		/// </summary>
		public static string GetOfficeZipTitle(FileInfo file)
		{
			// Receives Load's error text, which is not used afterwards.
			string ignored = null;

			// Loads the whole file into the zip and reads its core properties part; a failed load
			// gives null, so the title step also yields null.
			Func<XactZip, byte[]> loadCore =
				zip =>
				zip.Load(SysFile.ReadAllBytes(file), out ignored)
					? zip.ReadFile("docProps\\core.xml")
					: null;

			// Takes the first element whose local name is title, whatever its namespace, so
			// dc:title is found without declaring a namespace; when no such element exists the
			// result is null.
			Func<byte[], string> tryGetTitle =
				theFile =>
				theFile == null
					? null
					: XDocument.Load(new MemoryStream(theFile))
						.Descendants()
						.FirstOrDefault(el => el.Name.LocalName == "title")
						?.Value;

			return new XactZip()
				.Map(loadCore)
				.Map(tryGetTitle);
		}

		public static string GetPDFTitle(FileInfo file)
		{
			// The file is read as plain text and scanned with regexes, keeping the last match,
			// since an incrementally updated PDF appends newer dictionaries after older ones.
			Func<StreamReader, string> findLastTitle =
				reader =>
				{

					// Grab content 
					string content = "";

					// Find the right pattern
					Func<string, Match> getLastMatch =
						pattern =>
						Regex
						.Matches(content, pattern, RegexOptions.Singleline)
						.Map(
							collection =>
							collection.Count == 0
							? null
							: collection[collection.Count - 1]);



					// Define magic number search
					Func<Match> getLastMagicNumberMatch =
						() =>
						// Find the magic numbers, e.g., "5 0 obj"
						getLastMatch(magicNumberPattern)
						?.Map(match => match.Groups[1].Value)
						// Find the title w/ magic numbers, e.g., "5 0 obj <</Title (<This is the title we want>)"
						?.Map(GetMagicTitlePattern)
						?.Map(pattern => getLastMatch(pattern));


					// getLastMatch reads the captured content variable when it runs, so content
					// must be filled here before the search chain below; with the initial value no
					// pattern would match.
					content = reader.ReadToEnd();

					// Try to find the pattern with the classic regex for file titles
					return
						getLastMatch(DictionaryTitlePattern)

						// If classic regex fails, try the XML metadata title
						.InCaseOfNull(() => getLastMatch(XmlTitlePattern))

						// If both failed, try using magic numbers to define location of title in file
						.InCaseOfNull(() => getLastMagicNumberMatch())
						?.Map(match => match.Groups[1].Value);
				};


			Action<StreamReader> dispose =
				reader => reader
				.Tee(theReader => theReader.Close())
				.Dispose();


			// The reader is closed only after the title search has consumed it.
			Func<StreamReader, string> structure =
				reader =>
				findLastTitle(reader)
				.Tee(returnValue => dispose(reader));
			

			return structure(file.OpenText());
		}

		/// <summary>
		/// For "5 0" this builds 5 0 obj.*?\((.*?)(?&lt;=[^\\])\), taking the first parenthesized
		/// string after that object header, with the same escaped-parenthesis rule as
		/// DictionaryTitlePattern.
		/// </summary>
		private static string GetMagicTitlePattern(string magicNumbers) => magicNumbers + " obj.*?\\((.*?)(?<=[^\\\\])\\)";

		private bool AttachImage(string fileName, out string reason)
		{
			bool success;
			var takenBy = ED.GetDefTakenByForImage();
			string title = Path.GetFileNameWithoutExtension(fileName) ?? string.Empty;
			// Titles are cut to 20 characters, so "QuarterlyInspectionPhotos" becomes
			// "QuarterlyInspectionP".
			title = title.Length > 20 ? title.Substring(0, 20) : title;

			var newID = (uint)ED.EstimateDoc.Images.NextAvailableId();
			PhotoObject photoObj = new PhotoObject(title, "", takenBy, (XWDateTime)null, newID, 0) { FileName = fileName, IsLoadFromFile = true };

			string filename = photoObj.FileName;
			// Initialize loads the picture named by FileName; only on success is anything added,
			// and its failure reason is passed out unchanged.
			if (photoObj.Initialize(filename, out reason))
			{
				ProjImageDoc imageDoc = new ProjImageDoc()
				{
					ID = ED.EstimateDoc.Images.NextAvailableId()
				};

				imageDoc.Desc = photoObj.Description;
				imageDoc.DateTaken = photoObj.Date;
				imageDoc.FromPhotoReport = false;
				imageDoc.IsGeneric = false;
				imageDoc.TakenBy = photoObj.TakenBy;
				imageDoc.Type = photoObj.Title;
				imageDoc.Longitude = photoObj.Longitude;
				imageDoc.Latitude = photoObj.Latitude;
				imageDoc.Xscale = photoObj.XScale;
				imageDoc.Yscale = photoObj.YScale;
				imageDoc.ExcludeFromReports = false;

				ED.SetAttachment(imageDoc.GetImageFile(true), photoObj.ImageBytes);
				ED.EstimateDoc.Images.Items.Add(imageDoc);
				success = true;
			}
			else
				success = false;

			return success;
		}


		/// <summary>
		/// Adds the file to the estimate's attached documents under its own file name, titled with the title
		/// the document carries (Word, Excel, PDF) when it has one. Written from AttachFile, its only caller.
		/// </summary>
		private bool AttachDocument(string fileName, out string reason)
		{
			int newDocID;
			// Add reports the new document's ID, which is used below to look the entry up; if Add
			// fails, its reason is returned and no title is read.
			if (!ED.EstimateDoc.AttachedDocs.Add(fileName, Path.GetFileName(fileName), false, out newDocID, out reason))
				return false;

			string title;
			AttachedDocument doc;
			// A missing or empty title leaves the entry's default title, and a failed title lookup
			// never makes the attach fail.
			if (GetDocumentTitle(fileName, out title) && !string.IsNullOrEmpty(title) && ED.EstimateDoc.AttachedDocs.Get(newDocID, out doc))
				doc.Title = title;
			return true;
		}

		/// <summary>
		/// Works like the file-name overload but for a PhotoObject the caller built, so its own
		/// title and taker are kept instead of being derived from the file name.
		/// </summary>
		private bool AttachImage(PhotoObject photoObject, out string reason)
		{
			bool success;
			string filename = photoObject.FileName;

			if (photoObject.Initialize(filename, out reason))
			{
				ProjImageDoc imageDoc = new ProjImageDoc()
				{
					ID = ED.EstimateDoc.Images.NextAvailableId()
				};

				imageDoc.Desc = photoObject.Description;
				imageDoc.DateTaken = photoObject.Date;
				imageDoc.FromPhotoReport = false;
				imageDoc.IsGeneric = false;
				imageDoc.TakenBy = photoObject.TakenBy;
				imageDoc.Type = photoObject.Title;
				imageDoc.Longitude = photoObject.Longitude;
				imageDoc.Latitude = photoObject.Latitude;
				imageDoc.Xscale = photoObject.XScale;
				imageDoc.Yscale = photoObject.YScale;
				imageDoc.ExcludeFromReports = false;

				ED.SetAttachment(imageDoc.GetImageFile(true),
					photoObject.ImageBytes);
				ED.EstimateDoc.Images.Items.Add(imageDoc);
				success = true;
			}
			else
				success = false;

			return success;
		}

		/// <summary>
		/// An exception from UpdateDoc comes back as false with its message. In every case the
		/// estimate is unlocked and the XSS cache closed, so this should be the last call on the
		/// helper.
		/// </summary>
		public bool SaveEstimateData(out string reason)
		{
			bool success = false;
			reason = "";
			try
			{
				success = Xm8State.Xm8Tables.Estimate.UpdateDoc(Xm8State, ProfileCode, ProjectName, ED.EstimateDoc);
			}
			catch (Exception e)
			{
				reason = e.Message;
			}
			finally
			{
				Xm8State.Xm8Tables.Estimate.Unlock(ProfileCode, ProjectName);
				ED.CloseXSSCache();
			}
			return success;
		}

		/// <summary>
		/// Chooses the reader by extension; an extension of none of the three kinds returns false
		/// with a null title.
		/// </summary>
		public static bool GetDocumentTitle(string filename, out string title)
		{
			title = null;
			string ext = Path.GetExtension(filename);
			if (SysFile.IsWordFileExt(ext))
				return GetWordDocumentTitle(filename, out title);
			else if (SysFile.IsExcelFileExt(ext))
				return GetExcelDocumentTitle(filename, out title);
			else if (SysFile.IsPDFFileExt(ext))
				return GetPDFDocumentTitle(filename, out title);

			return false;
		}

		/// <summary>
		/// Opens the file in a hidden Word instance and reads the built-in Title through late-bound
		/// reflection calls on the property collection; any error returns false.
		/// </summary>
		private static bool GetWordDocumentTitle(string filename, out string title)
		{
			Word.Document doc = null;
			object missing = Type.Missing;
			object readOnly = false;
			try
			{
				object o = filename;
				Word.Application app = new Word.Application { Visible = false };
				doc = app.Documents.Open(ref o, ref missing, ref missing, ref missing, ref missing, ref missing,
										ref missing, ref missing, ref missing, ref missing, ref missing, ref readOnly,
										ref missing, ref missing, ref missing, ref missing);
				object builtInProperties = doc.BuiltInDocumentProperties;
				object titleObj = builtInProperties.GetType().InvokeMember("Item", BindingFlags.GetProperty, null,
																			builtInProperties, new object[] { "Title" });
				title = titleObj.GetType()
								.InvokeMember("Value", BindingFlags.GetProperty, null, titleObj, new object[] { })
								.ToString();

				return !string.IsNullOrEmpty(title);
			}
			catch
			{
				title = null;
				return false;
			}
			finally
			{
				if (doc != null)
				{
					// Marking the document saved lets Close discard it without treating it as
					// changed.
					doc.Saved = true;
					doc.Close(ref readOnly, ref missing, ref missing);
				}
			}
		}

		private static bool GetExcelDocumentTitle(string filename, out string title)
		{
			Excel.Workbook doc = null;
			try
			{
				// Uses the same approach as the Word reader, through a hidden Excel instance.
				Excel.Application app = new Excel.Application { Visible = false };
				doc = app.Workbooks.Open(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
										Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
				object builtInProperties = doc.BuiltinDocumentProperties;
				object titleObj = builtInProperties.GetType().InvokeMember("Item", BindingFlags.GetProperty, null,
																			builtInProperties, new object[] { "Title" });
				title = titleObj.GetType()
								.InvokeMember("Value", BindingFlags.GetProperty, null, titleObj, new object[] { })
								.ToString();
				return !string.IsNullOrEmpty(title);
			}
			catch
			{
				title = null;
				return false;
			}
			finally
			{
				if (doc != null)
				{
					doc.Saved = true;
					doc.Close(Type.Missing, Type.Missing, Type.Missing);
				}
			}
		}

		private static bool GetPDFDocumentTitle(string filename, out string title)
		{
			try
			{
				PdfReader reader = new PdfReader(filename);
				// Info holds the PDF's document information dictionary; an absent Title becomes
				// null through the as cast, so the method returns false.
				title = reader.Info["Title"] as string;
				reader.Close();
				return !string.IsNullOrEmpty(title);
			}
			catch
			{
				title = null;
				return false;
			}
		}

		/// <summary>
		/// Releases the estimate lock without saving and leaves the XSS cache open.
		/// </summary>
		public void UnlockEstimate()
		{
			Xm8State.Xm8Tables.Estimate.Unlock(ProfileCode, ProjectName);
		}

		internal static bool AcceptImageExtension(string fileName)
		{
			string ext = Path.GetExtension(fileName);
			// ToLower makes the match case-insensitive, so .JPG is accepted; a name without an
			// extension gives an empty string and false.
			switch (ext.ToLower())
			{
				case ".jpg":
				case ".jpeg":
				case ".png":
					return true;
			}
			return false;
		}

		internal static bool AcceptExtension(string fileName)
		{
			string ext = Path.GetExtension(fileName);

			switch (ext.ToLower())
			{
				// Bitmaps, GIFs and TIFFs are listed here rather than as images, so they are
				// attached as documents and never become image entries.
				case ".bmp":
				case ".dot":
				case ".doc":
				case ".docm":
				case ".docx":
				case ".dotm":
				case ".dotx":
				case ".pdf":
				case ".msg": //outlook email; format is CFBF.
				case ".gif":
				case ".giff":
				case ".tif":
				case ".tiff":
				case ".rtf":
				case ".mht":
				case ".txt":
				case ".wav":
				case ".mp3":
				case ".wma":
				case ".xls":
				case ".xlt":
				case ".xltx":
				case ".xlsm":
				case ".xltm":
				case ".xlsx":
				case ".xlsb":
				case ".zip":
					return true;
			}

			return false;
		}
	}
}
