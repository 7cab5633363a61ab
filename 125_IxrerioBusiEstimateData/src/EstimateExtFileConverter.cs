using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Trail;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// Moves attachments and full-size images out of an estimate package and puts them back later,
	/// keeping the document's EXT_FILE records in step so that the package lists what was removed.
	/// </summary>
	public class EstimateExtFileConverter
	{
		#region Private Const Fields

		private const string DOC_NAME_EXT_FILE_TYPE_JPG = "image/jpeg";

		private const string EXT_FILE_IMAGE = "extFile_image";
		private const string EXT_FILE_ICON_IMAGE = "extFile_iconImage";
		private const string EXT_FILE_IMAGE_EXTENSION = ".jpg";
		private const string EXT_FILE_IMAGE_THUMB_EXTENSION = "THUMB";

		private const string XACT_DOC_FILE = "XACTDOC.XML";
		public const string FULL_DOUBLE_ZIP = "XACTDOC.ZIPXML";
		private const string DOUBLE_ZIP_EXT = ".ZIP";
		private const string OLD_FULL_DOUBLE_ZIP = "XACTDOC.XML.ZIP";

		private const string DOC_TAG_IMAGE = "IMAGE";
		private const string DOC_TAG_EXT_FILE = "EXT_FILE";
		private const string DOC_TAG_EXT_FILES = "EXT_FILES";
		private const string DOC_TAG_EXT_FILE_ARCHIVED = "archived";
		private const string DOC_TAG_PARTIAL = "Partial";
		private const string DOC_TAG_ID = "id";
		private const string DOC_TAG_EXT_FILE_NAME = "fileName";
		private const string DOC_TAG_EXT_FILE_TYPE = "fileType";
		private const string DOC_TAG_ATTACHED_DOC = "ATTACHED_DOC";
		private const string DOC_TAG_ATTACHED_DOC_FILENAME = "filename";
		private const string DOC_TAG_ATTACHED_DOC_EXTFILEID = "extFile_doc";

		#endregion

		#region FileStripped Event Handling

		public event FileStrippedHandler FileStripped;

		protected virtual void OnStripped(FileStrippedEventArgs e)
		{
			var eventHandler = FileStripped;
			if (eventHandler != null)
			{
				eventHandler(this, e);
			}
		}

		#endregion
		#region RestoreExternalFiles
		/// <summary>
		/// Re-adds only files that the document still references and that the caller supplies with
		/// non-null bytes; anything missing is skipped rather than reported. Returns true if at
		/// least one file was added back. The document XML is left unchanged, so archived and
		/// Partial flags stay set.
		/// </summary>
		public bool RestoreExternalFiles(XactDocZip xactDocZip, Dictionary<string, byte[]> externalAttachments, Dictionary<string, byte[]> externalImages)
		{
			var xactDocContents = GetXactDocContents(xactDocZip);

			var paramsAdded = false;

			using (var stream = new MemoryStream(xactDocContents))
			{
				var doc = XDocument.Load(stream);
				var docElements = doc.Descendants(DOC_TAG_ATTACHED_DOC).Where(f => f.Attribute(DOC_TAG_ATTACHED_DOC_EXTFILEID) != null).ToList();
				foreach (var element in docElements)
				{
					var fileName = element.Attribute(DOC_TAG_ATTACHED_DOC_FILENAME).Value;
					byte[] bytes;
					if (!externalAttachments.TryGetValue(fileName, out bytes) || bytes == null)
					{
						continue;
					}

					xactDocZip.AddAttachment(fileName, bytes);
					paramsAdded = true;
				}

				var docImageElements = doc.Descendants(DOC_TAG_IMAGE).Where(f => f.Attribute(EXT_FILE_IMAGE) != null).ToList();
				foreach (var element in docImageElements)
				{
					var fullSizeImageID = element.Attribute(EXT_FILE_IMAGE).Value;
					// Unlike the strip pass, an image whose EXT_FILE record is missing is skipped
					// here instead of throwing.
					var fullSizeImageElement = doc.Descendants(DOC_TAG_EXT_FILE).Where(n => n.Attribute(DOC_TAG_ID).Value == fullSizeImageID).FirstOrDefault();
					if (fullSizeImageElement == null)
					{
						continue;
					}

					var fileName = fullSizeImageElement.Attribute(DOC_TAG_EXT_FILE_NAME).Value;
					byte[] bytes;
					if (!externalImages.TryGetValue(fileName, out bytes) || bytes == null)
					{
						continue;
					}

					xactDocZip.AddAttachment(fileName, bytes);
					paramsAdded = true;
				}
			}

			return paramsAdded;
		}
		#endregion
		#region StripExternalFiles and helpers

		/// <summary>
		/// Order matters per file: the bytes are read before the attachment is removed so
		/// FileStripped subscribers receive the content. Always returns true; a missing EXT_FILE
		/// record for an attachment makes First() throw.
		/// </summary>
		public bool StripExternalFiles(XactDocZip xactDocZip)
		{
			var xactDocContents = GetXactDocContents(xactDocZip);

			using (var stream = new MemoryStream(xactDocContents))
			{
				var doc = XDocument.Load(stream);

				var saveDocNeeded = false;

				// EXTERNAL ATTACHMENTS

				// Find all attached docs that are attachments (have a DOC_TAG_ATTACHED_DOC_EXTFILEID attribute).
				var docElements = doc.Descendants(DOC_TAG_ATTACHED_DOC).Where(f => f.Attribute(DOC_TAG_ATTACHED_DOC_EXTFILEID) != null).ToList();
				foreach (var element in docElements)
				{
					// Get filename and extfile ID. The extfile ID is used to update the EXT_FILE tag to reflect that
					//the file is stripped...
					var fileName = element.Attribute(DOC_TAG_ATTACHED_DOC_FILENAME).Value;
					var attachmentExtFileID = element.Attribute(DOC_TAG_ATTACHED_DOC_EXTFILEID).Value;

					// First() throws if no EXT_FILE has this id, and the id comparison throws if
					// any EXT_FILE lacks an id attribute.
					var extFileElement = doc.Descendants(DOC_TAG_EXT_FILE).Where(n => n.Attribute(DOC_TAG_ID).Value == attachmentExtFileID).First();
					extFileElement.SetAttributeValue(DOC_TAG_EXT_FILE_ARCHIVED, "1");

					byte[] bytes;
					xactDocZip.GetAttachment(fileName, out bytes);
					xactDocZip.RemoveAttachment(fileName);

					var eventArgs = new FileStrippedEventArgs(fileName, bytes);
					OnStripped(eventArgs);

					saveDocNeeded = true;
				}

				// EXT_FILE_IMAGES

				// Find all images that have an extFile_image attribute.
				var docImageElements = doc.Descendants(DOC_TAG_IMAGE).Where(f => f.Attribute(EXT_FILE_IMAGE) != null).ToList();
				foreach (var element in docImageElements)
				{
					// Get full size image id and full size image extfile element. The extfile element
					// will be updated later to reflect the image - which could be the full sized or
					// a thumbnail - is no longer in use and is archived. We use the image id to update
					// the image element (tag: DOC_TAG_IMAGE) after replacement with a thumbnail.
					var fullSizeImageID = element.Attribute(EXT_FILE_IMAGE).Value;
					var fullSizeImageElement = doc.Descendants(DOC_TAG_EXT_FILE).Where(n => n.Attribute(DOC_TAG_ID).Value == fullSizeImageID).FirstOrDefault();
					if (fullSizeImageElement != null)
					{
						// Set up the file name, thumb id and file name - these are used
						//whether or not we're replacing the full size image with a thumb.							
						var fileName = fullSizeImageElement.Attribute(DOC_TAG_EXT_FILE_NAME).Value;
						// The thumbnail id is derived from the full-size id, e.g. id "EXT12" gives
						// thumb id "EXT12THUMB" and file name "12THUMB.jpg".
						var thumbID = fullSizeImageID + EXT_FILE_IMAGE_THUMB_EXTENSION;
						var thumbFileName = thumbID.Replace("EXT", string.Empty) + EXT_FILE_IMAGE_EXTENSION;

						// Full size image data
						byte[] bytes;
						if (xactDocZip.GetAttachment(fileName, out bytes))
						{
							// A thumbnail is made only when the image has none yet, so running the
							// strip again does not add a second EXT_FILE entry for the same
							// thumbnail.
							if (element.Attribute(EXT_FILE_ICON_IMAGE) == null && bytes != null)
							{
								// If the (full-size) image element doesn't have a thumbnail image,
								// generate a thumbnail for the image, add it to the XactDocZip, and
								// add the new thumbnail image GUID to the XACTDOC (a proxy for
								// adding the new thumbnail image element to the attachment list for
								// the full sized image).

								xactDocZip.AddAttachment(thumbFileName, XImage.CreateThumbnailImageBytes(bytes));

								// Update the original (full-sized) image element with an attribute that represents
								// the GUID of the new thumbnail image.
								element.Add(new XAttribute(EXT_FILE_ICON_IMAGE, thumbID));

								// Add the image to the EXT_FILES list
								doc.Root.Element(DOC_TAG_EXT_FILES).Add(
									new XElement(DOC_TAG_EXT_FILE,
										new XAttribute(DOC_TAG_ID, thumbID),
											new XAttribute(DOC_TAG_EXT_FILE_TYPE, DOC_NAME_EXT_FILE_TYPE_JPG),
											new XAttribute(DOC_TAG_EXT_FILE_NAME, thumbFileName)
									)
								);
							}

							// The full-size file is archived and removed even when it already had
							// a thumbnail.
							fullSizeImageElement.SetAttributeValue(DOC_TAG_EXT_FILE_ARCHIVED, "1");
							xactDocZip.RemoveAttachment(fileName);

							var eventArgs = new FileStrippedEventArgs(fileName, bytes);
							OnStripped(eventArgs);
						}
					}

					// Set for every IMAGE with an extFile_image attribute, even if nothing was
					// found or removed, so the document is rewritten and marked Partial.
					// Stripped attachments also trigger a save.
					saveDocNeeded = true;
				}

				if (!saveDocNeeded)
				{
					return true;
				}

				// Partial marks the package as having stripped files; RestoreExternalFiles does
				// not clear it.
				doc.Root.SetAttributeValue(DOC_TAG_PARTIAL, true);
				SetXactDocContents(doc, xactDocZip);
			}

			return true;
		}

		/// <summary>
		/// Returns external image filenames
		/// </summary>
		/// <param name="xactDocZip"></param>
		/// <returns></returns>
		public static List<string> GetExternalImageList([NotNull] XactDocZip xactDocZip)
		{
			var xactDocContents = GetXactDocContents(xactDocZip);

			using (var stream = new MemoryStream(xactDocContents))
			{
				var doc = XDocument.Load(stream);

				return doc.Descendants(DOC_TAG_EXT_FILE).Where(n => n.Attribute(DOC_TAG_EXT_FILE_NAME) != null).Select(n => n.Attribute(DOC_TAG_EXT_FILE_NAME).Value).ToList();
			}
		}

		/// <summary>
		/// Returns external attached file names
		/// </summary>
		/// <param name="xactDocZip"></param>
		/// <returns></returns>
		public static List<string> GetExternalFileList([NotNull] XactDocZip xactDocZip)
		{
			var xactDocContents = GetXactDocContents(xactDocZip);

			using (var stream = new MemoryStream(xactDocContents))
			{
				var doc = XDocument.Load(stream);

				return doc.Descendants(DOC_TAG_EXT_FILE).Where(n => n.Attribute(DOC_TAG_EXT_FILE_NAME) != null).Select(n => n.Attribute(DOC_TAG_EXT_FILE_NAME).Value).ToList();
			}
		}

		/// <summary>
		/// Returns external attached file names
		/// </summary>
		/// <param name="xactDocBytes"></param>
		public static List<string> GetExternalFileList([NotNull] byte[] xactDocBytes)
		{
			var xactDocZip = new XactDocZip(true);

			string info;
			xactDocZip.Load(xactDocBytes, out info);

			return GetExternalFileList(xactDocZip);
		}
		#region XactDocZip get and set helpers
		/// <summary>
		/// Rebuilds the document as XACTDOC.XML inside an inner zip, transforms it with Do, and
		/// stores it under the new name. If the inner zip fails to save, the package is left
		/// untouched.
		/// </summary>
		private static void SetXactDocContents(XDocument xmlDoc, XactDocZip xactDocZip)
		{
			// Create an intermediary zip file that holds the XML doc...
			var zip = new XactZip();
			var xmlDocStream = new MemoryStream();
			xmlDoc.Save(xmlDocStream);
			zip.AddFile(XACT_DOC_FILE, xmlDocStream.ToArray());

			// ...save it to a byte array...
			byte[] bytes;
			if (zip.SaveToByteArray(false, out bytes))
			{
				// ...throw out and replace the old
				xactDocZip.RemoveAttachment(FULL_DOUBLE_ZIP);
				xactDocZip.RemoveAttachment(OLD_FULL_DOUBLE_ZIP);
				// The result is always written under FULL_DOUBLE_ZIP, even if it was read from
				// OLD_FULL_DOUBLE_ZIP, which is removed.
				xactDocZip.AddAttachment(FULL_DOUBLE_ZIP, Do(bytes));
			}
		}

		/// <summary>
		/// Lookup order: the old wrapped name, then the new wrapped name, then plain XACTDOC.XML.
		/// Returns null if none of them exist, and callers then fail when loading the stream.
		/// </summary>
		private static byte[] GetXactDocContents(XactDocZip xactDocZip)
		{
			// Declare and set doubleZipName according to which exists in the the specified zip file.
			var doubleZipName = FULL_DOUBLE_ZIP;
			// Prefers the old name, so a package holding both names is read from the old one,
			// while SetXactDocContents writes the new one.
			if (xactDocZip.AttachmentExists(OLD_FULL_DOUBLE_ZIP))
			{
				doubleZipName = OLD_FULL_DOUBLE_ZIP;
			}

			if (xactDocZip.AttachmentExists(doubleZipName))
			{
				var zip = new XactZip();
				string info;
				byte[] contents;
				xactDocZip.GetAttachment(doubleZipName, out contents);
				zip.Load(Undo(contents), out info);
				return zip.ReadFile(XACT_DOC_FILE);
			}

			if (xactDocZip.AttachmentExists(XACT_DOC_FILE))
			{
				byte[] contents;
				xactDocZip.GetAttachment(XACT_DOC_FILE, out contents);
				return contents;
			}

			return null;
		}
		#endregion
		#endregion
		#region Undo and Do
		/// <summary>
		/// Decrypt and de-compress the specified serialized XactDoc
		/// </summary>
		/// <param name='bytes'>Encrypted and compressed serialized XactDoc byte area</param>
		/// <returns>De-serialized XactDoc</returns>
		private static byte[] Undo(byte[] bytes)
		{
			// Strip trailor from byte array
			using (var dest = new MemoryStream())
			{
					using (var ms = new MemoryStream(bytes))
					{
					ms.Seek(0, SeekOrigin.Begin);
					var par = new Core.Trail.Trailer();
					par.End(
						GetKey(),
						ms,
						dest
						);
					return dest.ToArray();
				}
			}
		}
		private static byte[] Do([NotNull]byte[] bytes)
		{
			// Encrypt and compress serialized XactDoc to byte area

			using (var dest = new MemoryStream())
			{
				using (var ms = new MemoryStream(bytes))
				{
					var par = new Core.Trail.Trailer();
					ms.Seek(0, SeekOrigin.Begin);
					par.Start(
						GetKey(),
						ms,
						dest
						);
					return dest.ToArray();
				}
			}
		}
		/// <summary>
		/// The key is the current tick count, so it differs on every call; Undo relies on Trailer
		/// handling that.
		/// </summary>
		private static decimal GetKey()
		{
			// Get key for encrypting/compressing doc
			return Convert.ToDecimal(DateTime.Now.Ticks);
		}
		#endregion
	}
}
