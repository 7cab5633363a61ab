/*
 * Manages a list of attachment documents: deep copies, lookup and removal by ID, and two ways of
 * adding. One Add stores raw bytes through a caller-supplied callback under a file name from the
 * path provider, then appends the entry. The other inserts an existing document in order of type,
 * name and time.
 */
using System;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// IAttachmentsDoc Extensions.
	/// </summary>
	public static class AttachmentsDocExtensions
	{
		/// <summary>
		/// Clears dest first, then deep-copies each item into a fresh item created by dest, keeping
		/// source order.
		/// </summary>
		public static void CopyTo(this IAttachmentsDoc source, IAttachmentsDoc dest)
		{
			dest.Items.Clear();
			foreach (var catDoc in source.Items)
			{
				var destDoc = dest.CreateItem();
				catDoc.CopyTo(destDoc);
				dest.Items.Add(destDoc);
			}
		}

		/// <summary>
		/// Wraps the byte-based Add. A FileNotFoundException during it yields false with addedDoc
		/// null; any other exception propagates.
		/// </summary>
		public static bool Add(this IAttachmentsDoc source, string fileName, string type, string docName, out IAttachmentDoc addedDoc, Action<string, byte[]> addToXSS, byte[] fileBytes, IAttachmentPathProvider attachmentPathProvider)
		{
			try
			{
				return source.Add(fileBytes, fileName, type, docName, out addedDoc, addToXSS, attachmentPathProvider);
			}
			catch (System.IO.FileNotFoundException)
			{
				addedDoc = null;
				return false;
			}
		}

		public static bool Add(this IAttachmentsDoc source, byte[] bytes, string fileName, string type, string docName, out IAttachmentDoc addedDoc, Action<string, byte[]> addToXSS, IAttachmentPathProvider attachmentPathProvider)
		{
			var id = source.GetNextAvailableId();

			addedDoc = source.CreateItem();
			addedDoc.ID = id;
			addedDoc.Type = type;
			addedDoc.Name = docName;
			addedDoc.DateTime = DateTime.Now;
			addedDoc.OrigFilename = fileName;

			string extension;
			string name;
			GetExtensionAndFileName(fileName, out extension, out name);

			// Uses the item's xss name if it already has a non-blank one; otherwise the file
			// reference creates one through the path provider.
			var xssFile = addedDoc.CreateAttachmentFile(attachmentPathProvider);

			// The callback writes the bytes before the item joins Items. If it throws, the item is
			// never added, although addedDoc is already assigned.
			addToXSS(xssFile, bytes);
			addedDoc.FileReference.XssFileName = xssFile;

			// Appended at the end, without the type/name/time ordering kept by the other Add
			// overload.
			source.Items.Add(addedDoc);
			return true;
		}

		/// <summary>
		/// Assumes items are ordered by Type, then Name (both ordinal), then DateTime, and inserts
		/// reportDoc before the first item that sorts after it. Example: with types A and C
		/// present, a type B document goes in at index 1.
		/// </summary>
		public static void Add(this IAttachmentsDoc source, IAttachmentDoc reportDoc)
		{
			var newType = reportDoc.Type;
			var newName = reportDoc.Name;
			var newDate = reportDoc.DateTime;
			var insertAt = 0;
			foreach (var current in source.Items)
			{
				var currentType = current.Type;
				if (currentType == newType)
				{
					var currentName = current.Name;
					var sort = false;
					if (currentName == newName)
					{
						var currentDate = current.DateTime;
						// An exact clash of type, name and time is resolved by moving reportDoc
						// one second later. It is then appended at the end rather than at its
						// sorted position.
						if (currentDate.Equals(newDate))
						{
							var newNumSeconds = newDate.GetNumSeconds();
							var incrementedDate = DateTimeExtensions.CreateFromNumSeconds(newNumSeconds+1);
							reportDoc.DateTime = incrementedDate;
							source.Items.Add(reportDoc);
							return;
						}
						else
						{
							if (currentDate > newDate)
								sort = true;
						}
					}
					else
					{
						if (string.CompareOrdinal(currentName, newName) > 0)
							sort = true;
					}
					if (sort)
					{
						source.Items.Insert(insertAt, reportDoc);
						return;
					}
				}
				else
				{
					if (string.CompareOrdinal(currentType, newType) > 0)
					{
						source.Items.Insert(insertAt, reportDoc);
						return;
					}
				}
				insertAt++;
			}
			source.Items.Add(reportDoc);
		}

		public static void RemoveById(this IAttachmentsDoc source, int id)
		{
		    var toRemove = GetById(source, id);
		    if (toRemove != null)
		    {
		        source.Items.Remove(toRemove);
		    }
		}

		public static IAttachmentDoc GetById(this IAttachmentsDoc source, int id)
		{
			return source.Items.FirstOrDefault(x => x.ID == id);
		}

		/// <summary>
		/// Returns 1 for an empty list, otherwise the highest ID plus one: IDs 1, 4 and 2 give 5.
		/// Gaps are not reused.
		/// </summary>
		public static int GetNextAvailableId(this IAttachmentsDoc source)
		{
			if (!source.Items.Any())
				return 1;

			return source.Items.OrderByDescending(x => x.ID).First().ID + 1;
		}

        /// <summary>
        /// Splits at the last dot and keeps the dot with the extension: "plan.v2.pdf" gives
        /// fileName "plan.v2" and extension ".pdf". With no dot, the extension is empty.
        /// </summary>
        private static void GetExtensionAndFileName(string fullName, out string fileName, out string extension)
        {
            var lastDotIndex = fullName.LastIndexOf('.');
            if (lastDotIndex < 0)
            {
                extension = string.Empty;
                fileName = fullName;
                return;
            }
            extension = fullName.Substring(lastDotIndex);
            fileName = fullName.Substring(0, lastDotIndex);
        }
	}
}
